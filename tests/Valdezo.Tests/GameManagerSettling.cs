using Valdezo.Scene;

namespace Valdezo.Tests
{
    /// <summary>Set-up shared by the tests that drive a screen through the game manager.</summary>
    public static class ScreenHelpers
    {
        /// <summary>
        /// The game manager, past its first scene loads (which would drop a scene made before them), resting on a screen.
        /// </summary>
        public static GameManager SettledGameManager()
        {
            var game = GameManager.Instance_;
            Game.RunUntil(() => !game.IsTransition_ && game.CurrentDisplay_ != GameManager.Displays.FirstDownload && game.CurrentDisplay_ != GameManager.Displays.LanrorioLogoDisplay);
            return game;
        }
    }
}
