/*
 * Shows one event reward costume on a prize board and lets the player step through its limit-level
 * variants. InitDataWithSetUp keeps the first variant of the list as a baseline, loads its card
 * image and fills every label through SetUpAllParts. The limit button and a tap on the card image
 * move to the next variant, wrapping to the first after the last. Each setter tints in yellow any
 * value that differs from the baseline. ResetLimit returns to the baseline for the owning board,
 * and the how-to-get button asks that board for a popup about the baseline costume.
 */
using System;
using System.Collections.Generic;
using Valdezo.Common;
using Valdezo.Data;
using Valdezo.Debug;
using Valdezo.Dialog.EventScene;
using Valdezo.Scene.Avatar.Parts;
using Valdezo.Utility;
using UnityEngine;
namespace Valdezo.Scene.EventScene
{
    /// <summary>イベントＴＯＰ・報酬の衣装表示パーツ</summary>
    public class EventPrizeSlideBoardCostumeParts : MonoBehaviour
    {
        /// <summary>カード画像</summary>
        [SerializeField]
        UITextureCacher costumeCard_;

        /// <summary>上の文字</summary>
        [SerializeField]
        ElementIcon elementIcon_;
        [SerializeField]
        UILabel costumeNameLabel_;
        [SerializeField]
        UILabel eventNameLabel_;

        /// <summary>現在の衣装レアリティスター</summary>
        [SerializeField]
        UISprite limitStarSprite_;

        /// <summary>スキルレベルラベル</summary>
        [SerializeField]
        UILabel skillLevelLabel_;

        /// <summary>衣装限界変更ボタン</summary>
        [SerializeField]
        UIButton changeLimitButton_;
        [SerializeField]
        UILabel changeLimitButtonLabel_;
        [SerializeField]
        UIWidget changeLimitButtonParent_;

        /// <summary>下の文字</summary>
        [SerializeField]
        UILabel noticeParameterLabel_;

        /// <summary>パフォーマンス</summary>
        [SerializeField]
        UILabel maxPerformanceLabel_;

        /// <summary>プレイヤーLP</summary>
        [SerializeField]
        UILabel maxStageLpLabel_;

        /// <summary>アピール要素</summary>
        [SerializeField]
        UILabel appealEffLabel_;

        /// <summary>アピール条件</summary>
        [SerializeField]
        UILabel appealTermsLabel_;

        /// <summary>獲得条件（新規と被った場合）</summary>
        [SerializeField]
        UILabel goalEventScoreLabel_;


        [SerializeField]
        UIEventTrigger costumeImageEvent_;

        [SerializeField]
        UILabel autoEventLabel_;
        /// <summary>どうやってもらうか</summary>
        [SerializeField]
        UIButton howToGetButton;

        // ポップアップパスと設置物
        [SerializeField]
        EventHowToGetPopup howToGetPopup_;

        /// <summary>
        /// Filled through CachedWidget_ when Awake runs. InitCostumeImage reads this field
        /// directly, so it depends on that having happened.
        /// </summary>
        private UIWidget cachedWidget_;

        /// <summary>
        /// Limit-level variants of one costume. Index 0 is the baseline shown first.
        /// </summary>
        private List<PlayerCostumeInfo> costumeInfoList_;
        /// <summary>
        /// Index into costumeInfoList_ of the variant on display. It wraps back to 0 after the last
        /// entry.
        /// </summary>
        private int costumeListCounter_;

        /// <summary>
        /// Variant taken at setup. The setters compare the shown variant with it to decide what to
        /// tint, and ResetLimit and the how-to-get popup use it.
        /// </summary>
        private PlayerCostumeInfo baseFirstCostumeInfo_;
        /// <summary>
        /// Variant last passed to SetUpAllParts. ResetLimit compares it by reference with the
        /// baseline.
        /// </summary>
        private PlayerCostumeInfo currentCostumeInfo_;

        public UIWidget CachedWidget_
        {
            get
            {
                if (this.cachedWidget_ == null)
                {
                    this.cachedWidget_ = base.GetComponent<UIWidget>();
                }

                return this.cachedWidget_;
            }
        }

        /// <summary>
        /// The owning board sets this before calling InitDataWithSetUp. Only this class reads it,
        /// to open the popup.
        /// </summary>
        public EventPrizeSlideBoard ParentBorad_
        {
            private get;
            set;
        }

