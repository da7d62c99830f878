/*
 * Runs the top screen for ticket gachas, showing one running gacha at a time and letting the
 * player slide between them when there are several. OnActivateStart asks GachaParameter for the
 * status list and yields each frame until its callback fires; OnActivateComplete then picks which
 * gacha to show. From the chosen status it fills labels, banner, background and button handlers,
 * or it shows a closed view when the list is empty. The displayed status is kept in a static
 * field, which the result screen reads for retries. Draw buttons pass a capacity check before
 * opening a TicketGachaPopup, whose callback fades to the animation screen. All textures share one
 * cache key, which is cleared on destroy.
 */
using Valdezo.Common;
using Valdezo.Data;
using Valdezo.Debug;
using Valdezo.Dialog;
using Valdezo.Dialog.Gacha;
using Valdezo.Scene.CommonUI;
using Valdezo.Scene.Gacha.GachaAnimation;
using Valdezo.Utility;
using UnityEngine;
using System.Linq;
using System;

namespace Valdezo.Scene.Gacha.TicketGachaTop
{
    /// <summary>
    /// SlidingGachaDisplay is needed because OnActivateStart fetches it with GetComponent and uses
    /// it for paging between gachas.
    /// </summary>
    [RequireComponent(typeof(SlidingGachaDisplay))]
    public class TicketGachaTopDisplay : DisplayBase
    {
        /// <summary>
        /// These are texture and background ids, used for the closed view and as the fallback when
        /// a status has no background.
        /// </summary>
        private const string DEFAULT_BG = "57";
        private const string CHACHE_PUCHI_GIRL_L_ID = "4";
        private const string CHACHE_PUCHI_GIRL_R_ID = "7";
        /// <summary>
        /// Every texture on this screen is loaded under this key, so OnDestroy can release them all
        /// at once.
        /// </summary>
        private const string CACHE_KEY = "TicketGachaTopDisplay";

        protected override GameManager.Displays Displays_
        {
            get { return GameManager.Displays.TicketGachaTop; }
        }

        [SerializeField]
        private GachaAnimationDisplay gachaAnimDisplay;

        [SerializeField]
        private GachaDisplayObjectController displayObjController;
        [SerializeField]
        private UIButton payGachaButton;
        [SerializeField]
        private UIButton freeGachaButton;
        [SerializeField]
        private GameObject gachaContainer;
        [SerializeField]
        private UILabel ticketCountLabel;
        [SerializeField]
        private UILabel startDate;
        [SerializeField]
        private UILabel endDate;
        [SerializeField]
        private UILabel costOneLabel;
        [SerializeField]
        private UILabel costElevenLabel;
        [SerializeField]
        private UIButton oneButton;
        [SerializeField]
        private UIButton elevenButton;
        [SerializeField]
        private UITextureCacher gachaTicketTopBannerTexture;
        [SerializeField]
        private UIPanel popupBasePanel;

        /// <summary>ガチャ開催中ではないときのみ、表示する</summary>
        [SerializeField]
        private UnityEngine.GameObject noGachaContainer;
        /// <summary>キャッシュから読み込みする画像</summary>
        [SerializeField]
        private UITextureCacher noGachaImgTextureL;
        /// <summary>キャッシュから読み込みする画像</summary>
        [SerializeField]
        private UITextureCacher noGachaImgTextureR;

        [SerializeField]
        private UITextureCacher[] ticketOnePointTextures = new UITextureCacher[2];

        [SerializeField]
        private UIButton bannerInfoButton;

        [SerializeField]
        private GameObject dateObject;

        /// <summary>
        /// Saved in OnAwake so the single-draw button can go back to its own place after being
        /// moved to the eleven-draw slot.
        /// </summary>
        private Vector3 oneBtnOriginalPos;

        /// <summary>
        /// Set each time a gacha is displayed. Other screens read it through CurrentGachaStatus to
        /// find out which gacha the player picked.
        /// </summary>
        private static GachaStatus currentGachaStatus;
        /// <summary>
        /// 現在のガチャステータス
        /// </summary>
        public static GachaStatus CurrentGachaStatus
        {
            get
            {
                return currentGachaStatus;
            }
        }

