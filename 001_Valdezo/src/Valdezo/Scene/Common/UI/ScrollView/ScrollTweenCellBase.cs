using UnityEngine;


namespace Valdezo.Scene.Common.UI.ScrollView
{
	/// <summary>
	/// スコーラビュースクロールを行う対象、横移動でTween処理を実現する物を継承
	/// </summary>
	public class ScrollTweenCellBase : ScrollRowBase
	{
		/// <summary>
		/// TweenParent_(TweenをつけるParentオブジェクト)
		/// </summary>
		[SerializeField] private UIWidget tweenParent_;

		/// <summary>
		/// TweenParent_(TweenをつけるParentオブジェクト)
		/// </summary>
		public UIWidget TweenParent_
		{
			// Widget that carries the tween animation; it is set in the inspector and may be null.
			get { return tweenParent_; }
		}
	}
}
