/*
 * Animates the ghost's thumbnail and balloons on the score gauge. Initialize must run first: it
 * creates the move list, finds child components, hides the balloons, starts loading the card
 * thumbnail and places the thumbnail at x 0. AddGhostScoreGauge appends x targets.
 * UpdateRivalThumNailPos, called each frame, moves the thumbnail toward the first target and drops
 * that target once reached. PlayGhostEvent shows the balloon for one event type and plays its
 * animation, and subclasses can replace the animation, the readiness check and the movement.
 */
using System.Collections.Generic;
using UnityEngine;
using Valdezo.Common;
using Valdezo.Debug;

namespace Valdezo.Scene.InGame.Event.Ghost
{
	/// <summary>
	/// ゴーストのアニメーションを処理するクラス
	/// </summary>
	public class GhostScoreGauge : MonoBehaviour
	{
		/// <summary>サムネイル移動速度のレート</summary>
		private const float AnimationRate = 2f;

		/// <summary>風船アニメーションキー</summary>
		private const string AnimationKey = "GhostThumbBalloon";

		/// <summary>移動速度</summary>
		private float moveSpeed_;

		/// <summary>
		/// Pending thumbnail x targets in arrival order; the first one is the current goal.
		/// </summary>
		protected LinkedList<float> rivalThumbNailMoveList_;
		
		/// <summary>コンボ用風船UIスプライト</summary>
		protected UISprite 	ghostComboBalloon_;
		
		/// <summary>スキル用風船UIスプライト</summary>
		protected UISprite 	ghostSkillBalloon_;
		
		/// <summary>スクラッチパワー用風船UIスプライト</summary>
		protected UISprite 	ghostSPBalloon_;
		
		/// <summary>プレイヤーの縁取りゲージ用文字配色パネル</summary>
		protected UIPanel 	ghostThumbNail_;
		
		/// <summary>風船内ラベルの裏面ラベル</summary>
		protected UILabel 	labelComboBack_;
		
		/// <summary>風船内ラベル前面ラベル</summary>
		protected UILabel 	labelComboFront_;
		
		/// <summary>縁取りゲージ用アイコンのパネル</summary>
		protected UITextureCacher rivalThumbNail_;
		
		/// <summary>アニメーションコンポーネント</summary>
		protected InGameAnimator animator_;

		/// <summary>インゲームスコアに対するスコア</summary>
		protected GhostScore ghostScore_;


		#region プロパティ

		/// <summary>ゴーストのサムネイルを更新可能か</summary>
		public virtual bool CanUpdateGhostBalloonEvent()
		{
			// デフォルトではアニメーションが終わっているか
			return animator_.IsPlayAnimation_ == false ;
		}

		#endregion


		/// <summary>サムネイルのテクスチャーを破棄する</summary>
		private void OnDestroy()
		{
			if(rivalThumbNail_ == null)
			{
				return;
			}

			// Any pending load is stopped before the texture and material are destroyed.
			rivalThumbNail_.StopLoad();
			if(rivalThumbNail_.material != null)
			{
				if(rivalThumbNail_.material.mainTexture != null)
				{
					Destroy(rivalThumbNail_.material.mainTexture) ;
					rivalThumbNail_.material.mainTexture = null;
				}

				Destroy(rivalThumbNail_.material) ;
				rivalThumbNail_.material = null ;
			}
		}

		/// <summary>
		/// 派生クラスの初期化処理
		/// </summary>
		protected virtual void OnInitialize() {}
		
		/// <summary>
		/// 風船アニメーション再生
		/// </summary>
		protected virtual void PlayBalloonAnimation()
		{
			animator_.Play(AnimationKey , 0 , 0 );
		}

		/// <summary>
		/// サムネイルを移動先に向けて移動させる
		/// </summary>
		public virtual void UpdateRivalThumNailPos()
		{
			// 移動情報が登録されていないならreturn
			if(rivalThumbNailMoveList_.Count <= 0)
			{
				return;
			}

			// 移動後の位置を格納
			float moveToX = rivalThumbNailMoveList_.First.Value;

			float currentPosX = ghostThumbNail_.cachedTransform.localPosition.x;
			float addPosX		= moveSpeed_ * Time.deltaTime;
			// Moves right by moveSpeed_ times the frame time, then reads the position back to test
			// for arrival.
			SetNextRivalThumbNailPos(currentPosX + addPosX);
			
			float posX = ghostThumbNail_.cachedTransform.localPosition.x;
			if(moveToX <= posX)
			{
				// An overshoot snaps to the target, and the target is removed so the next one
				// becomes the goal; the thumbnail only ever moves toward larger x.
				SetNextRivalThumbNailPos( moveToX );
				rivalThumbNailMoveList_.RemoveFirst();
			}
		}
		
