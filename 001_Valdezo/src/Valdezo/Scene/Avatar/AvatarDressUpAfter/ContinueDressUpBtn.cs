/*
 * A button that plays the OK sound effect when clicked and then calls the callback given to SetUp,
 * if one was set.
 */
using System;
using UnityEngine;

namespace Valdezo.Scene.Avatar.AvatarDressUpAfter {
    public class ContinueDressUpBtn : MonoBehaviour {

        System.Action clickCallback;

        public void SetUp(System.Action clickCallback) {
            this.clickCallback = clickCallback;
        }

        private void OnClick() {
            MainSoundManager.Instance_.PlaySE(SeConst.Ok);
            if(this.clickCallback != null) {
                this.clickCallback();
            }
        }
    }
}
