/*
 * Forwards this animator object's Transition01 and Transition02 steps to the enclosing
 * BeginnerLoginBonusChildDisplay. Each step looks the display up again and is skipped when no
 * display of that type is found.
 */
using UnityEngine;
using Valdezo.Utility;

namespace Valdezo.Scene.LoginBonus
{
    public class BeginnerLoginBonusAnimatorController : LoginBonusAnimatorControllerBase
    {
        private void Transition01()
        {
            var display = GetChildDisplay<BeginnerLoginBonusChildDisplay>();
            if (display == null)
            {
                return;
            }
            display.Transition01();
        }

        private void Transition02()
        {
            var display = GetChildDisplay<BeginnerLoginBonusChildDisplay>();
            if (display == null)
            {
                return;
            }
            display.Transition02();
        }
    }
}
