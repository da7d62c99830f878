using UnityEngine;

namespace Valdezo.Scene.Gacha.PayGachaTop
{
    /// <summary>
    /// A button on a gacha page that plays a sample of the girl's voice.
    /// </summary>
    public class GachaSoundButtonView : MonoBehaviour
    {
        [SerializeField]
        private UIButton button_;

        /// <summary>The voice cue the button plays.</summary>
        [SerializeField]
        private string cueName_;

        private void Start()
        {
            EventDelegate.Set(button_.onClick, () => MainSoundManager.Instance_.PlaySE(cueName_));
        }
    }
}
