/*
 * Fills one evolution-item cell in one of two modes. Both public setup methods go through SetUp,
 * which re-reads the player's holding for the item and stores the item and terms masters. SetUp
 * then hides the mode-specific widgets and draws the image and held count that every cell shows.
 * List mode only adds the item name in the rarity label; evolve-select mode adds the needed count,
 * the evolve button and a dimmed or full parent widget, chosen by the draw and possible states. A
 * click on the button packs the stored holding and masters into a PlayerEvolveItemInfo and passes
 * it to the callback given to SetUpItemEvolveCell.
 */
using System;
using UnityEngine;

namespace Valdezo.Scene.Home.Girls.Advance
{
    /// <summary>
    /// 進化アイテムのセル
    /// </summary>
    public class CardEvolveItemCell : MonoBehaviour
    {
        /// <summary>
        /// NGUI color markup prefix; SetNeedItemNumlabel puts it in front of both the need header
        /// and the need count so both read red.
        /// </summary>
        private const string ColorCodeRed = "[ff0000]";
        /// <summary>
        /// Cache key that SetItemImage gives the texture cacher; the same constant is used by every
        /// cell of this type, and OnDestroy clears by it.
        /// </summary>
        private const string EvolveItemTextureKey = "ItemTexture";

        [SerializeField] private UIWidget parentWidget_;
        [SerializeField] private Valdezo.Common.UITextureCacher itemTexture_;
        [SerializeField] private UILabel haveItemNumHeaderLabel_;
        [SerializeField] private UILabel haveItemNumLabel_;
        [SerializeField] private UILabel needItemNumHeaderLabel_;
        [SerializeField] private UILabel needItemNumLabel_;
        [SerializeField] private UILabel rarity_;
        [SerializeField] private Valdezo.Utility.ButtonObject evolveButton_;

        /// <summary>
        /// Holding, masters and callback from the most recent setup; OnEvolveButton reads them at
        /// click time, so a reused cell reports whatever it was last set up with.
        /// </summary>
        private CardEvolveItemInfo cardEvolveItemInfo_;
        private MasterCardEvolveItemTerms masterCardEvolveItemTerms_;
        private MasterCardEvolveItem masterCardEvolveItem_;
        private Action<GirlAdvanceData.PlayerEvolveItemInfo> evolveButtonAction_;

        /// <summary>
        /// 初期表示タイプ
        /// </summary>
        private enum CellType
        {
            ItemList,       // リスト表示
            EvolveSelect,   // 進化アイテム選択
        }

        /// <summary>
        /// Pairs a text with a flag for red display; Set fills both fields and Empty yields an
        /// empty string with the flag off.
        /// </summary>
        public struct TextInfo
        {
            public string text_;
            public bool isRed_;

            public static TextInfo Set(string text, bool isRed)
            {
                TextInfo result = new TextInfo();
                result.text_ = text;
                result.isRed_ = isRed;

                return result;
            }

            public static TextInfo Empty
            {
                get
                {
                    TextInfo result = new TextInfo();
                    result.text_ = string.Empty;
                    result.isRed_ = false;

                    return result;
                }
            }
        }

        private void Awake()
        {
        }

        private void OnDestroy()
        {
            // Releases the textures cached under the shared item key when this cell is destroyed.
            Valdezo.Common.TextureCacher.ClearByKey(EvolveItemTextureKey);
        }

        /// <summary>
        /// [アイテム一覧表示]で使用
        /// </summary>
        /// <param name="masterItem"></param>
        public void SetUpItemListCell(MasterCardEvolveItem masterItem)
        {
            // [所持数表示]は共通だが、他の部分は兼用なので、enumで分岐
            SetUp(CellType.ItemList, EvolvePossibleState.None, EvolveCellDrawState.None, masterItem, null);
        }

