/*
 * Fills a costume detail dialog from one PlayerCostumeInfo: card image, attribute icon, series and
 * name labels, level and experience bar, stats, optional appeal skill, limit-break stars and a
 * protection switch. SetUp(costumeInfo, isShowProtect) does all of the layout in one pass and must
 * run before the player can use the protection switch, because ChangeProtect reads
 * PlayerCostumeInfo_. Toggling protection sends a request through ApiManager and guards against a
 * second request with isApiCall_ until ProtectComplete flips the switch. Closing or the hardware
 * back button clears the card cache key and closes with OnCloseEndAction.
 */
using System;
using UnityEngine;
using Valdezo.Utility;
using Valdezo.Scene;
using Valdezo.Common;
using Valdezo.Data;
using Valdezo.Debug;
using Valdezo.Scene.Avatar.Parts;
using Valdezo.Scene.Costume;
using Valdezo.Scene.Common.UI;
using Valdezo.Scene.Common.UI.ProgressBar;
using Object = UnityEngine.Object;

namespace Valdezo.Dialog.Costume
{
    /// <summary>
    /// Overrides the base so that the hardware back button closes with OnCloseEndAction instead of
    /// going through the cancel path.
    /// </summary>
    public class CostumeDetailDialog : CostumeDialogBase
    {
        /// <summary>
        /// Set by SetUp; stays null until SetUp has been given a non-null costume.
        /// </summary>
        public PlayerCostumeInfo PlayerCostumeInfo_
        {
            get; set;
        }

        // 詳細画面プレハブのパス
        public static readonly string PREFAB_PATH = $"{CostumeDialogBase.DIALOG_PREFAB_BASE_FOLDER_PATH}Costume/CostumeDetailDialog";

        // カード画像のキャッシュのキー
        public static readonly string KEY_CACHE_COSTUME_CARD = "CostumeDetailCard";

        //通常時のサブタイトルやちゃん名位置
        const int NameDefaultPosX = -725;

        //サブタイトル表示がない時のちゃん名やレア度の位置
        const int NameCenteringPosY = 373;

        /// <summary>
        /// Scene references assigned in the Inspector and filled by SetUp.
        /// </summary>
        [SerializeField] private Valdezo.Scene.Avatar.Parts.ElementIcon attributeSprite_;
        [SerializeField] private UILabel subtitleLabel_;
        [SerializeField] private UILabel nameLabel_;
        [SerializeField] private UITextureCacher costumeCardTexture_;

        [SerializeField] private PowerUpProgressBar progressBar_;
        [SerializeField] private UILabel levelTempLabel_;
        [SerializeField] private UILabel levelMaxLabel_;

        [SerializeField] private UILabel performanceLabel_;
        [SerializeField] private UILabel stageLpLabel_;
        [SerializeField] private GameObject appealObject_;
        [SerializeField] private UILabel appealNameLabel_;
        [SerializeField] private UILabel appealTempLevelLabel_;
        [SerializeField] private UILabel appealMaxLevelLabel_;
        [SerializeField] private UILabel appealEffectLabel_;
        [SerializeField] private UILabel appealConditionLabel_;
        [SerializeField] private GameObject powerMistObject_;
        [SerializeField] private GameObject appealPowerMistObject_;

        /// <summary>
        /// Used together with maxIcon_ to show limit-break progress; its parent object is hidden
        /// for some costume types.
        /// </summary>
        [SerializeField] private RevolutionStar revolutionStar_;
        [SerializeField] private GameObject maxIcon_;
        [SerializeField] private ProtectionSwitch protectionSwitch_;

        [SerializeField] private GameObject additionalBaseSpriteObj_;
        [SerializeField] private UISprite backButton_;

        // カード画像のキャッシュのキー
        private static string costumeCardTextureKey_;

        /// <summary>
        /// 所持しているか
        /// </summary>
        private bool isOwn_;

        /// <summary>
        /// 防衣切り替えAPIを呼び出し中か
        /// </summary>
        private bool isApiCall_;

        /// <summary>
        /// 閉じた際に呼ばれる
        /// </summary>
        public override void OnClickClose()
        {
            // Plays the close sound itself, where the base OnClickClose plays the Ok sound.
            MainSoundManager.Instance_.PlaySE(SeConst.PopupClose);
            // ダイアログを閉じる場合、キャッシュクリア
            TextureCacher.ClearByKey(KEY_CACHE_COSTUME_CARD);
            // The cache is cleared before the close starts, and OnCloseEndAction runs as the
            // close-complete action.
            CloseDialog(this.OnCloseEndAction);
        }

        /// <summary>
        /// Replaces the base behaviour, which would cancel, so the back button closes like the
        /// close button.
        /// </summary>
        public override void TouchBackButtonOnHardForDerived()
        {
            // 戻るボタンで閉じる
            OnClickClose();
        }

        /// <summary>
        /// 表示できるようにセットアップ処理
        /// </summary>
        public override void SetUp()
        {

        }