        /// <summary>
        /// 現在表示しているガチャのインデックス
        /// </summary>
        private int gachaIndex;
        /// <summary>
        /// The setter wraps around instead of rejecting values. With 3 gachas, setting 3 gives 0
        /// and setting -1 gives 2. With an empty list, any value of 0 or more gives 0.
        /// </summary>
        private int GachaIndex
        {
            get
            {
                return gachaIndex;
            }
            set
            {
                var list = Singleton<GachaParameter>.Instance.TicketGachaStatusList;

                // This check comes first, so with an empty list a negative value also ends up at 0
                // instead of -1.
                if(list.Count <= value) {
                    gachaIndex = 0;
                    return;
                }
                if(value < 0) {
                    gachaIndex = list.Count - 1;
                    return;
                }

                gachaIndex = value;
            }
        }

        /// <summary>
        /// -1 means no requested gacha. OnDeactivateComplete puts it back to -1, so a request only
        /// affects the next activation.
        /// </summary>
        private static int initialDisplayGachaId = -1;      // 画面初期化時に表示するガチャのID。
        /// <summary>画面初期化時に表示するガチャのID。</summary>
        public static int InitialDisplayGachaId
        {
            get
            {
                return initialDisplayGachaId;
            }
            set
            {
                initialDisplayGachaId = value;
            }
        }

        private SlidingGachaDisplay slidingDisplay;

        public override System.Collections.IEnumerator OnActivateStart()
        {
            slidingDisplay = GetComponent<SlidingGachaDisplay>();
            // The cache key is set before any load, so every texture on this screen falls under
            // CACHE_KEY.
            gachaTicketTopBannerTexture.ContainerKey_ = CACHE_KEY;
            for (int i = 0; i < ticketOnePointTextures.Length; i++) {
                ticketOnePointTextures[i].ContainerKey_ = CACHE_KEY;
            }
            noGachaImgTextureL.ContainerKey_ = CACHE_KEY;
            noGachaImgTextureR.ContainerKey_ = CACHE_KEY;

            // The flag is cleared only by the status callback; the loop below yields one frame at
            // a time until then.
            bool isConnecting = true;
            Singleton<GachaParameter>.Instance.GetGachaStatus(() => {
                isConnecting = false;
                // 取得したリストに対し、GachaIndexを再計算する
                this.ReCalculateGachaIndex();
            });

            while (isConnecting) {
                yield return null;
            }
            yield break;
        }

        public override System.Collections.IEnumerator OnActivateComplete()
        {
            this.InitializeDisplay();
            yield break;
        }

        public override System.Collections.IEnumerator OnDeactivateStart()
        {
            // Resets the shared display objects as the screen leaves, before the next screen takes
            // over.
            this.displayObjController.InitializeObjects();
            yield break;
        }

        public override System.Collections.IEnumerator OnDeactivateComplete()
        {
            initialDisplayGachaId = -1;
            yield break;
        }

        protected override void OnAwake()
        {
            // Recorded before InitializeGachaDisplay can move the button.
            oneBtnOriginalPos = oneButton.transform.localPosition;
        }

        private void OnDestroy()
        {
            // Fields are nulled after the cache is cleared, so load callbacks that run later see
            // null and skip setting alpha.
            Valdezo.Common.TextureCacher.ClearByKey(CACHE_KEY);
            gachaTicketTopBannerTexture = null;
            for (int i = 0; i < ticketOnePointTextures.Length; i++) {
                ticketOnePointTextures[i] = null;
            }
            noGachaImgTextureL = null;
            noGachaImgTextureR = null;
        }

