/*
 * Tutorial version of the invitation center top screen. Each lifecycle hook first runs the base
 * coroutine to completion. After activation completes it flags the shared gacha parameters as
 * tutorial. After deactivation completes it turns off the user status header background.
 */
using Valdezo.Scene.CommonUI;
using System.Collections;

namespace Valdezo.Scene.Gacha.InvitationCenter
{
    public class TutorialInvitationCenter : InvitationCenterTopDisplay
    {
        protected override GameManager.Displays Displays_
        {
            get { return GameManager.Displays.TutorialInvitationCenter; }
        }

        public override IEnumerator OnDeactivateStart()
        {
            yield return StartCoroutine(base.OnDeactivateStart());
        }

        public override IEnumerator OnDeactivateComplete()
        {
            yield return StartCoroutine(base.OnDeactivateComplete());
            // Runs only after the base deactivation has fully finished.
            CommonUIManager.Instance_.UserStatusHeader_.SetHeaderBackground(false);
        }

        public override IEnumerator OnActivateStart()
        {
            yield return StartCoroutine(base.OnActivateStart());
        }

        public override IEnumerator OnActivateComplete()
        {
            yield return StartCoroutine(base.OnActivateComplete());
            // Set after base activation so later gacha code sees tutorial mode.
            Singleton<GachaParameter>.Instance.IsTutorial = true;
        }

        /// <summary>
        /// Left empty, so calls here never toggle the invitation center object.
        /// </summary>
        protected override void SetInvitationCenterObj(bool is_active)
        {
        }
    }
}
