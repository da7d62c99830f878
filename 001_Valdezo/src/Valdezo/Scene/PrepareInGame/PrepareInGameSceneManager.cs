/*
 * Prepares the pre-game scene. On awake it initializes the appeal popup, then takes one of two
 * exclusive branches: it spawns the tutorial helper object, or it fills the prepare data and
 * builds the music info strip at the bottom. While the tutorial threshold is not reached, the
 * strip is never set up here. The current event in DataManager decides the strip's display mode
 * and bonus rate, and the strip's play-setting button opens the settings menu. A static helper
 * reports whether the player owns exactly one avatar.
 */
using UnityEngine;
using System.Collections.Generic;
using Valdezo.Scene.PrepareInGame.SelectUnitDisplay;
using Valdezo.Scene.Common;
using Valdezo.Debug;
using Valdezo.Dialog.SelectUnit;
using Valdezo.Scene.EventScene;
using static Valdezo.Scene.EventScene.EventUtility;

namespace Valdezo.Scene.PrepareInGame
{
    public class PrepareInGameSceneManager : ValdezoSceneManagerBase
    {
        public MusicInfoBottomParts MusicInfoBottomParts_
        {
            get { return musicInfoBottomParts_; }
        }

        [SerializeField]
        private AppealSelectPopup appealSelectPopup_;
        [SerializeField]
        private MusicInfoBottomParts musicInfoBottomParts_;

        /// <summary>
        /// The popup is initialized before the branch so it is ready whether or not the tutorial
        /// runs.
        /// </summary>
        protected override void OnAwake()
        {
            appealSelectPopup_.Initialize();

            //ゲーム中チュートリアル用
            if ((int)Data.DataManager.UserPreference.TutorialState < 11200) {
                //チュートリアル用スクリプト用オブジェクトを生成
                GameObject tutorialObj;
                // Instantiates the tutorial prefab at the origin and parents it under this
                // manager. SelectCenterGirlDisplay later looks up an object named
                // tutorialObject(Clone), which is the name Unity gives this instance.
                tutorialObj = Instantiate(Resources.Load("Prefab/tutorial/tutorialObject"), new Vector3(0f, 0f, 0f), Quaternion.identity) as GameObject;
                tutorialObj.transform.parent = this.transform;

                //フィンガーエフェクト（初期化）
                tutorialObj.GetComponent<tutorial.tutorialScript>().initTutorial();
            }
            else
            {
                // A MusicId_ of 0 is treated as no music chosen yet, so every prepare field is
                // copied from SettingsBetweenInGamePrepareData in one Set call. A nonzero id keeps
                // the existing prepare data.
                if (Data.DataManager.InGamePrepareData.MusicId_ == 0) {
                    Data.DataManager.InGamePrepareData.Set(
                        Data.DataManager.SettingsBetweenInGamePrepareData.MusicId_,
                        Data.DataManager.SettingsBetweenInGamePrepareData.Difficulty_,
                        Data.DataManager.SettingsBetweenInGamePrepareData.PlayType_,
                        Data.DataManager.SettingsBetweenInGamePrepareData.DeckInfo_,
                        Data.DataManager.SettingsBetweenInGamePrepareData.StageGuestInfo_,
                        Data.DataManager.SettingsBetweenInGamePrepareData.PlayerAvatarId_,
                        Data.DataManager.SettingsBetweenInGamePrepareData.LeftPlayerCostumeId_,
                        Data.DataManager.SettingsBetweenInGamePrepareData.RightPlayerCostumeId_,
                        Data.DataManager.SettingsBetweenInGamePrepareData.IsAutoBlow_,
                        Data.DataManager.SettingsBetweenInGamePrepareData.GameType_,
                        Data.DataManager.SettingsBetweenInGamePrepareData.EventId_,
                        Data.DataManager.SettingsBetweenInGamePrepareData.InGameType_,
                        Data.DataManager.SettingsBetweenInGamePrepareData.PlayRate_,
                        Data.DataManager.SettingsBetweenInGamePrepareData.LessonTimeNoticeId_,
                        Data.DataManager.SettingsBetweenInGamePrepareData.ClearDropType_,
                        Data.DataManager.SettingsBetweenInGamePrepareData.ClearDropId_);
                }

                // The strip reads MusicId_ and Difficulty_ from the prepare data, so it must run
                // after the copy above.
                SetUpMusicInfoBottomParts();
            }
        }

        /// <summary>
        /// None, Marathon and Soul keep the default mode with a null bonus rate. Only a decided
        /// Ghost event switches the mode and supplies a rate.
        /// </summary>
        private void SetUpMusicInfoBottomParts()
        {
            var mode = MusicInfoBottomParts.Mode.PrepareInGameMode;
            int? bonusRate = null;
            var eventType = (EventUtility.EventType)Data.DataManager.PlayerData.EventInfo.EventType;
            switch (eventType) {
                case EventUtility.EventType.None:
                case EventUtility.EventType.Marathon:
                    break;
                case EventUtility.EventType.Ghost: {
                        // An undecided Ghost event keeps the default mode and a null bonus.
                        if (Data.DataManager.PlayerData.EventInfo.IsDecided == 1) {
                            mode = MusicInfoBottomParts.Mode.GhostPrepareInGameMode;
                            var ghostInfo = Data.DataManager.PlayerData.EventInfo as EventGhostInfo;
                            var res = Data.DataManager.ResponseEventGhostGeteventmusic;
                            // ChallengeId is used one-based: ChallengeId 3 reads element 2 of the
                            // challenge master in the ghost event music response.
                            var challengeInfo = res.ValdezoEventChallengeMaster[ghostInfo.ChallengeId - 1];
                            bonusRate = challengeInfo.BonusRate;
                        }
                    }
                    break;
                case EventUtility.EventType.Soul: {
                    }
                    break;
                default:
                    // An unknown event type is only logged with a stack trace, and the strip is
                    // still built in the default mode.
                    Valdezo.Debug.Log.WithStack("eventType is out range. setup case!("+eventType+")");
                    break;
            }
            musicInfoBottomParts_.CreateDisplay(Data.DataManager.InGamePrepareData.MusicId_, Data.DataManager.InGamePrepareData.Difficulty_, mode, bonusRate);
            musicInfoBottomParts_.OptionPlaySettingButton(true, OnClickPlaySettingButton);
        }

        private void OnClickPlaySettingButton()
        {
            // Plays the popup-open sound, then opens the menu dialog on its settings top page with
            // the music-select special process.
            MainSoundManager.Instance_.PlaySE(SeConst.PopupOpen);
            CommonUI.CommonUIManager.Instance_.MenuDialogController_.OpenMenuDialog(
                HomeDialog.HomeDialogDisplay.SettingsTop,
                null,
                null,
                HomeDialog.SpesialProcessInTargetDisplay.SettingMusicSelect);
        }

        /// <summary>
        /// Returns null after logging when the avatar list is null or empty, true for exactly one
        /// avatar, and false for two or more.
        /// </summary>
        public static bool? IsCenterGirlOnePerson()
        {
            List<PlayerAvatarInfo> list = Data.DataManager.PlayerData.AvatarList;

            if (list == null || list.Count <= 0) {
                Log.WithStack("DataManager.PlayerData.AvatarList is null or Empty!");
                return null;
            }
            if (list.Count == 1) {
                return true;
            }
            return false;
        }
    }
}
