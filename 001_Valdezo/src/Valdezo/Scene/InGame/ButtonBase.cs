using Valdezo.Scene.InGame;
using DG.Tweening;
using UnityEngine;

namespace Valdezo.Scene.InGame
{
	/// <summary>
	/// This is the shared base for touch buttons; subclasses handle the input and the fade.
	/// </summary>
	public abstract class ButtonBase : MonoBehaviour
	{
		/// <summary>
		/// 半径
		/// </summary>
		public float Radius_
		{
			get
			{
				return radius_;
			}
		}
		/// <summary>
		/// このボタンの種類
		/// </summary>
		public ButtonType ButtonType_
		{
			get
			{
				return buttonType_;
			}
		}

		/// <summary>
		/// 初期化 直下のクラスのInitializeを実行した後に子クラスで実装したOnInitializeが動作する。
		/// </summary>
		/// <param name="inGameManager">参照先のインゲームマネージャー</param>
		public void Initialize(InGameManagerBase inGameManager)
		{
			// Manager references are copied first, so OnInitialize in a subclass can already use
			// them.
			InGameManager_ = inGameManager;
			ButtonManager_ = inGameManager.ButtonManager_;
			NoteManager_ = inGameManager.NoteManager_;
			DirectionManager_ = inGameManager.DirectionManager_;
			MusicManager_ = inGameManager.MusicManager_;
			UIManager_ = inGameManager.UIManager_;
			ReplayLog_ = inGameManager.ReplayLog_;
			OnInitialize(inGameManager);
		}

		/// <summary>
		/// サイズをrateの比率で変更する
		/// </summary>
		/// <param name="rate">比率</param>
		public void ChangeRadius(float rate)
		{
			// The scale compounds: 0.5 applied twice leaves a quarter of the original radius.
			radius_ *= rate;
		}

		/// <summary>
		/// ボタンの種類と半径を設定し直す
		/// </summary>
		/// <param name="buttonType">ボタンの種類</param>
		/// <param name="radius">半径</param>
		public void ResetButtonProperty(ButtonType buttonType, float radius)
		{
			// This sets absolute values and undoes any earlier ChangeRadius scaling.
			buttonType_ = buttonType;
			radius_ = radius;
		}

		/// <summary>
		/// タップ開始時に呼ぶメソッド
		/// </summary>
		/// <param name="inputPos">タップ座標（インゲームマネージャーのタッチ通過処理から与えられる）</param>
		public abstract void ExecTouchBegan(Vector2 inputPos);

		/// <summary>
		/// ドラッグ中に呼ぶメソッド
		/// </summary>
		/// <param name="inputPos">タップ座標（インゲームマネージャーのタッチ通過処理から与えられる）</param>
		public abstract void ExecTouchMoved(Vector2 inputPos);

		/// <summary>
		/// タップを終了した際に呼ぶメソッド
		/// </summary>
		/// <param name="inputPos">タップ座標（インゲームマネージャーのタッチ通過処理から与えられる）</param>
		public abstract void ExecTouchEnded(Vector2 inputPos);

		/// <summary>
		/// フェード用の透明度を変えるDO
		/// </summary>
		/// <param name="alpha">変更後の透明度</param>
		/// <returns>実行時参照用のTweener</returns>
		public abstract Tweener PlayFadeTweener(float alpha);

		/// <summary>
		/// トランスフォーム
		/// </summary>
		public abstract Transform CachedTransform_ { get; }

		/// <summary>
		/// ゲームオブジェクト
		/// </summary>
		public abstract GameObject CachedGameObject_ { get; }

		/// <summary>
		/// 子クラスで実装した初期化メソッドの実行
		/// </summary>
		/// <param name="inGameManager"></param>
		protected virtual void OnInitialize(InGameManagerBase inGameManager)
		{
		}

		/// <summary>
		/// インゲームマネージャー
		/// </summary>
		protected InGameManagerBase InGameManager_;
		/// <summary>
		/// ボタンの制御クラス
		/// </summary>
		protected ButtonManagerBase ButtonManager_;
		/// <summary>
		/// ノートの管理クラス
		/// </summary>
		protected NoteManagerBase NoteManager_;
		/// <summary>
		/// 方向ボタンの方向を管理するクラス
		/// </summary>
		protected DirectionManager DirectionManager_;
		/// <summary>
		/// 音楽再生クラス
		/// </summary>
		protected MusicManager MusicManager_;
		/// <summary>
		/// UIの制御クラス
		/// </summary>
		protected InGamePlayDisplay UIManager_;
		/// <summary>
		/// リプレイログ
		/// </summary>
		protected GhostData ReplayLog_;
		/// <summary>
		/// 半径
		/// </summary>
		[SerializeField]
		private float radius_;
        /// <summary>
        /// このボタンの種類
        /// </summary>
        [SerializeField]
		private ButtonType buttonType_;
	}
}