        private void Awake()
        {
            // Reading the property here also caches the widget. A missing widget is logged with
            // its stack, but Awake goes on to wire the buttons.
            if (this.CachedWidget_ == null)
            {
                Log.WithStack("CachedWidget_ is null", true);
            }

            this.InitChangeCostumeLimitButton();
        }
        // セットする前に初期値を取得
        public void InitDataWithSetUp(List<PlayerCostumeInfo> costumeInfoList)
        {
            // A null list, or one where FindByOrder finds nothing at index 0, is logged and leaves
            // the part as it was.
            if (costumeInfoList == null || costumeInfoList.FindByOrder(0) == null)
            {
                Log.WithStack("costumeInfoList is null or Empty.", false);
                return;
            }
            // AlterDisplayが1でなく、IsNotExistEventTopCostumeがfalseの場合はautoイベントを非表示にする
            if (DataManager.PlayerData.EventInfo.AlterDisplay != 1 && !DataManager.PlayerData.EventInfo.IsNotExistEventTopCostume)
            {
                // This label is only hidden here, under exactly the condition in which
                // SetHowToGetButton shows its button.
                this.autoEventLabel_.gameObject.SetActive(false);
            }
            this.costumeInfoList_ = costumeInfoList;
            // Index 0 was just checked to exist, so this yields 0 and the baseline is the first
            // entry.
            this.costumeListCounter_ = this.FindCostumeLimitListByCount(0);
            // Only the baseline's card texture is loaded. ChangeNextCostumeLimit and ResetLimit
            // redraw labels and icons but not the image.
            this.baseFirstCostumeInfo_ = this.costumeInfoList_[this.costumeListCounter_];

            // 画像設定 
            this.InitCostumeImage(this.baseFirstCostumeInfo_);

            // 全パーツに情報セット
            this.SetUpAllParts(this.baseFirstCostumeInfo_);
        }

        // 限界を変えるボタン
        private void ChangeNextCostumeLimit()
        {
            // With a single variant the button is hidden, but a tap on the image still reaches
            // here, so this guard stops the step.
            if (this.costumeInfoList_ == null || this.costumeInfoList_.Count <= 1)
            {
                Valdezo.Debug.Log.WithStack("Null costumeInfoList_ or Not limit.", false);
                return;
            }

            MainSoundManager.Instance_.PlaySE(SeConst.Ok);

            // Steps forward with wraparound. With three variants and the counter at 2, index 3 is
            // not found and the counter returns to 0.
            this.costumeListCounter_ = this.FindCostumeLimitListByCount(costumeListCounter_ + 1);
            this.SetUpAllParts(this.costumeInfoList_[this.costumeListCounter_]);
        }

        // 元の限界・レアリティへ戻す
        public void ResetLimit()
        {
            // baseFirstCostumeInfo_がnull、もしくは||baseFirstCostumeInfo_と現在Setしている衣装が同じだったらスルー
            if ((this.baseFirstCostumeInfo_ == null) || (this.baseFirstCostumeInfo_ == this.currentCostumeInfo_))
            {
                return;
            }

            // Counter 0 matches the baseline, which is entry 0 of the list.
            this.costumeListCounter_ = 0;
            this.SetUpAllParts(this.baseFirstCostumeInfo_);
        }

        // ボタン初期化
        private void InitChangeCostumeLimitButton()
        {
            // Both the limit button and a tap on the costume image advance to the next variant.
            EventDelegate.Set(this.changeLimitButton_.onClick, ChangeNextCostumeLimit);
            EventDelegate.Set(this.costumeImageEvent_.onClick, ChangeNextCostumeLimit);
        }

        // 画像のロード
        private void InitCostumeImage(PlayerCostumeInfo costumeInfo)
        {
            // The whole widget stays transparent until the texture callback fires, so the part is
            // not seen without its card image.
            this.cachedWidget_.alpha = 0f;
            this.costumeCard_.LoadTexture(
                costumeInfo.CostumeInfo.CostumeId.ToString(),
                (id) =>
                {
                    this.cachedWidget_.alpha = 1f;
                });
        }

        // パート全部にインフォメーションをSet
        private void SetUpAllParts(PlayerCostumeInfo costumeInfo)
        {
            // Set before the labels are drawn. ResetLimit checks it to skip redrawing the
            // baseline.
            this.currentCostumeInfo_ = costumeInfo;

            SetCostumeStarIcon(costumeInfo);
            SetTopNameLabel(costumeInfo);
            SetPerformanceWithLpLabel(costumeInfo);
            SetBlowSkillLevelLabel(costumeInfo);
            SetBlowSkillDetailLabel(costumeInfo);
            SetNoticeParameterLabel(costumeInfo);
            SetHowToGetButton();
            // The limit button is labelled with the variant the next tap will show, not the
            // current one. With two variants at counter 1, that is index 0 again.
            int nextSearchCount = this.FindCostumeLimitListByCount(this.costumeListCounter_ + 1);
            SetChangeCostumeLimitButton(this.costumeInfoList_[nextSearchCount]);
        }

