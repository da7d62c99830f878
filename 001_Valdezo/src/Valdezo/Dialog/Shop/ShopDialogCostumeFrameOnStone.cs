/*
 * Repeats the costume-limit extension figures and offers a way to the luck-stone store. For a
 * player with the repayment flag, the buy button is hidden and a notice is shown instead.
 * ToShopStoneListDisplay first refreshes the shop list. It then either moves to the stone list
 * screen or, when the response lists no products, opens BuyLuckStoneEndPopup.
 */
using UnityEngine;
using Valdezo.Data;
using Valdezo.Scene;
using Valdezo.Scene.Shop;
using Valdezo.Scene.Title;

namespace Valdezo.Dialog.Shop
{
    [DisallowMultipleComponent]
    public class ShopDialogCostumeFrameOnStone : ShopDialogBase
    {
        public static readonly string PREFAB_PATH = "Prefab/Dialog/Dialogs/Shop/Shop_CostumeFrameOnStone";

        [SerializeField] private GameObject TextLabelObj;
        [SerializeField] private UIButton buyStoneButton_;
        [SerializeField] private UIButton cancelButton;
        [SerializeField] private UILabel repaymentLabel;

        protected override void OnStart()
        {
            var currentCostumeLimitLabel = TextLabelObj.transform.Find("TextLabel_Number1").GetComponent<UILabel>();
            var expansionCostumeLimitLabel = TextLabelObj.transform.Find("TextLabel_Number2").GetComponent<UILabel>();
            var newCostumeLimitLabel = TextLabelObj.transform.Find("TextLabel_Number3").GetComponent<UILabel>();
            var haveLuckStoneLabel = TextLabelObj.transform.Find("TextLabel_Number4").GetComponent<UILabel>();

            var maxCostumeLimitLabel = TextLabelObj.transform.Find("TextLabel_MaximumNum").GetComponent<UILabel>();

            // Label 1 shows the stone cost and label 2 the current limit. Label 3 shows the limit
            // after one extension (e.g. 100 + unit 10 = 110), and label 4 the stones owned.
            currentCostumeLimitLabel.text = ShopParameter.Instance_.ShopInformation.CostumeLimitStone.ToString();
            expansionCostumeLimitLabel.text = DataManager.PlayerData.PlayerInfo.CostumeLimit.ToString();
            newCostumeLimitLabel.text =
                (DataManager.PlayerData.PlayerInfo.CostumeLimit + ShopParameter.Instance_.ShopInformation.CostumeLimitUnit).ToString();
            haveLuckStoneLabel.text = DataManager.PlayerData.StoneInfo.StoneCount.ToString();
            maxCostumeLimitLabel.text = "(最大" +
                (DataManager.PlayerData.PlayerInfo.CostumeLimit - ShopParameter.Instance_.ShopInformation.CostumeLimitPurchased + ShopParameter.Instance_.ShopInformation.CostumeLimitPurchaseRoof).ToString() + ")";

            // The notice is hidden first and shown only for repayment, so the default layout keeps
            // both the buy and cancel buttons.
            repaymentLabel.gameObject.SetActive(false);
            if (DataManager.PlayerData.PlayerInfo.IsRepayment)
            {
                repaymentLabel.gameObject.SetActive(true);
                // The date comes from the last shop list response in DataManager, not from the
                // shop information singleton.
                repaymentLabel.text = string.Format(Localization.Get("Shop_Repayment"), DataManager.ResponseShopList.NoticeStartDate);
                buyStoneButton_.gameObject.SetActive(false);

                cancelButton.gameObject.transform.localPosition = new Vector3(0, -242, 0); 
            }
        }

        public void ToShopStoneListDisplay()
        {

            ApiManager.Instance.ShopList(() =>
            {
                // The fresh response replaces the shared shop information before the product count
                // is checked.
                ShopParameter.Instance_.ShopInformation = DataManager.ResponseShopList;

                if (DataManager.ResponseShopList.ProductCount != 0)
                {
                    MainSoundManager.Instance_.PlaySE("se_001_ok");
                    CloseDialog(OnCloseEndAction);
                    GameManager.Instance_.FadeTransitionDisplay(GameManager.Displays.ShopStoneList);
                }
                else
                {
                    // With zero products, this dialog stays open and only the popup is opened.
                    var dialog = DialogsManager.CreateDialog<BuyLuckStoneEndPopup>(BuyLuckStoneEndPopup.PREFAB_PATH);

                    dialog.OpenPopup();
                }

            });
        }
    }
}
