/*
 * Hides its own GameObject as soon as it wakes, and offers one call that fades to black into the
 * music select display.
 */
using UnityEngine;
using Valdezo.Game;

namespace Valdezo.Scene.MusicSelect
{
    /// <summary>
    /// クソデバッグ画面.
    /// </summary>
    public class GoToDebugMusicSelectScene : MonoBehaviour
    {
        private void Awake()
        {
            // Deactivated in Awake, so the object starts hidden until reactivated.
            gameObject.SetActive(false);
        }

        public void GoToDebugMusicSelect()
        {
            GameManager.Instance_.FadeTransitionDisplay(GameManager.Displays.MusicSelect, Color.black, false, null);
        }
    }
}
