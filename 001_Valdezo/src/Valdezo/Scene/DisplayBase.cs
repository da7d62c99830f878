/*
 * Defines the base for each screen (Display) that GameManager switches between, plus the
 * DisplayStatus struct. DisplayStatus holds a screen's scene, header, menu, background, BGM and
 * avatar settings. In Awake each display registers itself with GameManager under the enum value
 * its subclass returns, runs the OnAwake hook and then deactivates all of its direct children, so
 * every display starts hidden. The protected properties hand subclasses the shared UI parts held
 * by CommonUIManager. The virtual members are default hooks for transitions, scripts, avatar
 * loading and the back button, and each does nothing or only forwards the call.
 */
using UnityEngine;
using System.Collections;
using Valdezo.Scene.CommonUI.PopUpDefinition;
using Valdezo.Scene.CommonUI;

namespace Valdezo.Scene
{
    /// <summary>
    /// 各Displayの親クラス
    /// 各Displayの実装クラスでは
    /// OnActivateStart, OnActivateComplete, OnDeactivateStart, OnDeactivateComplete
    /// が実装されていなければならない。
    /// </summary>
    public abstract class DisplayBase : MonoBehaviour
    {
        /// <summary>
        /// 派生クラスが返す、DisplayのEnumの値
        /// </summary>
        abstract protected GameManager.Displays Displays_ { get; }

        public abstract IEnumerator OnActivateStart();
        public abstract IEnumerator OnActivateComplete();
        public abstract IEnumerator OnDeactivateStart();
        public abstract IEnumerator OnDeactivateComplete();

        /// <summary>
        /// Each of these properties reads CommonUIManager.Instance_ on every access instead of
        /// caching the result. They always return the current instance's part, and that instance
        /// must exist whenever one of them is called.
        /// </summary>
        protected CommonUI.Menu Menu_
        {
            get { return CommonUI.CommonUIManager.Instance_.Menu_; }
        }
        protected Marquee Marquee_
        {
            get { return CommonUI.CommonUIManager.Instance_.Marquee_; }
        }
        protected UserStatusHeader UserStatusHeader_
        {
            get { return CommonUI.CommonUIManager.Instance_.UserStatusHeader_; }
        }
        protected DisplayHeader DisplayHeader_
        {
            get { return CommonUI.CommonUIManager.Instance_.DisplayHeader_; }
        }
        protected PopUp PopUp_
        {
            get { return CommonUI.CommonUIManager.Instance_.PopUp_; }
        }
        protected Background Background_
        {
            get { return CommonUI.CommonUIManager.Instance_.Background_; }
        }
        protected Modal Modal_
        {
            get { return CommonUI.CommonUIManager.Instance_.Modal_; }
        }
        protected Valdezo.Scene.CommonUI.Curtain Curtain_
        {
            get { return CommonUI.CommonUIManager.Instance_.Curtain_; }
        }
        protected Valdezo.Scene.CommonUI.CommonNotification CommonNotification_        
        {
            get { return CommonUI.CommonUIManager.Instance_.CommonNotification_; }
        }
        /// <summary>
        /// The default transition, script-end and avatar-load hooks finish at once without doing
        /// anything, so a subclass overrides only the ones it needs.
        /// </summary>
        public virtual IEnumerator OnTransitionEnd()
        {
            yield break;
        }

        public virtual void OnScriptEnd(int scriptId)
        {
        }

        /// <summary>
        /// アバター表示読み込み完了コールバック
        /// </summary>
        public virtual IEnumerator OnAvatarLoadEnded()
        {
            yield break;
        }

        /// <summary>
        /// Awakeから呼ばれる独自処理
        /// </summary>
        virtual protected void OnAwake()
        {

        }

        /// <summary>
        /// Backボタンが押された時
        /// デフォルトはDisplayHeaderのボタン事前に存在している場合呼び出される
        /// </summary>
        virtual protected void OnBackButtonEvent() { }


        /// <summary>
        /// OnActivateStart前にやりたかったらここに書く
        /// </summary>
        public virtual void OnActivateStartBefore() { }

        /// <summary>
        /// OnDeactivateComplete後にやりたかったCommonUI関係があったらここに書く
        /// </summary>
        public virtual void OnDeactivateCompleteAfter() { }

        /// <summary>
        /// Awake呼び出しで共有オブジェクトであるGameManagerを動作させる
        /// active状態で誕生しない＝全Displayはactive可能状態の"ブツ"であり
        /// GameManagerの状態遷移通知を受けることでactiveになる必要がある
        /// Displayが同時に複数activaeになり得るのはpopup前を残したい時や
        /// 前の画面を残したい時だけに限られる
        /// </summary>
        void Awake()
        {
            // Registering before OnAwake means GameManager already holds this display while the
            // subclass hook runs. Displays_ is read here during Awake, so its override must not
            // depend on state that is set later.
            GameManager.Instance_.RegistDisplayRef(Displays_, this);
            OnAwake();
            // Hiding comes after OnAwake, so any child that a subclass enables in OnAwake is still
            // switched off.
            SetActive(false);
        }


