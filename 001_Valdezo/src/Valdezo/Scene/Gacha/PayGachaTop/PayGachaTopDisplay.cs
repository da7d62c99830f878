/*
 * Runs the paid gacha top screen. Activation fetches the gacha status from GachaParameter, waiting
 * frame by frame, then clamps the static page index to the list. Completion binds the ticket and
 * free gacha buttons, shows the stone balances and, when there is at least one paid gacha, fills
 * the page for the current index, with sliding on only for two or more. Each page fill rebinds the
 * draw buttons to that page's status; a draw button checks the card and costume limits, then opens
 * a popup whose confirm sets the animation's draw type and fades to the animation, or offers the
 * stone purchase list when stones fall short.
 */
using System;
using System.Collections;
using UnityEngine;
using Valdezo.Common;
using Valdezo.Data;
using Valdezo.Debug;
using Valdezo.Dialog;
using Valdezo.Dialog.Gacha;
using Valdezo.Scene.CommonUI;
using Valdezo.Scene.Gacha.GachaAnimation;
using Valdezo.Utility;

namespace Valdezo.Scene.Gacha.PayGachaTop
{
    /// <summary>
    /// The paid gacha top: one page per paid gacha, slid through, with the single, eleven,
    /// daily and premium draws of the page shown.
    /// </summary>
    [RequireComponent(typeof(SlidingGachaDisplay))]
    public class PayGachaTopDisplay : DisplayBase
    {
        /// <summary>
        /// Kept as text so it can replace an empty background file name; it is used through
        /// int.Parse.
        /// </summary>
        private const string DEFAULT_BG = "57";
        private const string CACHE_KEY = "PayGachaTopDisplay";
        /// <summary>
        /// The status Type that marks a premium page, on which only the premium button is shown.
        /// </summary>
        private const int PREMIUM_GACHA_TYPE = 4;

        protected override GameManager.Displays Displays_
        {
            get { return GameManager.Displays.PayGachaTop; }
        }

        [SerializeField]
        private GachaAnimationDisplay gachaAnimDisplay;
        [SerializeField]
        private GachaDisplayObjectController displayObjController;
        [SerializeField]
        private UIButton ticketGachaButton;
        [SerializeField]
        private UIButton freeGachaButton;
        [SerializeField]
        private GameObject gachaContainer;
        [SerializeField]
        private UILabel paidBalanceLabel;
        [SerializeField]
        private UILabel earnedBalanceLabel;
        [SerializeField]
        private UILabel costOneLabel;
        [SerializeField]
        private UILabel costElevenLabel;
        [SerializeField]
        private UILabel costDailyLabel;
        [SerializeField]
        private UIButton oneButton;
        [SerializeField]
        private UIButton elevenButton;
        [SerializeField]
        private UIButton dailyButton;
        [SerializeField]
        private UIButton premiumButton;
        [SerializeField]
        private UIButton bannerInfoButton;
        [SerializeField]
        private UITextureCacher bannerTexture;
        [SerializeField]
        private GameObject dateObject;
        [SerializeField]
        private UILabel startDate;
        [SerializeField]
        private UILabel endDate;
        [SerializeField]
        private UIPanel popupBasePanel;

        /// <summary>
        /// Taken at activation; RequireComponent ensures the component is on the same object.
        /// </summary>
        private SlidingGachaDisplay slidingDisplay;

        /// <summary>
        /// The page shown last; the result screen and the draw popups read the gacha from it.
        /// </summary>
        public static int CurrentlyBrowsingPayGachaIndex { get; private set; }

        public override IEnumerator OnActivateStart()
        {
            slidingDisplay = GetComponent<SlidingGachaDisplay>();
            // Banner textures go under this screen's key, which OnDestroy clears.
            bannerTexture.ContainerKey_ = CACHE_KEY;

            bool isConnecting = true;
            // The status lists below are read only after this request has called back.
            Singleton<GachaParameter>.Instance.GetGachaStatus(() => { isConnecting = false; });
            while (isConnecting)
            {
                yield return null;
            }

            int count = Singleton<GachaParameter>.Instance.PayGachaStatusList.Count;
            // The index is static, so it survives between visits; if the list shrank it is clamped
            // to the last page, or to 0 when empty: index 5 with 3 gachas becomes 2.
            if (CurrentlyBrowsingPayGachaIndex >= count)
            {
                CurrentlyBrowsingPayGachaIndex = Math.Max(0, count - 1);
            }
        }

