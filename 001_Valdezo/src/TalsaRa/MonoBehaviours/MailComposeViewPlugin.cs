// Stand-in for the device's native mail composer (no composer here: no mail can be sent).
using System;

namespace TalsaRa.MonoBehaviours
{
    /// <summary>
    /// The device's mail composer. This build runs with no native mail composer, so no mail can
    /// be sent: CanSendMail is false and Show reports NotSent.
    /// </summary>
    public class MailComposeViewPlugin : MonoBehaviourSingleton<MailComposeViewPlugin>
    {
        public enum SendMailResultType
        {
            Sent,
            Saved,
            Cancelled,
            Failed,
            NotSent,
        }

        public bool CanSendMail()
        {
            return false;
        }

        public void Show(string toAddress, string subject, string body, bool isHTML, string[] attachFilePathList, Action<SendMailResultType> onComplete)
        {
            if (onComplete != null)
            {
                onComplete(SendMailResultType.NotSent);
            }
        }
    }
}
