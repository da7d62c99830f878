/*
 * Shows a popup announcing a newly unlocked center avatar after a stage clear. It loads the
 * avatar's image and starts a celebration effect once the dialog has opened. The static CheckOpen
 * scans the stage-close response's gained items for the new-avatar reward and stores that item's
 * Count in a static field. The parameterless open overload uses that stored value as the texture
 * key, so CheckOpen has to run before it. The int overload takes the key directly and plays no
 * sound.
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
    /// センターアバター開放ポップアップ
    /// </summary>
    public class ReleaseCenterGirlPopup : BaseDialog
    {
        /// <summary>
        /// Prefab path used to instantiate this popup.
        /// </summary>
        public static string popupPath_ = "Prefab/Dialog/Dialogs/ResultInGame/ReleaseCenterGirlPopup";

        public Action backButtonAction_ = null;
        public UITextureCacher uiTextureCacher_ = null;

        [SerializeField]
        private GameObject animationObject_;

        public UIButton okButtin_;

        /// <summary>
        /// Static and shared by all instances, and written only by CheckOpen. It stays 0 until a
        /// matching reward is found and then keeps the last value found.
        /// </summary>
        static int releaseAvatarLevel_ = 0;

        /// <summary>
        /// ポップアップを開き演出を再生する
        /// </summary>
        public void OpenReleaseCenterGirlDialog(Action openAfterAction_ = null)
        {
            // The effect is hidden before opening and switched on in the open callback, so it
            // starts only once the dialog is shown.
            animationObject_.SetActive(false);

            OpenDialog(() =>
            {
                animationObject_.SetActive(true);
                MainSoundManager.Instance_.PlaySE(SeConst.Celebrate);
                if (openAfterAction_ != null)
                {
                    openAfterAction_();
                }

            });

            // The image load is requested straight after OpenDialog, not inside its callback.
            SetReleaseAvaterImage();
        }

        /// <summary>
        /// ポップアップを開く
        /// </summary>
        public void OpenReleaseCenterGirlDialog(int id)
        {
            animationObject_.SetActive(false);

            OpenDialog(() =>
            {
                animationObject_.SetActive(true);
            });

            SetReleaseAvaterImage(id);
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
        /// アバター開放アナウンスがあるかどうか
        /// </summary>
        /// <returns></returns>
        public static bool CheckOpen()
        {
            if (DataManager.ResponseStageClose != null)
            {
                if (DataManager.ResponseStageClose.StageRewardInfo.GainItemCount > 0)
                {
                    foreach (var gainItem in DataManager.ResponseStageClose.StageRewardInfo.GainItemList)
                    {
                        if (GiftItemTypeConverter.ConvertGiftItemTypeFromInt(gainItem.Type) ==
                            GiftItemType.NewAvatarInvitationPossible)
                        {
                            Log.DebugHR("新しいアバターある");
                            Log.DebugHR("releaseAvatarLevel_" + gainItem.Count);

                            // The reward's Count becomes the avatar texture key; a Count of 3, for
                            // example, loads texture "3". Only the first matching item is used.
                            releaseAvatarLevel_ = gainItem.Count;
                            return true;
                        }
                    }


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
            // Reached when gained items exist but none of them is the new-avatar type.
            return false;
        }

        private void SetReleaseAvaterImage()
        {
            // Stops any pending load so an earlier request cannot replace this image.
            uiTextureCacher_.StopLoad();

            uiTextureCacher_.LoadTexture(releaseAvatarLevel_.ToString());
        }
        private void SetReleaseAvaterImage(int id)
        {
            uiTextureCacher_.StopLoad();

            uiTextureCacher_.LoadTexture(id.ToString());
        }
        /// <summary>
        /// OKボタンを押したとき
        /// </summary>
        public void OnOKButton()
        {
            //効果音
            MainSoundManager.Instance_.PlaySE(SeConst.Ok);
            CloseDialog();
        }
    }
}
