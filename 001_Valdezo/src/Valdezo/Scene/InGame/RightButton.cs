/*
 * Drives the dialog's right button. It continues in Continue mode, resumes in Pause, and confirms
 * the game over or retire in the two confirmation modes. Initialize caches the dialog, the shared
 * DialogCoroutine and the managers. ExecuteEventDelegate, guarded by the dialog's CanExecDelegate_
 * flag, dispatches each press. Continue either opens the shop when stones are short or closes the
 * dialog and starts the continue coroutine. Resuming restores the playing state that matches the
 * paused one, and the confirmations close the dialog before starting the game-over or retire
 * coroutine.
 */
using UnityEngine;
using Valdezo.Data;
using Valdezo.Network;
using Valdezo.Scene.CommonUI;
using Valdezo.Scene.Shop;
using Valdezo.Scene.Title;
using Valdezo.Dialog;

namespace Valdezo.Scene.InGame
{
    public class RightButton : MonoBehaviour
    {
        private const string Resume = "再開する";

        private const string Retire = "諦める";

        private const string SeNameOk_ = "se_001_ok";

        private const string SeNameDecideGameOver_ = "se_050_tapfall";

        private const string SeNameDecideContinue_ = "se_044_select2";

        private InGameManagerBase inGameManager_;

        private InGameDialog dialog_;

        private ButtonManagerBase buttonManager_;

        private DialogCoroutine dialogCoroutine_;

        private DirectionManager directionManager_;

        private MusicManager musicManager_;

        /// <summary>
        /// Shown only in Continue mode, together with one of the two labels below.
        /// </summary>
        [SerializeField]
        private GameObject countinue_;

        [SerializeField]
        private UILabel continueLabel_;

        [SerializeField]
        private UILabel purchaseLabel_;

        [SerializeField]
        private UILabel pause_;

        [SerializeField]
        private GameObject spotLight_;

        public void Initialize(InGameManagerBase inGameManager, InGameDialog dialog, DialogCoroutine dialogCoroutine)
        {
            dialog_ = dialog;
            dialogCoroutine_ = dialogCoroutine;
            inGameManager_ = inGameManager;
            buttonManager_ = inGameManager.ButtonManager_;
            directionManager_ = inGameManager.DirectionManager_;
            musicManager_ = inGameManager.MusicManager_;
        }

        public void Show(DialogMode mode)
        {
            // The button is activated first and turned off only for FailedLoadResource; None
            // leaves its parts as they were.
            gameObject.SetActive(true);
            switch (mode)
            {
                case DialogMode.Continue:
                    ShowContinue();
                    break;
                case DialogMode.Pause:
                    ShowPause();
                    break;
                case DialogMode.ContinueConfirm:
                case DialogMode.PauseConfirm:
                    ShowConfirm();
                    break;
                case DialogMode.FailedLoadResource:
                    gameObject.SetActive(false);
                    break;
            }
        }

        private void ShowContinue()
        {
            countinue_.SetActive(true);
            pause_.cachedGameObject.SetActive(false);

            // Exactly one of the purchase and continue labels is shown, chosen by whether the
            // player has fewer stones than continuing needs.
            if (IsRequirePurchase())
            {
                purchaseLabel_.cachedGameObject.SetActive(true);
                continueLabel_.cachedGameObject.SetActive(false);
            }
            else
            {
                purchaseLabel_.cachedGameObject.SetActive(false);
                continueLabel_.cachedGameObject.SetActive(true);

            }
            // When either notice start date is set and stones are short, the whole button is
            // hidden, and LeftButton.Show centres the left button under the same condition.
            if (!string.IsNullOrEmpty(DataManager.ResponseShopList.NoticeStartDate)
                || !string.IsNullOrEmpty(DataManager.ResponseManageTitle.NoticeStartDate))
            {
                if (IsRequirePurchase())
                {
                    gameObject.SetActive(false);

                }
            }
        }

        private void ShowPause()
        {
            countinue_.SetActive(false);

            pause_.text = Resume;
            pause_.cachedGameObject.SetActive(true);
        }

        /// <summary>
        /// Both confirmation modes hide the continue group and show the pause label with the Retire
        /// text.
        /// </summary>
        private void ShowConfirm()
        {

            countinue_.SetActive(false);
            pause_.text = Retire;
            pause_.cachedGameObject.SetActive(true);
        }

        public void ExecuteEventDelegate()
        {
            if (!dialog_.CanExecDelegate_)
            {
                return;
            }
            // Cleared before dispatch so repeated taps are dropped. ExecContinue sets it again
            // when the shop has no products, because the dialog then stays open.
            dialog_.CanExecDelegate_ = false;

            switch (dialog_.DialogMode_)
            {
                case DialogMode.Continue:
                    ExecContinue();
                    break;
                case DialogMode.ContinueConfirm:
                    ExecContinueConfirm();
                    break;
                case DialogMode.Pause:
                    ExecPause();
                    break;
                case DialogMode.PauseConfirm:
                    ExecPauseConfirm();
                    break;
            }
        }