        // 衣装のレアリティのアイコン
        private void SetCostumeStarIcon(PlayerCostumeInfo costumeInfo)
        {
            // Items that are not of type Costume get no rarity star.
            if (costumeInfo.MasterCostume.Type != (int)ValdezoItemType.Costume)
            {
                this.limitStarSprite_.cachedGameObject.SetActive(false);
                return;
            }

            // The sprite name joins the color, a 0 and the one-based limit level. For example,
            // LimitLevel 2 on a Pink costume gives CostumeIcon_RarityStar_FullPink03. An unknown
            // category gets FullPink01 at any level.
            string iconName = "CostumeIcon_RarityStar_";
            // ０からスタートなので、(costumeInfo.CostumeInfo.LimitLevel)
            int rarity = costumeInfo.CostumeInfo.LimitLevel + 1;
            switch ((ValdezoAttribute)costumeInfo.MasterCostume.Category)
            {
                case ValdezoAttribute.Pink:
                    iconName += "FullPink0" + rarity;
                    break;
                case ValdezoAttribute.Orange:
                    iconName += "FullOrange0" + rarity;
                    break;
                case ValdezoAttribute.Yellow:
                    iconName += "FullYellow0" + rarity;;
                    break;
                case ValdezoAttribute.Green:
                    iconName += "FullGreen0" + rarity;
                    break;
                case ValdezoAttribute.Blue:
                    iconName += "FullBlue0" + rarity;
                    break;
                default:
                    iconName += "FullPink01";
                    break;
            }

            this.limitStarSprite_.spriteName = iconName;
            this.limitStarSprite_.cachedGameObject.SetActive(true);
        }

        // 衣装とイベント名、レアリティのセット
        private void SetTopNameLabel(PlayerCostumeInfo costumeInfo)
        {
            this.elementIcon_.Attribute = costumeInfo.MasterCostume.Category.ConvertValdezoAttributeFromInt();
            this.costumeNameLabel_.text = costumeInfo.MasterCostume.Name + " | " +
                RarityConverter.ConvertRarityToString(costumeInfo.MasterCostume.Rarity);
            this.eventNameLabel_.text = costumeInfo.MasterCostume.Series_name;
        }

        // プレイヤーLP・パフォーマンス
        private void SetPerformanceWithLpLabel(PlayerCostumeInfo costumeInfo)
        {
            // Empty prefixes leave unchanged values in the label's own color, and values that
            // differ from the baseline get the yellow tag [ffff00]. On the baseline itself nothing
            // is tinted.
            string perfomanceColor = string.Empty;
            string stageLpColor = string.Empty;
            // パフォーマンス
            if (costumeInfo.CostumeInfo.Attack != this.baseFirstCostumeInfo_.CostumeInfo.Attack)
            {
                perfomanceColor = "[ffff00]";
            }
            // プレイヤーLP
            if (costumeInfo.CostumeInfo.StageLp != this.baseFirstCostumeInfo_.CostumeInfo.StageLp)
            {
                stageLpColor = "[ffff00]";
            }

            this.maxPerformanceLabel_.text = perfomanceColor + costumeInfo.CostumeInfo.Attack.ToString();
            this.maxStageLpLabel_.text = stageLpColor + costumeInfo.CostumeInfo.StageLp.ToString();
        }

        // アピール要素・アピール条件のSet
        private void SetBlowSkillDetailLabel(PlayerCostumeInfo costumeInfo)
        {
            // Both skill records must exist on the shown variant; otherwise both labels read ---.
            if (costumeInfo.MasterCostumeSkill != null && costumeInfo.MasterBlowSkill != null)
            {
                // 景品がアピールスキルの場合のみ色を変える
                var currentLimitSkill = costumeInfo.MasterBlowSkill;
                // The shown skill is compared with the baseline's on effect value, effect type and
                // condition. Each difference flag is passed to GetEffectText or GetTermText.
                var baseLimitSkill = this.baseFirstCostumeInfo_.MasterBlowSkill;

                // 効果値
                bool isFarmColor = currentLimitSkill.End_value != baseLimitSkill.End_value;
                // 効果種類
                bool isTypeColor = currentLimitSkill.Type_value != baseLimitSkill.Type_value;
                // アピール条件
                bool isSkillTermsColor = currentLimitSkill.Term_value != baseLimitSkill.Term_value;

                // アピール要素
                this.appealEffLabel_.text = costumeInfo.MasterBlowSkill.GetEffectText(isFarmColor, isTypeColor);

                // 条件
                this.appealTermsLabel_.text = costumeInfo.MasterBlowSkill.GetTermText(isSkillTermsColor);
            }
            else
            {
                this.appealEffLabel_.text = "---";
                this.appealTermsLabel_.text = "---";
            }
        }