        /// <summary>
        /// ボタンやStatusBarにアクティブを通して押せなくしておく
        /// </summary>
        public virtual void SetActive(bool isActive)
        {
            // Only direct children are toggled. The display object itself stays active, so scripts
            // on it, including Update, keep running while the display is hidden.
            foreach (Transform otherTransform in transform)
            {
                otherTransform.gameObject.SetActive(isActive);
            }
        }
        /// <summary>
        /// The Display argument is not used; the default only forwards the call to the shared
        /// DisplayHeader.
        /// </summary>
        public virtual void TouchBackButtonOnHard(GameManager.Displays Display)
        {
            //中で呼び出し条件を判定している
            DisplayHeader_.CallBackButtonEvent();
        }
        /// <summary>
        /// The default returns true for any target display.
        /// </summary>
        public virtual bool CheckBeforeTransition(GameManager.Displays Display)
        {
            return true;
        }


        /// <summary>
        /// オープン中のダイアログがないかチェック
        /// </summary>
        /// <returns>true: ダイアログが開いてる, false: 開いてない</returns>
        protected bool IsOpenDialogs()
        {
            // Either an open PopUp or any active dialog in DialogsManager counts, so both must be
            // closed for this to return false.
            if (PopUp_.IsShow() || CommonUIManager.Instance_.DialogsManager_.IsDialogActive)
            {
                return true;
            }

            return false;
        }
    }
	//画面遷移パラメータ
	public struct DisplayStatus
	{
		//シーン
		public GameManager.Scenes scenes_;
		//ヘッダー表示設定
		public CommonUI.UserStatusHeader.State userStatusHeader_;
		//共通背面（前の画面を表示したまま重なるときに使う）
		public bool headerBackVisible_;
		//ヘッダー表示設定
		public CommonUI.DisplayHeaderSetting displayHeader_;
		//フッター
		public CommonUI.Menu.State menu_;
        //バックグラウンド画像
        public int BackgoundImageID;
        //バックグラウンド画像にブラーを掛けるか
        public bool BackgoundImageBlur;
        //BGM
        public string DisplayBGMNameEvening;
        public string DisplayBGMNameNight;
		//アバター表示状態
		public CommonUI.AvatarTexture.State avatarState;
		//アバター表示設定
		public CommonUI.AvatarSetting avatarSetting;

        /// <summary>
        /// The last four parameters are optional. When they are omitted, the background id is 0,
        /// blur is off and the default evening and night BGM names apply.
        /// </summary>
        public DisplayStatus(
            GameManager.Scenes scenes,
            CommonUI.UserStatusHeader.State userStatusHeader,
            bool headerBackVisible,
            CommonUI.DisplayHeaderSetting displayHeader,
            CommonUI.Menu.State menu,
            CommonUI.AvatarTexture.State avatarState,
            CommonUI.AvatarSetting avatarSetting,
            int background_image_id = 0,
            bool background_image_blur = false,
            string display_bgm_evening = "bgm_002_home",
            string display_bgm_night = "bgm_011_home2")
        {
            scenes_ = scenes;
            userStatusHeader_ = userStatusHeader;
            headerBackVisible_ = headerBackVisible;
            displayHeader_ = displayHeader;
            menu_ = menu;
            BackgoundImageID            = background_image_id;
            BackgoundImageBlur          = background_image_blur;
            DisplayBGMNameEvening       = display_bgm_evening;
            DisplayBGMNameNight         = display_bgm_night;
            this.avatarState            = avatarState;
            this.avatarSetting          = avatarSetting;
        }

        public override string ToString()
        {
            // headerBackVisible_ and avatarSetting are not part of this text.
            return string.Format(
                "{0}, {1}, {2}, {3}, {4}, {5}, {6}, {7}, {8}",
                "scenes_ : "             + scenes_,
                "userstatusheader_ : "     + userStatusHeader_,
                "displayHeader_ : "    + displayHeader_.ToString(),
                "menu_ : "         + menu_,
                "avatarState : "           + avatarState,
                "background_image_id : " + BackgoundImageID.ToString(),
                "background_image_blur : " + BackgoundImageBlur.ToString(),
                "DisplayBGMNameEvening : " + DisplayBGMNameEvening,
                "DisplayBGMNameNight : " + DisplayBGMNameNight);
        }
    }
}
