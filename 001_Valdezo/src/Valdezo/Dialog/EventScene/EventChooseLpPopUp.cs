/*
 * Adds a doubled-cost play button to the event stamina dialog for marathon events. OpenDialog
 * fills the base dialog, shows the doubled cost, and enables the button only at or above the
 * event's level; the button calls OnPressDecision with Double. OnPressDecision checks that the
 * event is still open and that the player has enough LP for the chosen mode, then requests the
 * song. When the server answers, it stores the play settings in DataManager and fades to the
 * roulette.
 */
using UnityEngine;
using Valdezo.Data;
using Valdezo.Scene;
using Valdezo.Scene.EventScene;

namespace Valdezo.Dialog.EventScene
{
    /// <summary>
    /// Marathon event: plays the chosen difficulty at the normal or the doubled stamina cost: asks
    /// the server for the event's song and goes on to the music roulette.
    /// </summary>
    public class EventChooseLpPopUp : EventLpBaseDialog
    {
        [SerializeField]
        private UIButton doublePlayButton_ = null;

        [SerializeField]
        private UILabel doubleLpLabel_ = null;

        public override void OpenDialog(System.Collections.Generic.List<ValdezoEventNeedLpList> lpList, Valdezo.Utility.Difficulty difficulty, System.Action complete = null, System.Action beforeAnimation = null, bool isPlayOpenSe = false)
        {
            base.OpenDialog(lpList, difficulty, complete, beforeAnimation, isPlayOpenSe);
            doubleLpLabel_.text = needLpList_.DoubleNeedLp.ToString();
            // Doubled play opens at the level the event sets.
            doublePlayButton_.isEnabled = DataManager.PlayerData.PlayerInfo.Level >= needLpList_.DoublePlayLevel;
            // EventDelegate.Set replaces any earlier handler, so reopening the dialog does not
            // stack clicks. The lambda captures this call's difficulty.
            EventDelegate.Set(doublePlayButton_.onClick, () => { OnPressDecision(EventUtility.DoublePlayMultiple.Double, (int)difficulty); });
        }

        protected override void OnPressDecision(EventUtility.DoublePlayMultiple playModeType, int difficulty)
        {
            // If the marathon has ended while the dialog was open, it closes and opens the end
            // popup instead of sending a request.
            if (!EventUtility.IsNowEvent(DataManager.ResponseEventGetopenevent, EventUtility.EventType.Marathon))
            {
                CloseDialog(OpenEventEndPopup);
                return;
            }

            bool isDouble = playModeType == EventUtility.DoublePlayMultiple.Double;
            // The cost follows the mode. For example, with NeedLp 10, DoubleNeedLp 20 and 15 LP,
            // normal play passes, but double play goes to the recovery popup.
            int needLp = isDouble ? needLpList_.DoubleNeedLp : needLpList_.NeedLp;
            if (needLp > DataManager.PlayerData.PlayerInfo.Lp)
            {
                // The retry passes the same mode and difficulty, so after stamina is recovered the
                // whole check runs again.
                OpenNoHpNoStonePopup(() => { OnPressDecision(playModeType, difficulty); });
                return;
            }

            MainSoundManager.Instance_.PlaySE(SeConst.Ok);
            // The server draws the event's song of that difficulty, which the roulette stops at.
            var request = new RequestEventGeteventmusic();
            request.EventId = DataManager.PlayerData.EventInfo.EventId;
            request.Difficulty = difficulty;
            // The mode's integer value is sent to the server as the double-play flag.
            request.DoublePlayFlag = (int)playModeType;
            Singleton<ApiManager>.Instance.EventGeteventmusic(request, () =>
            {
                int musicId = DataManager.ResponseEventGeteventmusic.ValdezoEventMusic.MusicId;
                // The master row is matched on the event's AlterEventId together with the music ID
                // the server returned. Find gives null if no row matches.
                SetInGamePrepareData(DataManager.MasterData.MasterEventMusic.Find(m => m.Event_id == DataManager.PlayerData.EventInfo.AlterEventId && m.Music_id == musicId), difficulty);
                DataManager.PlayerData.EventInfo.Difficulty = difficulty;
                DataManager.PlayerData.EventInfo.NeedLp = needLp;
                // Double play stores MUSIC_SELECT_RATE_2; normal play stores MUSIC_SELECT_RATE_1.
                DataManager.InGamePrepareData.PlayRate_ = isDouble ? ConstValue.MUSIC_SELECT_RATE_2 : ConstValue.MUSIC_SELECT_RATE_1;
                // The fade starts only after the close, so the roulette appears once the dialog is
                // gone.
                CloseDialog(() => { GameManager.Instance_.FadeTransitionDisplay(GameManager.Displays.EventRoulette, Color.black, false, null); });
            });
        }
    }
}
