/*
 * Cell of the owned-avatar list, which can show one of three views: a normal avatar, an add
 * button, or a level lock. SetUp stores the scroll data, copies its cell type, fills the matching
 * view and books an animation state. Default states play at once, while the one-time appear and
 * unlock states wait for OnScreen, which plays them once and clears their flags on the stored
 * data. The button tween is enabled for MAIN and ADD cells, and the main image is loaded through
 * the shared texture cache.
 */
using UnityEngine;
using Valdezo.Parts.UIButtonTween;
using Valdezo.Scene.Common.UI.ScrollView;
using Valdezo.Common;
using Valdezo.Scene.Common;
using System;
using Valdezo.Utility;

using Valdezo.NGUIExtendTools;

namespace Valdezo.Scene.Avatar.ScrollView
{
	/// <summary>
	/// アバター選択シーンの所持アバター選択スクロールビューで表示されているセルの見た目に関わるスクリプト
	/// </summary>
	public sealed class ScrollRowAvatarList : ScrollRowBase
	{
		#region 変数
		/// <summary>
		/// SetUp copies data.cellType into type; any value other than MAIN or ADD is treated as
		/// LOCK.
		/// </summary>
		public enum CellType
		{
            /// <summary>
            /// 通常セルの場合
            /// </summary>
			MAIN,

            /// <summary>
            /// 所持上限未解放で追加ボタンが表示されているセルの場合
            /// </summary>
			ADD,

            /// <summary>
            /// プレイヤーレベルが追加セル所持数を開放できないレベルで表示された場合のセル
			/// </summary>
			LOCK
		}
		/// <summary>
		/// Fetched in Awake; SetStateButtonTween toggles its IsButtonEnable_ on every SetUp.
		/// </summary>
		private Valdezo.Parts.UIButtonTween.UIButtonTween buttonTween_;

        /// <summary>
		/// メインビューオブジェクト
        /// </summary>
		[SerializeField]
		[Header("通常")]
		private MainView mainViewContainer;

        /// <summary>
		/// 追加ビューオブジェクト
        /// </summary>
		[SerializeField]
		[Header("プラス")]
		private AddView addViewContainer;

        /// <summary>
		/// ロックビューオブジェクト
        /// </summary>
		[SerializeField]
		[Header("ロック")]
		private LockView lockViewContainer;

        /// <summary>
        /// アニメーションオブジェクトへの参照
        /// </summary>
        [SerializeField]
        private Animator anim;

        /// <summary>
        /// スクロールデータ情報
        /// </summary>
        [SerializeField]
        private ScrollViewAvatarList.AvatarListScrollData data;

		/// <summary>
		/// テクスチャ読み込みキュー
		/// </summary>
        private string loadQue = string.Empty;

        // 再生予定のアニメーション状態
		ScrollRowAvatarList.AnimState animStateBook = ScrollRowAvatarList.AnimState.DEFAULT_MAIN;

		/// <summary>
		/// Stays LOCK until SetUp assigns it from the scroll data.
		/// </summary>
		public CellType type = CellType.LOCK;

        #region 制御

        /// <summary>
        /// Each value maps in ViewChange to one Animator state; FIRST_APPERE and UNLOCK are the
        /// one-time states held in animStateBook until OnScreen.
        /// </summary>
        protected enum AnimState
        {
            DEFAULT_MAIN = 10,
            FIRST_APPERE = 11,
            DEFAULT_LOCK = 20,
            UNLOCK = 21,
            DEFAULT_ADD = 30
        }

        /// <summary>
		/// 各ビューの共通インターフェース
		/// </summary>
		private interface ViewContainer
		{
			/// <summary>
			/// Initialize resets a view, SetUp fills it from scroll data, and Valid checks its
			/// inspector references in the editor.
			/// </summary>
			void Initialize();
			void SetUp(ScrollViewAvatarList.AvatarListScrollData data);
			bool Valid();
		}
        #endregion

        #region メインビュー

        /// <summary>
		/// メインビュー
        /// </summary>
		[Serializable]
		private sealed class MainView : ViewContainer
		{
			[SerializeField]
			[Tooltip("mainView")]
			private GameObject mainView;
			[SerializeField]
			[Tooltip("レベルのlabel")]
			private UILabel lvNumText;
			[SerializeField]
			[Tooltip("名前のlabel")]
			private UILabel nameText;
			[SerializeField]
			[Tooltip("名前(アルファベット)のlabel")]
			private UILabel nameAlphaText;
			[SerializeField]
			[Tooltip("newアイコン")]
			private UISprite newIcon;
			[SerializeField]
			[Tooltip("お気に入りアイコン")]
			private UISprite favoriteIcon;
			[SerializeField]
			[Tooltip("メイン3dキャプチャ画像")]
			private UITexture mainTexture;

			/// <summary>
			/// Resets to hidden icons, level 0 and empty names; called from the row's Start.
			/// </summary>
			public void Initialize()
			{
				SetVisibleNewIcon(false);
				SetVisibleFavoriteIcon(false);
				SetLvNum(0);
				SetName(string.Empty);
				SetNameAlphabet(string.Empty);
			}

