/*
 * Pairs an inspector-set easing start time (0.3 by default) with runtime-only values that are
 * never serialized.
 */
using System;
using UnityEngine;
namespace Valdezo.Scene.Common.UI.ScrollView
{
	[Serializable]
	public sealed class EasingTimeSettingContainer
	{
		[SerializeField, Header("イージング開始 時間")]
		public float easingStartTime = 0.3f;
		[NonSerialized]
		public float easingTempTime;
		[NonSerialized]
		public bool isEasingBook;
	}
}
