/*
 * Replay-mode button manager that relies on base-class behaviour alone, without the play manager's
 * timer and logging overrides.
 */
using Valdezo.Utility;

namespace Valdezo.Scene.InGame {
    public class ButtonReplayManager : ButtonManagerBase {
        public ButtonReplayManager() : base() { }
    }
}
