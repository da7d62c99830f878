/*
 * Shows a count badge. Setting Number writes the value to the label and shows the background only
 * for positive counts. Start checks that both references are assigned and reapplies the serialized
 * value through the setter.
 */
using UnityEngine;
using Valdezo.Scene.Avatar.Parts;

namespace Valdezo.Scene.Avatar.Secret
{
    public class GetSecretButton : MonoBehaviour
    {
        [SerializeField]
        private UIWidget numberBackGround;

        [SerializeField]
        private UILabel numberLabel;

        [SerializeField]
        private int number = 0;

        public int Number
        {
            get { return number; }
            set
            {
                number = value;
                this.numberLabel.text = string.Empty + this.number;

                // For example, 0 or -3 hides the background while the label still shows the
                // number; 3 shows it.
                if (this.number <= 0)
                {
                    this.numberBackGround.gameObject.SetActive(false);
                }
                else
                {
                    this.numberBackGround.gameObject.SetActive(true);
                }
            }
        }

        void Start()
        {
            if ( this.numberBackGround == null )
            {
                // Fails at startup instead of on the first write to Number.
                throw new UnityException("numberBackGround is not set.");
            }

            if ( this.numberLabel == null )
            {
                throw new UnityException("numLabel is not set.");
            }

            // Assigning the value to itself runs the setter, so the inspector value appears on the
            // label and badge.
            this.Number = this.Number;
        }
    }
}
