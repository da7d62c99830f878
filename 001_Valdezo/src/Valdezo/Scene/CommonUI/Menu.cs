/*
 * Drives the common UI menu at the top level. Show, Hide and the two *Animation methods switch it
 * visible or invisible through MenuPanelController, and PlayMenuAnimation opens or closes it by
 * setting the animator bool "isOpen". That bool is also what MenuState_ reads as the open state.
 * Opening turns avatar touch off, and MenuPanelController turns it back on when closing ends,
 * while WaitUntilEndAnimation polls that controller's IsAnimation_ flag. Button handlers refresh
 * badges, toggle the menu, open dialogs or start screen transitions. MenuMoveForgroudDepth and
 * MenuMoveDefaultDepth share menuPanelDic and must be called as a pair.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using Valdezo.AvatarRenderTexture;
using Valdezo.Data;
using Valdezo.Debug;
using Valdezo.Scene.Home.MyPage;
using Valdezo.Scene.HomeDialog;
using Valdezo.Utility;
using DG.Tweening;
using UnityEngine;

namespace Valdezo.Scene.CommonUI
{
    /// <summary>
    /// 共通UIメニューのロジックを扱うクラス.
    /// </summary>
    public class Menu : MonoBehaviour, ICommonUI
    {
        #region Enum

        /// <summary>
        /// メニューの表示状態.
        /// </summary>
        public enum State
        {
            /// <summary>
            /// 非表示.
            /// </summary>
            Hide = 0,

            /// <summary>
            /// 全表示.
            /// </summary>
            Show = 1,

            /// <summary>
            /// メニューのみ表示.
            /// </summary>
            ShowOnlyMenu = 2,
        }
        #endregion

        #region SerializeField

        /// <summary>
        /// Menu本体用Transform.
        /// </summary>
        private Transform trans_;

        /// <summary>
        /// Menu本体用Animator.
        /// </summary>
        [SerializeField]
        private Animator animator_;

        /// <summary>
        /// 共通UIメニューアニメーション用スクリプト.
        /// </summary>
        [SerializeField]
        private MenuPanelController menuPanelController_;

        /// <summary>
        /// 新着情報ボタン大の吹き出し画像.
        /// </summary>
        [SerializeField]
        private UISprite bigInvitationBalloon_;

        /// <summary>
        /// メニュー開閉バッジの操作クラス.
        /// </summary>
        [SerializeField]
        private BigIconBadge menuBadge_;

        /// <summary>
        /// 小さい華七実ボタンオブジェクト.
        /// </summary>
        [SerializeField]
        private GameObject smallHomeButton_;
        #endregion

        #region Private Field

        /// <summary>
        /// Animatorが使用しているフラグ名.
        /// </summary>
        private readonly string MenuAnimatorFlg = "isOpen";

        /// <summary>
        /// メニュー処理中に変更したパネルのDepth保存用辞書.
        /// </summary>
        private Dictionary<UIPanel, int> menuPanelDic = new Dictionary<UIPanel, int>();
        #endregion

        #region Properties

        /// <summary>
        /// メニューのTransformを返す.
        /// </summary>
        private Transform CachedTransform_
        {
            // Caches this component's own Transform on first read, and the Unity null check
            // refills it if the cached reference reads as destroyed.
            get
            {
                if (!trans_)
                {
                    trans_ = transform;
                }
                return trans_;
            }
        }

        /// <summary>
        /// メニュー開閉用animator用プロパティ.
        /// </summary>
        public bool MenuState_ { get { return animator_.GetBool(MenuAnimatorFlg); } }

        /// <summary>
        /// メニューアニメーションの終了確認プロパティ.
        /// </summary>
        public bool IsAnimationDone_ { get { return menuPanelController_.IsAnimation_; } }
        #endregion
        #region Interface

        /// <summary>
        /// Visibleフラグをfalseにする.
        /// </summary>
        public void Hide()
        {
            // Touch is turned back on here because PlayMenuAnimation turns it off, so a menu
            // hidden while open or mid-animation does not leave avatar touch disabled.
            AvatarRenderTextureManager.Instance.isEnableTouch_ = true;
            // MenuPanelController.SetActive(false) only sets the panel and modal layer alpha to 0,
            // so the animator bool and badge states are kept while hidden.
            menuPanelController_.SetActive(false);
            smallHomeButton_.SetActive(false);
        }

        /// <summary>
        /// Visibleフラグをtrueにする.
        /// </summary>
        /// <param name="target">最終的な共通UIの表示状態.</param>
        public void Show(DisplayStatus target)
        {
            // A Hide target leaves everything unchanged here, whereas HideAnimation hides the
            // panel and button for the same target.
            if (target.menu_ == State.Hide)
            {
                return;
            }

            menuPanelController_.SetActive(true);

            // ShowOnlyMenu returns before the small home button is touched, so the button keeps
            // its previous visibility; ShowAnimation hides it for this state instead.
            if (target.menu_ == State.ShowOnlyMenu)
            {
                return;
            }

            smallHomeButton_.SetActive(true);
        }

        /// <summary>
        /// メニューボタンにバッジを表示させるかを決める.
        /// </summary>
        /// <param name="isBalloon">吹き出しを表示させるかどうか.</param>
        public void SetMenuBadge(bool isBalloon = false)
        {
            // 各ボタンのバッジ表示を設定
            bool isBadgeShow = menuPanelController_.SetIconBadge();
            // Both refresh calls also update their own buttons' badges as a side effect, so both
            // always run before the combined menu badge is set.
            bool isBadgeShowGift = menuPanelController_.SetGiftBadge();

            // メニューボタンにアイコンバッジを設定
            menuBadge_.SetIconBadge(isBadgeShowGift, isBadgeShow);
            // With the default false the large balloon keeps its current state; OnMenuButton uses
            // the default, so toggling the menu never changes it.
            if (isBalloon)
            {
                // 新着情報ボタンの大きい吹き出しを表示
                if (BrowseUtility.IsShowBadge(BadgeCategory.CenterGirlInvite) > 0)
                {
                    // IsShowBadge returns a count, and any positive count shows the balloon.
                    bigInvitationBalloon_.gameObject.SetActive(true);
                }
                else
                {
                    bigInvitationBalloon_.gameObject.SetActive(false);
                }
            }
        }

        /// <summary>
        /// メニューボタンのバッジを非表示にする.
        /// </summary>
        public void HideMenuBadge()
        {
            menuBadge_.HideIconBadge();
        }

        /// <summary>
        /// 新着情報ボタンの大きい吹き出し画像を非表示にする.
        /// </summary>
        public void HideBigInvitationBalloon()
        {
            bigInvitationBalloon_.gameObject.SetActive(false);
        }
        #endregion

        #region Local Public Interface

        /// <summary>
        /// インスタンス破棄のための隠れ処理.
        /// </summary>
        /// <param name="current">隠れた後の共通UIの表示状態.</param>
        /// <param name="target">隠れる前の共通UIの表示状態.</param>
        public Tweener HideAnimation(DisplayStatus current, DisplayStatus target)
        {
            // Only a Hide target does anything, and it acts at once with no tween; null is always
            // returned, so callers must accept a null Tweener.
            switch (target.menu_)
            {
                case State.Hide:
                    menuPanelController_.SetActive(false);
                    smallHomeButton_.SetActive(false);
                    break;
                case State.Show:
                    break;
                case State.ShowOnlyMenu:
                    break;
            }
            return null;
        }

        /// <summary>
        /// 表示にする処理.
        /// </summary>
        /// <param name="current">表示される前の共通UIの表示状態.</param>
        /// <param name="target">表示された後の共通UIの表示状態.</param>
        public Tweener ShowAnimation(DisplayStatus current, DisplayStatus target)
        {
            // Show turns on both the menu panel and the small home button, ShowOnlyMenu turns on
            // the panel and hides the button, and Hide changes nothing; null is returned as in
            // HideAnimation.
            switch (target.menu_)
            {
                case State.Hide:
                    break;
                case State.Show:
                    menuPanelController_.SetActive(true);
                    smallHomeButton_.SetActive(true);
                    break;
                case State.ShowOnlyMenu:
                    menuPanelController_.SetActive(true);
                    smallHomeButton_.SetActive(false);
                    break;
            }
            return null;
        }

        /// <summary>
        /// 現在のメニューの開閉状態から逆の状態にメニューを開閉させるメソッド.
        /// 背面タップで使用してます。
        /// </summary>
        /// <returns>アニメーションが流れた場合はtrue,アニメーションが流れなかった場合はfalse.</returns>
        public bool PlayMenuAnimation()
        {
            // Toggles by negating the animator bool: while "isOpen" is false this asks to open,
            // and the reverse.
            return PlayMenuAnimation(!MenuState_);
        }

        /// <summary>
        /// メニューをアニメーションさせるメソッド.
        /// パラメータによってメニューを開く、閉じるを判定する.
        /// </summary>
        /// <param name="isOpen">trueならメニューを開く、falseならメニューを閉じる.</param>
        /// <returns>アニメーションが流れた場合はtrue,アニメーションが流れなかった場合はfalse.</returns>
        public bool PlayMenuAnimation(bool isOpen)
        {
            // 開閉状態とパラメータのisOpenが一致したら、何もしない
            if (MenuState_ == isOpen)
            {
                // Already in the requested state, so no sound is played, the touch flag is
                // untouched and the animator is not set; false tells callers nothing will play.
                return false;
            }

            // バックキー処理中の場合は、SE出す
            if (GameManager.Instance_.IsInProcessBackKey)
            {
                // OnMenuButton plays the same slide sound before calling in, so only the back-key
                // path plays it here, which avoids a double sound on a tap.
                MainSoundManager.Instance_.PlaySE(SeConst.SimpleSlide, null);
            }

            // Touch stays off until MenuPanelController's EndCloseAnimation or SetClose turns it
            // back on.
            AvatarRenderTextureManager.Instance.isEnableTouch_ = false;
            // MenuState_ reads this same parameter, so from this line the menu counts as open or
            // closed even before the animation has played.
            animator_.SetBool(MenuAnimatorFlg, isOpen);
            return true;
        }

        /// <summary>
        /// メニューアニメーションの終了を待つ.
        /// </summary>
        /// <returns>IEnumerator.</returns>
        public IEnumerator WaitUntilEndAnimation()
        {
            // IsAnimationDone_ returns the panel controller's IsAnimation_, which is true while an
            // open or close animation runs, so this yields one frame at a time until it turns
            // false and ends at once if nothing is animating.
            while (IsAnimationDone_)
            {
                yield return null;
            }
        }
        #endregion

        #region NGUI Event Method

        /// <summary>
        /// メニュー開閉ボタンのOnClickのイベントメソッド.
        /// </summary>
        public void OnMenuButton()
        {
            MainSoundManager.Instance_.PlaySE(SeConst.SimpleSlide, null);
            // Badges are refreshed before toggling, so the menu shows current counts as it opens.
            SetMenuBadge();

            PlayMenuAnimation();
        }

        /// <summary>
        /// 設定ボタンのOnClickのイベントメソッド
        /// </summary>
        public void OnSettingButton()
        {
            MainSoundManager.Instance_.PlaySE(SeConst.Ok, null);

            // The callback given as the dialog's special action reopens the menu and is tied to
            // AfterTapTimingScene; OpenMenuDialog ignores this call while a menu dialog exists or
            // is still being created.
            CommonUIManager.Instance_.MenuDialogController_.OpenMenuDialog(
                HomeDialogDisplay.SettingsTop,
                () =>
                {
                    PlayMenuAnimation(true);
                },
                null,
                new SpesialProcessInTargetDisplay[]
                {
                    SpesialProcessInTargetDisplay.AfterTapTimingScene
                });
        }

        /// <summary>
        /// マイページボタンのOnClickのイベントメソッド.
        /// </summary>
        public void OnMyPageTransitionButton()
        {
            MainSoundManager.Instance_.PlaySE(SeConst.Ok, null);

            GameManager.Instance_.FadeTransitionDisplay(
                GameManager.Displays.MyPageTop,
                Color.black,
                true,
                null);
        }

        /// <summary>
        /// プレゼントボタンのOnClickのイベントメソッド.
        /// </summary>
        public void OnGiftTransitionButton()
        {
            MainSoundManager.Instance_.PlaySE(SeConst.Ok, null);

            // Same black fade as the My Page button, differing only in the target display.
            GameManager.Instance_.FadeTransitionDisplay(
                GameManager.Displays.GiftTop,
                Color.black,
                true,
                null);
        }

        /// <summary>
        /// メッセージボタンのOnClickのイベントメソッド.
        /// </summary>
        public void OnMessageTransitionButton()
        {
            // Unlike the other buttons, no sound is played here before the dialog is opened.
            NewsInformationDialog.OpenDialog();
        }

        /// <summary>
        /// メニューのパネルをフォアグラウンドに持ってくるメソッド.
        /// </summary>
        public void MenuMoveForgroudDepth()
        {
            // インスタンスが保存している移動前のパネルのデータをクリア.
            menuPanelDic.Clear();

            // runtimemenu以下のすべてのpanelを感知
            UIPanel[] menuObjectPanelArray = CachedTransform_.GetComponentsInChildren<UIPanel>(true);

            // menuパネルを前に持ってくる
            for (int i = 0; i < menuObjectPanelArray.Length; i++)
            {
                // Saved depths are cleared first, then every UIPanel below this object, inactive
                // ones included, has its original depth stored and is raised by 50; for example
                // depth 10 is saved and becomes 60. Calling this twice without
                // MenuMoveDefaultDepth in between saves the already raised values, so the later
                // restore returns only to those.
                menuPanelDic.Add(menuObjectPanelArray[i], menuObjectPanelArray[i].depth);
                menuObjectPanelArray[i].depth = menuObjectPanelArray[i].depth + 50;
            }
        }

        /// <summary>
        /// 操作したメニューパネルのdepth値をもとに戻すメソッド.
        /// </summary>
        public void MenuMoveDefaultDepth()
        {
            // メニューを開いた時に塗り替えた各panelのdepthを元に戻す.
            foreach (KeyValuePair<UIPanel, int> menuPanelPair in menuPanelDic)
            {
                // Each panel gets its saved value back rather than depth minus 50, so any depth
                // change made to these panels in between is overwritten.
                menuPanelPair.Key.depth = menuPanelPair.Value;
            }

            // 参照破棄
            menuPanelDic.Clear();
        }
        #endregion
    }
}
