/*
 * Settings display with lazily found text inputs for Perfect, Great, Good, Bad, Miss and Category.
 * Each input is looked up by child name the first time it is read and then kept in a field. Its
 * four activation and deactivation hooks finish at once, so the display has no setup or teardown
 * work. Both the save button and the return button start a black fade to the music select display.
 */
using UnityEngine;
using System.Collections;

namespace Valdezo.Scene.Menu
{
    public class InGameSettingDisplay : DisplayBase
    {
        /// <summary>Perfect</summary>
        private UIInput perfect;

        /// <summary>
        /// The child must be named exactly "PerfectInput". Unity's object truth test also repeats
        /// the lookup if the cached component was destroyed.
        /// </summary>
        private UIInput Perfect
        {
            get
            {
                if (!perfect)
                {
                    this.perfect = transform.FindChild("PerfectInput").GetComponent<UIInput>();
                }
                return perfect;
            }
        }

        /// <summary>Great</summary>
        private UIInput great;

        /// <summary>
        /// Looks up the child named "GreatInput" once, in the same way as Perfect.
        /// </summary>
        private UIInput Great
        {
            get
            {
                if (!great)
                {
                    this.great = transform.FindChild("GreatInput").GetComponent<UIInput>();
                }
                return great;
            }
        }

        /// <summary>Good</summary>
        private UIInput good;

        /// <summary>
        /// Looks up the child named "GoodInput" once, in the same way.
        /// </summary>
        private UIInput Good
        {
            get
            {
                if (!good)
                {
                    this.good = transform.FindChild("GoodInput").GetComponent<UIInput>();
                }
                return good;
            }
        }

        /// <summary>Bad</summary>
        private UIInput bad;

        /// <summary>
        /// Looks up the child named "BadInput" once, in the same way.
        /// </summary>
        private UIInput Bad
        {
            get
            {
                if (!bad)
                {
                    this.bad = transform.FindChild("BadInput").GetComponent<UIInput>();
                }
                return bad;
            }
        }

        /// <summary>Miss</summary>
        private UIInput miss;

        /// <summary>
        /// Looks up the child named "MissInput" once, in the same way.
        /// </summary>
        private UIInput Miss
        {
            get
            {
                if (!miss)
                {
                    this.miss = transform.FindChild("MissInput").GetComponent<UIInput>();
                }
                return miss;
            }
        }

        /// <summary>Category</summary>
        private UIInput category;

        /// <summary>
        /// Looks up the child named "CategoryInput" once, in the same way.
        /// </summary>
        private UIInput Category
        {
            get
            {
                if (!category)
                {
                    this.category = transform.FindChild("CategoryInput").GetComponent<UIInput>();
                }
                return category;
            }
        }

        protected override Valdezo.Scene.GameManager.Displays Displays_
        {
            get { return Valdezo.Scene.GameManager.Displays.InGameSetting; }
        }

        public override IEnumerator OnActivateStart()
        {
            yield break;
        }

        public override IEnumerator OnActivateComplete()
        {
            yield break;
        }

        public override IEnumerator OnDeactivateStart()
        {
            yield break;
        }

        public override IEnumerator OnDeactivateComplete()
        {
            yield break;
        }

        /// <summary>保存ボタンの処理 / Processes of Save button </summary>
        public void OnSaveBtn()
        {
            // Leads to the same music select transition as the return button.
            GameManager.Instance_.FadeTransitionDisplay(Valdezo.Scene.GameManager.Displays.MusicSelect, Color.black);
        }

        /// <summary>戻るボタンの処理 / Returns to Main Menu display </summary>
        public void OnReturnBtn()
        {
            GameManager.Instance_.FadeTransitionDisplay(Valdezo.Scene.GameManager.Displays.MusicSelect, Color.black);
        }
    }
}