        /// <summary>
        /// 防衣保護切替時処理
        /// </summary>
        private void ChangeProtect()
        {
            // Drops any tap made while a request is still in flight, so only one protect request
            // is pending at a time.
            if (this.isApiCall_)
            {
                return;
            }
            this.isApiCall_ = true;

            var request = new RequestCostumeProtect();
            request.PlayerCostumeId = this.PlayerCostumeInfo_.CostumeInfo.PlayerCostumeId;
            // The requested flag is the opposite of the stored one: 1 becomes 0, while 0 or any
            // other value becomes 1.
            request.ProtectFlg = (this.PlayerCostumeInfo_.CostumeInfo.ProtectFlg == 1) ? 0 : 1;
            Singleton<ApiManager>.Instance.CostumeProtect(request, this.ProtectComplete);
        }

        /// <summary>
        /// 防衣保護切替終了時処理
        /// </summary>
        private void ProtectComplete()
        {
            // The switch visual flips only once the API reports completion, then the guard is
            // lifted so a new toggle can be sent.
            this.protectionSwitch_.Switch();
            this.isApiCall_ = false;
        }

        /// <summary>
        /// 写真を変更する
        /// </summary>
        private void ChangeCardTexture()
        {
            // Logs and returns without touching the texture or the key when SetUp has not stored a
            // costume yet.
            if (this.PlayerCostumeInfo_ == null)
            {
                Log.Error($"CostumeDetailDialog: ChangeCardTexture No ChangeCardTexture was found");
                return;
            }
            // The key is the master costume id as text, for example id 1203 gives "1203", and it
            // is the same string passed to LoadTexture.
            CostumeDetailDialog.costumeCardTextureKey_ = $"{string.Empty}{this.PlayerCostumeInfo_.MasterCostume.Costume_id}";

            this.costumeCardTexture_.LoadTexture(CostumeDetailDialog.costumeCardTextureKey_);
        }

        /// <summary>
        /// 写真取得が完了した際の処理
        /// </summary>
        private void CardTextureLoadComplete(string idString, Texture2D texture)
        {
            // 読み込み完了時に現在のキーが写真のIDキーと一致していなかった場合は無視する
            if (idString.Equals(CostumeDetailDialog.costumeCardTextureKey_))
            {
                // Applies a texture only if it belongs to the most recently requested id, so a
                // slow load for an earlier costume cannot overwrite the current card.
                this.costumeCardTexture_.mainTexture = texture;
            }
        }

