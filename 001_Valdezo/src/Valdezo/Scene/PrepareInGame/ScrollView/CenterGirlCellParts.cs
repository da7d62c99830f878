/*
 * Fills one scroll-list cell for an avatar: portrait, favorite icon, name, level, costume bonus,
 * and a mark for avatars that favor the current music. The three entry points share the same
 * setters. They differ only in where the favored-avatar list comes from: normal music masters,
 * event music masters, or none on the MV path, which hides the bonus and the mark. Every setter
 * accepts null data and then hides or blanks its widget. Portraits are cached under
 * SelectCenterGirlDisplay's key, which that display clears when it finishes deactivating.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections.Generic;
using Valdezo.Scene.Common;
using Valdezo.Common;
using Valdezo.Scene.Common.UI.ScrollView;
using Valdezo.Debug;
using Valdezo.Utility;

namespace Valdezo.Scene.PrepareInGame.ScrollView
{
    public class CenterGirlCellParts : ScrollTweenCellBase
    {
        /// <summary>
        /// Holds the avatar last passed to a fill method. The tap handler in
        /// SelectCenterGirlDisplay reads it to learn which avatar was chosen.
        /// </summary>
        public PlayerAvatarInfo PlayerAvatarInfo_ { private set; get; }

        [SerializeField]
        private UITextureCacher girlImage_;
        [SerializeField]
        private UISprite favoriteIcon_;
        [SerializeField]
        private UILabel nameLabel_;
        [SerializeField]
        private UILabel nameRubyLabel_;
        [SerializeField]
        private UILabel levelLabel_;
        [SerializeField]
        private UIWidget bonusPanelWidget_;
        [SerializeField]
        private UILabel costumeBonusInteger_;
        [SerializeField]
        private UILabel costumeBonusPoint_;
        [SerializeField]
        private UISprite specialMark_;

        protected override void Awake()
        {
            base.Awake();
        }

        public void SetData(PlayerAvatarInfo data, List<MasterMusicForteAvatar> masterMusicForteAvatarList)
        {
            PlayerAvatarInfo_ = data;

            SetAvatarGirl(data);
            SetFavoriteIcon(data);
            SetName(data);
            SetLevel(data);
            // The favored result is computed once because it drives both the bonus value and the
            // mark.
            bool isProud = IsProudMusic(data, masterMusicForteAvatarList);
            SetCostumeBonus(data, isProud);
            SetProudMark(isProud);
        }

        public void SetData(PlayerAvatarInfo data, List<MasterEventMusicForteAvatar> masterEventMusicForteAvatarList)
        {
            PlayerAvatarInfo_ = data;
            
            SetAvatarGirl(data);
            SetFavoriteIcon(data);
            SetName(data);
            SetLevel(data);
            bool isProud = IsProudMusic(data, masterEventMusicForteAvatarList);
            SetCostumeBonus(data, isProud);
            SetProudMark(isProud);
        }

        public void SetDataFromMV(PlayerAvatarInfo data)
        {
            PlayerAvatarInfo_ = data;

            SetAvatarGirl(data);
            SetFavoriteIcon(data);
            SetName(data);
            SetLevel(data);
            // コスチュームと得意曲は表示しない
            SetCostumeBonus(null, false);
            SetProudMark(false);
        }

        private void SetAvatarGirl(PlayerAvatarInfo data)
        {
            // With null data the portrait is hidden and no texture is loaded.
            if (data == null) {
                girlImage_.cachedGameObject.DeactiveObject();
                return;
            }
            girlImage_.cachedGameObject.ActiveObject();

            girlImage_.ContainerKey_ = SelectCenterGirlDisplay.SelectCenterGirlDisplay.TextureCacherContainerKey;
            // The texture name is the avatar id zero-padded to three digits, so id 7 loads "007".
            // The callback resets the scale to 1 around the centre pivot once the texture arrives.
            girlImage_.LoadTexture(string.Format("{0:000}", data.AvatarInfo.AvatarId),
                (str) =>
                {
                    girlImage_.SetScale(1f, 1f, UIWidget.Pivot.Center);
                }
            );
        }

        private void SetFavoriteIcon(PlayerAvatarInfo data)
        {
            if (data == null || !data.IsFavorite) {
                favoriteIcon_.cachedGameObject.DeactiveObject();
                return;
            }
            favoriteIcon_.cachedGameObject.ActiveObject();
        }

        private void SetName(PlayerAvatarInfo data)
        {
            string textName = string.Empty;
            string textNameRuby = string.Empty;

            if (data != null) {
                textName = data.MasterAvatar.Name;
                // The ruby label is always left empty, even when data is present.
                textNameRuby = string.Empty;
            }

            nameLabel_.text = textName;
            nameRubyLabel_.text = textNameRuby;
        }

        private void SetLevel(PlayerAvatarInfo data)
        {
            // With null data the label shows only the "Lv:" prefix.
            string text = "Lv:";
            if (data != null) {
                text += data.AvatarInfo.Level.ToString();
            }

            levelLabel_.text = text;
        }

        /// <summary>
        /// With null data the panel is hidden, but its labels are still written as "0." and "0%".
        /// </summary>
        private void SetCostumeBonus(PlayerAvatarInfo data, bool isProud)
        {
            if (data == null) {
                bonusPanelWidget_.cachedGameObject.SetActive(false);
            } else {
                bonusPanelWidget_.cachedGameObject.SetActive(true);
            }

            string textBonusInteger = "{0}.";
            string textBonusPoint = "{0}%";
            int bonusPoint = 0;
            if (data != null) {
                bonusPoint += data.MasterAvatarLevel.Costume_revise;
                if (isProud) {
                    bonusPoint += 1000;	// 100%分(=1000)アップ
                    // The [ffff00] prefix is NGUI label colour markup that tints both bonus labels
                    // yellow for a favored avatar.
                    textBonusInteger = "[ffff00]" + textBonusInteger;
                    textBonusPoint = "[ffff00]" + textBonusPoint;
                }
            }

            // The whole part goes before the dot and the last two digits after it. Example: 1250
            // gives "12." and 50. Because 1250 % 10 == 0, the fraction drops its trailing zero to
            // 5, shown as "5%". A value of 1234 shows "34%" and 1205 shows "05%" through the "00"
            // format, while 1200 shows "0%".
            costumeBonusInteger_.text = string.Format(textBonusInteger, bonusPoint / 100);
            int modBonusPoint = bonusPoint % 100;
            if (bonusPoint % 10 == 0) {
                modBonusPoint = modBonusPoint / 10;
            }
            costumeBonusPoint_.text = string.Format(textBonusPoint, bonusPoint % 10 == 0 ? modBonusPoint.ToString() : modBonusPoint.ToString("00"));
        }

        private void SetProudMark(bool isProud)
        {
            if (isProud) {
                specialMark_.cachedGameObject.ActiveObject();
            } else {
                specialMark_.cachedGameObject.DeactiveObject();
            }
        }

        /// <summary>
        /// Returns true when any entry's Avatar_id matches this avatar's AvatarId. Null data or a
        /// null list gives false. The overload below applies the same rule to event masters.
        /// </summary>
        private bool IsProudMusic(PlayerAvatarInfo data, List<MasterMusicForteAvatar> masterMusicForteAvatarList)
        {
            if (data != null && masterMusicForteAvatarList != null) {
                foreach (var masterMusicForteAvatar in masterMusicForteAvatarList) {
                    if (masterMusicForteAvatar.Avatar_id == data.AvatarInfo.AvatarId) {
                        return true;
                    }
                }
            }

            return false;
        }

        private bool IsProudMusic(PlayerAvatarInfo data, List<MasterEventMusicForteAvatar> masterEventMusicForteAvatarList)
        {
            if (data != null && masterEventMusicForteAvatarList != null) {
                foreach (var masterEventMusicForteAvatar in masterEventMusicForteAvatarList) {
                    if (masterEventMusicForteAvatar.Avatar_id == data.AvatarInfo.AvatarId) {
                        return true;
                    }
                }
            }

            return false;
        }
    }
}
