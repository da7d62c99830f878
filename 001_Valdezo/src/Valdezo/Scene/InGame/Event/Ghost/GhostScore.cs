/*
 * Extends the score gauge with a second ghost gauge, drawn as its own mesh on the same background.
 * GhostEventManager calls AddGhostScore to grow the ghost total. That reshapes the ghost mesh
 * vertices, recomputes which score is in front, and hands a new x target to a GhostScoreGauge
 * prefab that moves a thumbnail and shows balloons. EnqueueEvent stores balloon events, and
 * ExecUpdate plays at most one per frame when the gauge is ready. LateUpdate draws the ghost mesh
 * before or after the base gauge according to sortOrder_.
 */
using System.Collections.Generic;
using UnityEngine;
using Valdezo.Utility;
using Valdezo.Data;
using Valdezo.Debug;

namespace Valdezo.Scene.InGame.Event.Ghost
{
	/// <summary>
	/// ゴーストのスコアを操作するクラス
	/// </summary>
	public class GhostScore : Score
	{
		/// <summary>ゴーストゲージのPrefabファイルパス</summary>
		private const string ScoreGaugePrefabPath = "Prefab/InGame/Ghost/GhostScoreGauge";


		#region プロパティ

		/// <summary>ゴーストのトータルスコア</summary>
		public int GhostTotalScore_ { get; private set; }

		#endregion


		/// <summary>
		/// スコア順
		/// </summary>
		private enum SortOrder
		{
			/// <summary>プレイヤースコアが手前</summary>
			Player,	
			
			/// <summary>ゴーストスコアが手前</summary>
			Ghost,
		}

		/// <summary>
		/// Set whenever either score changes; LateUpdate uses it to decide the draw order.
		/// </summary>
		private SortOrder sortOrder_;

		/// <summary>
		/// Stays false until DerivedOnAwakeEnd builds the mesh, and DrawCallGhostGauge does nothing
		/// before then.
		/// </summary>
		protected bool isGhostMeshCreated_ = false ;

		protected Mesh ghostMesh_ ;

		/// <summary>
		/// Edited in place and pushed back to ghostMesh_ on every draw.
		/// </summary>
		protected Vector3[] ghostVertices_ ;

		protected Color[] ghostColors_;

		protected GhostEventManager ghostManager_;

		protected GhostScoreGauge ghostScoreGauge_;

		// ゴーストのスコアゲージイベントを格納したキュー
		protected Queue<GhostPlayData> ghostEventQueue_;

		/// <summary>
		/// 独自のOnDestroy処理を定義
		/// </summary>
		protected override void DerivedOnDestroy()
		{
			if(ghostMesh_ != null)
			{
				Destroy(ghostMesh_) ;
				ghostMesh_ = null;
			}
		}

		/// <summary>自スコアゲージの初期色を返す</summary>
		protected override Color GetInitialColor()
		{
			// 自ゴーストの色を返す
			return GhostInGameUtility.PlayerScoreGaugeColor ;
		}

		/// <summary>スコアゲージ色設定（スコアランク毎に色変更する場合はoverride）</summary>
		protected override void SetScoreGaugeColor( ScoreRank scoreRank )
		{

		}

		/// <summary>
		/// 独自のLateUpdate処理を定義
		/// ゴーストスコアの輝きをプレイヤースコアの裏にするため描画順を変更した
		/// </summary>
		protected override void LateUpdate()
		{
			// When the ghost is ahead, the base gauge is drawn first and the ghost mesh after it;
			// otherwise the order is reversed.
			if(sortOrder_ == SortOrder.Ghost)
			{
				base.LateUpdate() ;
				DrawCallGhostGauge();
			}
			else
			{
				DrawCallGhostGauge();
				base.LateUpdate() ;
			}
		}

		/// <summary>
		/// awake時のイベント
		/// </summary>
		/// <param name="inGameManager">インゲームマネージャー</param>
		protected override void DerivedAwake(InGameManagerBase inGameManager)
		{
			base.DerivedAwake(inGameManager);
			// Queueの初期化
			ghostEventQueue_	 = new Queue<GhostPlayData>();
			// イベントプレイマネージャーのセット
			ghostManager_ = inGameManager as GhostEventManager ;
			
			if(ghostManager_ == null)
			{
				Valdezo.Debug.Log.Error("キャストエラー");
			}
		}
		