        // スキルレベルのセット
        private void SetBlowSkillLevelLabel(PlayerCostumeInfo costumeInfo)
        {
            string skillLevel = string.Empty;
            // The level closes its color tag with [-], so the tint ends after the number.
            if (costumeInfo.CostumeInfo.BlowSkillLevel != baseFirstCostumeInfo_.CostumeInfo.BlowSkillLevel)
            {
                skillLevel = "[ffff00]" + costumeInfo.CostumeInfo.BlowSkillLevel + "[-]";
            }
            else
            {
                skillLevel = costumeInfo.CostumeInfo.BlowSkillLevel.ToString();
            }

            // The object cast lets the conditional choose between the max level and the string
            // ---. A costume without a skill record shows --- as its maximum.
            this.skillLevelLabel_.text = string.Format(
                Localization.Get("Event_Prize_SkillLevel"),
                skillLevel,
                costumeInfo.MasterCostumeSkill != null ? (object)costumeInfo.MasterCostumeSkill.Blow_level_max : "---");
        }

        // 衣装の限界を変えるボタンの
        private void SetChangeCostumeLimitButton(PlayerCostumeInfo costumeInfo)
        {
            // With one variant there is nothing to switch to, so the whole button group is hidden.
            if (this.costumeInfoList_.Count <= 1)
            {
                this.changeLimitButtonParent_.cachedGameObject.SetActive(false);
                return;
            }

            string changeButton = string.Empty;
            // Only First and Third have a caption. Any other limit level leaves the label empty
            // while the button group is still shown.
            switch ((CostumeLimitLevel)costumeInfo.CostumeInfo.LimitLevel)
            {
                case CostumeLimitLevel.First:
                    changeButton = Localization.Get("Event_Prize_Costume_ChangeLimit_First");
                    break;
                case CostumeLimitLevel.Third:
                    changeButton = Localization.Get("Event_Prize_Costume_ChangeLimit_Third");
                    break;
            }
            this.changeLimitButtonLabel_.text = changeButton;
            this.changeLimitButtonParent_.cachedGameObject.SetActive(true);
        }

        // 下の文字列の注意書きセット
        private void SetNoticeParameterLabel(PlayerCostumeInfo costumeInfo)
        {
            // Non-costume items get the Mist notice. Costumes get a text formatted with the
            // one-based limit level, so LimitLevel 0 fills in 1.
            string outText = string.Empty;
            // 衣装じゃない時はミストの文章にSet
            if (costumeInfo.MasterCostume.Type != (int)ValdezoItemType.Costume)
            {
                outText = Localization.Get("Event_Prize_Costume_SupplementaryEx_Mist");
            }
            else
            {
                outText = string.Format(
                               Localization.Get("Event_Prize_Costume_SupplementaryEx"),
                              (costumeInfo.CostumeInfo.LimitLevel + 1));
            }
            this.noticeParameterLabel_.text = outText;
        }
        // どのように景品を入手するのかを教えます
        // ボタンからどうやってGETするの？じゃないと呼ばれない(序盤は呼ばれない）
        public void OnPressHowToGetPopup()
        {
            // Uses the baseline costume id with type 2, whichever variant is on screen. The board
            // drops the request unless it is selected.
            if (this.baseFirstCostumeInfo_ == null)
            {
                Log.WithStack("baseFirstCostumeInfo_ is null.", true);
                return;
            }

            this.ParentBorad_.OpenHowToGetPopup(2, this.baseFirstCostumeInfo_.CostumeInfo.CostumeId);
        }

        // 獲得するボタンをonに変える
        public void SetHowToGetButton()
        {
            // AlterDisplayが1、もしiSNotExistEventTopCOstumeFlagがtrueの場合はボタンを非表示にする
            if (DataManager.PlayerData.EventInfo.AlterDisplay == 1 || DataManager.PlayerData.EventInfo.IsNotExistEventTopCostume)
            {
                this.howToGetButton.gameObject.SetActive(false);
            }
            else
            {
                this.howToGetButton.gameObject.SetActive(true);
            }
        }

        // ２以上のカウントを範囲取れるものを作る
        private int FindCostumeLimitListByCount(int searchCount)
        {
            // Any position where FindByOrder finds nothing maps back to 0, which is how stepping
            // past the last variant wraps to the first.
            var result = this.costumeInfoList_.FindByOrder(searchCount);
            if (result == null)
            {
                searchCount = 0;
            }
            return searchCount;
        }
    }
}