        public override IEnumerator OnActivateComplete()
        {
            // EventDelegate.Set replaces earlier handlers, so activating again does not stack
            // them.
            EventDelegate.Set(ticketGachaButton.onClick, () =>
            {
                MainSoundManager.Instance_.PlaySE("se_013_selection");
                GameManager.Instance_.FadeTransitionDisplay(GameManager.Displays.TicketGachaTop, Color.black, false);
            });
            EventDelegate.Set(freeGachaButton.onClick, () =>
            {
                MainSoundManager.Instance_.PlaySE("se_013_selection");
                GameManager.Instance_.FadeTransitionDisplay(GameManager.Displays.FreeGachaTop, Color.black, false);
            });

            displayObjController.InitializeObjects();
            displayObjController.Initialize(GachaDisplayObjectController.ViewType.PayAndFree);
            SetStoneInfo();

            var list = Singleton<GachaParameter>.Instance.PayGachaStatusList;
            // With no paid gacha the page is hidden, sliding is off, the default background is
            // shown and nothing below runs.
            if (list.Count < 1)
            {
                slidingDisplay.SetEnabled(false);
                gachaContainer.SetActive(false);
                CommonUIManager.Instance_.Background_.SetById(int.Parse(DEFAULT_BG));
                yield break;
            }

            if (list.Count > 1)
            {
                slidingDisplay.SetEnabled(true);
                slidingDisplay.OnSlideOutRightEnd = OnSlideOutRightEnd;
                // The dot indicator takes a 1-based position: index 0 of 4 gachas shows as dot 1
                // of 4.
                slidingDisplay.InitializeDot(CurrentlyBrowsingPayGachaIndex + 1, list.Count);
            }
            else
            {
                slidingDisplay.SetEnabled(false);
            }

            InitializeGachaDisplay(list[CurrentlyBrowsingPayGachaIndex], false);
        }

        public override IEnumerator OnDeactivateStart()
        {
            displayObjController.InitializeObjects();
            yield break;
        }

        public override IEnumerator OnDeactivateComplete()
        {
            yield break;
        }

        private void OnDestroy()
        {
            // After clearing the cached banners the field is nulled, so a banner load that
            // finishes later finds null and skips setting alpha.
            TextureCacher.ClearByKey(CACHE_KEY);
            bannerTexture = null;
        }

        /// <summary>
        /// A slide to the right shows the previous gacha, to the left the next; both wrap.
        /// </summary>
        private void OnSlideOutRightEnd(bool isMoveRight)
        {
            var list = Singleton<GachaParameter>.Instance.PayGachaStatusList;
            // Right moves back one page and left forward one; adding list.Count before the modulo
            // keeps the index non-negative: from 0 of 3 moving right gives (-1 + 3) % 3 = 2, and
            // from 2 moving left gives (3 + 3) % 3 = 0.
            int index = CurrentlyBrowsingPayGachaIndex + (isMoveRight ? -1 : 1);
            CurrentlyBrowsingPayGachaIndex = (index + list.Count) % list.Count;
            InitializeGachaDisplay(list[CurrentlyBrowsingPayGachaIndex], true);
        }

        private void SetStoneInfo()
        {
            StoneInfo stoneInfo = DataManager.PlayerData.StoneInfo;
            // The paid label shows paid plus additional balance, the same sum PaidStones returns;
            // the earned balance is shown apart and the luck stones go to the shared controller.
            paidBalanceLabel.text = (stoneInfo.PaidBalance + stoneInfo.AdditionalBalance).ToString();
            earnedBalanceLabel.text = stoneInfo.EarnedBalance.ToString();
            displayObjController.SetLuckStone(stoneInfo.StoneCount);
        }

