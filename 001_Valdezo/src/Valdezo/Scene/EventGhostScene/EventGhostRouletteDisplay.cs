/*
 * Runs the roulette screen of the ghost event: when the screen starts showing it sets a blurred
 * background chosen by the current challenge, and when showing completes it starts the roulette.
 * Touches go to TouchRouletteDisplay, where the flags isSkip_ and isMovable_ and the MoveScene
 * coroutine decide between skipping the roulette and moving on to guest selection.
 */
using Valdezo;
using Valdezo.Data;
using System.Collections;
using UnityEngine;

namespace Valdezo.Scene.EventGhostScene
{
    /// <summary>
    /// イベント内にあるルーレットの演出を司るクラスです
    /// </summary>
    public class EventGhostRouletteDisplay : DisplayBase
    {
        /// <summary>
        /// タッチアイコン
        /// </summary>
        [SerializeField]
        private UISprite touchIcon_;

        /// <summary>
        /// ルーレット管理
        /// </summary>
        public RouletteManager rouletteManager_;

        /// <summary>
        /// スキップ済みかどうか
        /// </summary>
        private bool isSkip_ = false;

        /// <summary>
        /// 遷移できる状態かどうか分かる変数
        /// </summary>
        private bool isMovable_ = false;
        /// <summary>
        /// AnimationManagerのAnimationが終了するまでの時間
        /// </summary>
        private float animationTime_ = 4.5f;

        protected override GameManager.Displays Displays_
        {
            get { return GameManager.Displays.EventGhostRoulette; }
        }

        /// <summary>
        /// 非表示演出(開始)
        /// </summary>
        /// <returns>IEnumerator</returns>
        public override IEnumerator OnDeactivateStart()
        {
            yield break;
        }

        /// <summary>
        /// 非表示演出(終了)
        /// </summary>
        /// <returns>IEnumerator</returns>
        public override IEnumerator OnDeactivateComplete()
        {
            yield break;
        }

        /// <summary>
        /// 表示演出(開始)
        /// </summary>
        /// <returns>IEnumerator</returns>
        public override IEnumerator OnActivateStart()
        {
            //背景の設定をする
            SetBackGround(true);
            yield break;
        }


        /// <summary>
        /// 背景の設定をする
        /// </summary>
        /// <param name="isBlur">true:ブラーかける</param>
        private void SetBackGround(bool isBlur)
        {
            // 変数の定義
            EventGhostInfo ghostInfo = DataManager.PlayerData.EventInfo as EventGhostInfo;

            // ChallengeId counts from 1 while the challenge master list counts from 0, so
            // challenge 1 reads entry 0.
            int ChallengeIndex = ghostInfo.ChallengeId - 1;

            int backgroud = 0;

            // The file name is read as a numeric background id; if it does not parse, TryParse
            // leaves backgroud at 0 and id 0 is shown.
            int.TryParse(DataManager.ResponseEventGhostGeteventmusic.ValdezoEventChallengeMaster[ChallengeIndex].BackGroundFileName, out backgroud);

            Background_.SetById(backgroud, false);
            Background_.ChangeBlur(isBlur, null);
        }

        /// <summary>
        /// 表示演出(終了)
        /// </summary>
        /// <returns>IEnumerator</returns>
        public override IEnumerator OnActivateComplete()
        {
            // ルーレット開始
            rouletteManager_.RouletteStart();
            yield break;
        }

        /// <summary>
        /// バック時の処理
        /// </summary>
        private void OnBackButton()
        {
            // Fades through black back to the event top screen.
            GameManager.Instance_.FadeTransitionDisplay(GameManager.Displays.EventTop, Color.black, false, null);
        }

        /// <summary>
        /// 演出中のタッチ
        /// </summary>
        public void TouchRouletteDisplay()
        {
            // The move to guest selection needs the roulette's finish callback to have run and no
            // post-skip wait to be pending; if the roulette ends on its own before any touch, the
            // first touch moves on.
            if (rouletteManager_.isFinishCallBackCalled_ && !isMovable_)
            {
                GameManager.Instance_.FadeTransitionDisplay(GameManager.Displays.PrepareInGameSelectGuest, Color.black, false, null);
            }
            else if (!isSkip_)
            {
                // A touch before that point skips the roulette, and isSkip_ lets this happen at
                // most once.
                rouletteManager_.OnSkipButton();
                // MoveScene clears isMovable_ after animationTime_ seconds, so touches during the
                // 4.5 seconds after a skip do nothing while the remaining animations finish; a
                // later touch moves on once the finish callback has run.
                StartCoroutine(this.MoveScene());
                isSkip_ = true;
                isMovable_ = true;
            }
        }

        /// <summary>
        /// 遷移可能状態の解除を遅延させる
        /// </summary>
        /// <returns>IEnumerator</returns>
        private IEnumerator MoveScene()
        {
            // 残りの演出中のAnimationManagerを終了させるために、遷移数秒後に実行
            yield return new WaitForSeconds(animationTime_);

            // 遷移可能状態を解除
            isMovable_ = false;
        }

    }
}