        private void ExecContinue()
        {
            // The common UI is switched on before either branch. ExecGameContinue in
            // DialogCoroutine turns it off after its requests.
            CommonUIManager.Instance_.gameObject.SetActive(true);
            if (IsRequirePurchase())
            {
                Singleton<ApiManager>.Instance.ShopList(
                    () =>
                    {
                        // With products, the shop list goes to ShopParameter and the dialog closes
                        // into the purchase dialog, which reopens Continue when it closes.
                        if (DataManager.ResponseShopList.ProductCount != 0)
                        {
                            ShopParameter.Instance_.ShopInformation = DataManager.ResponseShopList;
                            dialog_.CloseDialog(() => { dialog_.OpenPurchase(); });
                            MainSoundManager.Instance_.InGamePlaySE(SeNameOk_);
                        }
                        else
                        {
                            // With no products an end popup opens while this dialog stays in
                            // Continue mode, so the press flag is restored to accept another tap.
                            var popup = DialogsManager.CreateDialog<BuyLuckStoneEndPopup>("Prefab/Dialog/Dialogs/BuyLuckStoneEndPopup");
                            popup.OpenPopup(null);
                            dialog_.CanExecDelegate_ = true;
                        }
                    });
            }
            else
            {
                // With enough stones, the continue coroutine starts only after the dialog has
                // closed.
                dialog_.CloseDialog(
                () =>
                {
                    dialogCoroutine_.ExecGameContinueCoroutine();
                });

                MainSoundManager.Instance_.InGamePlaySE(SeNameDecideContinue_);
            }
        }

        /// <summary>
        /// Same rule as LeftButton.IsRequirePurchase: true when the stones needed exceed
        /// StoneCount, or when the lookup returns -9999. Example: 5 needed with 5 held gives false,
        /// so Continue shows the continue label.
        /// </summary>
        private bool IsRequirePurchase()
        {
            int a = InGameUtility.GetUseStoneByContinue(); //スタートストーン＋コンテニュー消費ストーン

            if (a == -9999)
            {
                Valdezo.Debug.Log.Error("必要有料通貨の取得エラー");
                return true;
            }

            int b = DataManager.PlayerData.StoneInfo.StoneCount;
            if (a > b)
            {
                return true;
            }
            return false;
        }

        /// <summary>
        /// After the close, the game-over sound plays, the spotlight appears and the game-over
        /// coroutine starts. The OK sound below plays at once through PlaySE rather than
        /// InGamePlaySE.
        /// </summary>
        private void ExecContinueConfirm()
        {
            dialog_.CloseDialog(
                () =>
                {
                    MainSoundManager.Instance_.PlaySE(SeNameDecideGameOver_, null);
                    spotLight_.SetActive(true);
                    dialogCoroutine_.ExecGameOverDirectionCoroutine();
                });
            MainSoundManager.Instance_.PlaySE(SeNameOk_, null);
        }

        /// <summary>
        /// Public so that InGameDialog.Update can send Escape here in Pause mode. The callback
        /// reads the state once the dialog has closed and maps each pause state to its playing
        /// state: PauseNone to PlayingNone, PauseSound to PlayingSound, PauseMotion to
        /// PlayingMotion, PauseSoundMotion to PlayingSoundMotion. Any other state leaves the game
        /// as it is.
        /// </summary>
        public void ExecPause()
        {
            dialog_.CloseDialog(
                () =>
                {
                    switch (inGameManager_.GameStateCurrent_)
                    {
                        case GameState.PauseNone:
                            ExecPauseNone();
                            break;
                        case GameState.PauseSound:
                            ExecPauseSound();
                            break;
                        case GameState.PauseMotion:
                            ExecPauseMotion();
                            break;
                        case GameState.PauseSoundMotion:
                            ExecPauseSoundMotion();
                            break;
                    }
                });

            MainSoundManager.Instance_.InGamePlaySE(SeNameOk_);
        }

        private void ExecPauseNone()
        {
            inGameManager_.ChangeGameState(GameState.PlayingNone);
        }

        private void ExecPauseSound()
        {
            // The state changes before RestartSound, which is passed false so motion is not
            // synced.
            inGameManager_.ChangeGameState(GameState.PlayingSound);

            // 基本的なCRI内部での再生処理
            RestartSound(false);
        }

        private void ExecPauseMotion()
        {
            // Only motion resumes here; the music is not restarted.
            inGameManager_.ChangeGameState(GameState.PlayingMotion);
            // コントローラ移動を再開します
            inGameManager_.RestartMotion();
        }

        private void ExecPauseSoundMotion()
        {
            // Passes true so that SyncWithCRI also aligns motion with the music position.
            inGameManager_.ChangeGameState(GameState.PlayingSoundMotion);

            // CRI内部での再生はPauseSoundと同じ
            RestartSound(true);
        }

        private void RestartSound(bool isSyncMotion)
        {
            directionManager_.ExecCutInRestart();

            buttonManager_.GetMirrorBallButton().ExecParticlePause(false);
            // The position is read once and used for both PlayMusic and SyncWithCRI, so music and
            // objects start from the same point. For example, 45000 restarts the music at 45000 ms
            // and syncs the objects to 45000.
            int milliSec = inGameManager_.GetSoundMilliSec();
            musicManager_.PlayMusic(milliSec, false);
            // CRIの再生位置と音楽再生時のオブジェクトを同期させます
            inGameManager_.SyncWithCRI(milliSec, isSyncMotion);
        }

        /// <summary>
        /// Retiring from pause: after the close, the retire coroutine starts and the game-over
        /// sound plays, while the OK sound plays immediately.
        /// </summary>
        private void ExecPauseConfirm()
        {
            dialog_.CloseDialog(
                () =>
                {
                    dialogCoroutine_.ExecGamePauseRetireCoroutine();
                    MainSoundManager.Instance_.PlaySE(SeNameDecideGameOver_, null);

                });
            MainSoundManager.Instance_.PlaySE(SeNameOk_, null);
        }
    }
}