        private void InitializeGachaDisplay(GachaStatus status, bool withFade)
        {
            gachaContainer.SetActive(true);
            // The date row is hidden when AlterDisplay is 1 and shown for any other value.
            dateObject.SetActive(status.AlterDisplay != 1);
            startDate.text = TimeUtility.GetUnixTimeToDateTime(status.StartDate).ToString("yyyy/MM/dd HH:mm:ss");
            endDate.text = TimeUtility.GetUnixTimeToDateTime(status.EndDate).ToString("yyyy/MM/dd HH:mm:ss");

            // A null or empty file name falls back to the default; either way the name must parse
            // as an integer, since both branches pass it through int.Parse, which throws
            // otherwise.
            string backgroundFileName = string.IsNullOrEmpty(status.BackGroundFileName) ? DEFAULT_BG : status.BackGroundFileName;
            if (withFade)
            {
                CommonUIManager.Instance_.Background_.SetByIdWithFade(int.Parse(backgroundFileName), null);
            }
            else
            {
                CommonUIManager.Instance_.Background_.SetById(int.Parse(backgroundFileName));
            }

            bool isPremium = status.Type == PREMIUM_GACHA_TYPE;
            premiumButton.gameObject.SetActive(isPremium);
            // Off a premium page, the single and eleven buttons show only when their cost is
            // positive and the daily one only when DailyOpenFlag is set; the cost labels are
            // written even for hidden buttons.
            oneButton.gameObject.SetActive(!isPremium && status.Cost1 > 0);
            elevenButton.gameObject.SetActive(!isPremium && status.Cost11 > 0);
            dailyButton.gameObject.SetActive(!isPremium && status.DailyOpenFlag);
            costOneLabel.text = status.Cost1.ToString();
            costElevenLabel.text = status.Cost11.ToString();
            costDailyLabel.text = status.DailyCost.ToString();

            // The banner stays transparent until its texture has loaded; the callback then makes
            // it opaque unless OnDestroy has nulled the field.
            bannerTexture.alpha = 0;
            bannerTexture.LoadTexture(status.GachaId.ToString(), delegate (string filename)
            {
                if (bannerTexture != null)
                {
                    bannerTexture.alpha = 1;
                }
            }, null, null);

            // Each handler captures this page's status and is replaced on every page fill, so a
            // tap uses the page last filled.
            EventDelegate.Set(oneButton.onClick, () => OnPressOne(status));
            EventDelegate.Set(elevenButton.onClick, () => OnPressEleven(status));
            EventDelegate.Set(dailyButton.onClick, () => OnPressDaily(status));
            EventDelegate.Set(premiumButton.onClick, () => OnPressPremium(status));
            EventDelegate.Set(bannerInfoButton.onClick, () => OnDetailButton(status.DescriptionUrl));
        }

        private void OnPressOne(GachaStatus status)
        {
            // The limit check comes first; when cards or costumes are full it opens its own popup
            // and no draw popup is made.
            if (!CheckGirlNumAndCostumeNum())
            {
                return;
            }
            MainSoundManager.Instance_.PlaySE("se_012_popupopen");
            var popup = DialogsManager.CreateDialog<PayGachaOnePopup>(PayGachaOnePopup.PREFAB_PATH, popupBasePanel.cachedGameObject);
            OpenPopup(popup, status.Cost1, DataManager.PlayerData.StoneInfo.StoneCount, GachaAnimationDisplay.GType.PayOnce);
        }

        private void OnPressEleven(GachaStatus status)
        {
            if (!CheckGirlNumAndCostumeNum())
            {
                return;
            }
            MainSoundManager.Instance_.PlaySE("se_012_popupopen");
            var popup = DialogsManager.CreateDialog<PayGachaFirstPressPopup>(PayGachaFirstPressPopup.PREFAB_PATH, popupBasePanel.cachedGameObject);
            OpenPopup(popup, status.Cost11, DataManager.PlayerData.StoneInfo.StoneCount, GachaAnimationDisplay.GType.PayEleven);
        }

        /// <summary>
        /// The daily and premium draws take paid stones only.
        /// </summary>
        private void OnPressDaily(GachaStatus status)
        {
            if (!CheckGirlNumAndCostumeNum())
            {
                return;
            }
            MainSoundManager.Instance_.PlaySE("se_012_popupopen");
            var popup = DialogsManager.CreateDialog<DailyGachaPopup>(DailyGachaPopup.PREFAB_PATH, popupBasePanel.cachedGameObject);
            popup.SetGachaStatus(status, DataManager.GameTime);
            // Unlike the single and eleven draws, the daily cost is compared with PaidStones
            // rather than StoneCount, and it plays as a single draw.
            OpenPopup(popup, status.DailyCost, PaidStones(), GachaAnimationDisplay.GType.PayOnce);
        }

