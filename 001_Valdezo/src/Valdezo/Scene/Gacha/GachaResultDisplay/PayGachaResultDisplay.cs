/*
 * Shows the result of a paid gacha draw as a grid of card images and lets the player draw again.
 * On activation, OnActivateStart_Add makes one card prefab for each entry in the shared
 * GachaParameter result list and places it, then sets up the repeat and premium buttons from the
 * status of the gacha being browsed and from the last draw response. Each draw handler opens a
 * confirmation popup and disables the draw buttons until that popup closes. On confirmation, the
 * cards are cleared and the draw animation starts. When stones run short, a purchase list popup is
 * shown, and the balances are refreshed after the shortfall lookup returns.
 */
using Valdezo.Common;
using Valdezo.Data;
using Valdezo.Debug;
using Valdezo.Dialog;
using Valdezo.Dialog.Gacha;
using Valdezo.Scene.CommonUI;
using Valdezo.Scene.Gacha.GachaAnimation;
using Valdezo.Scene.Gacha.PayGachaTop;
using Valdezo.Utility;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

namespace Valdezo.Scene.Gacha.GachaResultDisplay
{
    public class PayGachaResultDisplay : GachaResultBase
    {

        [SerializeField]
        private GameObject ResultBase;

        // プレミアムガチャ
        [SerializeField]
        private UIButton premiumGachaBtn;
        [SerializeField]
        private UILabel premiumBtnLabel;
        [SerializeField]
        private UILabel premiumCostLabel;
        [SerializeField]
        private GameObject premiumBalloon;
        [SerializeField]
        private UILabel premiumGachaPeriodLabel;

        //所持数
        [SerializeField]
        private UILabel paidBalanceLabel;
        [SerializeField]
        private UILabel earnedBalanceLabel;

        /// <summary>
        /// Game time taken when the display activates, passed on to the premium popup in
        /// OnPremiumGachaClick.
        /// </summary>
        private int pageDisplayTime;
        /// <summary>
        /// Eleven fixed slots, filled in order by OnActivateStart_Add, so the result list must hold
        /// at most eleven entries.
        /// </summary>
        private GachaResultImageBase[] CardList = new GachaResultImageBase[11];
        /// <summary>
        /// Tracks the same instantiated card objects so ClearCardInstanse can destroy them
        /// immediately.
        /// </summary>
        private List<GameObject> card_image_obj = new List<GameObject>();

        protected override GameManager.Displays Displays_ { get { return GameManager.Displays.PayGachaResult; } }

        /// <summary>
        /// Toggles only the UIButton components, so the buttons stay visible while taps are
        /// ignored; any button that is missing is skipped.
        /// </summary>
        private void SetEnableToUseGachaButton(bool value)
        {
            if (this.OneMoreButtonObj != null)
            {
                UIButton button = this.OneMoreButtonObj.GetComponent<UIButton>();
                if (button != null)
                {
                    button.enabled = value;
                }
            }

            if (this.ManyMoreButtonObj != null)
            {
                UIButton button = this.ManyMoreButtonObj.GetComponent<UIButton>();
                if (button != null)
                {
                    button.enabled = value;
                }
            }

            if (this.premiumGachaBtn != null)
            {
                this.premiumGachaBtn.enabled = value;
            }
        }

        /// <summary>
        /// Set as OnCloseEndAction on every draw popup, so the buttons come back however the popup
        /// was closed.
        /// </summary>
        private void OnCloseDialogAction()
        {
            this.SetEnableToUseGachaButton(true);
        }

        /// <summary>
        /// Buttons are enabled again and balances reloaded before the base activation coroutine
        /// runs, so a return from the animation shows current values.
        /// </summary>
        public override IEnumerator OnActivateComplete()
        {
            this.SetEnableToUseGachaButton(true);

            SetStoneInfo();

            yield return this.StartCoroutine(base.OnActivateComplete());
        }

        /** 所持数を設定 */
        private void SetStoneInfo()
        {
            StoneInfo stone_info = DataManager.PlayerData.StoneInfo;
            // Paid and additional balances appear together as one number; for example, 100 paid
            // and 20 additional show as 120.
            this.paidBalanceLabel.text = (stone_info.PaidBalance + stone_info.AdditionalBalance).ToString();
            this.earnedBalanceLabel.text = stone_info.EarnedBalance.ToString();
        }

