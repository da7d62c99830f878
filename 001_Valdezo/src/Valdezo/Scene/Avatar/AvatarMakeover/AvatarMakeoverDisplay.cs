/*
 * The display for GameManager.Displays.Avatar_Makeover. Every lifecycle phase finishes at once,
 * and OnDeactivateComplete calls SetUp before finishing.
 */
using System.Collections;
using UnityEngine;

namespace Valdezo.Scene.Avatar.AvatarMakeover {
    public class AvatarMakeoverDisplay : AvatarDisplayBase {

        protected override GameManager.Displays Displays_ {
            get { return GameManager.Displays.Avatar_Makeover; }
        }

        public override IEnumerator OnActivateStart() {
            yield break;
        }

        public override IEnumerator OnActivateComplete() {
            yield break;
        }

        public override IEnumerator OnDeactivateStart() {
            yield break;
        }

        public override IEnumerator OnDeactivateComplete() {

            SetUp();
            yield break;
        }

        bool Valid() {
            // Always passes, because there are no serialized fields to check.
            return true;
        }

        void OnValidate() {
            if(!Application.isPlaying &&
                NGUITools.GetActive(this)) {
                Valid();
            }
        }

        void SetUp() {


        }
    }
}
