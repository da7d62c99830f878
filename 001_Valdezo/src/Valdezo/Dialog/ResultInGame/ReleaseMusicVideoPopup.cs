/*
 * Shows a popup announcing that a music video has been unlocked for the cleared song. OpenDialog
 * stores the back and OK actions and opens the base dialog with a celebration sound. If CheckOpen
 * confirms a first clear in the stage-close response's video data, it then fills the jacket, dance
 * icon, attribute icon, names and difficulty objects from master records for the response's music
 * ID and difficulty. The jacket texture is cached under a fixed key, and the close override clears
 * that key once the dialog has closed. The OK button is bound in OnAwake.
 */
using System;
using Valdezo.Common;
using Valdezo.Data;
using UnityEngine;

namespace Valdezo.Dialog.ResultInGame
{
    /// <summary>
    /// 楽曲動画解放ポップアップ
    /// </summary>
    public class ReleaseMusicVideoPopup : BaseDialog
    {
        /// <summary>
        /// Prefab path used to instantiate this popup.
        /// </summary>
        public const  string PathName   = "Prefab/Dialog/Dialogs/ResultInGame/ReleaseMusicVideoPopup";


        /// <summary>
        /// Container key shared by the jacket load and the cache clear in CloseDialog.
        /// </summary>
        const string TextureKey = "ReleaseMusicVideoPopup";

        [SerializeField][Header("ジャケット画像")]          private UITextureCacher jacketTexture_;
        [SerializeField][Header("ダンスアイコン")]         private UISprite        danceIcon_;
        [SerializeField][Header("属性アイコン")]           private UISprite        attributeIcon_;
        [SerializeField][Header("曲名")]
        private UILabel musicNameLabel_;
        [SerializeField][Header("ボーカル名")]            private UILabel         vocalNameLabel_;
        [SerializeField][Header("カンタン〜ムズカシイ難易度Object")]  
        private GameObject difficultyIconsHard_;
        [SerializeField][Header("激ムズ難易度Object")]   private GameObject      difficultyIconsExpert_;
        [SerializeField][Header("OKボタン")]           private UIButton        okButton_;

        /// <summary>
        /// Both actions are replaced on every OpenDialog call; one runs on back and the other on
        /// OK.
        /// </summary>
        private Action backButtonAction_;
        private Action okButtonAction_;


        protected override void OnAwake()
        {
            // Binds the OK button's click to OnOkButton when the popup awakes.
            EventDelegate.Set(okButton_.onClick, OnOkButton);
        }


        /// <summary>
        /// ダイアログを開く
        /// </summary>
        public void OpenDialog(Action openAfterAction, Action backButtonAction, Action okButtonAction)
        {
            backButtonAction_ = backButtonAction;
            okButtonAction_   = okButtonAction;

            // The open is requested before the contents are filled; the setup below runs right
            // after this call returns.
            base.OpenDialog(() =>
            {
                MainSoundManager.Instance_.PlaySE(SeConst.Celebrate);
                Utility.Utility.ExecuteAction(openAfterAction, false);
            });

            // When no first clear is flagged, the dialog still opens but its parts are left as
            // they are in the prefab.
            if (CheckOpen() == false)
            {
                Debug.Log.Error("[ReleaseMusicVideoPopup] CheckOpen() is false!");
                return;
            }

            var stageClose = DataManager.ResponseStageClose;

            if (stageClose == null)
            {
                Debug.Log.Error("[ReleaseMusicVideoPopup] stageClose is null.");
                return;
            }

            // The difficulty is taken from the response, not from master data.
            SetUpParts(stageClose.MusicId, stageClose.Difficulty);
        }


        public override void CloseDialog(Action complete = null, Action beforeHide = null, bool isPlayCloseSe = false)
        {
            // The texture cache is cleared inside the close callback, before the caller's
            // completion runs.
            base.CloseDialog(() =>
            {
                TextureCacher.ClearByKey(TextureKey);

                Utility.Utility.ExecuteAction(complete, false);
            }, beforeHide, isPlayCloseSe);
        }


        public override void TouchBackButtonOnHard()
        {
            Utility.Utility.ExecuteAction(backButtonAction_, false);
            // Passes true so the close sound plays; closing from OK uses the default instead.
            CloseDialog(null, null, true);
        }


