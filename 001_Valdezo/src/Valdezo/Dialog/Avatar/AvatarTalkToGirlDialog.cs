/*
 * Offers to level up the target avatar in exchange for gal. SetUp hands the avatar to
 * ViewContainer, which fills the three requirement icons and shows the required and owned gal. It
 * also sets the dialog's mode by comparing the cost with the player's gal. A befriend click in
 * LevlUp mode sends the level-up request and reports success to the caller through
 * apiSuccessCallback; in any other mode it fades to the music select screen. Once CloseSetUp has
 * run, further clicks are ignored.
 */
#region using
using System;
using Valdezo.Avatar;
using Valdezo.Common;
using Valdezo.Scene;
using UnityEngine;
#endregion using

namespace Valdezo.Dialog.Avatar
{
    public sealed class AvatarTalkToGirlDialog : DialogBase
    {
        #region constant

        public static readonly string PREFAB_PATH = @"Prefab/Dialog/Dialogs/Avatar/AvatarTalkToGirlDialog";

        // リソース消費するかどうか
        enum DialogMode
        {
            /// <summary>
            /// INVALID is the default until ViewContainer.SetUp assigns LevlUp or Lack. It stays
            /// INVALID if that setup returns early.
            /// </summary>
            INVALID,
            LevlUp,
            Lack
        }

        #endregion constant

        #region variable
        private DialogMode dialogMode;
        [SerializeField]
        private ViewContainer container;
        #endregion variable

        #region delegate

        public delegate void ApiSuccessCallback(AvatarTalkToGirlDialog dialog);

        /// <summary>
        /// Called with this dialog once the level-up request succeeds; the caller can leave it
        /// null.
        /// </summary>
        public ApiSuccessCallback apiSuccessCallback;

        /// <summary>
        /// Set by CloseSetUp; after that OnClickBefriendButton returns at once.
        /// </summary>
        private bool isClosing = false;

        #endregion delegate

        #region public
        public override void OnCreate()
        {
        }

        public void SetUp(ApiSuccessCallback callback)
        {

            apiSuccessCallback = callback;
            // Reads the target avatar from AvatarSceneManager, so that avatar has to be chosen
            // before SetUp is called.
            container.SetUp(this, Scene.Avatar.AvatarSceneManager.targetAvatarData.targetPlayerAvatarInfo);
        }
        #endregion public

        #region validation
        bool Valid()
        {
            if (!container.Valid())
            {
                Debug.Log.Error("container is not valid.");
                return false;
            }
            return true;
        }

        void OnValidate()
        {
            // Editor-only check of the serialized references: it is skipped in play mode and while
            // the dialog object is inactive.
            if (Application.isPlaying)
            {
                return;
            }

            if (!NGUITools.GetActive(this))
            {
                return;
            }

            Valid();
        }
        #endregion validation

        #region action
        /// <summary> 仲良くなるボタンをクリック </summary>
        public void OnClickBefriendButton()
        {
            if (isClosing)
            {
                return;
            }

            // Any mode other than LevlUp, including INVALID, takes the else branch and fades to
            // the music select screen.
            if (dialogMode == DialogMode.LevlUp)
            {
                // Marks the dialog's close sound as Silent; the OK sound is played here instead.
                dialogCloseSeType = DialogBase.DialogCloseSeType.Silent;
                MainSoundManager.Instance_.PlaySE(SeConst.Ok, null);
                ApiLevelUpCall();
            }
            else {
                MainSoundManager.Instance_.PlaySE(SeConst.Ok, null);
                GameManager.Instance_.FadeTransitionDisplay(GameManager.Displays.MusicSelectRotate, Color.black, false);
            }
        }

        private void ApiLevelUpCall()
        {
            var param = new RequestAvatarLevelup();
            // The request carries only the player's avatar id.
            param.PlayerAvatarId = Scene.Avatar.AvatarSceneManager.targetAvatarData.targetPlayerAvatarInfo.AvatarInfo.PlayerAvatarId;

            ApiManager.Instance.AvatarLevelup(param, ApiLevelUpSuccess);
        }

        void ApiLevelUpSuccess()
        {
            
            // 呼び出し元へ通知
            if (apiSuccessCallback != null)
            {
                // The dialog is passed back so the caller can close it or read from it.
                apiSuccessCallback(this);
            }
        }
        #endregion action

        #region public
        public void CloseSetUp()
        {
            // Used to block further button clicks once closing has started.
            isClosing = true;
        }
        #endregion public

        /// <summary>
        /// 表示に関する部分だけ処理をする
        ///
        /// View / Model / Logic の view に絡む処理をする
        /// </summary>
        [Serializable]
        sealed class ViewContainer
        {
            #region field

            [SerializeField]
            UILabel requireGalText;

            [SerializeField]
            UILabel haveGalText;

            [SerializeField]
            UILabel haveRedGalText;

            [SerializeField]
            RequireIconContainer[] requireIconContainerList;

            [SerializeField]
            UIWidget talkEnableButton;