		public void Initialize(GhostScore ghostScore, int masterCardId , float aspectRate)
		{
			ghostScore_	= ghostScore ;
			
			// 移動位置リストを初期化
			rivalThumbNailMoveList_ = new LinkedList<float>();

			// 参照コンポーネントを取得する
			FindRefrence();

			ghostComboBalloon_.alpha = 0.0f;
			ghostSkillBalloon_.alpha = 0.0f;
			ghostSPBalloon_.alpha = 0.0f;
			// The thumbnail texture is requested by the card id as text, with no callbacks.
			rivalThumbNail_.LoadTexture(masterCardId.ToString() , null, null);
			SetNextRivalThumbNailPos(0);

			// 派生クラスの初期化処理
			OnInitialize() ;
		}

		private void FindRefrence()
		{
			ghostThumbNail_ = GetComponent<UIPanel>();
			ghostComboBalloon_ = InGameUtility.FindChild<UISprite>( "GhostComboBalloon" , transform ) ;
			ghostSkillBalloon_ = InGameUtility.FindChild<UISprite>( "GhostSkillBalloon" , transform ) ;
			ghostSPBalloon_ 	= InGameUtility.FindChild<UISprite>( "GhostSPBalloon" , transform ) ;
			labelComboBack_ = InGameUtility.FindChild<UILabel>( "Label_Combo_Back"  , transform ) ;
			labelComboFront_ = InGameUtility.FindChild<UILabel>( "Label_Combo_Front"  , transform ) ;
			rivalThumbNail_ = InGameUtility.FindChild<UITextureCacher>( "RivalThumbNail"  , transform ) ;
			// The animator lives on the GhostThumbNail child, not on this object.
			animator_ = InGameUtility.FindChild<InGameAnimator>( "GhostThumbNail"  , transform ) ;
		}

		/// <summary>
		/// ゴーストゲージの移動情報の加算
		/// </summary>
		/// <param name="targetX">移動先のX座標</param>
		public void AddGhostScoreGauge(float targetX)
		{
			rivalThumbNailMoveList_.AddLast(targetX);
			
			// 距離÷時間で速度を出す
			float currentPosX = (ghostThumbNail_.cachedTransform.localPosition.x);
			// Speed is the distance from the current x to the newest target times 2, so that move
			// takes about 0.5 s; for example, from 100 to 300 gives 400 per second. It also
			// replaces the speed of any move still pending.
			moveSpeed_	= Mathf.Abs( targetX - currentPosX ) * AnimationRate;
		}

		/// <summary>サムネイルゲージの位置情報を更新する</summary>
		protected void SetNextRivalThumbNailPos(float x)
		{
			// サムネイルの位置情報を更新
			Vector2 pos = ghostThumbNail_.cachedTransform.localPosition;
			ghostThumbNail_.cachedTransform.localPosition = new Vector2(x, pos.y);
		}

		/// <summary>
		/// ゴーストのイベント
		/// </summary>
		public void PlayGhostEvent(GhostPlayData data)
		{
			if(data == null)
			{
				Log.Error("error");
				return;
			}

			// ゴーストの情報をチェック
			if(CanUpdateGhostBalloonEvent() == false)
			{
				// Checked again here so that a direct call cannot restart a balloon that is still
				// playing.
				return;
			}

			// ゴーストの風船情報を書き換え処理に入る
			switch (data.eventType_)
			{
				case GhostPlayData.EventType.ReachCombo:
					SetEventComboReach(data.currentCombo_);
					break;
				case GhostPlayData.EventType.RunSkill:
					SetEventRunSkill();
					break;
				case GhostPlayData.EventType.RunBlow:
					SetEventRunBlow();
					break;
				default:
					// Other event types show no balloon and play no animation.
					return ;
			}

			// ゴーストのアニメーション再生
			PlayBalloonAnimation();
		}

		/// <summary>コンボ数到達</summary>
		private void SetEventComboReach(int combo)
		{
			// Only the matching balloon is made visible, and the other two are hidden.
			ghostComboBalloon_.alpha = 1.0f;
			ghostSkillBalloon_.alpha = 0.0f;
			ghostSPBalloon_.alpha = 0.0f;
			
			// ラベルの設定
			labelComboFront_.text = labelComboBack_.text = combo.ToString();
		}
		
		/// <summary>スキル稼働</summary>
		private void SetEventRunSkill()
		{
			ghostComboBalloon_.alpha = 0.0f;
			ghostSkillBalloon_.alpha = 1.0f;
			ghostSPBalloon_.alpha = 0.0f;
		}
		
		/// <summary>ブロー成立</summary>
		private void SetEventRunBlow()
		{
			ghostComboBalloon_.alpha = 0.0f;
			ghostSkillBalloon_.alpha = 0.0f;
			ghostSPBalloon_.alpha = 1.0f;
		}

	}
}
