/*
 * Runs the dialog's longer actions as coroutines on their own component: the game-over sequence,
 * retiring from pause, and continuing after a failure. Initialize must be called before any
 * Exec...Coroutine method, because it copies the manager, button, note, stage, record, UI and
 * game-over animation references that the coroutines use from the InGameManagerBase. Each public
 * Exec...Coroutine only starts the matching protected virtual IEnumerator. Subclasses can
 * therefore replace the steps, the display shown after retiring, or the extra setup in
 * OnInitialize.
 */
using System.Collections;
using System;
using System.Collections.Generic;
using UnityEngine;
using DG.Tweening;
using Valdezo.Data;
using Valdezo.Scene.CommonUI;

namespace Valdezo.Scene.InGame
{
    //コルーチンは別クラスにした方が良い
    public class DialogCoroutine : MonoBehaviour
    {
        private InGameManagerBase inGameManager_;
        private InGamePlayDisplay uiManager_;
        private InGameRecord record_;
        private ButtonManagerBase buttonManager_;
        private GameOverAnimController gameOverAnimation_;
        private NoteManagerBase noteManager_;
        private DanceScene.StageObject.StageManager stageManager_;

        /// <summary>
        /// Called at the end of Initialize, once every cached reference has been set.
        /// </summary>
        protected virtual void OnInitialize(InGameManagerBase inGameManager)
        {
        }

        /// <summary>
        /// The display that the retire transition fades to. This base version returns
        /// MusicSelectRotate.
        /// </summary>
        protected virtual GameManager.Displays GetRetireAfterDisplay()
        {
            return GameManager.Displays.MusicSelectRotate;
        }

        protected virtual IEnumerator ExecGameOverDirection()
        {
            //全体背景のダイアログ後に現れるフェードインを透明に
            var gameOverWidget = gameOverAnimation_.GetGameOverWidget();
            if (gameOverWidget != null)
            {
                DOTween.To(() => gameOverWidget.alpha, x => gameOverWidget.alpha = x, 0f, 1f);
            }

            // ハートをフェードアウトさせます
            noteManager_.HeartLancher_.FadeOutTweenSprites();

            // ボタンをゆっくりフェードアウトさせます
            buttonManager_.PlayAllButtonFadeTween(0);

            // InGameUIをフェードアウトさせて何も表示しないようにします
            yield return uiManager_.PlayFadeTweener(0, 1).WaitForCompletion();

            // Only the UI fade is waited for; the one-second widget alpha tween is started but not
            // awaited. The state then becomes GameOverMotionLastStart, and one of the branches
            // below moves it on to GameOverMotionLastEnd.
            inGameManager_.ChangeGameState(GameState.GameOverMotionLastStart);

            Action motionCallBack = () =>
            {
                // Invoke finds SetGameStateToLastStart by its name as a string, so renaming that
                // method breaks the switch to GameOverMotionLastEnd that happens one second after
                // the stage motion calls back.
                Invoke("SetGameStateToLastStart", 1f);
            };

            //プレイヤー演出ありならば決定モーション終了後にゲームオーバー
            if (inGameManager_.IsStagePerformance_)
            {
                stageManager_.OnDecidedGameOver(motionCallBack);
            }
            else
            {
                //SetGameStateToLastStartを経由させずに実行
                inGameManager_.ChangeGameState(GameState.GameOverMotionLastEnd);
            }
        }

        protected virtual IEnumerator ExecGamePauseRetire()
        {
            var display = GetRetireAfterDisplay();
            //諦めるが選択されたので、リザルトシーンに遷移する前に必要な
            //リザルト演出のパラメータを作成
            yield return StartCoroutine(inGameManager_.OnGameEnd(StageResult.GameRetire));

            // Runs only after OnGameEnd's coroutine has completed, and fades through black to the
            // display chosen before it.
            GameManager.Instance_.FadeTransitionDisplay(display, Color.black, true);
        }

        protected virtual IEnumerator ExecGameContinue()
        {
            //通信中UI
            var parameter = new RequestStageContinue();
            parameter.StageEntryId = DataManager.ResponseStageEntry.StageEntryId;
            CommonUIManager.Instance_.gameObject.SetActive(true);

            // Each response field is cleared before its request so the loops can tell that a new
            // response has arrived. Each wait first polls the HTTP client's IsDone, then keeps
            // yielding one frame at a time while the response is still null.
            DataManager.ResponseStageContinue = null;
            Singleton<ApiManager>.Instance.StageContinue(parameter);

            while (!Singleton<Valdezo.Network.ValdezoHttpClientManager>.Instance.IsDone)
            {
                yield return null;
            }

            while (DataManager.ResponseStageContinue == null)
            {
                yield return null;
            }

            // The stone purchase data is requested only after the continue response has arrived,
            // so the two requests run one after the other.
            DataManager.ResponsePurchaseGetstone = null;
            Singleton<ApiManager>.Instance.PurchaseGetstone();
            while (!Singleton<Valdezo.Network.ValdezoHttpClientManager>.Instance.IsDone)
            {
                yield return null;
            }
            while (DataManager.ResponsePurchaseGetstone == null)
            {
                yield return null;
            }

            // Reached only when both responses are non-null. The common UI switched on at the
            // start is turned off again just below.
            CommonUIManager.Instance_.PopUp_.Deactivate();

            CommonUIManager.Instance_.gameObject.SetActive(false);
            //コンテニュー時間ゲージ減少に対応
            record_.IncrementContinueCount();
            //コンテニュー後にノーツに乗るハートの動きを修正のため
            noteManager_.RefreshNoteGroupIndex();
            gameOverAnimation_.PlayContinue();
        }

        public void Initialize(InGameManagerBase inGameManager)
        {
            inGameManager_ = inGameManager;
            buttonManager_ = inGameManager.ButtonManager_;
            gameOverAnimation_ = inGameManager.GameOverAnim_;
            noteManager_ = inGameManager.NoteManager_;
            record_ = inGameManager.InGameRecord_;
            stageManager_ = inGameManager.StageManager_;
            uiManager_ = inGameManager.UIManager_;
            // OnInitialize runs last so an override can rely on every cached reference.
            OnInitialize(inGameManager);
        }

        /// <summary>
        /// Sets GameOverMotionLastEnd. It is called by name through Invoke from the game-over
        /// motion callback.
        /// </summary>
        protected void SetGameStateToLastStart()
        {
            inGameManager_.ChangeGameState(GameState.GameOverMotionLastEnd);
        }

        /// <summary>
        /// Coroutines started here run on this component, so they stop if its GameObject is
        /// disabled or destroyed.
        /// </summary>
        public void ExecGameOverDirectionCoroutine()
        {
            StartCoroutine(ExecGameOverDirection());
        }

        public void ExecGamePauseRetireCoroutine()
        {
            StartCoroutine(ExecGamePauseRetire());
        }

        public void ExecGameContinueCoroutine()
        {
            StartCoroutine(ExecGameContinue());
        }
    }
}
