/*
 * Shows one day of the beginner login bonus. SetUpData fills the item count, item image and day
 * labels from a master row, and SetStateProcess maps each CellState to calls on MyAnimator_. The
 * parent display drives the states, for example HaveGotItem for past days, GetItem then RecodeItem
 * for today, and NextGetItem for tomorrow.
 */
using UnityEngine;
using Valdezo.Utility;

namespace Valdezo.Scene.LoginBonus
{
    public class BeginnerLoginBonusRewardCell : LoginBonusRewardCellBase<MasterLoginbonusBeginner, BeginnerLoginBonusChildDisplay>
    {
        [SerializeField]
        private UILabel dayLabelHeader_;

        [SerializeField]
        private UILabel dayLabel_;

        [SerializeField]
        private UILabel itemNum_;

        [SerializeField]
        private UITexture itemImage_;

        private string cacherQueId_;

        public override Vector3 InitCellScale_ { get { return Vector3.one; } }

        /// <summary>
        /// The parent display is passed on so the item image can load through its SetTexture.
        /// </summary>
        protected override void SetUpData(MasterLoginbonusBeginner cellData, BeginnerLoginBonusChildDisplay display)
        {
            SetItemHaveNumData(cellData);
            SetItemImageData(cellData, display);
            SetDayLabel(cellData);
        }

        /// <summary>
        /// Returns true for the five handled states and false for any other.
        /// </summary>
        protected override bool SetStateProcess(CellState state)
        {
            switch (state)
            {
                case CellState.Reset:
                    MyAnimator_.SetBool("isNext", false);
                    MyAnimator_.Play("DownloadsMemorialbonusIconAnim_UsuallyItem");
                    return true;
                case CellState.HaveGotItem:
                    MyAnimator_.Play("DownloadsMemorialbonusIconAnim_HaveGotItem");
                    return true;
                case CellState.GetItem:
                    MyAnimator_.SetBool("isNext", false);
                    MyAnimator_.Play("DownloadsMemorialbonusIconAnim_GetItem");
                    return true;
                case CellState.RecodeItem:
                    // RecodeItem plays no state. It only sets isNext on whatever GetItem started,
                    // while Reset and GetItem clear it first.
                    MyAnimator_.SetBool("isNext", true);
                    return true;
                case CellState.NextGetItem:
                    MyAnimator_.Play("BeginnerloginbonusIconAnim_NextGet");
                    return true;
                default:
                    return false;
            }
        }

        private void SetDayLabel(MasterLoginbonusBeginner master)
        {
            // 初期化
            if (master == null)
            {
                dayLabelHeader_.text = string.Empty;
                dayLabel_.text = string.Empty;
                return;
            }

            // Both labels get the same LoginBonus_All_DayFormat text with Day as its argument, and
            // a null master blanks both.
            string dayLabelCotent = string.Format(Localization.Get("LoginBonus_All_DayFormat"), master.Day);
            dayLabelHeader_.text = dayLabelCotent;
            dayLabel_.text = dayLabelCotent;
        }

        private void SetItemHaveNumData(MasterLoginbonusBeginner master)
        {
            if (master == null)
            {
                itemNum_.text = string.Empty;
                return;
            }
            // For example, a Count of 5 shows "X5".
            itemNum_.text = "X" + master.Count;
        }

        private void SetItemImageData(MasterLoginbonusBeginner master, BeginnerLoginBonusChildDisplay parentDisplay)
        {            
            // 初期化
            if (master == null || parentDisplay == null)
            {
                // A missing row or parent hides the image instead of loading one.
                Utility.Utility.DeactiveObject(itemImage_.cachedGameObject);
                return;
            }
            Utility.Utility.ActiveObject(itemImage_.cachedGameObject);

            // The texture is keyed by Type and Id as strings. cacherQueId_ is passed by ref, so
            // SetTexture can update it across calls.
            parentDisplay.SetTexture(itemImage_, Format.Reward, master.Type.ToString(), master.Id.ToString(), ref cacherQueId_);
        }

    }
}
