/*
 * Shows a beginner popup whose three images are loaded under popup id 25 into a cache container of
 * its own, and clears that container when the dialog finishes closing. The close callback comes
 * from InitData rather than from the open call, and the close button is wired to OnCloseButton in
 * OnAwake. Opening hides the animator parent, starts the texture loads, and re-enables the
 * animator parent only in the base open-complete callback before running the caller's complete
 * action. Closing by button or hardware back goes through the CloseDialog override with the stored
 * callback as its complete action, so the cache is cleared before that callback runs.
 */
using System;
using UnityEngine;
using Valdezo.Common;
using Valdezo.Scene;

namespace Valdezo.Dialog.Beginner
{
    /// <summary>
    /// MVの変更点を紹介
    /// </summary>
    /// <see cref="BeginnerPopupSystem"/>
    public class BeginnerMusicVideoPopup : BaseDialog
    {
        /// <summary>
        /// UITexture用のキー
        /// </summary>
        private const string TextureCacherKey = "BeginnerMusicVideoPopup";

        [UnityEngine.HeaderAttribute("閉じるボタン")][SerializeField] private UIButton closeButton_;
        [UnityEngine.HeaderAttribute("背景画像")][SerializeField] private UITextureCacher backTexture_;
        [UnityEngine.HeaderAttribute("プチガール画像")][SerializeField] private UITextureCacher petiteGirlTexture_;
        [UnityEngine.HeaderAttribute("吹き出し画像")][SerializeField] private UITextureCacher balloonTexture_;
        [UnityEngine.HeaderAttribute("Animator親オブジェクト")][SerializeField] private GameObject animatorParent_;

        private System.Action closeAction_;

        public override void OpenDialog(Action complete, Action beforeAnimation, bool isPlayOpenSe = false)
        {
            // The animator parent is kept inactive until the base open completes, so its
            // animations start only once the dialog is fully shown.
            this.animatorParent_.SetActive(false);
            this.SetupTexture();
            base.OpenDialog(
                () =>
                {
                    this.animatorParent_.SetActive(true);
                    Utility.Utility.ExecuteAction(complete);
                }, 
                beforeAnimation, 
                isPlayOpenSe
            );
        }

        public override void CloseDialog(Action complete, Action beforeHide, bool isPlayCloseSe = false)
        {
            base.CloseDialog(
                () =>
                {
                    // Clearing is done in the close-complete callback, after the dialog has
                    // finished hiding, and before the caller's complete action runs.
                    TextureCacher.ClearByKey(BeginnerMusicVideoPopup.TextureCacherKey);  
                    Utility.Utility.ExecuteAction(complete);
                }, 
                beforeHide, 
                isPlayCloseSe
            );
        }


        protected override void OnAwake()
        {
            // EventDelegate.Set replaces the button's existing onClick handlers with this one.
            EventDelegate.Set(this.closeButton_.onClick, OnCloseButton);
        }

        /// <summary>
        /// ハード戻るボタン
        /// </summary>
        public override void TouchBackButtonOnHard()
        {
            this.OnCloseButton();
        }

        /// <summary>
        /// データ初期化
        /// </summary>
        public void InitData(Action closeAction)
        {
            // Must be called before the popup is closed for a callback to run; until then
            // closeAction_ is null.
            this.closeAction_ = closeAction;
        }

        /// <summary>
        /// 画像取得開始
        /// </summary>
        private void SetupTexture()
        {
            // Every cacher gets its container key set before LoadTexture, so all three textures
            // land in the container that CloseDialog later clears.
            const int PopupId = 25;
            
            this.backTexture_.ContainerKey_ = BeginnerMusicVideoPopup.TextureCacherKey;
            this.petiteGirlTexture_.ContainerKey_ = BeginnerMusicVideoPopup.TextureCacherKey;
            this.balloonTexture_.ContainerKey_ = BeginnerMusicVideoPopup.TextureCacherKey;
            this.backTexture_.LoadTexture(PopupId.ToString());
            this.petiteGirlTexture_.LoadTexture(PopupId.ToString());
            this.balloonTexture_.LoadTexture(PopupId.ToString());
        }

        /// <summary>
        /// 閉じるボタン
        /// </summary>
        private void OnCloseButton()
        {
            // Passes true for isPlayCloseSe, so the close sound is played through the base close
            // rather than here.
            this.CloseDialog(closeAction_, null, true);
        }
    }
}