			/// <summary>
			/// The alphabet name is always cleared here rather than filled from the data.
			/// </summary>
			public void SetUp(ScrollViewAvatarList.AvatarListScrollData data)
			{
				SetVisibleNewIcon(data.isNew);
				SetVisibleFavoriteIcon(data.avatarInfo.IsFavorite);
				SetLvNum(data.avatarInfo.AvatarInfo.Level);
				SetName(data.avatarInfo.MasterAvatar.Name);
				SetNameAlphabet(string.Empty);
			}

			public bool Valid()
			{
				// Any single missing reference gives the same error, which does not name the
				// field.
				if (mainView == null ||
					lvNumText == null ||
					nameText == null ||
					nameAlphaText == null ||
					newIcon == null ||
					favoriteIcon == null ||
					mainTexture == null)
				{
					Debug.Log.Error("ViewContainer is not set any object.");
					return false;
				}
				return true;
			}

			#region 表示切り替え
			private void SetVisibleNewIcon(bool isVisible)
			{
				newIcon.enabled = isVisible;
			}

			private void SetVisibleFavoriteIcon(bool isVisible)
			{
				favoriteIcon.enabled = isVisible;
			}

			private void SetLvNum(int num)
			{
				lvNumText.text = string.Empty + num;
			}

			private void SetName(string name)
			{
				nameText.text = name;
			}

			private void SetNameAlphabet(string name)
			{
				nameAlphaText.text = name;
			}

			public UITexture GetMainTexture()
			{
				return mainTexture;
			}
			#endregion
		}

        #endregion

        #region アド

        /// <summary>
		/// 追加ビューオブジェクト
        /// </summary>
		[Serializable]
		private sealed class AddView : ViewContainer
		{
			[SerializeField]
			[Tooltip("addView")]
			private GameObject addView;

			public void Initialize()
			{

			}

			public void SetUp(ScrollViewAvatarList.AvatarListScrollData data)
			{

			}

			public bool Valid()
			{
				if (addView == null)
				{
					Debug.Log.Error("AddView is not set any object.");
					return false;
				}
				return true;
			}
		}

        #endregion

        #region ロック
        /// <summary>
		/// ロックビューオブジェクト
        /// </summary>
		[Serializable]
		private sealed class LockView : ViewContainer
		{
			[SerializeField]
			[Tooltip("lockView")]
			private GameObject lockView;
			[SerializeField]
			[Tooltip("lvText")]
			private UILabel lvText;

			public void Initialize()
			{

			}

			public void SetUp(ScrollViewAvatarList.AvatarListScrollData data)
			{
				// Only the required level is shown; NguiMisc formats the localized text of lvText
				// with it.
				SetLvText(data.apperLevel);
			}

			public bool Valid()
			{
				if (lockView == null || lvText == null)
				{
					Debug.Log.Error("LockView is not set any object.");
					return false;
				}
				return true;
			}

			private void SetLvText(int level)
			{
				NguiMisc.LocalizeTextByFormat(lvText, level);
			}
		}

        #endregion
        #endregion

        #region 初期化処理
        /// <summary>
        /// base.Awake runs first; SetStateButtonTween uses the component fetched here.
        /// </summary>
        protected override void Awake()
		{
			base.Awake();
			buttonTween_ = GetComponent<Valdezo.Parts.UIButtonTween.UIButtonTween>();
		}

		/// <summary>
		/// Valid
		/// </summary>
		private void OnValidate()
		{
			if (!Application.isPlaying && NGUITools.GetActive(this) )
			{
				this.Valid();
			}
		}

		/// <summary>
		/// Because of ||, checking stops at the first invalid view, so only that view logs its own
		/// error before the summary.
		/// </summary>
		private bool Valid()
		{
			if (anim == null)
			{
				Debug.Log.Error("anim is not set.");
				return false;
			}
			if (mainViewContainer.Valid() == false ||
				addViewContainer.Valid() == false ||
				lockViewContainer.Valid() == false)
			{
				Debug.Log.Error("Any gameobject is not set.");
				return false;
			}
			return true;
		}


		protected override void Start()
		{
			base.Start();
			// Replaces the serialized anim with the Animator on this object. Initialize then
			// resets every view, so if SetUp ran before Start, the main view's texts and icons are
			// overwritten.
			anim = GetComponent<Animator>();

			this.Initialize();
		}

        // 各ビューの初期化
		private void Initialize()
		{
			mainViewContainer.Initialize();
			addViewContainer.Initialize();
			lockViewContainer.Initialize();
		}

        #endregion

        #region パブリックメソッド群

        private void ChangeMainImage(int avatarId)
		{
			// Stops this row's previous load, then loads the AvatarClipping texture keyed by the
			// id padded to three digits, e.g. 7 gives "007"; 1234 stays "1234".
			Singleton<TextureCacher>.Instance.GetContainer(ScrollViewAvatarList.KEY_OF_CACHE)
				.StopLoad(this.loadQue);
			this.loadQue = Singleton<TextureCacher>.Instance.GetContainer(ScrollViewAvatarList.KEY_OF_CACHE)
				.LoadTexture(this.mainViewContainer.GetMainTexture(), Utility.Format.AvatarClipping, string.Format("{0:000}", avatarId));
		}

