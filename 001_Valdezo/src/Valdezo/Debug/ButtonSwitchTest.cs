/*
 * Debug harness that registers a ButtonSwitch with a group id and index on Awake and offers a
 * context-menu Change call.
 */
using UnityEngine;

using Valdezo.Parts.ButtonSwitch;

namespace Valdezo.Debug
{
    public class ButtonSwitchTest : MonoBehaviour
    {
        public ButtonSwitch buttonSwitch_;

        public int groupId_;

        public int index;

        void Awake()
        {
            buttonSwitch_.SetUp( groupId_, index, CallAction );
        }

        [ContextMenu("Change")]
        public void Change()
        {
            buttonSwitch_.Change( index );
        }

        private void CallAction( ButtonSwitch buttonSwitch )
        {
            Log.Debug( "CallAction!  " + buttonSwitch.CurrentIndexNo_ );
            // The callback logs the switch's current index and then calls Change with that same
            // index.
            buttonSwitch.Change( buttonSwitch.CurrentIndexNo_.Value ); 
        }
    }
}
