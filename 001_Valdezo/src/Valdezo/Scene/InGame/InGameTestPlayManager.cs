/*
 * Test-play variant of the play manager for checking tap timing. It never reaches game over and
 * skips the stage entry and close requests. After the last note it runs the shared end sequence,
 * then fades back to the tap-timing settings screen with a confirmation popup queued.
 */
using System.Collections;
using UnityEngine;
using Valdezo.Data;

namespace Valdezo.Scene.InGame
{
    /// <summary>
    /// タップタイミングのテストプレイ: 空のデッキで演出なし、ゲームオーバーせず、結果を送らずに設定画面へ戻る
    /// </summary>
    public class InGameTestPlayManager : InGamePlayManager
    {
        protected override bool IsGameOver()
        {
            return false;
        }

        /// <summary>空のデッキで、設定画面から来るとアバターもいない: タップ1回の固定値はすべて0</summary>
        protected override InGameScoreLogicData CreateScoreLogicData()
        {
            // Default-constructed score data, built from no deck or avatar input.
            return new InGameScoreLogicData();
        }

        /// <summary>最後のノーツが終わったら設定画面へ戻る</summary>
        protected override void OnGameClear()
        {
            // All notes are cleared before the end coroutine starts.
            NoteManager_.DeactivateAllNote();
            StartCoroutine(ReturnToSettings());
        }

        private IEnumerator ReturnToSettings()
        {
            // Waits for the base end sequence to finish, then sets the popup type, and only then
            // switches screens.
            yield return StartCoroutine(OnGameEnd(StageResult.GameClear));
            DataManager.SettingsBetweenDisplaysData.TapTimingScenePopupType_ = TapTimingSettingScene.TapTimingScenePopupType.SettingTestPlayConfirmPopup;
            GameManager.Instance_.FadeTransitionDisplay(GameManager.Displays.TapTimingSettingSelecter, Color.black);
        }

        /// <summary>テストプレイはステージに入らない (LPを取らない)</summary>
        protected override IEnumerator SendStageEntry()
        {
            yield break;
        }

        /// <summary>テストプレイの結果は送らない</summary>
        protected override IEnumerator SendStageClose(StageResult stageResult)
        {
            yield break;
        }
    }
}