		/// <summary>
		/// AwakeEnd時のイベント
		/// </summary>
		protected override void DerivedOnAwakeEnd()
		{
			// ゴーストの光ゲージメッシュを初期化
			Color color = GhostInGameUtility.GhostScoreGaugeColor;
			// The mesh is built with the ghost colour, and its vertex and colour arrays are then
			// read from the mesh for later edits.
			ghostMesh_			= CreateFrontGaugeMesh(color);
			ghostVertices_		= new Vector3[130];
			ghostVertices_		= ghostMesh_.vertices;
			ghostColors_		= new Color[130];
			ghostColors_		= ghostMesh_.colors;
			isGhostMeshCreated_ = true;
			
			// ゴーストの縁取りゲージ・マスコットキャラ・説明文が入ったPrefabを生成
			GameObject instantiate = (Instantiate(Resources.Load(ScoreGaugePrefabPath)) as GameObject);
			instantiate.layer = this.gameObject.layer;
			instantiate.name = "ghostScore";
			// Parented to background_ with unit scale and zero local position, so the prefab
			// overlays the score gauge.
			instantiate.transform.parent = background_.transform;
			instantiate.transform.localScale = Vector3.one;
			instantiate.transform.localPosition = Vector2.zero;
			
			// ゴーストスコアゲージ
			GhostScoreGauge ghostScoreGauge = instantiate.GetComponent<GhostScoreGauge>();
			// ユーザープリファレンスの演出大小が「0:小」ならば演出の少ないゴーストゲージに差し替える
			if(DataManager.UserPreference.OptionEffectSize == 0)
			{
				// DestroyImmediate removes the full gauge component at once, before the simpler
				// one is added to the same object.
				DestroyImmediate(ghostScoreGauge);
				
				ghostScoreGauge = instantiate.AddComponent<SimpleGhostScoreGauge>();
			}
			ghostScoreGauge_ = ghostScoreGauge;
			
			// ゴースト情報が入っているGhostDataからカードのマスターIDを取得
			if(ghostManager_.GhostData_ == null)
			{
				Log.Error("ghostDataが取得できませんでした");
				// Without ghost data the gauge is left uninitialized.
				return ;
			}

			int masterCardId = ghostManager_.GhostData_.girlLeaderCardInfo.CardId;
			// Scales positions against a 1920-wide layout; for example, a 1280-wide NGUI screen
			// gives about 0.667.
			float aspectRate = ghostManager_.GetNGUIScreenSize().x / 1920f ;
			ghostScoreGauge_.Initialize(this, masterCardId, aspectRate);
		}

		/// <summary>Update処理を実行する</summary>
		/// <param name="deltaTime">時間間隔</param>
		public override void ExecUpdate(float deltaTime)
		{
			// ゴーストスコアゲージイベント再生
			PlayGhostEvent();

			// ゴーストサムネイル移動判定
			UpdateRivalThumNailPos();
		}

		/// <summary>
		/// スコア表示の更新
		/// </summary>
		/// <param name="addScore">加算スコア</param>
		/// <param name="isBlueText">コンボ等青テキスト表示するならtrue</param>
		/// <param name="isMirrorBonus">ミラーボールボーナス演出ならtrue</param>
		protected override void DerivedUpdateView(int addScore, bool isBlueText, bool isMirrorBonus)
		{	
			// 自分とゴーストのスコアを比較して手前に持ってくるUIの変更
			sortOrder_ = GetSortOrder(inGameRecord_.score_, GhostTotalScore_);
		}