        private void ReCalculateGachaIndex()
        {
            // This clamps instead of wrapping. With 2 entries and a saved index of 4, the index
            // becomes 1; an index already in range is left as it is.
            var list = Singleton<GachaParameter>.Instance.TicketGachaStatusList;

            if (list.Count <= 0) {
                this.GachaIndex = 0;
            } else {
                int count = list.Count - 1;
                if (count < this.GachaIndex) {
                    this.GachaIndex = count;
                }
            }
        }

        private void InitializeDisplay()
        {
            // Set replaces earlier handlers, so activating again does not add duplicate navigation
            // actions.
            EventDelegate.Set(payGachaButton.onClick, delegate ()
            {
                MainSoundManager.Instance_.PlaySE("se_013_selection");

                GameManager.Instance_.FadeTransitionDisplay(GameManager.Displays.PayGachaTop, Color.black, false);
            });
            EventDelegate.Set(freeGachaButton.onClick, delegate ()
            {
                MainSoundManager.Instance_.PlaySE("se_013_selection");

                GameManager.Instance_.FadeTransitionDisplay(GameManager.Displays.FreeGachaTop, Color.black, false);
            });

            var list = Singleton<GachaParameter>.Instance.TicketGachaStatusList;
            // With no running ticket gacha, sliding is turned off and the closed view is shown
            // instead.
            if (list == null || list.Count < 1) {
                slidingDisplay.SetEnabled(false);
                this.InitializeClosedGachaDisplay();
                return;
            }

            if (InitialDisplayGachaId != -1) {
                // The backing field is written directly, so a requested id that is not in the list
                // gives -1 from FindIndex, which is then replaced by 0 rather than wrapped.
                gachaIndex = list.FindIndex(status => InitialDisplayGachaId == status.GachaId);

                if (gachaIndex == -1) {
                    gachaIndex = 0;
                }
            }

            // Paging only makes sense with two or more gachas. The dots take a 1-based position,
            // for example index 0 of 3 becomes dot 1 of 3.
            if (list.Count > 1) {
                slidingDisplay.SetEnabled(true);
                slidingDisplay.OnSlideOutRightEnd = OnSlideOutRightEnd;
                slidingDisplay.InitializeDot(this.GachaIndex + 1, Singleton<GachaParameter>.Instance.TicketGachaStatusList.Count());
            } else {
                slidingDisplay.SetEnabled(false);
            }

            this.InitializeGachaDisplay(list[gachaIndex], false);
        }

        private void OnSlideOutRightEnd(bool isMoveRight)
        {
            if (isMoveRight) {
                // A swipe to the right goes to the previous gacha and a swipe to the left to the
                // next; the GachaIndex setter wraps at both ends.
                this.GachaIndex--;
            } else {
                this.GachaIndex++;
            }

            var list = Singleton<GachaParameter>.Instance.TicketGachaStatusList;
            var status = list[this.GachaIndex];
            this.InitializeGachaDisplay(status, true);
        }