        /// <summary>
        /// 追加進化時に使用
        /// </summary>
        /// <param name="possibleState"></param>
        /// <param name="cellDrawState"></param>
        /// <param name="masterItem"></param>
        /// <param name="masterTerms"></param>
        /// <param name="evolveButton"></param>
        public void SetUpItemEvolveCell(EvolvePossibleState possibleState, EvolveCellDrawState cellDrawState, MasterCardEvolveItem masterItem, MasterCardEvolveItemTerms masterTerms, Action<GirlAdvanceData.PlayerEvolveItemInfo> evolveButton)
        {
            // Stored for OnEvolveButton, which passes it the clicked item's info.
            evolveButtonAction_ = evolveButton;

            SetUp(CellType.EvolveSelect, possibleState, cellDrawState, masterItem, masterTerms);
        }

        /// <summary>
        /// 固有部分を親Widget以下全て非表示
        /// ①各アイテムセルの基礎部分
        /// ②固有部分
        /// ※②は各セットアップメソッド側で管理するので、①をまとめて非表示にする
        /// </summary>
        private void DeactiveUniqueParts()
        {
            // Hides the rarity label, evolve button sprite and need count so one mode's parts do
            // not remain visible when a cell is reused in the other; each mode's branch
            // re-activates only what it draws. The held-count labels are left alone because both
            // modes overwrite them.
            rarity_.cachedGameObject.SetActive(false);
            evolveButton_.Sprite_.cachedGameObject.SetActive(false);
            needItemNumLabel_.cachedGameObject.SetActive(false);
        }

        private void SetUp(CellType cellType, EvolvePossibleState possibleState, EvolveCellDrawState cellDrawState, MasterCardEvolveItem masterItem, MasterCardEvolveItemTerms masterTerms)
        {
            // 再利用するカードがあるかもなので、データ再取得
            cardEvolveItemInfo_ = Valdezo.Utility.FindData.GetCardEvolveItemInfo(masterItem.Card_evolve_item_id);

            // マスターをメンバ変数に設定
            masterCardEvolveItem_ = masterItem;
            masterCardEvolveItemTerms_ = masterTerms;

            // UIの初期セットアップ
            DeactiveUniqueParts();

            // 共通部横並びセットアップ
            SetItemImage(masterItem.Card_evolve_item_id);
            SetHaveItemNumlabel(cardEvolveItemInfo_);

            // Only the two CellType values are handled; in list mode the terms master is null and
            // none of the need, button or alpha code runs.
            switch (cellType)
            {
                case CellType.ItemList:
                    SetRarityParts(masterItem.Name);
                    break;

                case CellType.EvolveSelect:
                    // The needed count depends on the terms master and on the item's integer
                    // rarity cast to Utility.Rarity.
                    int needCount = GirlsScene.girlsData.GirlAdvanceData_.GetNeedEvolveItemCount(masterTerms, (Valdezo.Utility.Rarity)masterItem.Rarity);
                    SetNeedItemNumlabel(cellDrawState, needCount);
                    SetEvolveButton(possibleState);
                    SetAlphaParentWidget(cellDrawState);
                    break;
            }
        }

        /// <summary>
        /// マスター記載の画像を使用
        /// </summary>
        /// <param name="id"></param>
        private void SetItemImage(int id)
        {
            itemTexture_.ContainerKey_ = EvolveItemTextureKey;
            itemTexture_.LoadTexture("26", id.ToString(), null, null);
        }

        private void SetHaveItemNumlabel(CardEvolveItemInfo cardItemInfo)
        {
            // 0個分は空のcardItemInfo_が帰ってくることがあるので、Null処理
            int haveItemCount = 0;
            // A null holding counts as zero held, so an item the player has never owned shows "0".
            if (cardItemInfo != null)
            {
                haveItemCount = cardItemInfo.Count;
            }

            // The header label is optional and only written when assigned; the count label is
            // required.
            if (haveItemNumHeaderLabel_ != null)
            {
                haveItemNumHeaderLabel_.text = Localization.Get("GirlsEvolveItem_HeaderHaveNum");
            }

            haveItemNumLabel_.text = haveItemCount.ToString();
        }

