// Stand-in for the F.O.X ad-tracking plugin: accepts the events and parameters; nothing is sent.
using UnityEngine;

public class FoxPlugin : MonoBehaviour
{
    public static void sendLtv(int ltvId, string buid)
    {
    }

    public static void addParameter(string name, string value)
    {
    }

    public static void sendStartSession()
    {
    }

    public static void sendEventPurchase(string eventName, string action, string label, string orderId, string sku, string itemName, double price, int quantity, string currency)
    {
    }
}
