/*
 * Holds the render target, the two blink image sets and the enum values that Capture chooses
 * between.
 */
using UnityEngine;

namespace Valdezo.Character
{
    public partial class FriendCharacterRender
    {
        [SerializeField]
        private EasyRenderTexture easyRenderTexture;

        [SerializeField]
        private BlinkSet blinkSetA;

        [SerializeField]
        private BlinkSet blinkSetB;

        /// <summary>
        /// The last UITexture captured into; CaptureExe destroys its texture when the next capture
        /// targets a different UITexture.
        /// </summary>
        private UITexture lastTexture;

        [System.Serializable]
        public enum BlinkType
        {
            /// <summary>
            /// Invalid is the default value; CaptureExe logs an error and ends when either enum is
            /// Invalid.
            /// </summary>
            Invalid = 0,
            BlinkCharacter1 = 1,
            BlinkCharacter2 = 2,
        }

        [System.Serializable]
        public enum SetType
        {
            Invalid = 0,
            A = 1,
            B = 2,
        }

        [System.Serializable]
        private class BlinkSet
        {
            /// <summary>
            /// Root object that SetActive toggles to show or hide the whole set.
            /// </summary>
            [SerializeField]
            private GameObject container;

            [SerializeField]
            public UITexture mainImg;

            [SerializeField]
            public UITexture faceImg1;

            [SerializeField]
            public UITexture faceImg2;

            public void SetActive(bool enabled)
            {
                container.SetActive(enabled);
            }
        }
    }
}
