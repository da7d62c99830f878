/*
 * Card intro display. OnActivateStart hides the common background and the animation object, then
 * calls LoadObject. LoadObject takes the first notice of type 3 or AnimationNoticeType.Limit out
 * of the list, lowers the count and downloads both card ids. NewCardDisplay runs as the download
 * callback. It fills the labels, rarity sprites, card and background textures and badges, then
 * shows the animation. new_item_info is shared by these two steps and cleared at the end, so each
 * NewCardDisplay needs a LoadObject before it. OnDeactivateComplete turns the common background
 * back on.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using CharacterInfo = Valdezo.CharacterInfo;

namespace Valdezo.Scene.IntroduceAnimation.NewCard
{
    public class NewCardAnimationDisplay : DisplayBase
    {
        [SerializeField]
        UILabel CharacterName;

        [SerializeField]
        UILabel CharacterCacheCopy;

        [SerializeField]
        UILabel CharacterCV;

        [SerializeField]
        GameObject background01;
        [SerializeField]
        GameObject background02;
        [SerializeField]
        GameObject title_logo;
        [SerializeField]
        GameObject AnimationObject;
        [SerializeField]
        Transform sceneRoot_;
        [SerializeField]
        GameObject LimitDaysObject;
        [SerializeField]
        GameObject NewBadgeObject;
        [SerializeField]
        GameObject LimitBadgeObject;
        [SerializeField]
        GameObject AnimationTitleObj;
        [SerializeField]
        GameObject RerityHeadObj;
        [SerializeField]
        GameObject RarityFooterObj;
        [SerializeField]
        GameObject hi_card_image;
        [SerializeField]
        GameObject low_card_image;
        /// <summary>
        /// Filled by LoadObject, read by NewCardDisplay, then set to null.
        /// </summary>
        private NoticeNewItemInfo new_item_info;

        protected override GameManager.Displays Displays_
        {
            get { return GameManager.Displays.IntroduceAnimationCard; }
        }

        public override System.Collections.IEnumerator OnDeactivateStart()
        {
            yield break;
        }

        public override System.Collections.IEnumerator OnDeactivateComplete()
        {
            CommonUI.CommonUIManager.Instance_.Background_.Activate();
            yield break;
        }

        public override System.Collections.IEnumerator OnActivateStart()
        {
            CommonUI.CommonUIManager.Instance_.Background_.Deactivate();
            AnimationObject.SetActive(false);
            // NewCardDisplay runs only after the card assets have downloaded.
            LoadObject(new System.Action(NewCardDisplay));
            yield break;
        }

        public override System.Collections.IEnumerator OnActivateComplete()
        {
            yield return new WaitForSeconds(1f);
            yield break;
        }

        void OnBackButton()
        {
            GameManager.Instance_.FadeTransitionDisplay(GameManager.Displays.MyPageTop, Color.black);
        }

        public void LoadObject(System.Action callback)
        {
            // If no type-1 or type-3 notice is found, a blank info is used, so the card ids below come from
            // that empty object.
            new_item_info = new NoticeNewItemInfo(null);
            // The loop breaks right after RemoveAt, so the index shift caused by the removal is
            // never walked over.
            for (int i = 0; Data.DataManager.ResponseHomeLogin.NoticeNewItemList.Count > i; i++)
            {
                if (Data.DataManager.ResponseHomeLogin.NoticeNewItemList[i].NoticeType == 3 || Data.DataManager.ResponseHomeLogin.NoticeNewItemList[i].NoticeType == AnimationNoticeType.Limit)
                {
                    new_item_info = Data.DataManager.ResponseHomeLogin.NoticeNewItemList[i];
                    Data.DataManager.ResponseHomeLogin.NoticeNewItemList.RemoveAt(i);
                    break;
                }
            }

            GameObjectDownLoader loader = gameObject.AddComponent<GameObjectDownLoader>();
            List<int> new_card_id_list = new List<int>();
            new_card_id_list.Clear();
            // The download list holds the evolved card id first and the initial card id second.
            new_card_id_list.Add(new_item_info.EvolveCardId);
            new_card_id_list.Add(new_item_info.InitCardId);
            loader.Initialize(new_card_id_list, true, false);
            loader.Execute(callback, Utility.DownloadShow.Full);
            // The count is lowered whether or not a matching notice was found.
            Data.DataManager.ResponseHomeLogin.NoticeNewItemCount--;
        }

        public void NewCardDisplay()
        {
            CharacterInfo.CharacterInfoDictionary character_dic = new CharacterInfo.CharacterInfoDictionary();
            Valdezo.Common.UITextureCacher title_logo_cacher = title_logo.GetComponent<Valdezo.Common.UITextureCacher>();
            // The int literal 01 is 1, so title_id is "1".
            string title_id = string.Empty + 01;
            title_logo_cacher.LoadTexture(title_id, null, null, null);
            Valdezo.Common.UITextureCacher background_cacher = background01.GetComponent<Valdezo.Common.UITextureCacher>();
            string background_id = "163";
            // Each background is anchored by its callback once its texture has loaded.
            background_cacher.LoadTexture(background_id, SetBgAncher01, null, null);

            Valdezo.Common.UITextureCacher background2_cacher = background02.GetComponent<Valdezo.Common.UITextureCacher>();
            string background2_id = "164";
            background2_cacher.LoadTexture(background2_id, SetBgAncher02, null, null);

            var chara = character_dic.GetMstCharacter(new_item_info.CharacterId);
            var cd = Utility.FindData.GetMasterCard(new_item_info.EvolveCardId);
            // The labels are filled only when both the character and the evolved card are found;
            // otherwise all three are cleared.
            if (chara != null && cd != null)
            {
                CharacterName.text = chara.Character_name;
                CharacterCacheCopy.text = cd.Name;
                CharacterCV.text = "CV:" + character_dic.GetCharacterCVName(chara.Character_cv_id);
            }
            else
            {
                CharacterName.text = string.Empty;
                CharacterCacheCopy.text = string.Empty;
                CharacterCV.text = string.Empty;
            }
            // Rarity comes from the initial card. A value of 6 or less uses the sr sprites and
            // switches the title to the limited-girl title. A value such as 7 uses the ssr sprites
            // and leaves the title sprite as it was.
            int rarity = character_dic.GetRarityByCardID(new_item_info.InitCardId);
            UISprite rerityHead = RerityHeadObj.GetComponent<UISprite>();
            UISprite rerityFoo = RarityFooterObj.GetComponent<UISprite>();
            if (rarity <= 6)
            {
                UISprite title = AnimationTitleObj.GetComponent<UISprite>();
                title.spriteName = "IntroduceAnim_LimitedGirlTitle";
                rerityHead.spriteName = "NewsrIcon";
                rerityFoo.spriteName = "srHeartIcon";
            }
            else
            {
                rerityHead.spriteName = "NewssrIcon";
                rerityFoo.spriteName = "ssrHeartIcon";
            }

            Valdezo.Common.UITextureCacher hi_card_cacher = hi_card_image.GetComponent<Valdezo.Common.UITextureCacher>();
            // Concatenation turns the id into text. For example, 1234 becomes "1234".
            string hi_card_id = string.Empty + new_item_info.EvolveCardId;
            hi_card_cacher.LoadTexture(hi_card_id, null, null, null);
            Valdezo.Common.UITextureCacher low_card_cacher = low_card_image.GetComponent<Valdezo.Common.UITextureCacher>();
            string low_card_id = string.Empty + new_item_info.InitCardId;
            low_card_cacher.LoadTexture(low_card_id, null, null, null);
            Debug.Log.Debug(new_item_info.GachaStartDate + ":" + new_item_info.GachaEndDate);
            // Both dates are required. For example, a start of March 5 and an end of March 19 give
            // "3/5 - 3/19". Notice type 1 shows the limited badge and the date range, any other
            // type shows the new badge, and without dates the new badge is always shown.
            if (new_item_info.GachaStartDate != null && new_item_info.GachaEndDate != null)
            {
                DateTime sdate = Utility.TimeUtility.GetDateTimeFromString(new_item_info.GachaStartDate);
                DateTime edate = Utility.TimeUtility.GetDateTimeFromString(new_item_info.GachaEndDate);
                UILabel label = LimitDaysObject.GetComponent<UILabel>();
                label.text = sdate.Month.ToString() + "/" + sdate.Day.ToString() + " - " + edate.Month.ToString() + "/" + edate.Day.ToString();
                //新カードと限定アバターのバナー設定
                if (gameObject.transform.parent.FindChild("AnimationSelectorDisplay").GetComponent<IntroduceAnimationDisplayTop>().noticeType_ != 1)
                {
                    NewBadgeObject.SetActive(true);
                    LimitBadgeObject.SetActive(false);
                    LimitDaysObject.SetActive(false);
                }
                else
                {
                    NewBadgeObject.SetActive(false);
                    LimitBadgeObject.SetActive(true);
                    LimitDaysObject.SetActive(true);
                }
            }
            else
            {
                NewBadgeObject.SetActive(true);
                LimitBadgeObject.SetActive(false);
                LimitDaysObject.SetActive(false);
            }
            // After this, another NewCardDisplay would have no notice to read until LoadObject
            // runs again.
            new_item_info = null;
            // The animation is shown only after every label, sprite and badge has been set.
            AnimationObject.SetActive(true);
        }

        /// <summary>
        /// The key is ignored. The texture is stretched to sceneRoot_'s left and right edges and
        /// extends 600 units above its top and below its bottom, making it 1200 units taller than
        /// the root. Nothing is done if sceneRoot_ is unassigned.
        /// </summary>
        private void SetBgAncher01(string key)
        {
            if (sceneRoot_ == null)
            {
                return;
            }
            Valdezo.Common.UITextureCacher texture = background01.GetComponent<Valdezo.Common.UITextureCacher>();
            texture.leftAnchor.target = sceneRoot_;
            texture.leftAnchor.absolute = 0;
            texture.leftAnchor.relative = 0f;
            texture.rightAnchor.target = sceneRoot_;
            texture.rightAnchor.absolute = 0;
            texture.rightAnchor.relative = 1f;
            texture.topAnchor.target = sceneRoot_;
            texture.topAnchor.relative = 1f; ;
            texture.topAnchor.absolute = 600;
            texture.bottomAnchor.target = sceneRoot_;
            texture.bottomAnchor.relative = 0f;
            texture.bottomAnchor.absolute = -600;
        }

        /// <summary>
        /// Applies the same anchoring as SetBgAncher01, but to background02.
        /// </summary>
        private void SetBgAncher02(string key)
        {
            if (sceneRoot_ == null)
            {
                return;
            }
            Valdezo.Common.UITextureCacher texture = background02.GetComponent<Valdezo.Common.UITextureCacher>();
            texture.leftAnchor.target = sceneRoot_;
            texture.leftAnchor.absolute = 0;
            texture.leftAnchor.relative = 0f;
            texture.rightAnchor.target = sceneRoot_;
            texture.rightAnchor.absolute = 0;
            texture.rightAnchor.relative = 1f;
            texture.topAnchor.target = sceneRoot_;
            texture.topAnchor.relative = 1f; ;
            texture.topAnchor.absolute = 600;
            texture.bottomAnchor.target = sceneRoot_;
            texture.bottomAnchor.relative = 0f;
            texture.bottomAnchor.absolute = -600;
        }
    }
}
