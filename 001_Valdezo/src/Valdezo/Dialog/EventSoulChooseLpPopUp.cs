/*
 * Lets the player choose the normal or double LP cost for a soul event song of a given difficulty.
 * OpenDialog stores the close callback, fills the labels from the event's need-LP table, and then
 * opens the dialog. Choosing a rate checks the player's LP: if it suffices, the dialog closes and
 * switches to the guest-selection display; if not, stone or HP popups open, and they retry the
 * same choice after healing. isTransitionDisplay_ decides whether the caller's close callback
 * runs.
 */
using Valdezo.Data;
using Valdezo.Debug;
using Valdezo.Dialog;
using Valdezo.Dialog.MusicPlay;
using Valdezo.Scene;
using Valdezo.Scene.EventScene;
using Valdezo.Scene.MusicSelect;
using Valdezo.Utility;

using UnityEngine;

namespace Valdezo.Dialog
{ 
    public class EventSoulChooseLpPopUp : BaseDialog
    {
        [SerializeField]
        private UIButton closeButton;

        [SerializeField]
        private UILabel noticeDescription;

        [SerializeField]
        private UILabel needLp;

        [SerializeField]
        private UILabel doubleNeedLp;

        [SerializeField]
        private UILabel goalPlayerLabel;

        [SerializeField]
        private UIButton doubleNeedLpPlayButton;

        [SerializeField]
        private GameObject goalLevelTape;

        [SerializeField]
        private MusicDifficultyIcon difficultyIcon_;

        /// <summary>
        /// Runs after the close unless a rate choice led to a display transition.
        /// </summary>
        private System.Action closeCompleteAction_ = null;

        /// <summary>
        /// The difficulty number passed in: 1 to 4 map to Easy through Expert in SetDifficultyIcon.
        /// </summary>
        private int selectMusicDifficlty = 0;
        private int selectNeedLp = 0;
        private int goalLevel = 0; // 目標LvはNowPurchaseTypeからとってこれないので持たせておく

        private Difficulty nowDifficulty = Difficulty.Easy;

        /// <summary>
        /// Set when a rate passes the LP check, so CloseDialog does not run the caller's close
        /// callback when the close leads to a display transition.
        /// </summary>
        private bool isTransitionDisplay_ = false;

        /// <summary>
        /// Fields are filled and widgets set before base.OpenDialog, so the dialog opens with its
        /// labels ready; the true argument plays the open sound.
        /// </summary>
        public void OpenDialog(System.Action closeComplete, int difficulty)
        {
            closeCompleteAction_ = closeComplete;
            isTransitionDisplay_ = false;
            selectMusicDifficlty = difficulty;
            Init();
            base.OpenDialog(null, null, true);
        }

        public override void CloseDialog(System.Action complete = null, System.Action beforeHide = null, bool isPlayCloseSe = false)
        {
            base.CloseDialog(() =>
            {
                Utility.Utility.ExecuteAction(complete);

                if (isTransitionDisplay_ == false)
                {
                    Utility.Utility.ExecuteAction(closeCompleteAction_);
                }
            },
            beforeHide, isPlayCloseSe);
        }

        public void OnCloseButton()
        {
            CloseDialog(null, null, true);
        }

        /// <summary>
        /// SetNeedLp must run before SetPlayButtonActive, which compares the player level with the
        /// goalLevel that SetNeedLp sets.
        /// </summary>
        private void Init()
        {
            SetDescription();
            SetDifficultyIcon();
            SetNeedLp();
            SetPlayButtonActive();
        }

        private void SetDescription()
        {
            // The value 2 fills the format placeholder of the localized description.
            noticeDescription.text = string.Format(Localization.Get("Soul_Event_ChooseLpPopUp_Description"), 2);
        }

        private void SetDifficultyIcon()
        {
            switch (selectMusicDifficlty)
            {
                case 1:
                    nowDifficulty = Difficulty.Easy;
                    break;
                case 2:
                    nowDifficulty = Difficulty.Normal;
                    break;
                case 3:
                    nowDifficulty = Difficulty.Hard;
                    break;
                case 4:
                    nowDifficulty = Difficulty.Expert;
                    break;
                // An unknown value leaves nowDifficulty as it was, Easy on a fresh instance, so
                // the icon is still set.
                default:
                    Log.Error("不正な難易度が入っています");
                    break;
            }
            difficultyIcon_.MyDifficulty = nowDifficulty;
        }

