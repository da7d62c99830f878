/*
 * Shows the stone cost and the effect of raising the card limit, then buys the raise. OnStart
 * fills the labels from the shop information singleton and from player data. Confirming closes the
 * dialog, and the close callback sends the purchase request with the stone cost. On success a
 * notification with the added amount appears and the shop screen is redrawn. The voice and marquee
 * are set as soon as the request is sent.
 */
using UnityEngine;
using Valdezo.Data;
using Valdezo.Scene;
using Valdezo.Scene.CommonUI;
using Valdezo.Scene.Shop;
using static Valdezo.Scene.CommonUI.Notifier;


namespace Valdezo.Dialog.Shop
{
    [DisallowMultipleComponent]
    public class ShopDialogGirlsFrameExtention : ShopDialogBase
    {
        public static readonly string PREFAB_PATH = "Prefab/Dialog/Dialogs/Shop/Shop_GirlsFrameExtention";
        
        /// <summary>
        /// Children are found by name, so the prefab must hold each named child with a UILabel on
        /// it.
        /// </summary>
        [SerializeField] private GameObject TextLabelObj;
        [SerializeField] private GameObject LuckStoneIcon;


        protected override void OnStart()
        {
            var currentGirlsLimitLabel = TextLabelObj.transform.Find("TextLabel_Number1").GetComponent<UILabel>();
            var expansionGirlsLimitLabel = TextLabelObj.transform.Find("TextLabel_Number2").GetComponent<UILabel>();
            var newGirlsLimitLabel = TextLabelObj.transform.Find("TextLabel_Number3").GetComponent<UILabel>();
            var haveLuckStoneLabel = TextLabelObj.transform.Find("TextLabel_Number4").GetComponent<UILabel>();

            var maxGirlsLimitLabel = TextLabelObj.transform.Find("TextLabel_MaximumNum").GetComponent<UILabel>();

            // Label 1 holds the stone price of one extension rather than a limit, and label 2
            // holds the current card limit.
            currentGirlsLimitLabel.text = ShopParameter.Instance_.ShopInformation.CardLimitStone.ToString();
            expansionGirlsLimitLabel.text = DataManager.PlayerData.PlayerInfo.CardLimit.ToString();
            newGirlsLimitLabel.text =
                (DataManager.PlayerData.PlayerInfo.CardLimit + ShopParameter.Instance_.ShopInformation.CardLimitUnit).ToString();
            haveLuckStoneLabel.text = DataManager.PlayerData.StoneInfo.StoneCount.ToString();
            // Maximum = card limit − purchased + roof. For example, 80 − 10 + 40 = 110, shown as
            // "(最大110)".
            maxGirlsLimitLabel.text = "(最大" +
                (DataManager.PlayerData.PlayerInfo.CardLimit - ShopParameter.Instance_.ShopInformation.CardLimitPurchased + ShopParameter.Instance_.ShopInformation.CardLimitPurchaseRoof).ToString() + ")";

            var stoneCountLabel = LuckStoneIcon.transform.Find("StoneNum_Label").GetComponent<UILabel>();
            stoneCountLabel.text = ShopParameter.Instance_.ShopInformation.CardLimitStone.ToString();
        }

        public void OnExecGirlsFrameExtention()
        {
            MainSoundManager.Instance_.PlaySE("se_001_ok");
            // Passing the exec method as the close callback delays the request until the dialog
            // has closed.
            CloseDialog(ExecGirlsFrameExtention);
        }

        private void ExecGirlsFrameExtention()
        {
            Debug.Log.Debug("--- Exec Girls Frame Extention ---");

			var request = new RequestShopBuycardlimit();
            // PaidStone is the same price shown in label 1 and on the stone icon.
            request.PaidStone = ShopParameter.Instance_.ShopInformation.CardLimitStone;
            ApiManager.Instance.ShopBuycardlimit(request,
                () =>
                {
                    // The notice reports CardLimitUnit, the same amount label 3 adds to the
                    // current limit.
                    string message = string.Format(Localization.Get("Common_Notification_ShopGirlLimitUp"), ShopParameter.Instance_.ShopInformation.CardLimitUnit);
                    CommonUIManager.Instance_.CommonNotification_.SendNotification(message, NotifyIconType.Info);
                    Debug.Log.Debug("- Success Girl Frame Extention -");

                    RedrawDisplay();
                }
            );

            ShopParameter.Instance_.SetVoiceAndMarquee("Shop_GirlsExtention", "vp_6");
        }
    }
}
