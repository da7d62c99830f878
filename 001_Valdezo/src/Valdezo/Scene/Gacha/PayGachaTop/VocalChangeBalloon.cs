/*
 * Holds inspector-assigned references to a gacha sound button view and a label, and exposes both
 * read-only to other code.
 */
using UnityEngine;

namespace Valdezo.Scene.Gacha.PayGachaTop
{
    public class VocalChangeBalloon : MonoBehaviour
    {
        [SerializeField]
        GachaSoundButtonView soundButton_;

        [SerializeField]
        UILabel uiLabel_;

        public GachaSoundButtonView SoundButton_
        {
            get { return soundButton_; }
        }

        public UILabel UiLabel_
        {
            get { return uiLabel_; }
        }
    }
}
