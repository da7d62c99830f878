using UnityEngine;
using Valdezo.Scene.CommonUI;

namespace Valdezo.Sample
{
	public class BackgroundTest : MonoBehaviour 
	{
		[SerializeField]
		private Background background;

		[SerializeField]
		private float time = 2.0f;
		
		private float moveValue = 1.0f;
		/// <summary>
		/// Start this instance.
		/// </summary>
		private void Start()
		{
			// Doubles the background size once on start so moves have room to pan.
			background.Scale( 2 );
		}
		
		/// <summary>
		/// Center this instance.
		/// </summary>
		public void Center()
		{
			background.EasyMoveTo(new Vector2(0.0f, 0.0f), time, iTween.EaseType.linear);
		}
		
		/// <summary>
		/// Down this instance.
		/// </summary>
		public void Down()
		{
			// Moving up in the offset is labelled Down; directions are the inverse of the method
			// names.
			background.EasyMoveTo(new Vector2(0.0f, moveValue), time, OnDownComplete, iTween.EaseType.linear );
		}

		/// <summary>
		/// Raises the down complete event.
		/// </summary>
		private void OnDownComplete()
		{
		}
		
		/// <summary>
		/// Ups this instance.
		/// </summary>
		public void Up()
		{
			background.EasyMoveTo(new Vector2(0.0f, -moveValue), time, iTween.EaseType.linear);
		}
		
		/// <summary>
		/// Rights this instance.
		/// </summary>
		public void Right()
		{
			background.EasyMoveTo(new Vector2(-moveValue, 0.0f), time, iTween.EaseType.linear);
		}
		
		/// <summary>
		/// Lefts this instance.
		/// </summary>
		public void Left()
		{
			background.EasyMoveTo(new Vector2(moveValue, 0.0f), time, iTween.EaseType.linear);
		}

	}
}