        private void InitializeGachaDisplay(GachaStatus status, bool withFade)
        {
            var playerInfo = DataManager.PlayerData.PlayerInfo;

            var info = Singleton<GachaParameter>.Instance.GetTicketInfoByTicketId(status.TicketItemId);
            // If the ticket has no info, the method stops here and the earlier view stays as it
            // was, including currentGachaStatus and the button handlers.
            if (info == null) {
                Log.Error("チケット情報が登録されていません。gacha id: " + status.GachaId);
                return;
            }
            // An AlterDisplay of 1 hides the date block; any other value shows it.
            if (status.AlterDisplay == 1) {
                dateObject.SetActive(false);
            } else {
                dateObject.SetActive(true);
            }


            this.SetBackground(status.BackGroundFileName, withFade);
            this.displayObjController.SetUpTicketView(info, status.GachaId);
            this.gachaContainer.SetActive(true);
            this.noGachaContainer.SetActive(false);

            oneButton.gameObject.SetActive(true);
            ticketCountLabel.text = info.TicketCount.ToString();
            // Start and end are Unix times, converted and shown to the second.
            startDate.text = TimeUtility.GetUnixTimeToDateTime(status.StartDate).ToString("yyyy/MM/dd HH:mm:ss");
            endDate.text = TimeUtility.GetUnixTimeToDateTime(status.EndDate).ToString("yyyy/MM/dd HH:mm:ss");
            costOneLabel.text = status.Cost1.ToString();
            costElevenLabel.text = status.Cost11.ToString();
            // 11回ガチャを出すかどうかのフラグ
            if (status.IsTicketGacha11Flag) {
                elevenButton.gameObject.SetActive(true);
                // Without the eleven-draw option, the single-draw button takes over the
                // eleven-draw button's place; with it, the button returns to its saved position.
                oneButton.transform.localPosition = oneBtnOriginalPos;
            } else {
                elevenButton.gameObject.SetActive(false);
                oneButton.transform.localPosition = elevenButton.gameObject.transform.localPosition;
            }

            string textureFileName = status.GachaId.ToString();
            // The banner stays transparent until its texture has loaded. The callback checks for
            // null because OnDestroy may have cleared the field first.
            gachaTicketTopBannerTexture.alpha = 0;
            gachaTicketTopBannerTexture.LoadTexture(textureFileName, delegate(string filename) {
                if (gachaTicketTopBannerTexture != null) {
                    gachaTicketTopBannerTexture.alpha = 1;
                }
            }, null, null);
            for (int i = 0; i < ticketOnePointTextures.Length; i++) {
                ticketOnePointTextures[i].LoadTexture(textureFileName, null, null, null);
            }

            // Saved before the handlers are bound, so the result screen sees the same status that
            // these buttons use.
            currentGachaStatus = status;
            EventDelegate.Set(oneButton.onClick, delegate ()
            {
                // playerInfo is taken when the gacha is displayed, so the capacity check uses the
                // object from that moment.
                OnPressGacha(status.Cost1, status, info, playerInfo);
            });
            EventDelegate.Set(elevenButton.onClick, delegate ()
            {
                OnPressGacha(status.Cost11, status, info, playerInfo);
            });
            EventDelegate.Set(bannerInfoButton.onClick, delegate ()
            {
                OnDetailButton(status.DescriptionUrl);
            });
        }

        /// <summary>
        /// ガチャ開催中ではないときの表示を初期化する
        /// </summary>
        private void InitializeClosedGachaDisplay()
        {
            this.displayObjController.SetUpNoTicketView();
            this.gachaContainer.SetActive(false);
            this.noGachaContainer.SetActive(true);
            this.oneButton.gameObject.SetActive(false);
            this.elevenButton.gameObject.SetActive(false);
            this.noGachaImgTextureL.alpha = 0f;
            // Both side images stay transparent until they load, the same way the banner does.
            this.noGachaImgTextureL.LoadTexture(CHACHE_PUCHI_GIRL_L_ID, delegate(string filename) {
                if (this.noGachaImgTextureL != null) {
                    this.noGachaImgTextureL.alpha = 1f;
                }
            }, null, null);
            this.noGachaImgTextureR.alpha = 0f;
            this.noGachaImgTextureR.LoadTexture(CHACHE_PUCHI_GIRL_R_ID, delegate(string filename) {
                if (this.noGachaImgTextureR != null) {
                    this.noGachaImgTextureR.alpha = 1f;
                }
            }, null, null);

            // Without a fade, the default background is used.
            this.SetBackground(DEFAULT_BG);
        }

        private void SetBackground(string backgroundFileName, bool withFade = false)
        {
            // A null or empty name falls back to DEFAULT_BG. Any other name must parse as an
            // integer, or int.Parse throws.
            if (string.IsNullOrEmpty(backgroundFileName)) {
                Log.Warning("背景画像の指定がありません。");
                backgroundFileName = DEFAULT_BG;
            }

            int id = int.Parse(backgroundFileName);

            // A fade is used only when paging between gachas; first display sets the background at
            // once.
            if (withFade) {
                CommonUIManager.Instance_.Background_.SetByIdWithFade(id, null);
            } else {
                CommonUIManager.Instance_.Background_.SetById(id);
            }
        }

