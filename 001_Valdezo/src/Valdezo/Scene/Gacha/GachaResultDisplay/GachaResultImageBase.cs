/*
 * Drives one result tile: SetUp shows the girl or costume texture by the result's category, loads
 * it by master id under a per-category container key and binds the button. A tap looks up an owned
 * card or costume with the same master id and opens its detail popup, reporting through the
 * callback true when it opens and false when it closes.
 */
using System;
using System.Linq;
using UnityEngine;
using Valdezo.Data;
using Valdezo.Scene.CommonUI;

namespace Valdezo.Scene.Gacha.GachaResultDisplay
{
    /// <summary>
    /// One drawn card or costume on a gacha result screen; a tap opens its detail popup.
    /// </summary>
    public class GachaResultImageBase : MonoBehaviour
    {
        /// <summary>
        /// The two keys place girl and costume textures under different container keys of their
        /// cachers.
        /// </summary>
        private const string GIRL_CARD_KEY = "girl_card_key";
        private const string COSTUME_CARD_KEY = "costume_card_key";

        [SerializeField]
        private Valdezo.Common.UITextureCacher girlTexture_;

        [SerializeField]
        private Valdezo.Common.UITextureCacher costumeTexture_;

        /// <summary>The glow drawn over the card; hidden while a detail popup is open.</summary>
        [SerializeField]
        private GameObject effect_;

        [SerializeField]
        private UIButton button_;

        private GachaResult result_;
        private Action<bool> cardDialogAction_;
        private Transform cachedTransform_;
        private GameObject cachedGameObject_;

        public Transform CachedTransform
        {
            // The lookup runs on first use only; while the field is non-null it is returned as
            // stored.
            get { return cachedTransform_ ?? (cachedTransform_ = transform); }
        }

        public GameObject CachedGameObject
        {
            get { return cachedGameObject_ ?? (cachedGameObject_ = gameObject); }
        }

        /// <summary>
        /// Shows the result; cardDialogAction gets true when a detail popup opens and false when
        /// it closes.
        /// </summary>
        public void SetUp(GachaResult result, Action<bool> cardDialogAction)
        {
            result_ = result;
            cardDialogAction_ = cardDialogAction;

            bool isCostume = result.Category == CardCostumeValues.Category.Costume;
            // Only the cacher for the result's category stays active; the other is hidden.
            girlTexture_.gameObject.SetActive(!isCostume);
            costumeTexture_.gameObject.SetActive(isCostume);
            var texture = isCostume ? costumeTexture_ : girlTexture_;
            texture.ContainerKey_ = isCostume ? COSTUME_CARD_KEY : GIRL_CARD_KEY;
            texture.LoadTexture(result.MasterId.ToString());

            // EventDelegate.Set replaces any earlier click handler, so calling SetUp again leaves
            // a single handler.
            EventDelegate.Set(button_.onClick, OnClickCard);
        }

        public void SetEffectVisible(bool isShow)
        {
            effect_.SetActive(isShow);
        }

        private void OnClickCard()
        {
            // Handed to the popup as its close callback; it reports false to the owner.
            Action closed = () => { if (cardDialogAction_ != null) cardDialogAction_(false); };
            var detail = CommonUIManager.Instance_.DetailPopUp_;
            if (result_.Category == CardCostumeValues.Category.Costume)
            {
                // When several owned costumes share the master id, the last in the list is shown;
                // with no match the tap does nothing and the callback is not called.
                var costume = DataManager.PlayerData.CostumeList.LastOrDefault(c => c.MasterCostume.Costume_id == result_.MasterId);
                if (costume == null) return;
                // True is reported only after an owned item was found, just before the popup
                // opens.
                if (cardDialogAction_ != null) cardDialogAction_(true);
                detail.OpenCostumeDetailPopup(costume, closed);
            }
            else
            {
                var card = DataManager.PlayerData.CardList.LastOrDefault(c => c.MasterCard.Card_id == result_.MasterId);
                if (card == null) return;
                if (cardDialogAction_ != null) cardDialogAction_(true);
                detail.OpenGirlDetailPopup(card, closed);
            }
        }
    }
}
