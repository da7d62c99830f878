using UnityEngine;

namespace Valdezo.Purchase
{
    /// <summary>
    /// Hands out the one PurchaseSequencer the shop rows share, so that one purchase runs at a time.
    /// </summary>
    public class PurchaseParameter
    {
        private static PurchaseParameter instance_;
        private PurchaseSequencer sequencer_;

        public static PurchaseParameter Instance_
        {
            get
            {
                if (instance_ == null)
                {
                    instance_ = new PurchaseParameter();
                }
                return instance_;
            }
        }

        public PurchaseSequencer GetPurchaseSequencer()
        {
            if (sequencer_ == null)
            {
                GameObject holder = new GameObject("PurchaseSequencer");
                Object.DontDestroyOnLoad(holder);
                sequencer_ = holder.AddComponent<PurchaseSequencer>();
            }
            return sequencer_;
        }
    }
}