        private void SetNeedItemNumlabel(EvolveCellDrawState cellDrawState, int needCount)
        {
            string colorCode = string.Empty;
            string resultText = string.Empty;
            // Example: ItemShortage with needCount 3 writes "[ff0000]3", drawing the number red;
            // Normal writes "3" uncolored; Incompatible writes a plain "-" because no count
            // applies. An undefined state is logged and leaves the text empty with no color.
            switch (cellDrawState)
            {
                case EvolveCellDrawState.Normal:
                    resultText = needCount.ToString();
                    break;

                case EvolveCellDrawState.ItemShortage:
                    colorCode = ColorCodeRed;
                    resultText = needCount.ToString();
                    break;

                case EvolveCellDrawState.Incompatible:
                    colorCode = string.Empty;
                    resultText = "-";
                    break;

                default:
                    Valdezo.Debug.Log.WithStack("Enum out range", true);
                    break;
            }

            if (needItemNumHeaderLabel_ != null)
            {
                // The header takes the same color prefix, so a shortage turns the header red as
                // well.
                needItemNumHeaderLabel_.text = colorCode + Localization.Get("GirlsEvolveItem_HeaderNeedNum");
            }

            needItemNumLabel_.text = colorCode + resultText;
            needItemNumLabel_.cachedGameObject.SetActive(true);
        }

        private void SetRarityParts(string rarityText)
        {
            rarity_.text = rarityText;
            rarity_.cachedGameObject.SetActive(true);
        }

        private void SetEvolveButton(EvolvePossibleState possibleState)
        {
            // Starts enabled, so an undefined state that is only logged leaves the button
            // clickable.
            bool enableButton = true;
            switch (possibleState)
            {
                case EvolvePossibleState.Available:
                    enableButton = true;
                    break;

                case EvolvePossibleState.Unavailable:
                    enableButton = false;
                    break;

                default:
                    Valdezo.Debug.Log.WithStack("Enum out range.", true);
                    break;
            }

            evolveButton_.Button_.isEnabled = enableButton;
            // EventDelegate.Set replaces the click list rather than adding to it, so repeated
            // setups of a reused cell keep a single OnEvolveButton handler.
            EventDelegate.Set(evolveButton_.Button_.onClick, OnEvolveButton);
            evolveButton_.Sprite_.cachedGameObject.SetActive(true);
        }

        /// <summary>
        /// 各セルの選択可能状態のみアルファ値管理
        /// </summary>
        /// <param name="drawState"></param>
        private void SetAlphaParentWidget(EvolveCellDrawState drawState)
        {
            // Only Incompatible dims the whole cell to half opacity; Normal and ItemShortage stay
            // fully opaque, and an undefined state keeps 1.0 after logging. The alpha is set on
            // every evolve setup, so a reused cell recovers from an earlier dimming.
            float alpha = 1.0f;
            switch (drawState)
            {
                case EvolveCellDrawState.Normal:
                    alpha = 1.0f;
                    break;

                case EvolveCellDrawState.ItemShortage:
                    alpha = 1.0f;
                    break;

                case EvolveCellDrawState.Incompatible:
                    alpha = 0.5f;
                    break;

                default:
                    Valdezo.Debug.Log.WithStack("Enum out range.", true);
                    break;
            }
            parentWidget_.alpha = alpha;
        }

        private void OnEvolveButton()
        {
            // Builds a fresh info object from the stored holding and masters and hands it to the
            // stored callback through Utility.ExecuteAction.
            GirlAdvanceData.PlayerEvolveItemInfo info = new GirlAdvanceData.PlayerEvolveItemInfo();
            info.itemInfo_ = cardEvolveItemInfo_;
            info.masterItem_ = masterCardEvolveItem_;
            info.masterItemTerms_ = masterCardEvolveItemTerms_;

            Valdezo.Utility.Utility.ExecuteAction(evolveButtonAction_, info);
        }
    }
}
