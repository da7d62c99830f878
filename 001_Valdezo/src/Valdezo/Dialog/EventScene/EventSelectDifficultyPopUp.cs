/*
 * Pop-up that shows the LP cost of four difficulties and routes the player onward once one is
 * picked. SetUp fills the four cost labels. Each difficulty button plays a sound, stores its
 * choice in difficulty_ and closes the dialog with DisplayDicisionPopup as the close callback.
 * That callback checks the open event against server time and its ranking and alternate-display
 * flags. It then opens an LP pop-up, picked by event type and carrying the stored difficulty, or
 * an event-ended pop-up when no window matches.
 */
using UnityEngine;

using Valdezo.Utility;
using Valdezo.Data;
using System;
using Valdezo.Dialog;

namespace Valdezo.Dialog.EventScene
{
    [DisallowMultipleComponent]
    public class EventSelectDifficultyPopUp : BaseDialog
    {

        public static readonly string PREFAB_PATH = "Prefab/Dialog/Dialogs/GF_Event/SelectDifficulty";

        [SerializeField]
        UILabel easyLpLabel_;
        [SerializeField]
        UILabel normalLpLabel_;
        [SerializeField]
        UILabel hardLpLabel_;
        [SerializeField]
        UILabel expertLpLabel_;

        /// <summary>
        /// Last difficulty picked; it is read inside the close callback, so it must be written
        /// before CloseDialog is called, and it holds the enum's default if DisplayDicisionPopup is
        /// called directly.
        /// </summary>
        Difficulty difficulty_;

        /// <summary>
        /// Arguments map to labels in order: easy, normal, hard, expert; each value is shown as
        /// plain integer text.
        /// </summary>
        public void SetUp(int easy,int normal,int hard,int expert)
        {
            easyLpLabel_.text = easy.ToString();
            normalLpLabel_.text = normal.ToString();
            hardLpLabel_.text = hard.ToString();
            expertLpLabel_.text = expert.ToString();
        }

        public virtual void OnPressClose()
        {
            MainSoundManager.Instance_.PlaySE(SeConst.PopupClose);
            this.CloseDialog();
        }

        public void ToSelectDicisionEasy()
        {
            MainSoundManager.Instance_.PlaySE(SeConst.Ok);
            difficulty_ = Difficulty.Easy;
            // The difficulty is stored before closing because DisplayDicisionPopup runs as the
            // close callback and reads it through OpenEventLpPopup.
            this.CloseDialog(this.DisplayDicisionPopup);
        }

        public void ToSelectDicisionNormal()
        {
            MainSoundManager.Instance_.PlaySE(SeConst.Ok);
            difficulty_ = Difficulty.Normal;
            this.CloseDialog(this.DisplayDicisionPopup);
        }

        public void ToSelectDicisionHard()
        {
            MainSoundManager.Instance_.PlaySE(SeConst.Ok);
            difficulty_ = Difficulty.Hard;
            this.CloseDialog(this.DisplayDicisionPopup);
        }

        public void ToSelectDicisionExpert()
        {
            MainSoundManager.Instance_.PlaySE(SeConst.Ok);
            difficulty_ = Difficulty.Expert;
            this.CloseDialog(this.DisplayDicisionPopup);
        }

        public void DisplayDicisionPopup()
        {
            System.DateTime serverTime = DataManager.Instance.GetGameTime();

            ValdezoEvent jumpEvent = DataManager.ResponseEventGetopenevent.ValdezoEvent;
            // First window: non-ranking events without alternate display stay playable from
            // StartDate through RewardEndDate, both ends inclusive, which is wider than the
            // EndDate limit used below.
            if (jumpEvent != null && jumpEvent.Id >= 1
                && TimeUtility.GetDateTimeFromString(jumpEvent.StartDate) <= serverTime
                && TimeUtility.GetDateTimeFromString(jumpEvent.RewardEndDate) >= serverTime
                && jumpEvent.DisplayRanking == 0
                && DataManager.PlayerData.EventInfo.AlterDisplay != 1)
            {
                OpenEventLpPopup();
            }
            else if (jumpEvent != null && jumpEvent.Id >= 1
                && TimeUtility.GetDateTimeFromString(jumpEvent.StartDate) <= serverTime && TimeUtility.GetDateTimeFromString(jumpEvent.EndDate) >= serverTime
                && jumpEvent.DisplayRanking == 1)
            {
                // Ranking events (DisplayRanking 1) only count as open through EndDate, whatever
                // AlterDisplay holds.
                OpenEventLpPopup();
            }
            else if (jumpEvent != null && jumpEvent.Id >= 1
                && TimeUtility.GetDateTimeFromString(jumpEvent.StartDate) <= serverTime && TimeUtility.GetDateTimeFromString(jumpEvent.EndDate) >= serverTime
                && jumpEvent.DisplayRanking == 0
                && DataManager.PlayerData.EventInfo.AlterDisplay == 1)
            {
                // Non-ranking events with AlterDisplay 1 also close at EndDate instead of
                // RewardEndDate.
                OpenEventLpPopup();
            }
            else
            {
                // Reached for a null event, an Id below 1, a server time outside every window, or
                // a DisplayRanking other than 0 or 1; the ended pop-up is set up with false.
                MainSoundManager.Instance_.PlaySE(SeConst.PopupOpen);
                Valdezo.Scene.EventScene.EventEndPopup popup = DialogsManager.CreateDialog<Valdezo.Scene.EventScene.EventEndPopup>(Valdezo.Scene.EventScene.EventEndPopup.PREFAB_PATH);
                popup.SetUp(false);
            }

        }

        /// <summary>
        /// Both branches pass the chosen difficulty, but each reads its need-LP list from a
        /// different event-top response.
        /// </summary>
        private void OpenEventLpPopup()
        {
            //EventTypeが1の場合はLP選択画面
            if (DataManager.PlayerData.EventInfo.EventType == 1)
            {
                EventChooseLpPopUp popup = DialogsManager.CreateDialog<EventChooseLpPopUp>("Prefab/Dialog/Dialogs/GF_Event/EventChooseLpPopUp");
                popup.OpenDialog(DataManager.ResponseEventGeteventtop.ValdezoEventNeedLpList, difficulty_);
            }
            else
            {
                // Any EventType other than 1, such as 0 or 2, uses the difficulty pop-up fed from
                // the ghost event-top response.
                EventDifficultyPopUp popup = DialogsManager.CreateDialog<EventDifficultyPopUp>(EventDifficultyPopUp.PrefabPath);
                popup.OpenDialog(DataManager.ResponseEventGhostGeteventtop.ValdezoEventNeedLpList, difficulty_);
            }
        }

    }
}