        private void OnPressPremium(GachaStatus status)
        {
            if (!CheckGirlNumAndCostumeNum())
            {
                return;
            }
            MainSoundManager.Instance_.PlaySE("se_012_popupopen");
            var popup = DialogsManager.CreateDialog<PremiumGachaPopup>(PremiumGachaPopup.PREFAB_PATH, popupBasePanel.cachedGameObject);
            popup.SetGachaStatus(status, DataManager.GameTime);
            // A positive eleven cost makes the premium draw an eleven draw at that cost; otherwise
            // it is a single draw at Cost1, so Cost11 0 and Cost1 300 gives a single draw costing
            // 300.
            bool isEleven = status.Cost11 > 0;
            OpenPopup(popup, isEleven ? status.Cost11 : status.Cost1, PaidStones(),
                isEleven ? GachaAnimationDisplay.GType.PayEleven : GachaAnimationDisplay.GType.PayOnce);
        }

        private int PaidStones()
        {
            StoneInfo stoneInfo = DataManager.PlayerData.StoneInfo;
            return stoneInfo.PaidBalance + stoneInfo.AdditionalBalance;
        }

        /// <summary>
        /// Opens a draw popup in its draw view when the stones cover the cost, in its purchase
        /// view otherwise; a draw goes on to the animation.
        /// </summary>
        private void OpenPopup(GachaPopupBase popup, int cost, int stones, GachaAnimationDisplay.GType type)
        {
            // The popup gets its cost and SetUp before the confirm callback and its view are set,
            // and is opened only after all of them.
            popup.CostNum = cost;
            popup.SetUp();
            popup.setCallback(() =>
            {
                // The draw type is written to the shared animation display when the draw is
                // confirmed, just before the fade to the animation.
                gachaAnimDisplay.GachaType = type;
                GameManager.Instance_.FadeTransitionDisplay(GameManager.Displays.GachaAnimation, Color.black, true);
            });
            // Equal counts are enough: a cost of 300 with 300 stones opens the draw view.
            if (stones >= cost)
            {
                popup.SetPopupType(GachaPopupBase.PopupType.PlayGacha);
            }
            else
            {
                popup.SetPopupType(GachaPopupBase.PopupType.BuyLackStone);
                // Only the purchase view gets CallbackPurchase, which opens the stone purchase
                // list.
                popup.CallbackPurchase = DisplayBuyLackStone;
            }
            popup.OpenDialog(null, null, false);
        }

        private void DisplayBuyLackStone()
        {
            var popup = DialogsManager.CreateDialog<PurchaseListPopup>(PurchaseListPopup.PREFAB_PATH, popupBasePanel.cachedGameObject);
            // When the purchase list calls ParentCallBack, GetLackStone runs with SetStoneInfo as
            // its callback to redraw the balances.
            popup.ParentCallBack = () => Singleton<GachaParameter>.Instance.GetLackStone(SetStoneInfo);
            popup.OpenDialog(null, null, false);
        }

        private bool CheckGirlNumAndCostumeNum()
        {
            // Uses the shared static check so the limit popups open under this screen's popup
            // panel.
            return GachaResultDisplay.GachaResultBase.CheckGirlNumAndCostumeNum(popupBasePanel.cachedGameObject);
        }

        private void OnDetailButton(string descriptionUrl)
        {
            MainSoundManager.Instance_.PlaySE("se_012_popupopen");
            // The page address is the user preference's webview base with the gacha's description
            // path appended; new Uri throws UriFormatException when the joined text is not a valid
            // absolute URI.
            var url = new UriBuilder(new Uri(DataManager.UserPreference.Webview + descriptionUrl)).ToString();
            // The web view is parented to the current scene manager's panel, not to this screen's
            // popup panel.
            var dialog = DialogsManager.CreateDialog<SimpleWebViewDialog>(
                "Prefab/Dialog/Dialogs/SimpleWebViewDialog",
                GameManager.Instance_.CurrentSceneManagerRef_.CachedPanel_.cachedGameObject
            );
            dialog.OpenDialog(url);
        }
    }
}