            [SerializeField]
            UIWidget talkDisableButton;

            [SerializeField]
            UIWidget alertText;

            [SerializeField]
            UITextureCacher avatarTexture;

            #endregion field

            #region validation

            public bool Valid()
            {
                if (requireGalText == null)
                {
                    Debug.Log.Error("requireGalText is not set.");
                    return false;
                }

                if (haveGalText == null)
                {
                    Debug.Log.Error("haveGalText is not set.");
                    return false;
                }

                if (haveRedGalText == null)
                {
                    Debug.Log.Error("haveRedGalText is not set.");
                    return false;
                }

                // Exactly three icon containers are required, and each must be set.
                if (requireIconContainerList.Length != 3)
                {
                    Debug.Log.Error("requireIconContainerList requrie size = 3");
                    return false;
                }

                foreach (var itr in requireIconContainerList)
                {
                    if (itr == null)
                    {
                        Debug.Log.Error("requireIconContainerList container is not set.");
                        return false;
                    }
                }

                if (talkEnableButton == null)
                {
                    Debug.Log.Error("talkEnableButton is not set.");
                    return false;
                }

                if (talkDisableButton == null)
                {
                    Debug.Log.Error("talkDisableButton is not set.");
                    return false;
                }

                if (alertText == null)
                {
                    Debug.Log.Error("alertText is not set.");
                    return false;
                }

                if (avatarTexture == null)
                {
                    Debug.Log.Error("avatarTexture is not set.");
                    return false;
                }

                return true;
            }

            #endregion validation

            #region public
            public void SetUp(AvatarTalkToGirlDialog avatarTalkToGirlDialog, PlayerAvatarInfo avatarInfo)
            {
                if (avatarTalkToGirlDialog == null)
                {
                    Debug.Log.Error("avatarTalkToGirlDialog is null.");
                    return;
                }

                if (avatarInfo == null)
                {
                    Debug.Log.Error("avatarInfo is null");
                    return;
                }

                // Skill
                var skillIndex = 0;
                PlayerMasterAvatarLevelup playerMasterAvatarLevelup = null;
                foreach (var itr in requireIconContainerList)
                {
                    playerMasterAvatarLevelup = null;
                    // Container i gets the i-th level-up requirement, or null when the list is
                    // shorter; with two entries, the third container is given null.
                    if (skillIndex < avatarInfo.MasterAvatarLevelupList.Count)
                    {
                        playerMasterAvatarLevelup = avatarInfo.MasterAvatarLevelupList[skillIndex];
                    }

                    itr.SetUp(playerMasterAvatarLevelup);
                    ++skillIndex;
                }

                // JSON抜き対策
                var nextMasterAvatarLevel = Data.DataManager.MasterData.MasterAvatarLevel.Find(obj => obj.Avatar_level == avatarInfo.AvatarInfo.Level);
                if (nextMasterAvatarLevel == null)
                {
                    Debug.Log.Error("nextMasterAvatarLevel is null.");
                    return;
                }

                SetRequireGalText(nextMasterAvatarLevel.Levelup_money);
                SetHaveGalText(Data.DataManager.PlayerData.PlayerInfo.GalCount);

                // Lack applies only when the cost is strictly greater than the gal owned. With a
                // cost of 5,000 and 5,000 gal, the mode is LevlUp.
                if (nextMasterAvatarLevel.Levelup_money > Data.DataManager.PlayerData.PlayerInfo.GalCount)
                {
                    avatarTalkToGirlDialog.dialogMode = DialogMode.Lack;
                    talkEnableButton.cachedGameObject.SetActive(false);
                    talkDisableButton.cachedGameObject.SetActive(true);
                    haveGalText.cachedGameObject.SetActive(false);
                    haveRedGalText.cachedGameObject.SetActive(true);
                    alertText.cachedGameObject.SetActive(true);
                }
                else
                {
                    avatarTalkToGirlDialog.dialogMode = DialogMode.LevlUp;
                    talkEnableButton.cachedGameObject.SetActive(true);
                    talkDisableButton.cachedGameObject.SetActive(false);
                    haveGalText.cachedGameObject.SetActive(true);
                    haveRedGalText.cachedGameObject.SetActive(false);
                    alertText.cachedGameObject.SetActive(false);
                }

                // 画像は何度も設定しても良い
                var loadTextureName = String.Format("{0:000}", avatarInfo.MasterAvatar.Avatar_id);
                avatarTexture.LoadTexture(loadTextureName);
            }
            #endregion public

            #region private

            private void SetRequireGalText(int number)
            {
                // "#,0" adds group separators, so 12345 shows as 12,345 under a culture that
                // groups with commas.
                requireGalText.text = String.Format("{0:#,0}", number);
            }

            private void SetHaveGalText(int number)
            {
                // Both labels get the same number; SetUp shows the red one only in Lack mode.
                haveGalText.text = String.Format("{0:#,0}", number);
                haveRedGalText.text = String.Format("{0:#,0}", number);
            }

            #endregion private
        }
    }
}