        /// <summary>
        /// スクロールデータをもとに通常セル・追加ボタン或いはレベルロックを表示するメソッド
        /// </summary>
        /// <param name="data">スクロールデータ</param>
        public void SetUp(ScrollViewAvatarList.AvatarListScrollData data)
        {
            // スクロールデータを保持
			this.data = data;

            // メインビューのセルなら
			if (this.data.cellType == CellType.MAIN)
			{
                // スクロールビューのセルは基本アバターを表示する
				this.type = CellType.MAIN;

                // アニメーション未再生かつ出現アニメーション対象なら
				if (!this.data.isAnimationEnded && this.data.isAnimationApper)
				{
                    // メインセルの訪れ直後アニメーションを作るフラグを設定
					this.animStateBook = AnimState.FIRST_APPERE;
				}
				else
				{
                    // メインセルの通常アニメーションに設定
					this.animStateBook = AnimState.DEFAULT_MAIN;
					// The default main state plays at once; FIRST_APPERE is only booked and waits
					// for OnScreen.
					this.ViewChange(this.animStateBook);
				}

                // ビューの見た目情報を作成
				this.mainViewContainer.SetUp(data);

                // アバターのメイン画像取得のトリガー
				this.ChangeMainImage(data.avatarInfo.MasterAvatar.Avatar_id);
			}
            else if (this.data.cellType == CellType.ADD)
            {
                // The add button is used as a MAIN-like clickable cell, so the button tween is
                // enabled for it below.
                this.type = CellType.ADD;

                // アニメーション未再生かつアンロック対象なら解放演出を予約
                if (!this.data.isAnimationEnded && this.data.isAnimationUnlock)
				{
					this.animStateBook = AnimState.UNLOCK;

					// For the unlock animation, the lock view's level text is also filled, as in
					// the LOCK branch.
					this.lockViewContainer.SetUp(data);
				}
				else
				{
					// No unlock is pending, so the plain add state plays at once.
					this.animStateBook = AnimState.DEFAULT_ADD;

					// Viewを変更
					this.ViewChange(this.animStateBook);
				}

				// 追加ボタンのセットアップ
				this.addViewContainer.SetUp(data);
			}
			else
			{
                // Every remaining cell type ends here, including any value outside the three named
                // ones.
                this.type = CellType.LOCK;

                // ロックセルは通常表示
				this.animStateBook = AnimState.DEFAULT_LOCK;

				// The level text is filled before the lock state plays.
				this.lockViewContainer.SetUp(data);
				this.ViewChange(this.animStateBook);
			}

			// LOCK disables the button; MAIN and ADD enable it.
			this.SetStateButtonTween(this.type);
		}

        /// <summary>
        /// セルアニメーション再生用
        /// </summary>
		public void OnScreen()
		{
			// Plays the booked state only while isAnimationEnded is false, so later calls do
			// nothing. A default state booked in SetUp is played again here if the flag was still
			// false, e.g. MAIN with isAnimationApper false plays DEFAULT_MAIN in SetUp and then
			// again here.
			if (!this.data.isAnimationEnded)
			{
				this.ViewChange(this.animStateBook);

				// Marks this row's stored data as played and clears the matching one-time flag
				// below, so a later SetUp with that data books a default state.
				this.data.isAnimationEnded = true;

                // アバター訪れ直後フラグを解除
				if (this.animStateBook == AnimState.FIRST_APPERE)
				{
					this.data.isAnimationApper = false;
				}
				else if (this.animStateBook == AnimState.UNLOCK)
				{
					// 追加ボタンの出現アニメーション時に解除したセル開放フラグを解除
					this.data.isAnimationUnlock = false;
				}
			}
		}
		#endregion

		#region ビュー切り替え

		/// <summary>
		/// The strings must match Animator state names; a state not listed here plays nothing.
		/// </summary>
		void ViewChange(AnimState state)
		{
			if (state == AnimState.DEFAULT_MAIN)
			{

				this.anim.Play("ScrollRowAvatarList_default_Main");
			}
			else if (state == AnimState.DEFAULT_LOCK)
			{

				this.anim.Play("ScrollRowAvatarList_default_Lock");
			}
			else if (state == AnimState.DEFAULT_ADD)
			{

				this.anim.Play("ScrollRowAvatarList_default_Add");
			}
			else if (state == AnimState.FIRST_APPERE)
			{
				this.anim.Play("ScrollRowAvatarList_FirstAppearance");
			}
			else if (state == AnimState.UNLOCK)
			{
				this.anim.Play("ScrollRowAvatarList_Unlock");
			}
		}

		/// <summary>
		/// The cases cover all three CellType values; anything else would leave the button state as
		/// it was.
		/// </summary>
		void SetStateButtonTween( CellType type)
		{
			switch (type)
			{
				case CellType.LOCK:
					buttonTween_.IsButtonEnable_ = false;
					break;

				case CellType.MAIN:
				case CellType.ADD:
					buttonTween_.IsButtonEnable_ = true;
					break;
			}
		}
		#endregion

	}

}