        protected override void OnActivateStart_Add()
        {
            this.pageDisplayTime = DataManager.GameTime;

            // Removes the cards left from an earlier showing before new ones are made.
            this.ClearCardInstanse();
            // Snapshot that PayGachaEleven later reads for the stone count.
            this.PlayerDataOnSever = DataManager.PlayerData;

            int arrayIndex = 0;
            int normalCardIndex = 0;
            foreach (GachaResult gachaResult in GachaParameter.Instance.GachaResultList)
            {
                GameObject card_object = UnityEngine.Object.Instantiate(Resources.Load("Prefab/GachaScene/ResultsCardImage"), Vector3.zero, Quaternion.identity) as GameObject;
                GachaResultImageBase card_script = card_object.GetComponent<GachaResultImageBase>();
                CardList[arrayIndex] = card_script;
                card_script.CachedTransform.parent = ResultBase.transform;
                card_script.CachedTransform.localScale = new Vector3(1.0f, 1.0f, 1.0f);

                // The first six cards form the top row at x = 0, 309 … 1545; later cards form a
                // second row at y = -317, offset by 190. For example, index 8 gives
                // normalCardIndex 2 and x = 190 + 618 = 808.
                if (arrayIndex < 6)
                {
                    card_script.CachedTransform.localPosition = new Vector3(arrayIndex * 309, 0, 0);
                }
                else
                {
                    if (arrayIndex == 6)
                    {
                        normalCardIndex = 0;
                    }
                    card_script.CachedTransform.localPosition = new Vector3(190 + normalCardIndex * 309, -317, 0);
                    normalCardIndex++;
                }

                arrayIndex++;
                // The card gets CardDialogAction, so opening its detail dialog can hide the
                // effects of all cards.
                card_script.SetUp(gachaResult, this.CardDialogAction);

                card_image_obj.Add(card_object);
            }

            // ガチャ情報の取得
            GachaStatus gachaStatus = GachaParameter.Instance.GetPayGachaStatus(PayGachaTopDisplay.CurrentlyBrowsingPayGachaIndex);

            // プレミアムガチャ以外
            if (gachaStatus.Type != 4)
            {
                this.premiumGachaBtn.gameObject.SetActive(false);

                // 単発ガチャ
                if (GachaParameter.Instance.GachaLotNum == 1)
                {
                    // The flag passed tells whether the last draw was a single draw (GachaLotNum
                    // of 1).
                    this.SetAnyMoreButton(true);
                }
                else
                {
                    this.SetAnyMoreButton(false);
                }

                if (DataManager.ResponseGachaLot.DailyFlag)
                {
                    // A daily draw response makes the buttons inactive after the repeat button has
                    // been set.
                    this.SetInActiveButton();
                }

                // The shared results are cleared only in this branch, after the cards have been
                // built from them; the premium branch leaves the list as it is.
                GachaParameter.Instance.GachaResultList.Clear();
            }
            else
            {
                // For type 4, the normal repeat buttons are made inactive and only the premium
                // button may show.
                this.SetInActiveButton();
                //  プレミアムガチャ
                bool isBadonkers = gachaStatus.Cost11 > 0;
                // An eleven-draw cost, when present, wins; for example, Cost1 = 300 and Cost11 = 0
                // give cost 300 and the text "1".
                int cost = isBadonkers == false ? gachaStatus.Cost1 : gachaStatus.Cost11;
                string drawKindText = isBadonkers == false ? "1" : "11";

                this.premiumCostLabel.text = cost.ToString();
                this.premiumBtnLabel.text = string.Format(Localization.Get("Gacga_Lot_Continue"), drawKindText);

                // ガチャの期間が無制限、表示しない
                if (gachaStatus.LimitType == MasterDataTable.GACHA_MST_LIMIT_TYPE.NONE)
                {
                    // With no limit, the button shows without a balloon, whatever the remaining
                    // count.
                    this.premiumBalloon.SetActive(false);
                    this.premiumGachaBtn.gameObject.SetActive(true);
                }

                // プレミアム回数が０の場合、ボタンを非表示
                else if (DataManager.ResponseGachaLot.PremiumRemainingCount < 1)
                {
                    this.premiumGachaBtn.gameObject.SetActive(false);
                }

                // 期間制で残り回数がある場合
                else
                {
                    this.premiumBalloon.SetActive(true);
                    this.premiumGachaBtn.gameObject.SetActive(true);

                    if (gachaStatus.LimitType == MasterDataTable.GACHA_MST_LIMIT_TYPE.DAY)
                    {
                        // The month and day come from the response's connection time and use the
                        // single-specifier forms "%M" and "%d", so there are no leading zeros; the
                        // remaining count fills the third slot.
                        DateTime premiumLimitDateTime = TimeUtility.GetUnixTimeToDateTime(DataManager.ResponseGachaLot.ConnectionTime);
                        this.premiumGachaPeriodLabel.text = string.Format(Localization.Get("Gacha_Premium_Period_Day"),
                            premiumLimitDateTime.ToString("%M"),
                            premiumLimitDateTime.ToString("%d"),
                            DataManager.ResponseGachaLot.PremiumRemainingCount);
                    }
                    else if (gachaStatus.LimitType == MasterDataTable.GACHA_MST_LIMIT_TYPE.CAMPAIGN ||
                             gachaStatus.LimitType == MasterDataTable.GACHA_MST_LIMIT_TYPE.ALWAYS)
                    {
                        // Campaign and always-limited gachas show only the remaining count.
                        this.premiumGachaPeriodLabel.text = string.Format(Localization.Get("Gacha_Premium_Period_Term"),
                            DataManager.ResponseGachaLot.PremiumRemainingCount);
                    }
                }
            }
        }

