/*
 * Shows the stone cost of a full LP recovery next to the stones owned, and offers a way to the
 * luck-stone store. When the repayment flag is set, a notice replaces the buy button.
 * ToShopStoneListDisplay reloads the shop list and saves it as the shared shop information. It
 * then either moves to the stone list or opens BuyLuckStoneEndPopup when no products are listed.
 */
using UnityEngine;
using Valdezo.Data;
using Valdezo.Scene;
using Valdezo.Scene.Shop;
using Valdezo.Scene.Title;

namespace Valdezo.Dialog.Shop
{
    [DisallowMultipleComponent]
    public class ShopDialogPhysicalHealOnStone : ShopDialogBase
    {
        public static readonly string PREFAB_PATH = "Prefab/Dialog/Dialogs/Shop/Shop_PhysicalHealOnStone";

        [SerializeField] private GameObject TextLabelObj;
        [SerializeField] private UIButton buyStoneButton_;
        [SerializeField] private UIButton cancelButton;
        [SerializeField] private UILabel repaymentLabel;

        protected override void OnStart()
        {
            var needLuckStoneLabel = TextLabelObj.transform.Find("TextLabel_Number1").GetComponent<UILabel>();
            var ownLuckStoneLabel = TextLabelObj.transform.Find("TextLabel_Number2").GetComponent<UILabel>();

            // The cost comes from LpFullRecoveryStone in the shop information, and the owned count
            // comes from the player's stone info.
            needLuckStoneLabel.text = ShopParameter.Instance_.ShopInformation.LpFullRecoveryStone.ToString();
            ownLuckStoneLabel.text = DataManager.PlayerData.StoneInfo.StoneCount.ToString();

            repaymentLabel.gameObject.SetActive(false);
            if (DataManager.PlayerData.PlayerInfo.IsRepayment)
            {
                repaymentLabel.gameObject.SetActive(true);
                repaymentLabel.text = string.Format(Localization.Get("Shop_Repayment"), DataManager.ResponseShopList.NoticeStartDate);
                buyStoneButton_.gameObject.SetActive(false);

                // Cancel is moved to a fixed local position once the buy button is hidden.
                cancelButton.gameObject.transform.localPosition = new Vector3(0, -242, 0); 
            }

        }

        public void ToShopStoneListDisplay()
        {
            ApiManager.Instance.ShopList(() =>
            {
                // This is stored before the branch, so the shared data is updated whichever path
                // is taken.
                ShopParameter.Instance_.ShopInformation = DataManager.ResponseShopList;

                if (DataManager.ResponseShopList.ProductCount != 0)
                {
                    MainSoundManager.Instance_.PlaySE("se_001_ok");
                    CloseDialog(OnCloseEndAction);
                    GameManager.Instance_.FadeTransitionDisplay(GameManager.Displays.ShopStoneList);
                }
                else
                {
                    var dialog = DialogsManager.CreateDialog<BuyLuckStoneEndPopup>(BuyLuckStoneEndPopup.PREFAB_PATH);

                    dialog.OpenPopup();
                }

            });
        }
    }
}
