/*
 * Forwards this animator object's Transition01 step to the enclosing AttendLoginBonusChildDisplay,
 * and does nothing when no display of that type is found.
 */
using UnityEngine;
using Valdezo.Utility;

namespace Valdezo.Scene.LoginBonus
{
    public class AttendLoginBonusAnimatorController : LoginBonusAnimatorControllerBase
    {
        private void Transition01()
        {
            var display = GetChildDisplay<AttendLoginBonusChildDisplay>();
            if (display == null)
            {
                return;
            }
            display.Transition01();
        }
    }
}
