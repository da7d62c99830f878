using Valdezo.Scene;

namespace Valdezo.Tests
{
    /// <summary>Set-up shared by the tests that drive a screen through the game manager.</summary>
    public static class ScreenHelpers
    {
        /// <summary>
        /// The game manager, resting or stalled. One not yet started is kept from its boot (the first scene loads, which would drop
        /// a scene made by the test, and the title's calls going on in the background): only the test's screens run.
        /// </summary>
        public static GameManager SettledGameManager()
        {
            var game = GameManager.Instance_;
            if (game.CurrentDisplay_ == GameManager.Displays.FirstDownload && !game.IsTransition_) game.enabled = false;
            // a boot begun earlier is let finish its scene loads (or left where it stalls, loading nothing more)
            for (int i = 0; i < 90 && game.IsTransition_; i++) UnityEngine.EngineHost.Step(1f / 30);
            return game;
        }

        /// <summary>The transition the game manager runs now, if any (to tell one a test's taps begin from one left before).</summary>
        public static object RunningTransition(GameManager game)
        {
            return ValdezoPlayer.GameTypes.GetValue(game, "runTransCoroutine_");
        }

        /// <summary>
        /// Drops a transition that a test's taps began into a scene the test then destroys: it would wait on that scene for ever and
        /// the game manager refuse every later test's transition. Its coroutine stops, the modal it raised goes, the display is given back.
        /// </summary>
        public static void DropTransitionBegunSince(GameManager game, object before, GameManager.Displays resting)
        {
            var transition = RunningTransition(game) as System.Collections.IEnumerator;
            if (transition == null || transition == before) return;
            game.StopCoroutine(transition);
            ValdezoPlayer.GameTypes.SetValue(game, "runTransCoroutine_", null);
            ValdezoPlayer.GameTypes.SetValue(game, "IsTransition_", false);
            Valdezo.Scene.CommonUI.CommonUIManager.Instance_.Modal_.Deactivate();
            SetCurrentDisplay(game, resting);
        }

        /// <summary>Stands the game manager on that display (its setter is private), as a fade that ended there leaves it.</summary>
        public static void SetCurrentDisplay(GameManager game, GameManager.Displays display)
        {
            typeof(GameManager).GetProperty("CurrentDisplay_").SetValue(game, display);
        }
    }
}