        private void OnPressGacha(int cost, GachaStatus status, TicketInfo info, PlayerInfo playerInfo)
        {
            if (!this.CheckGirlNumAndCostumeNum(playerInfo, status)) {
                return;
            }

            var dialog = DialogsManager.CreateDialog<TicketGachaPopup>(
                TicketGachaPopup.PREFAB_PATH,
                popupBasePanel.cachedGameObject
            );

            // The animation type is set before dialog.SetUp reads it. If Cost1 and Cost11 are
            // equal, the single draw wins.
            if (cost == status.Cost1) {
                gachaAnimDisplay.GachaType = GachaAnimationDisplay.GType.TicketOnce;
                dialog.PlayNum = 1;
                dialog.setCallback(() => {
                    GameManager.Instance_.FadeTransitionDisplay(GameManager.Displays.GachaAnimation, Color.black, true);
                });
            } else if (cost == status.Cost11) {
                gachaAnimDisplay.GachaType = GachaAnimationDisplay.GType.TicketEleven;
                dialog.PlayNum = 11;
                dialog.setCallback(() => {
                    GameManager.Instance_.FadeTransitionDisplay(GameManager.Displays.GachaAnimation, Color.black, true);
                });
            }
            // Holding at least the cost gives the play popup; otherwise the popup reports missing
            // tickets. For example, 0 tickets against a cost of 1 gives NothingTicket.
            if (info.TicketCount >= cost) {
                dialog.SetPopupType(GachaPopupBase.PopupType.PlayGacha);
            } else {
                dialog.SetPopupType(GachaPopupBase.PopupType.NothingTicket);
            }
            dialog.CostNum = cost;
            dialog.SetUp(gachaAnimDisplay.GachaType, status);
            dialog.OpenDialog();
        }

        /// <summary>
        /// ガチャを引く際の条件に合うか
        /// </summary>
        /// <returns><c>true</c>, if girl num and costume num was checked, <c>false</c> otherwise.</returns>
        private bool CheckGirlNumAndCostumeNum(PlayerInfo playerInfo, GachaStatus status)
        {
            // The costume limit is checked first, so when both limits are reached only the costume
            // popup opens. Each check is skipped for one specific TicketPlatform value.
            if (playerInfo.CostumeLimit <= playerInfo.CostumeCount && status.TicketPlatform != 2) {
                var dialog = DialogsManager.CreateDialog<GachaCostumeNumOverPopup>(
                    GachaCostumeNumOverPopup.PREFAB_PATH,
                    popupBasePanel.cachedGameObject
                );
                dialog.OpenDialog();

                return false;
            }

            // The card check counts only once CardCount has reached CardLimit, for example 100 of
            // 100.
            if (playerInfo.CardLimit <= playerInfo.CardCount && status.TicketPlatform != 3) {
                var dialog = DialogsManager.CreateDialog<GachaGirlsNumOverPopup>(
                    GachaGirlsNumOverPopup.PREFAB_PATH,
                    popupBasePanel.cachedGameObject
                );
                dialog.OpenDialog();

                return false;
            }

            return true;
        }

        private void OnDetailButton(string descriptionUrl)
        {
            MainSoundManager.Instance_.PlaySE("se_012_popupopen");

            // The Webview base and descriptionUrl are joined as text; the Uri constructor throws
            // UriFormatException if the result is not a valid absolute URI.
            var url = new System.UriBuilder(new Uri(DataManager.UserPreference.Webview + descriptionUrl)).ToString();
            // The web view dialog is placed on the current scene's panel, not on popupBasePanel.
            var dialog = DialogsManager.CreateDialog<SimpleWebViewDialog>(
                "Prefab/Dialog/Dialogs/SimpleWebViewDialog",
                GameManager.Instance_.CurrentSceneManagerRef_.CachedPanel_.cachedGameObject
            );

            dialog.OpenDialog(
                url
            );
        }
    }
}
