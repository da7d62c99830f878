/*
 * A power gauge with no animation. OnInitialize removes the animator. Both the decrease and
 * increase calls set the slider straight to the current rate and recolor the front gauge.
 */
using UnityEngine;

namespace Valdezo
{
namespace Scene
{
namespace InGame
{
	public class FadeIPower : IPower
	{
		#region constructor/destructor
		#endregion
		
		#region method
		protected override void OnInitialize()
		{
			animator_.DestroyComponent();
		}
		
		public override void PlayDecreaseAnimation(bool isUpdateGaugeRate)
		{
			slider_.value = inGameRecord_.GetIPowerRate();
			FlontGauge_.color = GetColor();
		}

		public override void PlayIncreaseAnimation()
		{
			slider_.value = inGameRecord_.GetIPowerRate();
			FlontGauge_.color = GetColor();
		}
		#endregion
	}
}
}
}