        /// <summary>
        /// A null costumeInfo returns at once and leaves every label, image and switch as the
        /// previous SetUp left them.
        /// </summary>
        public void SetUp(PlayerCostumeInfo costumeInfo, bool isShowProtect = true)
        {
            // null対策
            if (costumeInfo == null)
            {
                return;
            }
            // Resets the guard so that a new costume can be toggled even if an earlier request
            // left it set.
            this.isApiCall_ = false;

            // 各変数に値を入れる
            this.PlayerCostumeInfo_ = costumeInfo;
            var costumeUtility = new CostumeUtility();
            MasterCostume costumeData = this.PlayerCostumeInfo_.MasterCostume;
            MasterCostumeLevel costumeLevelMaster = this.PlayerCostumeInfo_.MasterCostumeLevel;
            // The appeal skill is looked up by costume id, then its level data by skill id and the
            // player's skill level; either lookup failing leaves masterAppSkill null and selects
            // the non-appeal branch below.
            var costumeBlowSkill = FindData.GetMasterCostumeSkill(this.PlayerCostumeInfo_.CostumeInfo.CostumeId);
            MasterBlowSkill masterAppSkill = null;
            if (costumeBlowSkill != null)
            {
                masterAppSkill = FindData.GetMasterBlowSkill(costumeBlowSkill.Blow_skill_id, this.PlayerCostumeInfo_.CostumeInfo.BlowSkillLevel);
            }

            // 所持しているか
            this.isOwn_ = !string.IsNullOrEmpty(this.PlayerCostumeInfo_.CostumeInfo.PlayerCostumeId);

            //写真を変更する
            this.ChangeCardTexture();

            //属性アイコン
            this.attributeSprite_.Attribute = (ValdezoAttribute)costumeInfo.MasterCostume.Category;

            //カテゴリ名、レアリティの表示
            subtitleLabel_.text = costumeData.Series_name;

            // With no series name the name label is moved to the centered height 373 at x -725;
            // with a series name the label's position is not changed here.
            if (string.IsNullOrEmpty(subtitleLabel_.text))
            {
                this.nameLabel_.transform.localPosition = new Vector3(NameDefaultPosX, NameCenteringPosY);
            }

            // Produces "name｜rarity", with the rarity turned into text by RarityConverter.
            nameLabel_.text = string.Format("{0}｜{1}",costumeData.Name, Valdezo.Utility.RarityConverter.ConvertRarityToString(costumeData.Rarity));
            this.levelTempLabel_.text = this.PlayerCostumeInfo_.CostumeInfo.Level.ToString();
            // The maximum shown is the same value used below to decide whether the costume is at
            // its level cap.
            this.levelMaxLabel_.text = $"/{costumeUtility.GetMaxLevelTemporary(costumeInfo, -1)}";
            this.performanceLabel_.text = this.PlayerCostumeInfo_.CostumeInfo.Attack.ToString();
            this.stageLpLabel_.text = this.PlayerCostumeInfo_.CostumeInfo.StageLp.ToString();

            // With an appeal skill both mist objects are hidden and the appeal block is laid out;
            // without one the costume type picks which mist object, if any, is shown.
            if (masterAppSkill != null)
            {
                // アピール
                this.appealObject_.SetActive(true);
                this.powerMistObject_.SetActive(false);
                this.appealPowerMistObject_.SetActive(false);

                this.appealNameLabel_.text = $"{costumeBlowSkill.Blow_name}Lv:";
                appealTempLevelLabel_.text = this.PlayerCostumeInfo_.CostumeInfo.BlowSkillLevel.ToString();
                var tempPos = this.appealNameLabel_.transform.localPosition;
                // Places the current level just right of the name: name at x 100 with width 200
                // gives x 307.
                this.appealTempLevelLabel_.transform.localPosition = new Vector3(tempPos.x + this.appealNameLabel_.localSize.x + 7, this.appealNameLabel_.transform.localPosition.y, this.appealNameLabel_.transform.localPosition.z);
                this.appealMaxLevelLabel_.text = $"/{costumeBlowSkill.Blow_level_max}";
                var tempPos2 = this.appealTempLevelLabel_.transform.localPosition;
                // Places the max level 5 units right of the current level and 9 units lower:
                // current level at x 307 with width 30 gives x 342.
                this.appealMaxLevelLabel_.transform.localPosition = new Vector3(tempPos2.x + this.appealTempLevelLabel_.localSize.x + 5, this.appealTempLevelLabel_.transform.localPosition.y - 9f, this.appealTempLevelLabel_.transform.localPosition.z);
                this.appealEffectLabel_.text = Localization.Get("Caption_Appeal_Effect") + masterAppSkill.GetEffectText(false, false);      //効果
                this.appealConditionLabel_.text = Localization.Get("Caption_Appeal_Term") + masterAppSkill.GetTermText(false);      //条件
            }
            else
            {
                this.appealObject_.SetActive(false);
                
                // 勇気と友情
                if (costumeData.Type == 2)
                {
                    this.powerMistObject_.SetActive(true);
                    this.appealPowerMistObject_.SetActive(false);
                }
                else if (costumeData.Type == 3)
                {
                    this.powerMistObject_.SetActive(false);
                    this.appealPowerMistObject_.SetActive(true);
                }
                else
                {
                    this.powerMistObject_.SetActive(false);
                    this.appealPowerMistObject_.SetActive(false);
                }
            }

            // 次のレベルに必要な経験値
            var isRestent = false;
            var prevMaxLevelExp = 0;
            var maxLevel = costumeUtility.GetMaxLevelTemporary(costumeInfo, -1);
            // At the level cap the bar is put into its capped mode and given the previous level's
            // maximum experience from the bar itself; below the cap both stay at their defaults,
            // false and 0.
            if (this.PlayerCostumeInfo_.CostumeInfo.Level == maxLevel)
            {
                isRestent = true;
                prevMaxLevelExp = this.progressBar_.GetBeforeLevelMaxExp(maxLevel, true);
            }

            // Experience is shown against Exp_max from the current level's master row.
            this.progressBar_.Initialize(this.PlayerCostumeInfo_.CostumeInfo.Exp, costumeLevelMaster.Exp_max, prevMaxLevelExp, isRestent);
            this.revolutionStar_.SetUp(costumeInfo.CostumeInfo.LimitLevel, costumeInfo.MasterCostume.Category);
            // The max icon appears only when the limit level equals Limit_max exactly.
            if (costumeInfo.CostumeInfo.LimitLevel == costumeInfo.MasterCostume.Limit_max)
            {
                this.maxIcon_.SetActive(true);
            }
            else
            {
                this.maxIcon_.SetActive(false);
            }

            // 勇気と友情
            if (costumeData.Type != 2 && costumeData.Type != 3 && costumeData.Limit_max != 0)
            {
                this.revolutionStar_.transform.parent.gameObject.SetActive(true);
            }
            else
            {
                this.revolutionStar_.transform.parent.gameObject.SetActive(false);
            }
            // The third argument is true when the costume is not owned or protection should be
            // hidden, and the extra base sprite below uses the opposite condition.
            this.protectionSwitch_.SetUp(this.PlayerCostumeInfo_.CostumeInfo.ProtectFlg, this.ChangeProtect, !this.isOwn_ || !isShowProtect);
            this.additionalBaseSpriteObj_.SetActive(this.isOwn_ && isShowProtect);
        }
    }
}
