/*
 * Episode-list display whose lifecycle coroutines all finish at once. Only OnActivateComplete does
 * work, by calling SetUp. SetUp resets the marquee, fills the board plate from
 * AvatarSceneManager.targetAvatarData, and activates the episode scroll view. It then checks
 * whether this avatar's prologue has been browsed before. The first time, it records the prologue
 * in the browse history and opens the prologue dialog through the same path as the prologue
 * button.
 */
using System.Collections;
using Valdezo.Scene.Avatar.ScrollView;
using UnityEngine;
using System.Collections.Generic;
using Valdezo.Debug;


namespace Valdezo.Scene.Avatar.EpisodeList
{
    /// @class AvatarEpisodeListDisplay
    /// @brief アバターエピソードリストディスプレイ
    /// @attention このスクリプトはエピソードリストのパネルに取り付けて使用してください
    public sealed class AvatarEpisodeListDisplay : AvatarDisplayBase
    {
        #region SerializeFields
        /// @brief スクロールビューエピソード
        [SerializeField] Valdezo.Scene.Avatar.ScrollView.ScrollViewAvatarEpisode scrollViewAvatarEpisode;
        /// @brief ボード(キャラ情報)プレート
        [SerializeField] Valdezo.Scene.Avatar.Parts.AvatarBoardPlate avatarBoardPlate;
        #endregion

#pragma warning disable 1998
        /// @brief アクティベートの開始
        public override IEnumerator OnActivateStart()
        {
            // Nothing to prepare before activation.
            yield break;
        }

        /// @brief アクティベートの終了
        public override IEnumerator OnActivateComplete()
        {
            // Setup runs only after activation completes, so the panel is filled each time the
            // display is shown.
            SetUp();
            yield break;
        }

        /// @brief ディアクティベートの開始
        public override IEnumerator OnDeactivateStart()
        {
            // Nothing to do when deactivation starts.
            yield break;
        }

        /// @brief ディアクティベートの終了
        public override IEnumerator OnDeactivateComplete()
        {
            // Nothing to do when deactivation completes.
            yield break;
        }

        /// @brief ディスプレイ種別
        protected override GameManager.Displays Displays_ { get { return GameManager.Displays.Avatar_EpisodeList; } }

#pragma warning restore 1998

        /// @brief セットアップ
        private void SetUp()
        {
            // The marquee is reset before the board and list are filled.
            ResetMarquee();
            avatarBoardPlate.SetUp(AvatarSceneManager.targetAvatarData.targetPlayerAvatarInfo);
            scrollViewAvatarEpisode.PanelActivate();
            // Runs last, so a dialog opened on first view appears over an already-filled panel.
            CheckPrologue();
        }

        /// @brief マーキー枠のリセット 
        private void ResetMarquee()
        {
            // Uses the same parameter order as the MensHeart display. This call differs by using
            // the scrolling Marquee text type, left alignment, a fade in/out action, and an
            // extension range of 340 to 1266.
            Marquee_.resetMarqueeFrame(
                 new Vector4(0f, 969f, 1920f, 112f),
                 new Vector3(0.75f, 0.2f, 0.8f),
                 340f,
                 1266f,
                 CommonUI.Marquee.textType.Marquee,
                 CommonUI.Marquee.textAline.Left,
                 CommonUI.Marquee.actionType.FadeInFadeOut,
                 -1,
                 10,
                 34
                 );
        }

        /// @brief プロローグボタンを押下した時
        public void OnPrologueButton()
        {
            // Master prologue data is looked up by the target avatar's id.
            MasterEpisodePrologue masterEpisodePrologue = Valdezo.Utility.FindData.GetMasterEpisodePrologue(AvatarSceneManager.targetAvatarData.targetPlayerAvatarInfo.AvatarInfo.AvatarId);
            // Without master data for this avatar the button does nothing: no dialog and no sound.
            if (masterEpisodePrologue != null)
            {
                var dialog = OpenDialog<Valdezo.Dialog.Avatar.AvatarEpisodePrologueDialog>(Valdezo.Dialog.Avatar.AvatarEpisodePrologueDialog.PREFAB_PATH);
                // The sound and the dialog setup happen only if the dialog actually opened.
                if (dialog != null)
                {
                    MainSoundManager.Instance_.PlaySE(SeConst.PopupOpen);
                    dialog.SetUp(masterEpisodePrologue);
                }
            }
        } 

        /// @brief プロローグを確認したことあるか調べ、新規であればプロローグを表示する
        private void CheckPrologue()
        {
            // IsNew is queried per avatar id and browse kind, so each avatar triggers this
            // auto-open once.
            if (Valdezo.Utility.BrowseUtility.IsNew(AvatarSceneManager.targetAvatarData.targetPlayerAvatarInfo.AvatarInfo.AvatarId, Valdezo.Utility.Browse.Prologue))
            { 
                // History is written before the dialog opens, so the next activation does not
                // reopen it. It is written even when no master prologue exists and nothing is
                // shown.
                Utility.BrowseUtility.AddHistory(AvatarSceneManager.targetAvatarData.targetPlayerAvatarInfo.AvatarInfo.AvatarId, Utility.Browse.Prologue);
                OnPrologueButton();
            }
        }
    }
}
