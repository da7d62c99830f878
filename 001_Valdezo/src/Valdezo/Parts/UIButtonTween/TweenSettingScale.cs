/*
 * Stores inspector-set scale tween settings for the press and pull states, each with a target
 * scale, ease type, curve and duration, and exposes them through read-only getters. Code defaults
 * are Vector3.one, OutElastic and one second. Whether the curves replace the ease types is only a
 * stored flag here, for the caller to read.
 */
using UnityEngine;

using Valdezo.Utility;

namespace Valdezo.Parts.UIButtonTween
{
	/// <summary>
	/// UIButtonTweenScale拡張専用クラス
	/// </summary>
	public class TweenSettingScale : MonoBehaviour
	{
		// 各スケール
		[Header("Scale")]
		[SerializeField] private Vector3 pushScale_ = Vector3.one;		// 押下時のScale
		/// <summary>
		/// With both scales left at Vector3.one, each target is the unit scale, so nothing changes
		/// size.
		/// </summary>
		[SerializeField] private Vector3 pullScale_ = Vector3.one;		// 引き込み時のScale
		
		// 各Easeタイプ
		[Header("Ease")]
		[SerializeField] private DoTweenEaseType pushEaseType_ = DoTweenEaseType.OutElastic;		// 押下時のEaseタイプ
		[SerializeField] private DoTweenEaseType pullEaseType_ = DoTweenEaseType.OutElastic;		// 引き込み時のEaseタイプ
		
		// 各AnimationCurve
		[SerializeField] private bool isUseAnimationCurve_;
		/// <summary>
		/// These curves are the only settings with no default value in code.
		/// </summary>
		[SerializeField] private AnimationCurve pushAnimationCurve_;
		[SerializeField] private AnimationCurve pullAnimationCurve_;
		
		// 各時間
		[Header("Durations")]
		[SerializeField] private float pushDuration_ = 1.0f;		// 押下時のScale移動時間
		[SerializeField] private float pullDuration_ = 1.0f;		// 引き込み時のScale移動時間

		// Get
		public Vector3 PushScale_ { get { return pushScale_; } }		// 押下時Scale取得
		public Vector3 PullScale_ { get { return pullScale_; } }		// 引き込み時Scale取得
		public DoTweenEaseType PushEaseType_ { get { return pushEaseType_; } }			// 押下時Ease取得
		public DoTweenEaseType PullEaseType_ { get { return pullEaseType_; } }			// 引き込み時Ease取得
		
		public bool IsUseAnimationCurve_ { get { return isUseAnimationCurve_; } }  // AnimationCurveを使用するか
		public AnimationCurve PushAnimationCurve_ { get { return pushAnimationCurve_; } }
		public AnimationCurve PullAnimationCurve_ { get { return pullAnimationCurve_; } }
		
		public float PushDuration_ { get { return pushDuration_; } }	// 押下時Scale移動時間
		public float PullDuration_ { get { return pullDuration_; } }	// 引き込み時のScale移動時間
	}
}
