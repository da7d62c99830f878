using UnityEngine;

namespace Valdezo.Scene.InGame
{
    /// <summary>
    /// Dialog body text chosen by mode, read from the localisation under the mode's name.
    /// </summary>
    public class Comment : MonoBehaviour
    {
        [SerializeField]
        private UILabel commentMessage_;

        public void Initialize(InGameManagerBase inGameManager)
        {
        }

        public void Show(DialogMode mode)
        {
            commentMessage_.text = Localization.Get("InGameDialog_" + mode);
        }
    }
}