        /// <summary>
        /// Card effects are hidden while a card dialog is shown and shown again when it closes.
        /// </summary>
        private void CardDialogAction(bool isShow)
        {
            SetCardListEffectVisible(!isShow);
        }

        private void SetCardListEffectVisible(bool isShow)
        {
            // Null slots are skipped, since fewer than eleven cards may exist.
            for (int i = 0; i < this.CardList.Count(); i++)
            {
                if (this.CardList[i] != null)
                {
                    this.CardList[i].SetEffectVisible(isShow);
                }
            }
        }

        public void PayGachaOnOnce()
        {
            MainSoundManager.Instance_.PlaySE("se_012_popupopen",null);

            GachaStatus tGachaStatus = GachaParameter.Instance.GetPayGachaStatus(PayGachaTopDisplay.CurrentlyBrowsingPayGachaIndex);
            // With no status the method returns before the buttons are disabled, so nothing is
            // left locked.
            if (tGachaStatus == null)
            {
                Valdezo.Debug.Log.Debug("GachaParameter Not Instance... parameter is null");
                return;
            }


            this.SetEnableToUseGachaButton(false);

            PayGachaOnePopup popup = DialogsManager.CreateDialog<PayGachaOnePopup>(PayGachaOnePopup.PREFAB_PATH, this.popupBasePanel.cachedGameObject);

            popup.SetUp();
            popup.OpenDialog(null, null, false);
            popup.setCallback(this.ExecPlayPayGachaOnce);

            popup.OnCloseEndAction = this.OnCloseDialogAction;

            // The total StoneCount is compared with the single-draw cost; if it is short, the
            // popup switches to a purchase prompt wired to DisplayBuyLackStone.
            int costNum = DataManager.PlayerData.StoneInfo.StoneCount;

            if (costNum >= tGachaStatus.Cost1)
            {
                popup.SetPopupType(GachaPopupBase.PopupType.PlayGacha);
            }
            else
            {
                popup.SetPopupType(GachaPopupBase.PopupType.BuyLackStone);
                popup.CallbackPurchase = this.DisplayBuyLackStone;
            }

            popup.CostNum = costNum;
        }

        /// <summary>
        /// Runs on confirmation: it clears the current cards, tells the animation display it is a
        /// single paid draw, blocks input with the modal, and starts the animation.
        /// </summary>
        public void ExecPlayPayGachaOnce()
        {
            this.ClearCardInstanse();
            this.gachaAnimDisplay.GachaType = GachaAnimationDisplay.GType.PayOnce;
            CommonUIManager.Instance_.Modal_.Activate();
            this.StartGachaAnimation();
        }

        /// <summary>
        /// Unlike the single draw, this reads the stone count from the snapshot taken in
        /// OnActivateStart_Add rather than from the current PlayerData.
        /// </summary>
        public void PayGachaEleven()
        {
            MainSoundManager.Instance_.PlaySE("se_012_popupopen",null);

            PayGachaElevenPopup popup = DialogsManager.CreateDialog<PayGachaElevenPopup>(PayGachaElevenPopup.PREFAB_PATH, this.popupBasePanel.cachedGameObject);
            this.SetEnableToUseGachaButton(false);

            popup.SetUp();
            popup.OpenDialog(null, null, false);
            popup.setCallback(this.ExecPlayPayGachaEleven);

            popup.OnCloseEndAction = this.OnCloseDialogAction;

            popup.CostNum = this.PlayerDataOnSever.StoneInfo.StoneCount;

            if (popup.CostNum >= GachaParameter.Instance.GetPayGachaStatus(PayGachaTopDisplay.CurrentlyBrowsingPayGachaIndex).Cost11)
            {
                popup.SetPopupType(GachaPopupBase.PopupType.PlayGacha);
            }
            else
            {
                popup.SetPopupType(GachaPopupBase.PopupType.BuyLackStone);
                popup.CallbackPurchase = this.DisplayBuyLackStone;
            }
        }


