/*
 * Low-effect version of the ghost gauge. The animator is removed, and a balloon is shown for 1.2
 * seconds instead of being animated. New events wait until the balloon disappears, and the
 * thumbnail jumps to each target at once.
 */
using UnityEngine;
using Valdezo.Common;

namespace Valdezo.Scene.InGame.Event.Ghost
{
	/// <summary>
	/// ゴーストのゲームインゲーム演出が小の時のアニメーションを処理するクラス
	/// </summary>
	public class SimpleGhostScoreGauge : GhostScoreGauge
	{
		/// <summary>吹き出し表示秒数</summary>
		private const float BalloonAnimationSecond = 1.2f;

		UIWidget balloon_;

		/// <summary>吹き出しアニメーションを行う秒数</summary>
		float balloonAnimationSecond_;


		private void LateUpdate()
		{
			// アニメーション終了間近
			if (balloonAnimationSecond_ > 0f)
			{
				balloonAnimationSecond_ -= Time.deltaTime;
				// On expiry the balloon is shrunk to zero and made clear, and the timer is pinned
				// to 0 so readiness turns true.
				if (balloonAnimationSecond_ <= 0f)
				{
					// 吹き出してアニメーション終了
					balloon_.cachedTransform.localScale = Vector3.zero;
					balloon_.color = Color.clear;
					balloonAnimationSecond_ = 0f;
				}
			}
		}

		/// <summary>初期化</summary>
		protected override void OnInitialize()
		{
			balloon_ = InGameUtility.FindChild<UIWidget>("Balloon", transform);
			
			// アニメーションはスキップ
			animator_.DestroyComponent();
		}

		/// <summary>
		/// 風船表示のみのアニメーション再生
		/// </summary>
		protected override void PlayBalloonAnimation()
		{
			// 風船表示
			balloon_.cachedTransform.localScale	= Vector3.one;
			balloon_.color						= Color.white;
			balloonAnimationSecond_ = BalloonAnimationSecond;
		}

		/// <summary>ゴーストのサムネイルを更新可能か</summary>
		public override bool CanUpdateGhostBalloonEvent()
		{
			// 演出めんどくさいので風船画像が消えるまで待つ
			return balloonAnimationSecond_ <= 0f;
		}

		/// <summary>バー再生</summary>
		public override void UpdateRivalThumNailPos()
		{
			//目標地点が無いなら何もしない
			if(rivalThumbNailMoveList_.Count <= 0)
			{
				return;
			}
			
			// 演出めんどくさいのでゲージ加算即時
			SetNextRivalThumbNailPos(rivalThumbNailMoveList_.First.Value);
			// Takes one target per call, so several queued targets need one call each.
			rivalThumbNailMoveList_.RemoveFirst();
		}
	}
}
