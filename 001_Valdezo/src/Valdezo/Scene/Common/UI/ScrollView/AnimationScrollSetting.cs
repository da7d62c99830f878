/*
 * Serializable settings holders for the animation scroll view: the easing used on tap, the easing
 * start speed and time, slide motion, and depth spacing. Fields marked NonSerialized are runtime
 * state that the inspector does not save.
 */
namespace Valdezo.Scene.Common.UI.ScrollView {
	using System;
	using UnityEngine;

	#region アニメーションスクロール設定

	// アニメーションスクロールタップした時の挙動
	[Serializable]
	public class EasingSetting {
		[SerializeField]
		public float easingTime = 0.75f;
		[SerializeField]
		public iTween.EaseType easeType = iTween.EaseType.easeInOutCubic;
	}

	[Serializable]
	public sealed class AnimationScrollEasingSpeedSettingContainer {
		[SerializeField]
		public float easingStartSpeed = 0.15f;
	}

	// アニメーションが再生中に射影する時間
	[Serializable]
	public sealed class AnimationScrollEasingTimeSettingContainer {
		[NonSerialized]
		public float easingTempTime;
		[NonSerialized]
		public bool isEasingBook;

		[SerializeField]
		public float easingStartTime = 1.49f;
	}

	#endregion

	// スライドスクロールの挙動
	[Serializable]
	public class SlideSetting {
		[NonSerialized]
		public bool isSliding;
		[NonSerialized]
		public float speed;

		[SerializeField]
		public iTween.EaseType easeType;
		/// <summary>
		/// Default duration of a slide.
		/// </summary>
		[SerializeField]
		public float slidingTime = 1.5f;
	}

	// アニメーションスクロールの描画の制御
	[Serializable]
	public class DepthControllSetting {
		[SerializeField]
		public int cellBaseDiff = 10;
	}
}