        /// <summary>
        /// Both the confirm callback and the cost depend on whether Cost11 is positive, so a
        /// premium gacha with an eleven-draw cost runs the eleven path.
        /// </summary>
        public void OnPremiumGachaClick()
        {
            MainSoundManager.Instance_.PlaySE("se_012_popupopen",null);

            PremiumGachaPopup popup = DialogsManager.CreateDialog<PremiumGachaPopup>(PremiumGachaPopup.PREFAB_PATH, this.popupBasePanel.cachedGameObject);
            this.SetEnableToUseGachaButton(false);

            GachaStatus tGachaStatus = GachaParameter.Instance.GetPayGachaStatus(PayGachaTopDisplay.CurrentlyBrowsingPayGachaIndex);

            popup.SetGachaStatus(tGachaStatus, this.pageDisplayTime);

            popup.OpenDialog(null, null, false);
            bool isBadonkers = tGachaStatus.Cost11 > 0;

            Action action = isBadonkers == false ? new Action(this.ExecPlayPayGachaOnce) : new Action(this.ExecPlayPayGachaEleven);
            popup.setCallback(action);

            popup.OnCloseEndAction = this.OnCloseDialogAction;

            int cost = isBadonkers == false ? tGachaStatus.Cost1 : tGachaStatus.Cost11;

            StoneInfo stone_info = DataManager.PlayerData.StoneInfo;
            // Only paid and additional stones count here; for example, 250 paid plus 50 additional
            // meets a cost of 300 and gives PlayGacha.
            int totalStone = stone_info.PaidBalance + stone_info.AdditionalBalance;
            if (totalStone >= cost)
            {
                popup.SetPopupType(GachaPopupBase.PopupType.PlayGacha);
            }
            else
            {
                popup.SetPopupType(GachaPopupBase.PopupType.BuyLackStone);
                popup.CallbackPurchase = this.DisplayBuyLackStone;
            }
        }


        public void ExecPlayPayGachaEleven()
        {
            ClearCardInstanse();
            this.gachaAnimDisplay.GachaType = GachaAnimationDisplay.GType.PayEleven;
            CommonUIManager.Instance_.Modal_.Activate();
            this.StartGachaAnimation();
        }

        /// <summary>
        /// 石購入リストポップアップを表示する
        /// </summary>
        public void DisplayBuyLackStone()
        {
            // Run by the purchase list popup; it asks GachaParameter for the shortfall, then
            // updates the stone display, the balance labels and the buttons inside that reply.
            Action callBackAction = () =>
            {
                // 所持数を更新
                GachaParameter.Instance.GetLackStone(() =>
                {
                    int tMaxHas = DataManager.PlayerData.StoneInfo.StoneCount;
                    this.DisplayObjCtl.SetLuckStone(tMaxHas);

                    SetStoneInfo();

                    this.SetEnableToUseGachaButton(true);
                });
            };

            PurchaseListPopup popup = DialogsManager.CreateDialog<PurchaseListPopup>(PurchaseListPopup.PREFAB_PATH, this.popupBasePanel.cachedGameObject);
            // The draw buttons stay disabled until the purchase callback enables them again.
            this.SetEnableToUseGachaButton(false);

            popup.ParentCallBack = callBackAction;

            popup.OpenDialog(null, null, false);
        }

        /// <summary>
        /// Clears the card texture cache entries, then destroys the cards through both CardList and
        /// the tracked object list.
        /// </summary>
        private void ClearCardInstanse()
        {
            Valdezo.Common.TextureCacher.ClearByKey("girl_card_key");
            Valdezo.Common.TextureCacher.ClearByKey("costume_card_key");

            // Walks the slots from the end and nulls each one, so SetCardListEffectVisible later
            // skips them.
            for (int i = this.CardList.Count(); i > 0; i--)
            {
                if (this.CardList[i - 1] != null)
                {
                    UnityEngine.Object.Destroy(this.CardList[i - 1].CachedGameObject);
                    this.CardList[i - 1] = null;
                }
            }

            for (int tCount = 0; tCount < card_image_obj.Count; tCount++)
            {
                // DestroyImmediate removes each tracked object within this call, before new cards
                // or the animation are made.
                GameObject.DestroyImmediate(card_image_obj[tCount]);
            }
            card_image_obj.Clear();
        }

        /// <summary>
        /// Cards are removed before fading back to the paid gacha top display.
        /// </summary>
        private void OnBackButton()
        {
            this.ClearCardInstanse();
            GameManager.Instance_.FadeTransitionDisplay(GameManager.Displays.PayGachaTop, Color.black, false, null);
        }
    }
}
