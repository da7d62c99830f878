/*
 * Forwards this animator object's Transition01SpeakLeftGirl step to the enclosing
 * DownloadLoginBonusChildDisplay, and does nothing when no display of that type is found.
 */
using UnityEngine;

namespace Valdezo.Scene.LoginBonus
{
    public class DownloadLoginBonusAnimatorController : LoginBonusAnimatorControllerBase
    {
        private void Transition01SpeakLeftGirl()
        {
            var display = GetChildDisplay<DownloadLoginBonusChildDisplay>();
            if (display == null)
            {
                return;
            }
            display.Transition01SpeakLeftGirl();
        }
    }
}
