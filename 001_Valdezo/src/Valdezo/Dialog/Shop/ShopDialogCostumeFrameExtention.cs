/*
 * Shows the stone cost and the effect of raising the costume limit, then buys the raise. OnStart
 * fills the labels from the shop information singleton and from player data. Confirming closes the
 * dialog, and the close callback then sends the purchase request. On success a notification
 * reports the added amount and the shop screen is redrawn. The voice and marquee are set as soon
 * as the request is sent, without waiting for the reply.
 */
using UnityEngine;
using Valdezo.Data;
using Valdezo.Scene;
using Valdezo.Scene.Shop;
using Valdezo.Scene.CommonUI;
using static Valdezo.Scene.CommonUI.Notifier;


namespace Valdezo.Dialog.Shop
{
    [DisallowMultipleComponent]
    public class ShopDialogCostumeFrameExtention : ShopDialogBase
    {
        public static readonly string PREFAB_PATH = "Prefab/Dialog/Dialogs/Shop/Shop_CostumeFrameExtention";
        
        /// <summary>
        /// OnStart looks up this object's children by name, so the prefab must hold each named
        /// child with a UILabel on it.
        /// </summary>
        [SerializeField] private GameObject TextLabelObj;
        [SerializeField] private GameObject LuckStoneIcon;


        protected override void OnStart()
        {
            var currentCostumeLimitLabel = TextLabelObj.transform.Find("TextLabel_Number1").GetComponent<UILabel>();
            var expansionCostumeLimitLabel = TextLabelObj.transform.Find("TextLabel_Number2").GetComponent<UILabel>();
            var newCostumeLimitLabel = TextLabelObj.transform.Find("TextLabel_Number3").GetComponent<UILabel>();
            var haveLuckStoneLabel = TextLabelObj.transform.Find("TextLabel_Number4").GetComponent<UILabel>();

            var maxCostumeLimitLabel = TextLabelObj.transform.Find("TextLabel_MaximumNum").GetComponent<UILabel>();

            // Despite its variable name, label 1 shows the stone cost of one extension, and label
            // 2 shows the current limit.
            currentCostumeLimitLabel.text = ShopParameter.Instance_.ShopInformation.CostumeLimitStone.ToString();
            expansionCostumeLimitLabel.text = DataManager.PlayerData.PlayerInfo.CostumeLimit.ToString();
            newCostumeLimitLabel.text = 
                (DataManager.PlayerData.PlayerInfo.CostumeLimit + ShopParameter.Instance_.ShopInformation.CostumeLimitUnit).ToString();
            haveLuckStoneLabel.text =  DataManager.PlayerData.StoneInfo.StoneCount.ToString();
            // The bracketed maximum is current limit minus amount purchased plus the purchase
            // roof. For example, limit 120, purchased 20 and roof 50 give "(最大150)".
            maxCostumeLimitLabel.text = "(最大" +
                (DataManager.PlayerData.PlayerInfo.CostumeLimit - ShopParameter.Instance_.ShopInformation.CostumeLimitPurchased + ShopParameter.Instance_.ShopInformation.CostumeLimitPurchaseRoof).ToString() + ")";

            var stoneCountLabel = LuckStoneIcon.transform.Find("StoneNum_Label").GetComponent<UILabel>();
            stoneCountLabel.text = ShopParameter.Instance_.ShopInformation.CostumeLimitStone.ToString();
        }

        public void OnExecCostumeFrameExtention()
        {
            MainSoundManager.Instance_.PlaySE("se_001_ok");
            // The purchase runs as the close callback, so the request starts only after the dialog
            // has closed.
            CloseDialog(ExecCostumeFrameExtention);
        }

        private void ExecCostumeFrameExtention()
        {
            Debug.Log.Debug("--- Exec Costume Frame Extention ---");


			var request = new RequestShopBuycostumelimit();
            request.PaidStone = ShopParameter.Instance_.ShopInformation.CostumeLimitStone;
            ApiManager.Instance.ShopBuycostumelimit(request,
                () =>
                {
                    string message = string.Format(Localization.Get("Common_Notification_CostumeLimitUp"), ShopParameter.Instance_.ShopInformation.CostumeLimitUnit);
                    CommonUIManager.Instance_.CommonNotification_.SendNotification(message, NotifyIconType.Info);
                    Debug.Log.Debug("- Success Costume Frame Extention -");

                    RedrawDisplay();
                }
            );

            ShopParameter.Instance_.SetVoiceAndMarquee("Shop_CostumeExtention", "vp_5");
        }
    }
}
