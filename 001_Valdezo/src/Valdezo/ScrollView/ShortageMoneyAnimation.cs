/*
 * Starts the "ShortageMoney_anim" Animator state and records that it is running. EndAnimation
 * switches to "New State". StopAnimation calls EndAnimation only when StartAnimation ran since the
 * last end.
 */
using UnityEngine;



namespace Valdezo.ScrollView
{
	public class ShortageMoneyAnimation : MonoBehaviour
	{
		
		[SerializeField]
		private Animator shortageMoneyAnim_;
		
		/// <summary>
		/// Cleared only by EndAnimation. The Animator finishing its clip on its own does not reset
		/// it.
		/// </summary>
		private bool isAnimation = false;
		
		
		public void StartAnimation()
		{
			isAnimation = true;
			
			shortageMoneyAnim_.Play("ShortageMoney_anim");
		}
		
		
		public void EndAnimation()
		{
			shortageMoneyAnim_.Play("New State");
			
			isAnimation = false;
		}
		
		public void StopAnimation()
		{
			if(isAnimation)
			{
				EndAnimation();
			}
		}
	}
}
