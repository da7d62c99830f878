/*
 * The display for GameManager.Displays.Avatar_List. It activates the avatar scroll view's panel
 * once its own activation completes; the other three phases finish at once.
 */
using System.Collections;
using UnityEngine;
using Valdezo.Scene.Avatar.ScrollView;

namespace Valdezo.Scene.Avatar.AvatarList {
    public sealed class AvatarListDisplay : AvatarDisplayBase {

        [SerializeField]
        ScrollViewAvatarList scrollView;

        bool Valid() {
            if(this.scrollView == null) {
                Debug.Log.Error("scrollView is not set.");
                return false;
            }
            return true;
        }

        /// <summary>
        /// In the editor, logs an error when scrollView is unassigned.
        /// </summary>
        void OnValidate() {
            if(!Application.isPlaying &&
                NGUITools.GetActive(this)) {
                Valid();
            }
        }

        protected override GameManager.Displays Displays_ { get { return GameManager.Displays.Avatar_List; } }

        public override IEnumerator OnActivateStart() { yield break; }

        public override IEnumerator OnActivateComplete()
        {
            // The panel is activated only after the display has finished activating, not at the
            // start phase.
            SetUp();
            yield break;
        }

        public override IEnumerator OnDeactivateStart() { yield break; }

        public override IEnumerator OnDeactivateComplete() { yield break; }

        void SetUp()
        {
            scrollView.PanelActivate();
        }
    }
}