        /// <summary>
        /// Takes the first entry whose Difficulty matches. With no match, selectNeedLp, goalLevel
        /// and the labels keep their earlier values, which are 0 for the numbers on a fresh
        /// instance.
        /// </summary>
        private void SetNeedLp()
        {
            // 選択した曲の難易度から必要LPを検索し表示
            foreach(var needLpData in DataManager.PlayerData.EventInfo.ValdezoEventSoul.ValdezoEventNeedLpList)
            {
                if (needLpData.Difficulty == selectMusicDifficlty)
                {
                    selectNeedLp = needLpData.NeedLp;
                    goalLevel = needLpData.DoublePlayLevel;

                    needLp.text = needLpData.NeedLp.ToString();
                    doubleNeedLp.text = needLpData.DoubleNeedLp.ToString();
                    break;
                }
            }
        }

        /// <summary>
        /// Both buttons store the rate in InGamePrepareData before the check, so it is still set
        /// when a recovery popup later retries SelectRateButton.
        /// </summary>
        public void OnTapNomalNeedLpPlayButton()
        {
            DataManager.InGamePrepareData.PlayRate_ = ConstValue.MUSIC_SELECT_RATE_1;
            SelectRateButton();
        }

        public void OnTapDubleNeedLpPlayButton()
        {
            DataManager.InGamePrepareData.PlayRate_ = ConstValue.MUSIC_SELECT_RATE_2;
            SelectRateButton();
        }

        private void SelectRateButton()
        {
            // The cost is selectNeedLp times PlayRate_: with selectNeedLp 10 and 15 LP, a rate of
            // 1 passes while a rate of 2 does not.
            if (selectNeedLp * DataManager.InGamePrepareData.PlayRate_ <= DataManager.PlayerData.PlayerInfo.Lp)
            {
                MainSoundManager.Instance_.PlaySE(SeConst.Ok);
                isTransitionDisplay_ = true;

                CloseDialog(() =>
                {
                    // The cost is stored only after the close completes, right before the display
                    // switches.
                    DataManager.PlayerData.EventInfo.NeedLp = selectNeedLp * DataManager.InGamePrepareData.PlayRate_;
                    GameManager.Instance_.SlideTransitionDisplay(GameManager.Displays.PrepareInGameSelectGuest);
                });

            }
            else
            {
                OpenNoHpNoStonePopup();
            }
        }

        private void SetPlayButtonActive()
        {
            // A goalLevel of 0, which is left when no need-LP entry matched, enables the double
            // button for every player.
            if (DataManager.PlayerData.PlayerInfo.Level >= goalLevel)
            {
                goalLevelTape.SetActive(false);
                doubleNeedLpPlayButton.gameObject.SetActive(true);
            }
            else
            {
                goalPlayerLabel.text = string.Format(Localization.Get("Soul_Event_NeedLevel"), goalLevel);
                doubleNeedLpPlayButton.gameObject.SetActive(false);
            }
        }

        private void OpenNoHpNoStonePopup()
        {
            // If this config entry is missing, no popup opens.
            var stoneData = Utility.FindData.GetMasterConfig(200);
            if (stoneData != null)
            {
                // When the stone count is below the configured amount, the stone popup opens
                // first, and OpenNoHpPopup follows when its purchase flow closes; otherwise the HP
                // popup opens directly.
                if (DataManager.PlayerData.StoneInfo.StoneCount >= 0
                    && DataManager.PlayerData.StoneInfo.StoneCount < int.Parse(stoneData.Param))
                {
                    var popup = DialogsManager.CreateDialog<MusicPlayNoHpNoStonePopup>(MusicPlayNoHpNoStonePopup.PREFAB_PATH);
                    popup.SetPurchaseCloseComplete(OpenNoHpPopup);
                    popup.OpenDialog(null, popup._rewrite_stone, true);
                }
                else
                {
                    OpenNoHpPopup();
                }
            }
        }

        private void OpenNoHpPopup()
        {
            MusicPlayNoHpPopup popup = DialogsManager.CreateDialog<MusicPlayNoHpPopup>(MusicPlayNoHpPopup.PREFAB_PATH);
            // After healing, the same rate choice is checked again, which can reopen these popups
            // if LP is still short.
            popup.SetHealingComplete(() => 
            {
                SelectRateButton();
            });
            popup.OpenDialog(null, popup._rewrite_stone, true);
        }
    }
}