		/// <summary>
		/// ゴーストゲージを反映させる
		/// </summary>
		private void DrawCallGhostGauge()
		{
			// メッシュが作成されていない場合はDrawCallを行わない
			if(isGhostMeshCreated_ == false)
			{
				return;
			}
			
			// UIのドローコールを取得
			UIDrawCall drawCall = background_.drawCall;
			if(drawCall == null)
			{
				// ドローコールが作られていない場合はなにもしない
				return ;
			}
			
			ghostMesh_.vertices = ghostVertices_;

			// 背景のアルファ値を取得し、カラーのアルファ値に代入
			float backGroundAlpha = background_.alpha;
			
			for(int j = 0; j < ghostColors_.Length; j++)
			{
				Color newColor = ghostColors_[j];
				// Each vertex colour takes the background's alpha, so the ghost gauge fades
				// together with the background.
				newColor.a = backGroundAlpha;
				ghostColors_[j] = newColor;
			}

			ghostMesh_.colors = ghostColors_;

			int renderQueue = drawCall.renderQueue;
			// Setting the queue one above the background's draw call places the ghost mesh right
			// after it.
			material_.renderQueue = renderQueue + 1 ;
			
			// Graphics.DrawMesh draws for the current frame only, which is why this runs from
			// LateUpdate every frame.
			Graphics.DrawMesh(ghostMesh_, Vector3.zero, Quaternion.identity, material_, this.gameObject.layer,uiCamera_);		//前面ゲージ描画
		}

		/// <summary>
		/// ゴーストスコアの加算
		/// </summary>
		/// <param name="addScore">加算スコア</param>
		public void AddGhostScore(int addScore)
		{
			GhostTotalScore_ += addScore;

			// スコアに対するゲージの長さを設定
			float updScoreRate = GetGhostScoreGaugeRate();
			UpdateScoreGaugeVertex(ghostVertices_, updScoreRate);

			// スコアのZソート処理
			sortOrder_ = GetSortOrder(inGameRecord_.score_, GhostTotalScore_);
			// The gauge target x is the background width times the rate; for example, width 800 at
			// rate 0.5 gives 400.
			ghostScoreGauge_.AddGhostScoreGauge(background_.width * updScoreRate);
		}
		
		/// <summary>
		/// ゴーストのスコアゲージ割合を取得
		/// </summary>
		/// <returns>ゴーストスコアがスコアターゲットのどの程度の割合か</returns>
		private float GetGhostScoreGaugeRate()
		{
			// The ratio to ScoreTargetSS_ is clamped to 0..1. For example, 45000 of 90000 gives
			// 0.5, and totals past the target stay at 1.
			return Mathf.Clamp01( (float)GhostTotalScore_ / (float)ScoreTargetSS_ );
		}
		
		/// <summary>
		/// ゴーストスコアゲージイベントをキューに登録
		/// </summary>
		/// <param name="data">ゴーストの演奏情報</param>
		public void EnqueueEvent(GhostPlayData data)
		{
			ghostEventQueue_.Enqueue(data);
		}

		/// <summary>
		/// ゴーストイベントの再生
		/// </summary>
		private void PlayGhostEvent()
		{
			if(ghostEventQueue_.Count <= 0)
			{
				return;
			}

			// ゴーストイベントの再生判定
			if(ghostScoreGauge_.CanUpdateGhostBalloonEvent() == false)
			{
				return;
			}

			// Only one event is dequeued per frame, and only when the gauge reports it can show a
			// new balloon; the rest wait in order.
			ghostScoreGauge_.PlayGhostEvent(ghostEventQueue_.Dequeue());
		}

		/// <summary>
		/// ゴーストサムネイルを移動させる
		/// </summary>
		private void UpdateRivalThumNailPos()
		{
			// サムネイルの移動リストにアニメーション情報が登録されているか確認し、
			// アニメーション情報に従いサムネイルゲージの位置情報を更新する
			ghostScoreGauge_.UpdateRivalThumNailPos();
		}
		
		/// <summary>
		/// ゴーストとプレイヤーどちらのスコアを手前に表示するか
		/// </summary>
		/// <param name="playerScore">プレイヤースコア</param>
		/// <param name="ghostScore">ゴーストスコア</param>
		/// <returns>手前に持ってくるスコアの種類</returns>
		private SortOrder GetSortOrder(int playerScore, int ghostScore)
		{
			// A tie puts the player's score in front.
			if(playerScore >= ghostScore)
			{
				return SortOrder.Player;
			}
			
			return SortOrder.Ghost;
		}
	}
}
