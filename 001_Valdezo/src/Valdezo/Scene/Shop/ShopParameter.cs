using System.Collections;
using UnityEngine;
using Valdezo.Data;
using Valdezo.Scene.CommonUI;

namespace Valdezo.Scene.Shop
{
    /// <summary>
    /// What the shop screens share: the last shop list and the birthday entered for the age check.
    /// </summary>
    public class ShopParameter
    {
        private static ShopParameter instance_;

        public static ShopParameter Instance_
        {
            get
            {
                if (instance_ == null)
                {
                    instance_ = new ShopParameter();
                }
                return instance_;
            }
        }

        public ResponseShopList ShopInformation { get; set; }

        public int BirthdayYear { get; set; }
        public int BirthdayMonth { get; set; }
        public int BirthdayDay { get; set; }

        /// <summary>
        /// Asks the server for the shop list and waits until ShopInformation holds it.
        /// </summary>
        public IEnumerator LoadShopList()
        {
            bool isConnecting = true;
            ApiManager.Instance.ShopList(() =>
            {
                ShopInformation = DataManager.ResponseShopList;
                isConnecting = false;
            });
            while (isConnecting)
            {
                yield return null;
            }
        }

        /// <summary>
        /// Shows the player's level, money and stones again after the shop changed them, and asks
        /// for the shop list again (what was bought, which the limit dialogs take off).
        /// </summary>
        public void RedrawDisplay()
        {
            CommonUIManager.Instance_.UserStatusHeader_.UpdateUserStatus();
            CommonUIManager.Instance_.UserStatusHeader_.UpdateStone(null);
            ApiManager.Instance.ShopList(() => ShopInformation = DataManager.ResponseShopList);
        }

        /// <summary>
        /// The shop girl's line for a purchase: the text of textKey in the marquee and her voice.
        /// </summary>
        public void SetVoiceAndMarquee(string textKey, string voice)
        {
            var marquee = CommonUIManager.Instance_.Marquee_;
            marquee.setMarqueeText(new string[] { Localization.Get(textKey) }, new Vector4(0, 969, 1920, 112), new Vector3(0.75f, 0.2f, 0.8f), 0, 1266, Marquee.textType.Text, Marquee.textAline.Center, Marquee.actionType.Non, 3, 0, 34);
            marquee.setActivate(true);
            MainSoundManager.Instance_.PlayVoice(voice);
        }
    }
}
