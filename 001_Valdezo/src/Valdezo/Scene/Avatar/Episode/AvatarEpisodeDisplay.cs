/*
 * The display for GameManager.Displays.Avatar_Episode. All four activation and deactivation phases
 * finish at once and do no work.
 */
using System.Collections;
using UnityEngine;

namespace Valdezo.Scene.Avatar.Episode {
    public sealed class AvatarEpisodeDisplay : AvatarDisplayBase {

        protected override GameManager.Displays Displays_ { get { return GameManager.Displays.Avatar_Episode; } }

        public override IEnumerator OnActivateStart() { yield break; }

        public override IEnumerator OnActivateComplete() { yield break; }

        public override IEnumerator OnDeactivateStart() { yield break; }

        public override IEnumerator OnDeactivateComplete() { yield break; }
    }
}
