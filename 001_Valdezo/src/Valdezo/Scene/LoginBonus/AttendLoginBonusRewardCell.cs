/*
 * Shows one day slot of the attendance grid: the day label, the reward count and the reward image
 * taken from one MasterLoginbonusAttend, and an Animator state for usual, already-got or get-now.
 * AttendLoginBonusChildDisplay instantiates one per day, places it by Count_, calls InitializeData
 * and later plays SetHaveGotItem or SetGetItem.
 */
using UnityEngine;
using Valdezo.Utility;

namespace Valdezo.Scene.LoginBonus
{

    public class AttendLoginBonusRewardCell : MonoBehaviour
    {
        /// <summary>
        /// Sort key for cell positions; the parent orders positions by this value ascending.
        /// </summary>
        [SerializeField]
        private int count_;
        [SerializeField]
        private UILabel dayLabel_;
        [SerializeField]
        private UILabel itemNum_;
        [SerializeField]
        private UITexture itemImage_;

        private string cacherQueId_;
        public MasterLoginbonusAttend MasterLoginbonusAttend_ { get; private set; }
        private Animator myAnimater_;
        /// <summary>
        /// Looks up the Animator on first use and caches it.
        /// </summary>
        private Animator MyAnimater_
        {
            get
            {
                if (myAnimater_ == null)
                {
                    myAnimater_ = this.GetComponent<Animator>();
                }
                return myAnimater_;
            }
        }

        public int Count_ { get { return count_; } }
        /// <summary>
        /// A null master hides the day, count and image widgets instead of filling them.
        /// </summary>
        public void InitializeData(MasterLoginbonusAttend master, AttendLoginBonusChildDisplay parentDisplay)
        {
            MasterLoginbonusAttend_ =  master;
            SetDayLabel(master);
            SetItemHaveNumData(master);
            SetItemImageData(master, parentDisplay);
        }

        private void SetDayLabel(MasterLoginbonusAttend master)
        {
            if (master == null)
            {
                dayLabel_.cachedGameObject.DeactiveObject();
                return;
            }
            dayLabel_.cachedGameObject.ActiveObject();
            dayLabel_.text = string.Format(Localization.Get("LoginBonus_All_DayFormat"),  master.Day);
        }

        private void SetItemHaveNumData(MasterLoginbonusAttend master)
        {
            if (master == null)
            {
                itemNum_.cachedGameObject.DeactiveObject();
                return;
            }
            itemNum_.cachedGameObject.ActiveObject();
            // Shows the count with an "X" prefix, for example 5 becomes "X5".
            itemNum_.text = "X" + master.Count;
        }

        /// <summary>
        /// The parent display loads the reward image from the entry's Type and Id, and cacherQueId_
        /// is passed by reference so the parent can update it.
        /// </summary>
        private void SetItemImageData(
            MasterLoginbonusAttend master, AttendLoginBonusChildDisplay parentDisplay)
        {
            if (master == null || parentDisplay == null)
            {
                itemImage_.cachedGameObject.DeactiveObject();
                return;
            }
            itemImage_.cachedGameObject.ActiveObject();
            
            parentDisplay.SetTexture(
                itemImage_, Format.Reward, master.Type.ToString(), master.Id.ToString(),
                ref cacherQueId_);
        }

        /// <summary>
        /// Returns the cell to the usual-item animation with isNext at 0.
        /// </summary>
        public void Reset()
        {
            MyAnimater_.SetInteger("isNext", 0);
            MyAnimater_.Play("NormalBonusIconAnim_UsuallyItem");
        }

        public void SetHaveGotItem()
        {
            MyAnimater_.Play("NormalBonusIconAnim_HaveGotItem");
        }

        public void SetGetItem()
        {
            MyAnimater_.Play("NormalBonusIconAnim_GetItem");
        }
    }
}
