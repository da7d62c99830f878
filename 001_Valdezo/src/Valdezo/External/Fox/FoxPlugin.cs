/*
 * Sends analytics events through the FoxPlugin component. ValdezoFoxWrapper maps each milestone to
 * a fixed LTV id and sends it with the player's invite code, and also forwards session starts and
 * purchase events. FoxPluginParent chooses which FoxPlugin object stays active at startup.
 */
using UnityEngine;


//AndroidとiOSで別々のGameObjectにアタッチして運用する
namespace Valdezo.External.Fox
{
    public class ValdezoFoxWrapper{
        /* PROD ID  */
        private const int Ltv_Tutorial_Complete			= 4198;
        private const int Ltv_User_Register				= 4199;
        private const int Ltv_Purchase					= 4200;
        private const int Ltv_Fourth_Music				= 6667;


        public void SendLtvTutorialComplete()
        {
            FoxPlugin.sendLtv(Ltv_Tutorial_Complete, Valdezo.Data.DataManager.PlayerData.InviteCode);
        }
        public void SendLtvUserRegister()
        {
            FoxPlugin.sendLtv(Ltv_User_Register, Valdezo.Data.DataManager.PlayerData.InviteCode);
        }
        public void SendLtvPurchase(string sku,string price)
        {
            // The sku and price parameters are added before sendLtv, so they are already set when
            // the purchase id is sent.
            FoxPlugin.addParameter("_sku",sku);
            FoxPlugin.addParameter("_price",price);
            FoxPlugin.sendLtv(Ltv_Purchase, Valdezo.Data.DataManager.PlayerData.InviteCode);
        }
        public void SendLtvClearFourthMusic()
        {
            FoxPlugin.sendLtv(Ltv_Fourth_Music, Valdezo.Data.DataManager.PlayerData.InviteCode);
        }


        public void SendStartSession(){
            FoxPlugin.sendStartSession();
        }
        public void SendEventPurchase(string eventName, string action, string label,string orderId ,string sku, string itemName, double price, int quantity, string currency)
        {
			FoxPlugin.sendEventPurchase(eventName, action, label, orderId, sku, itemName, price, quantity, currency);
		}

    }

	public class FoxPluginParent : MonoBehaviour
	{
		[SerializeField] private FoxPlugin foxPluginAndroid;
		[SerializeField] private FoxPlugin foxPluginIOS;
		
		private void Awake()
		{
			// Always activates the Android object and deactivates the iOS one when this component
			// wakes.
			foxPluginAndroid.gameObject.SetActive(true);
			foxPluginIOS.gameObject.SetActive(false);
		}
	}

}