        /// <summary>
        /// 開く条件が揃っているかチェックする
        /// </summary>
        public static bool CheckOpen()
        {
            // A null video entry or a FirstClearFlag of 0 means nothing was unlocked; any other
            // flag value counts as open.
            var stageClearInfo = DataManager.ResponseStageClose.MusicVideoList;

            if (stageClearInfo == null || stageClearInfo.FirstClearFlag == 0)
            {
                return false;
            }

            return true;
        }


        private void SetUpParts(int musicId, int difficulty)
        {
            // If either master lookup fails, none of the parts are filled.
            var masterMusicData = Utility.FindData.GetMasterMusic(musicId);
            if (masterMusicData == null)
            {
                Debug.Log.Error("[ReleaseMusicVideoPopup] masterMusic is not found.");
                return;
            }

            var masterMusicProfileData = Utility.FindData.GetMasterMusicProfile(musicId);
            if (masterMusicProfileData == null)
            {
                Debug.Log.Error("[ReleaseMusicVideoPopup] masterMusicProfile is not found.");
                return;
            }

            SetupMusicJacket(masterMusicData.Music_recouce_id);
            SetupDanceIcon(masterMusicData.Dance_motion);
            SetupAttributeIcon(masterMusicData.Category);
            SetupMusicName(masterMusicProfileData.Name);
            SetupVocalName(masterMusicProfileData.Vocal);
            SetActiveDifficultyObject(difficulty);
        }


        private void SetupMusicJacket(int musicRecouceId)
        {
            // The key is set before loading so the texture is stored in the container that is
            // cleared on close.
            jacketTexture_.ContainerKey_ = TextureKey;

            // Hidden until the load completes. The key is zero-padded, so resource 42 loads "042".
            jacketTexture_.alpha = 0;

            jacketTexture_.LoadTexture(string.Format($"{musicRecouceId:000}"), obj =>
            {
                jacketTexture_.alpha = 1;
            });
        }


        /// <summary>
        /// Only the alpha changes, so the icon's object stays active in both cases.
        /// </summary>
        private void SetupDanceIcon(int danceMotion)
        {
            //「1：ダンス有り、0：ダンス無し」
            if (danceMotion == 1)
            {
                danceIcon_.alpha = 1;
            }
            else
            {
                danceIcon_.alpha = 0;
            }
        }


        private void SetupAttributeIcon(int musicCategory)
        {
            // The category is cast straight to the attribute enum. A value matching no case leaves
            // just the bare prefix as the sprite name.
            var attributeSprite = "AttributeIcon_";

            switch ((Utility.ValdezoAttribute)musicCategory)
            {
                case Utility.ValdezoAttribute.Pink:
                    attributeSprite += "Pink";
                    break;
                case Utility.ValdezoAttribute.Orange:
                    attributeSprite += "Orange";
                    break;
                case Utility.ValdezoAttribute.Yellow:
                    attributeSprite += "Yellow";
                    break;
                case Utility.ValdezoAttribute.Green:
                    attributeSprite += "Green";
                    break;
                case Utility.ValdezoAttribute.Blue:
                    attributeSprite += "Blue";
                    break;
            }

            attributeIcon_.spriteName = attributeSprite;
        }


        private void SetupMusicName(string musicName)
        {
            // A null or empty name leaves the label's existing text.
            if (string.IsNullOrEmpty(musicName))
            {
                return;
            }

            musicNameLabel_.text = musicName;
        }


        private void SetupVocalName(string vocalName)
        {
            if (string.IsNullOrEmpty(vocalName))
            {
                return;
            }

            vocalNameLabel_.text = vocalName;
        }


        private void SetActiveDifficultyObject(int difficulty)
        {
            // Easy, Normal and Hard share one object, and Expert uses the other; any other value
            // leaves both as they were.
            switch ((Utility.Difficulty)difficulty)
            {
                case Utility.Difficulty.Easy:
                case Utility.Difficulty.Normal:
                case Utility.Difficulty.Hard:
                    //「1：かんたん 2：ふつう 3：むずかしい 4：激ムズ」
                    difficultyIconsHard_.SetActive(true);
                    difficultyIconsExpert_.SetActive(false);
                    break;
                case Utility.Difficulty.Expert:
                    difficultyIconsHard_.SetActive(false);
                    difficultyIconsExpert_.SetActive(true);
                    break;
            }
        }


        public void OnOkButton()
        {
            // The OK action runs before the OK sound and the close.
            Utility.Utility.ExecuteAction(okButtonAction_, false);
            MainSoundManager.Instance_.PlaySE(SeConst.Ok);
            CloseDialog();
        }
    }
}
