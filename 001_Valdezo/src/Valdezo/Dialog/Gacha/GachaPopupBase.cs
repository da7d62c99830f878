using System;
using UnityEngine;

namespace Valdezo.Dialog.Gacha
{
    /// <summary>
    /// Base of the gacha confirmation popups: one prefab holds a view to draw and a view that
    /// tells what is lacking, and SetPopupType shows one of them.
    /// </summary>
    public class GachaPopupBase : BaseDialog
    {
        /// <summary>
        /// Which view the popup shows.
        /// </summary>
        public enum PopupType
        {
            PlayGacha,
            BuyLackStone,
            NothingFriendPoint,
            NothingTicket,
        }

        /// <summary>Shown for PlayGacha.</summary>
        [SerializeField]
        private GameObject playGachaContainer_;

        /// <summary>Shown for every other type.</summary>
        [SerializeField]
        private GameObject lackContainer_;

        [SerializeField]
        private GameObject backButton_;

        private Action callback_;

        public int CostNum { get; set; }

        public int PlayNum { get; set; }

        /// <summary>Runs before the popup hides when it is closed without drawing.</summary>
        public Action OnCloseEndAction { get; set; }

        /// <summary>Opens the stone purchase after the popup closed in its lack view.</summary>
        public Action CallbackPurchase { get; set; }

        public PopupType PopupType_ { get; private set; }

        /// <summary>
        /// Sets what runs once the drawn cards have arrived.
        /// </summary>
        public void setCallback(Action callback)
        {
            callback_ = callback;
        }

        protected void OnCallbackToParent()
        {
            if (callback_ != null)
            {
                callback_();
            }
        }

        public virtual void SetUp()
        {
        }

        public virtual void OnCloseButton()
        {
            CloseDialog(null, OnCloseEndAction, true);
        }

        public virtual void SetPopupType(PopupType type)
        {
            PopupType_ = type;
            if (playGachaContainer_ != null)
            {
                playGachaContainer_.SetActive(type == PopupType.PlayGacha);
            }
            if (lackContainer_ != null)
            {
                lackContainer_.SetActive(type != PopupType.PlayGacha);
            }
        }

        /// <summary>
        /// Moves the back button to the given place in the lack view; the draw view keeps the
        /// prefab's place.
        /// </summary>
        protected void SetbackButtonPosition(Vector3 position, PopupType type)
        {
            if (backButton_ != null && type != PopupType.PlayGacha)
            {
                backButton_.transform.localPosition = position;
            }
        }
    }
}
