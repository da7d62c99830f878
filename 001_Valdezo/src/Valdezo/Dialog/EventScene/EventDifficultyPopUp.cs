/*
 * Ghost-event version of the stamina dialog. OnPressDecision checks that the ghost event is still
 * running and that the player has enough LP, then requests the event music for the player's
 * current challenge. The returned music ID picks the master event music row. The difficulty and
 * cost are saved in EventInfo before the dialog closes into the roulette.
 */
using UnityEngine;
using Valdezo.Data;
using Valdezo.Network;
using Valdezo.Scene;
using Valdezo.Scene.EventScene;
using Valdezo.Utility;

namespace Valdezo.Dialog.EventScene
{
    /// <summary>
    /// Ghost event: confirms the stamina cost of the chosen difficulty, asks the server for the
    /// challenge's music and goes on to the music roulette.
    /// </summary>
    public class EventDifficultyPopUp : EventLpBaseDialog
    {
        public const string PrefabPath = "Prefab/Dialog/Dialogs/GF_EventGhost/EventDifficultyPopUp";

        protected override void OnPressDecision(EventUtility.DoublePlayMultiple playModeType, int difficulty)
        {
            if (!EventUtility.IsNowEvent(DataManager.ResponseEventGetopenevent, EventUtility.EventType.Ghost))
            {
                CloseDialog(OpenEventEndPopup);
                return;
            }
            // Only the normal cost is checked here, whatever playModeType is. Too little LP opens
            // the recovery popup, which calls this method again with the same arguments.
            if (needLpList_.NeedLp > DataManager.PlayerData.PlayerInfo.Lp)
            {
                OpenNoHpNoStonePopup(() => { OnPressDecision(playModeType, difficulty); });
                return;
            }

            MainSoundManager.Instance_.PlaySE(SeConst.Ok);
            var request = new RequestEventGhostGeteventmusic();
            request.EventId = DataManager.PlayerData.EventInfo.EventId;
            request.Difficulty = difficulty;
            // The cast needs EventInfo to hold an EventGhostInfo; any other type throws
            // InvalidCastException.
            request.ChallengeId = ((EventGhostInfo)DataManager.PlayerData.EventInfo).ChallengeId;
            request.DoublePlayFlag = (int)playModeType;
            Singleton<ApiManager>.Instance.EventGhostGeteventmusic(request, () =>
            {
                int musicId = DataManager.ResponseEventGhostGeteventmusic.ValdezoEventMusic.MusicId;
                // The row is matched on the request's EventId and the music ID from the reply.
                SetInGamePrepareData(DataManager.MasterData.MasterEventMusic.Find(m => m.Event_id == request.EventId && m.Music_id == musicId), difficulty);
                DataManager.PlayerData.EventInfo.Difficulty = difficulty;
                DataManager.PlayerData.EventInfo.NeedLp = needLpList_.NeedLp;
                CloseDialog(() => { GameManager.Instance_.FadeTransitionDisplay(GameManager.Displays.EventGhostRoulette, Color.black, false, null); });
            });
        }
    }
}
