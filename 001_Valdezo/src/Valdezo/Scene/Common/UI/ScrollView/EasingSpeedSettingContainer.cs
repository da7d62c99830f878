/*
 * Holds an inspector-tunable easing start speed (default 33) and runtime-only tracking values that
 * Unity leaves out of serialization.
 */
using System;
using UnityEngine;
namespace Valdezo.Scene.Common.UI.ScrollView
{
	[Serializable]
	public sealed class EasingSpeedSettingContainer
	{
		[SerializeField, Header("イージング開始 速度")]
		public float easingStartSpeed = 33f;
		[NonSerialized]
		public float easingPreviousPoint;
		[NonSerialized]
		public float easingPreviousTime = -1f;
		[NonSerialized]
		public bool isEasingSpeedCalc;
	}
}
