/*
 * Shows the cards from a finished ticket gacha draw and lets the player draw the same gacha again.
 * When activation starts, OnActivateStart_Add destroys any cards from earlier draws. It then
 * creates one card prefab for each entry in GachaParameter's shared result list, lays them out in
 * two rows and empties that list. When activation completes, it reads the static status that
 * TicketGachaTopDisplay saved, loads the ticket images and binds the two retry buttons to
 * OnPressGacha. OnPressGacha opens a TicketGachaPopup whose callback fades to the animation
 * screen. Each card gets CardDialogAction, so card effects are hidden while one card's dialog is
 * open.
 */
using Valdezo.Common;
using Valdezo.Dialog;
using Valdezo.Dialog.Gacha;
using Valdezo.Scene.Gacha.GachaAnimation;
using Valdezo.Scene.Gacha.TicketGachaTop;
using UnityEngine;


namespace Valdezo.Scene.Gacha.GachaResultDisplay
{
    /// <summary>
    /// ガチャ結果画面表示クラス
    /// </summary>
    public class TicketGachaResultDisplay : GachaResultBase
    {
        /// <summary>
        /// ガチャタイプ変更用
        /// </summary>
        private const int GACHA_INDEX = 0;

        /// <summary>
        /// These values place the cards in two rows: up to six cards in the first row and the rest
        /// in a second row. The sums give an x step of 309, a second-row x margin of 190 and a
        /// second-row y of -317.
        /// </summary>
        private const int GACHA_ROW_LENGTH = 6;
        private const float GACHA_ROW_MARGIN = 175 + 15;
        private const float GACHA_ROW_OFFSET = 300 + 9;
        private const float GACHA_ROW_HEIGHT = -295 - 22;

        /// <summary> キャッシュ用のキー </summary>
        private new const string CACHE_KEY = "TicketGacheResultDisplay";

        /// <summary>
        /// Tells GameManager which screen this is, for its transitions.
        /// </summary>
        protected override GameManager.Displays Displays_
        {
            get { return GameManager.Displays.TicketGachaResult; }
        }


        [SerializeField]
        private GameObject ResultBase;

        [SerializeField]
        private UIButton oneMoreButton;

        [SerializeField]
        private UIButton elevenMoreButton;

        /// <summary>
        /// These ticket images are reloaded by gacha id each time the screen finishes activating.
        /// </summary>
        [SerializeField]
        private UITextureCacher[] ticketOnePointTextureArray = new UITextureCacher[2];


        // ガチャカードの表示インスタンス
        private GachaResultImageBase[] CardList = new GachaResultImageBase[11];
        /// <summary>
        /// Holds each card's root object, so ClearCardInstanse can destroy all of them before a new
        /// result set is built.
        /// </summary>
        private System.Collections.Generic.List<GameObject> resultCardImageGameObjectList = new System.Collections.Generic.List<GameObject>();

        /// <summary>
        /// 表示遷移後に行う処理
        /// 
        /// カードの表示をしている
        /// </summary>
        public override System.Collections.IEnumerator OnActivateComplete()
        {
            // The status is the one the top screen last displayed, so a retry uses the same gacha,
            // ticket and costs.
            var status = TicketGachaTopDisplay.CurrentGachaStatus;
            var info = Singleton<GachaParameter>.Instance.GetTicketInfoByTicketId(status.TicketItemId);
            DisplayObjCtl.SetUpTicketResultView(info);

            // These buttons are assigned to the base fields so that SetAnyMoreButton can switch
            // between them.
            OneMoreButtonObj = oneMoreButton.gameObject;
            ManyMoreButtonObj = elevenMoreButton.gameObject;
            // The buttons are turned back on at each activation; OnCloseDialogAction also turns
            // them back on after a popup closes.
            oneMoreButton.enabled = true;
            elevenMoreButton.enabled = true;

            for (int i = 0; i < ticketOnePointTextureArray.Length; i++) {
                ticketOnePointTextureArray[i].ContainerKey_ = CACHE_KEY;
                ticketOnePointTextureArray[i].LoadTexture(status.GachaId.ToString(), null, null, null);
            }

            // EventDelegate.Set replaces any earlier handler, so activating the screen again does
            // not stack handlers. The closures keep the status and info read during this
            // activation.
            EventDelegate.Set(oneMoreButton.onClick, delegate ()
            {
                OnPressGacha(status.Cost1, status, info);
            });
            EventDelegate.Set(elevenMoreButton.onClick, delegate ()
            {
                OnPressGacha(status.Cost11, status, info);
            });

            base.OnActivateComplete();

            yield break;
        }

