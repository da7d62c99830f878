/*
 * Result screen for the tutorial invitation center. Activation calls the script engine and shows
 * the marquee, then a sound plays once activation completes. The deactivation hooks finish
 * immediately. A touch handler plays a confirm sound and starts the tutorial event script aimed at
 * the gacha animation display.
 */
using System.Collections;

namespace Valdezo.Scene.Gacha.InvitationCenterResult
{
    public class TutorialinvitationCenterResult : DisplayBase
    {
        protected override GameManager.Displays Displays_
        {
            get { return GameManager.Displays.TutorialInvitationCenterResult; }
        }

        public override IEnumerator OnDeactivateStart()
        {
            yield break;
        }

        public override IEnumerator OnDeactivateComplete()
        {
            yield break;
        }

        public override IEnumerator OnActivateStart()
        {
            GameManager.Instance_.ScriptEngineCall(Valdezo.Avatar.AvatarBehaviourConst.Script_266,null);

            //マーキー文章の表示
            string[] marqueeStrings = new string[] { "" };
            // The marquee text array holds a single empty string; position, colour and layout
            // values are passed as fixed literals.
            Marquee_.setMarqueeText(
                marqueeStrings,
                new UnityEngine.Vector4(0, 969, 1920, 112),
                new UnityEngine.Vector3(0.75f, 0.2f, 0.8f),
                340f, 1266f,
                Valdezo.Scene.CommonUI.Marquee.textType.Marquee,
                Valdezo.Scene.CommonUI.Marquee.textAline.Left,
                Valdezo.Scene.CommonUI.Marquee.actionType.Non,
                1, 0,
                34);
            // Activated only after its text and layout are set.
            Marquee_.setActivate(true);
            yield break;
        }

        public override IEnumerator OnActivateComplete()
        {
            MainSoundManager.Instance_.PlaySE("se_075_lovelove", null);
            yield break;
        }

        void OnBackButton()
        {
        }

        public void OnTouchGotoTutorialNext()
        {
            MainSoundManager.Instance_.PlaySE("se_001_ok", null);

            // Hands control to the tutorial event script, which is given TutorialGachaAnimation as
            // its last argument.
            Singleton<Valdezo.EventScript.EventManager2>.Instance.StartScript(
                Valdezo.EventScript.EventManager2.EventType.Tutorial, -1, 10, null, GameManager.Displays.TutorialGachaAnimation);
        }

        /// <summary>
        /// Resets the avatar panel depth to 0 before leaving, and returns true for every target, so
        /// it never blocks a transition.
        /// </summary>
        public override bool CheckBeforeTransition(GameManager.Displays Display)
        {
            Valdezo.Scene.CommonUI.CommonUIManager.Instance_
                .SetAvatarParentPanelDepth(0);
            return true;
        }

    }
}
