/*
 * Runs the tutorial's draw animation: on activation it asks GachaParameter for the tutorial draw
 * and waits frame by frame for its callback, then marks the draw type as Tutorial and runs the
 * base activation; once the base completion has run, a touch on the sequencer fades to the
 * tutorial result screen.
 */
using System.Collections;
using UnityEngine;

namespace Valdezo.Scene.Gacha.GachaAnimation
{
    /// <summary>
    /// The tutorial's free draw: fetches its cards, plays the draw animation and goes on to the
    /// tutorial's result.
    /// </summary>
    public class TutorialGachaAnimationDisplay : GachaAnimationDisplay
    {
        protected override GameManager.Displays Displays_
        {
            get { return GameManager.Displays.TutorialGachaAnimation; }
        }

        public override IEnumerator OnActivateStart()
        {
            bool isConnecting = true;
            Singleton<GachaParameter>.Instance.ExecTutorialGachaLots(() => { isConnecting = false; });
            // The loop yields one frame at a time until the callback clears the flag; if the
            // callback never runs, activation stays here.
            while (isConnecting)
            {
                yield return null;
            }
            GachaType = GType.Tutorial;
            yield return StartCoroutine(base.OnActivateStart());
        }

        public override IEnumerator OnActivateComplete()
        {
            yield return StartCoroutine(base.OnActivateComplete());
            GetComponentInChildren<GachaAnimationSequencer>(true).SetTouchCallback(() =>
                GameManager.Instance_.FadeTransitionDisplay(GameManager.Displays.TutorialGachaResult, Color.black));
        }
    }
}
