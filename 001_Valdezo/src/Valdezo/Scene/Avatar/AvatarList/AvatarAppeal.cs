/*
 * Hides the new-girl area at Start and fails fast if that object is not assigned.
 * SetVisibleNewGirulArea lets other code toggle the area. An appeal button click calls the public
 * delegate field when one is assigned.
 */
using UnityEngine;

namespace Valdezo.Scene.Avatar.AvatarList {
    public sealed class AvatarAppeal : MonoBehaviour {

        [SerializeField]
        GameObject newGirlAvaiableArea;

        void Start() {
            if(newGirlAvaiableArea == null) {
                // Throws rather than logging, so Start stops before Initialize runs.
                throw new UnityException("newGirlAvaiableArea is not set.");
            }
            Initialize();
        }

        void Initialize() {
            SetVisibleNewGirulArea(false);
        }

        public void SetVisibleNewGirulArea(bool isEnable) {
            newGirlAvaiableArea.SetActive(isEnable);
        }

        public void OnClickAppealButton() {
            if(this.clickAppealDelegate != null) {
                this.clickAppealDelegate();
            }
        }

        public delegate void ClickAppealDelegate();
        /// <summary>
        /// A public field assigned from outside; a null value makes the click do nothing.
        /// </summary>
        public ClickAppealDelegate clickAppealDelegate;
    }
}
