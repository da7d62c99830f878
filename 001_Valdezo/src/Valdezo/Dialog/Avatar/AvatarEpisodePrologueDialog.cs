/*
 * Dialog showing an avatar episode's prologue text. The scroll panel is hidden from OnAwake
 * onward. It is shown only once the base open animation reports completion and hidden again when
 * the base close completes, so the text area appears only while the dialog is fully open. SetUp
 * fills the label from a MasterEpisodePrologue after converting its special tags.
 */
using System;
using UnityEngine;
using Valdezo.Scene;
using Valdezo.Scene.Avatar.Episode;

namespace Valdezo.Dialog.Avatar
{
    /// <summary>
    /// アバターエピソードのプロローグ部分のダイアログ
    /// </summary>
    [DisallowMultipleComponent]
    public class AvatarEpisodePrologueDialog : DialogBase {
        
        /// <summary>
        /// プロローグの文章を表示するUILabel
        /// </summary>
        [SerializeField]
        private UILabel prologueText_;
        
        /// <summary>
        /// ダイアログに移るまでの演出に利用するため、
        /// オープン時にObjectを有効にする。
        /// </summary>
        [SerializeField]
        private UIPanel scrollView_;

        /// <summary>
        /// PREFAB_PATH
        /// </summary>
        public static readonly string PREFAB_PATH = "Prefab/Dialog/Dialogs/Avatar/AvatarEpisodePrologueDialog";

        /// <summary>
        /// 初期化処理
        /// </summary>
        protected override void OnAwake() {
            base.OnAwake();
            // Hidden from the start so the panel is not visible during the opening animation.
            scrollView_.cachedGameObject.SetActive(false);
        }

        /// <summary>
        /// 生成した時の処理
        /// </summary>
        public override void OnCreate()
        {
            
        }
        
        public void SetUp(MasterEpisodePrologue master)
        {
            // A null master or an empty prologue leaves the label's existing text unchanged.
            if (master == null) {
                return;
            }
            if (!string.IsNullOrEmpty(master.Prologue)) {
                prologueText_.text = MessageConverter.ConvertSpecialTag(master.Prologue);
            }
        }


        /// <summary>
        /// ダイアログを開く.
        /// </summary>
        /// <param name="complete">開き終わったら</param>
        /// <param name="beforeAnimation">開く前に</param>
        /// <param name="isPlayOpenSe">オープンSEを再生するか</param>
        public override void OpenDialog(Action complete, Action beforeAnimation, bool isPlayOpenSe = false)
        {
            // The panel is activated before the caller's complete callback runs, so that callback
            // can rely on it being active; a null complete is allowed.
            base.OpenDialog(() =>
            {
                scrollView_.cachedGameObject.SetActive(true);
                if (complete != null)
                    complete();
            }, beforeAnimation, isPlayOpenSe);
        }

        public override void CloseDialog(Action complete, Action beforeHide, bool isPlayCloseSe = false)
        {
            // Close works the same way: the panel is deactivated first, then the caller's callback
            // runs.
            base.CloseDialog(() =>
            {
                scrollView_.cachedGameObject.SetActive(false);
                if (complete != null)
                    complete();
            }, beforeHide, isPlayCloseSe);
        }
    }
}
