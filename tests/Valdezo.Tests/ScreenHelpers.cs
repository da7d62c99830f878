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

        /// <summary>Stands the game manager on that display (its setter is private), as a fade that ended there leaves it.</summary>
        public static void SetCurrentDisplay(GameManager game, GameManager.Displays display)
        {
            typeof(GameManager).GetProperty("CurrentDisplay_").SetValue(game, display);
        }
    }
}
