/*
 * Repeats the card-limit extension figures and offers a way to the luck-stone store. A player with
 * the repayment flag gets a notice in place of the buy button. ToShopStoneListDisplay requests the
 * shop list and stores it as the shared shop information. It then closes and fades to the stone
 * list, or opens BuyLuckStoneEndPopup when the response has no products.
 */
using UnityEngine;
using Valdezo.Data;
using Valdezo.Scene;
using Valdezo.Scene.Shop;
using Valdezo.Scene.Title;

namespace Valdezo.Dialog.Shop
{
    [DisallowMultipleComponent]
    public class ShopDialogGirlsFrameOnStone : ShopDialogBase
    {
        public static readonly string PREFAB_PATH = "Prefab/Dialog/Dialogs/Shop/Shop_GirlsFrameOnStone";

        [SerializeField] private GameObject TextLabelObj;
        [SerializeField] private UIButton buyStoneButton_;
        [SerializeField] private UILabel repaymentLabel;
        [SerializeField] private UIButton cancelButton;

        protected override void OnStart()
        {
            var currentGirlsLimitLabel = TextLabelObj.transform.Find("TextLabel_Number1").GetComponent<UILabel>();
            var expansionGirlsLimitLabel = TextLabelObj.transform.Find("TextLabel_Number2").GetComponent<UILabel>();
            var newGirlsLimitLabel = TextLabelObj.transform.Find("TextLabel_Number3").GetComponent<UILabel>();
            var haveLuckStoneLabel = TextLabelObj.transform.Find("TextLabel_Number4").GetComponent<UILabel>();

            var maxGirlsLimitLabel = TextLabelObj.transform.Find("TextLabel_MaximumNum").GetComponent<UILabel>();

            // Label 1 is the stone cost, 2 the current card limit, 3 the limit plus one unit, and
            // 4 the stones owned.
            currentGirlsLimitLabel.text = ShopParameter.Instance_.ShopInformation.CardLimitStone.ToString();
            expansionGirlsLimitLabel.text = DataManager.PlayerData.PlayerInfo.CardLimit.ToString();
            newGirlsLimitLabel.text =
                (DataManager.PlayerData.PlayerInfo.CardLimit + ShopParameter.Instance_.ShopInformation.CardLimitUnit).ToString();
            haveLuckStoneLabel.text = DataManager.PlayerData.StoneInfo.StoneCount.ToString();
            maxGirlsLimitLabel.text = "(最大" +
                (DataManager.PlayerData.PlayerInfo.CardLimit - ShopParameter.Instance_.ShopInformation.CardLimitPurchased + ShopParameter.Instance_.ShopInformation.CardLimitPurchaseRoof).ToString() + ")";

            // By default the notice is hidden. Only the repayment branch shows it, hides the buy
            // button and moves cancel to a fixed local position.
            repaymentLabel.gameObject.SetActive(false);
            if (DataManager.PlayerData.PlayerInfo.IsRepayment)
            {
                repaymentLabel.gameObject.SetActive(true);
                // The localized text takes the notice start date from the most recent shop list
                // response.
                repaymentLabel.text = string.Format(Localization.Get("Shop_Repayment"), DataManager.ResponseShopList.NoticeStartDate);
                buyStoneButton_.gameObject.SetActive(false);

                cancelButton.gameObject.transform.localPosition = new Vector3(0, -242, 0); 
            }
        }

        public void ToShopStoneListDisplay()
        {
            ApiManager.Instance.ShopList(() =>
            {
                ShopParameter.Instance_.ShopInformation = DataManager.ResponseShopList;

                // This checks the refreshed response. A non-zero count closes this dialog with
                // OnCloseEndAction and starts the fade to the stone list.
                if (DataManager.ResponseShopList.ProductCount != 0)
                {
                    MainSoundManager.Instance_.PlaySE("se_001_ok");
                    CloseDialog(OnCloseEndAction);
                    GameManager.Instance_.FadeTransitionDisplay(GameManager.Displays.ShopStoneList);
                }
                else
                {
                    // When the list has no products, this dialog stays open and the popup is
                    // opened as well.
                    var dialog = DialogsManager.CreateDialog<BuyLuckStoneEndPopup>(BuyLuckStoneEndPopup.PREFAB_PATH);

                    dialog.OpenPopup();
                }

            });
        }
    }
}
