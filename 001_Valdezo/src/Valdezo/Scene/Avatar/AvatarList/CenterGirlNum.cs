/*
 * Writes a numerator and a denominator, such as a count out of a total, into a label. It does this
 * by passing both values as format arguments to NguiMisc.LocalizeTextByFormat.
 */
using Valdezo.NGUIExtendTools;
using UnityEngine;

namespace Valdezo.Scene.Avatar.AvatarList {
    public sealed class CenterGirlNum : MonoBehaviour {

        [SerializeField]
        UILabel label;

        void OnValidate() {
            if(!Application.isPlaying &&
                NGUITools.GetActive(this)) {
                Valid();
            }
        }

        bool Valid() {
            if(this.label == null) {
                // Unlike the logging checks elsewhere, this throws, so a missing label raises an
                // exception during OnValidate in the editor.
                throw new UnityException("label is not set.");
            }
            return true;
        }

        public void SetGirlNum(int numerator, int denominator) {
            // The numerator is format argument 0 and the denominator is argument 1.
            NguiMisc.LocalizeTextByFormat(this.label, new object[] { numerator, denominator });
        }
    }
}
