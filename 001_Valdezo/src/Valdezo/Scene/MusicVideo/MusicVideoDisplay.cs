/*
 * Registers the music video as a GameManager display whose activation and deactivation hooks
 * finish immediately and which ignores the hardware back button.
 */
using System.Collections;
using UnityEngine;

namespace Valdezo.Scene.MusicVideo {
    public class MusicVideoDisplay : DisplayBase {
        protected override GameManager.Displays Displays_ { get { return GameManager.Displays.MusicVideo; } }

        public override IEnumerator OnDeactivateStart() {
            yield break;
        }

        public override IEnumerator OnDeactivateComplete() {
            yield break;
        }
        public override IEnumerator OnActivateStart() {
            yield break;
        }
        public override IEnumerator OnActivateComplete() {
            yield break;
        }

        public override void TouchBackButtonOnHard(GameManager.Displays Display){
        }
    }
}
