/*
 * Shows a popup announcing a newly unlocked song. Both open overloads fill the song name, vocal,
 * attribute icon, jacket and dance icon from master data by music ID. They also start the song's
 * preview BGM and a celebration sound, and reveal the animation and info objects only once the
 * dialog has opened. An optional title replaces the ribbon label's text. On OK, the sound
 * manager's stop call runs and a fixed BGM starts before the dialog closes; the static CheckOpen
 * reports whether the stage-close response holds any gained item with a Count of 1.
 */
using Valdezo.Common;
using Valdezo.Data;
using Valdezo.Debug;
using Valdezo.Utility;
using System;
using UnityEngine;

namespace Valdezo.Dialog.ResultInGame
{
    /// <summary>
    /// 曲解放ポップアップ
    /// </summary>
    public class ReleaseMusicPopup : BaseDialog
    {
        /// <summary>
        /// Prefab path used to instantiate this popup.
        /// </summary>
        public static string popupPath_ = "Prefab/Dialog/Dialogs/ResultInGame/ReleaseMusicPopup";

        public Action backButtonAction_ = null;
        public UITextureCacher uiTextureCacher_ = null;
        public GameObject AnimationObjects_ = null;
        [SerializeField]
        private UISprite attributeSprite_;
        [SerializeField]
        private UILabel musicNameLabel_;
        [SerializeField]
        private UILabel singerNameLabel_;
        public UIButton okButton_;

        [SerializeField]
        UIWidget haveDanceIcon;

        [SerializeField] GameObject MusicInfo;
        /// <summary>
        /// Sprite names for the five attributes, chosen by SetAttributeIcon.
        /// </summary>
        private readonly string attribute_Yellow = "AttributeIcon_Yellow";
        private readonly string attribute_Pink = "AttributeIcon_Pink";
        private readonly string attribute_Orange = "AttributeIcon_Orange";
        private readonly string attribute_Green = "AttributeIcon_Green";
        private readonly string attribute_Blue = "AttributeIcon_Blue";

        /// <summary>
        /// 曲解放ポップアップを開く
        /// </summary>
        public void OpenReleaseMusicDialog(Action complete, int musicId, string title = null)
        {
            // Hidden before Initialization and OpenDialog, and shown again in the open callback.
            AnimationObjects_.SetActive(false);
            MusicInfo.SetActive(false);
            Initialization(musicId, title);

            OpenDialog(() =>
            {
                if (complete != null)
                {
                    complete();
                }
                AnimationObjects_.SetActive(true);
                MusicInfo.SetActive(true);
            });
        }
        /// <summary>
        /// Does the same setup without a completion callback. Here the objects are hidden after
        /// Initialization, but still before the dialog opens.
        /// </summary>
        public void OpenReleaseMusicDialog(int musicId , string title = null)
        {
            Initialization(musicId ,  title);
            AnimationObjects_.SetActive(false);
            MusicInfo.SetActive(false);
            OpenDialog(() =>
            {
                AnimationObjects_.SetActive(true);
                MusicInfo.SetActive(true);
            });
        }

        /// <summary>
        /// OKCancel音止めたくないのでここで止める
        /// </summary>
        public void OnOKButton()
        {
            // The stop call comes before PlayBGM and the OK sound, so both start after it.
            MainSoundManager.Instance_.NotPauseCancelForceStopAll();
            MainSoundManager.Instance_.PlayBGM("bgm_003_gakkyoku_play", 4879);
            //効果音
            MainSoundManager.Instance_.PlaySE(SeConst.Ok);
            CloseDialog();

        }

        /// <summary>
        /// 戻るボタンを押したときの処理
        /// </summary>
        public override void TouchBackButtonOnHard()
        {
            backButtonAction_();
            CloseDialog();
        }

        /// <summary>
        /// 初期化
        /// </summary>
        /// <param name="musicId"></param>
        private void Initialization(int musicId,string title = null)
        {
            //曲の名前を変更
            foreach (var music in DataManager.MasterData.MasterMusicProfile)
            {
                // The first profile with the ID sets both labels; if none matches, the labels keep
                // their previous text.
                if (music.Music_id == musicId)
                {
                    musicNameLabel_.text = music.Name;
                    singerNameLabel_.text = "歌：" + music.Vocal;
                    break;
                }
            }

            // Stays false when no master record matches, and in that case the dance icon is
            // hidden.
            var haveDanceMotion = false;

            //属性のスプライトを変更
            foreach (var music in DataManager.MasterData.MasterMusic)
            {
                if (music.Music_id == musicId)
                {
                    haveDanceMotion = music.Dance_motion == 1;

                    var attribute =
                        ValdezoAttributeConverter.ConvertValdezoAttributeFromInt(music.Category);

                    SetAttributeIcon(attribute);
                    SetMusicImage(music.Music_recouce_id);

                    // Preview playback and the celebration sound start here, before OpenDialog is
                    // called.
                    MainSoundManager.Instance_.PlayBGMByID(music.Music_recouce_id, 0f, "PreviewMusic_15s");
                    //効果音
                    MainSoundManager.Instance_.PlaySE(SeConst.Celebrate);

                    break;
                }
            }

            // ダンスがある曲ならアイコンを表示する
            if (haveDanceIcon != null)
            {
                haveDanceIcon.cachedGameObject.SetActive(haveDanceMotion);
            }
            // A non-null title overwrites the ribbon label, which is found by its path inside the
            // prefab.
            if(title != null)
            {
                var titleObj = gameObject.transform.Find("MusicReleasePopUp/TitleRibbon/Ribbon/Label").gameObject;
                if (titleObj != null)
                {
                    var label = titleObj.GetComponent<UILabel>();
                    label.text = title;
                }
            }

        }

        private void SetMusicImage(int musicResId)
        {
            uiTextureCacher_.StopLoad();
            // The jacket is hidden until the load callback sets alpha back to 1, so the old image
            // does not show while the new one loads.
            uiTextureCacher_.alpha = 0;
            // Zero-padded to three digits, so resource 5 becomes "005".
            uiTextureCacher_.LoadTexture(string.Format($"{musicResId :000}"), (obj) =>
            {
                uiTextureCacher_.alpha = 1;
            });
        }

        /// <summary>
        /// An attribute not listed here leaves the sprite name unchanged.
        /// </summary>
        private void SetAttributeIcon(ValdezoAttribute attribute)
        {
            switch (attribute)
            {
                case ValdezoAttribute.Blue:
                    attributeSprite_.spriteName = attribute_Blue;
                    break;
                case ValdezoAttribute.Green:
                    attributeSprite_.spriteName = attribute_Green;
                    break;
                case ValdezoAttribute.Orange:
                    attributeSprite_.spriteName = attribute_Orange;
                    break;
                case ValdezoAttribute.Pink:
                    attributeSprite_.spriteName = attribute_Pink;
                    break;
                case ValdezoAttribute.Yellow:
                    attributeSprite_.spriteName = attribute_Yellow;
                    break;
            }
        }
        public static bool CheckOpen()
        {
            if (DataManager.ResponseStageClose != null)
            {

                if (DataManager.ResponseStageClose.StageRewardInfo.GainItemCount > 0)
                {
                    foreach (var gainItem in DataManager.ResponseStageClose.StageRewardInfo.GainItemList)
                    {
                        // Any gained item with a Count of 1 qualifies, whatever its type, and the
                        // method returns on the first one found.
                        if (gainItem.Count == 1)
                        {
                            return true;
                        }
                    }
                    return false;
                }
                else
                {
                    return false;
                }
            }
            else
            {
                return false;
            }
        }
    }
}
