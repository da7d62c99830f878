/*
 * Sets the challenge stage's title and blurred background from the event's master list when the
 * screen opens, and on a tap fades to the guest selection. isMovable_ lets a tap through only
 * between the end of activation and the first accepted tap.
 */
using System.Collections;
using UnityEngine;
using Valdezo.Data;

namespace Valdezo.Scene.EventGhostScene
{
    /// <summary>
    /// Shows the challenge stage the player has gone on to, over its background; a tap goes on to
    /// the guest selection.
    /// </summary>
    public class EventGhostShowChallengeStageDisplay : DisplayBase
    {
        /// <summary>
        /// ステージ名
        /// </summary>
        [SerializeField]
        private UILabel stageTitleLabel_;

        private bool isMovable_ = false;

        protected override GameManager.Displays Displays_
        {
            get { return GameManager.Displays.EventGhostShowChallengeStage; }
        }

        public override IEnumerator OnActivateStart()
        {
            // Cleared first so that taps during activation do nothing until OnActivateComplete
            // sets it again.
            isMovable_ = false;
            // ChallengeId counts from 1 and the master list from 0.
            EventGhostInfo ghostInfo = DataManager.PlayerData.EventInfo as EventGhostInfo;
            ValdezoEventChallengeMaster challenge = DataManager.ResponseEventGhostGeteventmusic.ValdezoEventChallengeMaster[ghostInfo.ChallengeId - 1];
            stageTitleLabel_.text = challenge.StageTitle;

            // BackGroundFileName holds a number as text; if it does not parse, TryParse leaves 0
            // and background 0 is set.
            int background = 0;
            int.TryParse(challenge.BackGroundFileName, out background);
            Background_.SetById(background, false);
            Background_.ChangeBlur(true, null);
            yield break;
        }

        public override IEnumerator OnActivateComplete()
        {
            isMovable_ = true;
            yield break;
        }

        public override IEnumerator OnDeactivateStart()
        {
            yield break;
        }

        public override IEnumerator OnDeactivateComplete()
        {
            yield break;
        }

        /// <summary>
        /// 画面タッチ
        /// </summary>
        public void TouchDisplay()
        {
            if (!isMovable_)
            {
                return;
            }
            // Cleared before the fade so that a second tap during the transition starts no second
            // fade.
            isMovable_ = false;
            MainSoundManager.Instance_.PlaySE(SeConst.Ok);
            GameManager.Instance_.FadeTransitionDisplay(GameManager.Displays.PrepareInGameSelectGuest, Color.black, false, null);
        }
    }
}