        /// <summary>
        /// 初期化開始時点で行う処理
        /// 
        /// </summary>
        protected override void OnActivateStart_Add()
        {
            // Old cards and their card textures are removed first, so repeated draws do not pile
            // up card objects.
            ClearCardInstanse();

            PlayerDataOnSever = Valdezo.Data.DataManager.PlayerData;

            var list = Singleton<GachaParameter>.Instance.GachaResultList;
            for (int i = 0; i < list.Count; i++)
            {
                // The prefab is loaded from Resources for each result, and the card is parented
                // under ResultBase at unit scale.
                var resultGameObject = Instantiate(Resources.Load("Prefab/GachaScene/ResultsCardImage")) as GameObject;
                var obj = resultGameObject.GetComponent<GachaResultImageBase>();
                obj.CachedTransform.parent = ResultBase.transform;
                obj.CachedTransform.localScale = Vector3.one;
                this.CardList[i] = obj;
                // Each card gets CardDialogAction, so opening one card's dialog can hide the
                // effects on every card.
                obj.SetUp(list[i], CardDialogAction);
                resultCardImageGameObjectList.Add(resultGameObject);
                // Worked example: card 3 goes to (927, 0). Card 7 takes column 7 % 6 = 1 in the
                // second row and goes to (190 + 309, -317) = (499, -317).
                if (i < GACHA_ROW_LENGTH) {
                    obj.CachedTransform.localPosition = new Vector3(i * GACHA_ROW_OFFSET, 0, 0);
                } else {
                    var x = i % GACHA_ROW_LENGTH;
                    obj.CachedTransform.localPosition = new Vector3(GACHA_ROW_MARGIN + x * GACHA_ROW_OFFSET, GACHA_ROW_HEIGHT, 0);
                }
            }
            // A lot count of 1 shows only the single-draw retry button; any other count shows only
            // the eleven-draw button.
            SetAnyMoreButton(Singleton<GachaParameter>.Instance.GachaLotNum == 1);

            // Emptying the shared list means each result set is shown only once; the next draw
            // fills the list again.
            Singleton<GachaParameter>.Instance.GachaResultList.Clear();
        }

        private void OnDestroy()
        {
            Valdezo.Common.TextureCacher.ClearByKey(CACHE_KEY);

            for (int i = 0; i < ticketOnePointTextureArray.Length; i++) {
                ticketOnePointTextureArray[i] = null;
            }
        }

        /// <summary>
        /// シーン全体に対するエフェクトのフラグを立てる
        /// </summary>
        /// <param name="isShow">If set to <see langword="true"/> is show.</param>
        private void CardDialogAction(bool isShow)
        {
            // While a card dialog is open (isShow true), the effects on every card are hidden, and
            // they return when it closes. Empty slots are skipped.
            for (var i = 0; i < this.CardList.Length; i++) {
                if (this.CardList[i] != null) {
                    this.CardList[i].SetEffectVisible(!isShow);
                }
            }
        }

        /// <summary>
        /// 表示をしているカードを全て削除する
        /// </summary>
        private void ClearCardInstanse()
        {
            Valdezo.Common.TextureCacher.ClearByKey("girl_card_key");
            Valdezo.Common.TextureCacher.ClearByKey("costume_card_key");

            // This loop counts down from the last slot. It destroys each card's object and nulls
            // the slot, so CardDialogAction no longer reaches it.
            for (var i = this.CardList.Length; i > 0; i--) {
                if (this.CardList[i - 1] != null) {
                    Destroy(this.CardList[i - 1].CachedGameObject);
                    this.CardList[i - 1] = null;
                }
            }
            // Unlike Destroy, DestroyImmediate removes the objects in this same frame, before the
            // new cards are created under ResultBase.
            for (var i = 0; i < resultCardImageGameObjectList.Count; i++) {
                DestroyImmediate(resultCardImageGameObjectList[i]);
            }
            resultCardImageGameObjectList.Clear();
        }

        protected override void SetAnyMoreButton(bool is_active)
        {
            this.OneMoreButtonObj.SetActive(is_active);
            this.ManyMoreButtonObj.SetActive(!is_active);

            var status = TicketGachaTopDisplay.CurrentGachaStatus;
            // Both cost labels are filled whichever button is shown.
            needLuckStoneOne_.text = status.Cost1.ToString();
            needLuckStoneEleven_.text = status.Cost11.ToString();
        }

        private void OnPressGacha(int cost, GachaStatus status, TicketInfo info)
        {
            // If CheckGirlNumAndCostumeNum returns false, no draw popup opens.
            if (!CheckGirlNumAndCostumeNum()) {
                return;
            }

            var dialog = DialogsManager.CreateDialog<TicketGachaPopup>(
                TicketGachaPopup.PREFAB_PATH,
                popupBasePanel.cachedGameObject
            );

            // The cost is checked against Cost1 first, so if Cost1 and Cost11 are equal, the
            // single-draw branch is taken.
            if (cost == status.Cost1) {
                dialog.PlayNum = 1;
                dialog.setCallback(() => {
                    gachaAnimDisplay.GachaType = GachaAnimationDisplay.GType.TicketOnce;
                    GameManager.Instance_.FadeTransitionDisplay(GameManager.Displays.GachaAnimation, Color.black, true);
                });
            } else if (cost == status.Cost11) {
                dialog.PlayNum = 11;
                dialog.setCallback(() => {
                    gachaAnimDisplay.GachaType = GachaAnimationDisplay.GType.TicketEleven;
                    GameManager.Instance_.FadeTransitionDisplay(GameManager.Displays.GachaAnimation, Color.black, true);
                });
            }
            // The popup type follows the ticket count. For example, 10 tickets against a cost of
            // 11 gives NothingTicket.
            if (info.TicketCount >= cost) {
                dialog.SetPopupType(GachaPopupBase.PopupType.PlayGacha);
            } else {
                dialog.SetPopupType(GachaPopupBase.PopupType.NothingTicket);
            }
            // Closing the popup turns both retry buttons back on.
            dialog.OnCloseEndAction = OnCloseDialogAction;
            dialog.CostNum = cost;
            dialog.SetUp(gachaAnimDisplay.GachaType, status);
            dialog.OpenDialog();
        }

        private void OnCloseDialogAction()
        {
            oneMoreButton.enabled = true;
            elevenMoreButton.enabled = true;
        }

    }
}
