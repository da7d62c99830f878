/*
 * Renders a friend character image into a caller's UITexture through a single live instance
 * reached by static calls. Awake registers the instance, and OnDestroy clears it along with the
 * texture cache entries under its key, so Capture needs an instance to exist; ExistInstance lets
 * callers check. CaptureExe picks blink set A or B, waits for its images to load, shows or hides
 * the chosen face layer, and captures the set's main image with EasyRenderTexture. It calls
 * endCallback on every path, including errors.
 */
using UnityEngine;
using System.Collections;

namespace Valdezo.Character
{
    public partial class FriendCharacterRender : MonoBehaviour
    {
        /// <summary>
        /// Holds the last instance to run Awake; the OnDestroy of any instance sets it back to
        /// null.
        /// </summary>
        private static FriendCharacterRender myInstance = null;

        private static readonly string CACHE_KEY = "FriendCharacterRender";

        public static bool ExistInstance { get { return myInstance != null; } }

        /// <summary>
        /// Shows or hides both sets' containers together; CaptureExe hides both before showing only
        /// the chosen one.
        /// </summary>
        private void SetActiveAllSet(bool enabled)
        {
            blinkSetA.SetActive(enabled);
            blinkSetB.SetActive(enabled);
        }

        private void Awake()
        {
            myInstance = this;
        }

        private void OnDestroy()
        {
            myInstance = null;

            Valdezo.Common.TextureCacher.ClearByKey(CACHE_KEY);
        }

        /// <summary>
        /// Uses myInstance directly, so a live instance is required; check ExistInstance first.
        /// </summary>
        public static void Capture(UITexture targetTexture, BlinkType type, bool isBlink, SetType setType, System.Action endCallback = null)
        {
            myInstance.StartCoroutine(myInstance.CaptureExe(targetTexture, type, isBlink, setType, endCallback));
        }

        private IEnumerator CaptureExe(UITexture targetTexture, BlinkType type, bool isBlink, SetType setType, System.Action endCallback = null)
        {
            if (type == BlinkType.Invalid || setType == SetType.Invalid)
            {
                Valdezo.Debug.Log.Error("type == BlinkType.Invalid || setType == SetType.Invalid", this.gameObject);

                if (endCallback != null)
                {
                    endCallback();
                }
                yield break;
            }

            // When a different target is passed, the texture left on the previous target is
            // destroyed immediately and detached; capturing into the same target again keeps its
            // texture.
            if (lastTexture != null && lastTexture != targetTexture)
            {
                UnityEngine.Object.DestroyImmediate(lastTexture.mainTexture);
                lastTexture.mainTexture = null;
            }
            lastTexture = targetTexture;

            BlinkSet targetBlinkSet = null;

            SetActiveAllSet(false);

            if (setType == SetType.A)
            {
                targetBlinkSet = blinkSetA;
            }
            else if (setType == SetType.B)
            {
                targetBlinkSet = blinkSetB;
            }

            if (targetBlinkSet == null)
            {
                Valdezo.Debug.Log.Error("targetBlinkSet not found, Invalid!", this.gameObject);
                if (endCallback != null)
                {
                    endCallback();
                }
                yield break;
            }

            // Waits frame by frame until the main image and both face images have textures,
            // because the capture is sized to the main image.
            while (targetBlinkSet.mainImg.mainTexture == null || targetBlinkSet.faceImg1.mainTexture == null || targetBlinkSet.faceImg2.mainTexture == null)
            {
                yield return null;
            }

            targetBlinkSet.SetActive(true);

            UITexture faceTexture = null;
            if (type == BlinkType.BlinkCharacter1)
            {
                faceTexture = targetBlinkSet.faceImg1;
            }
            else if (type == BlinkType.BlinkCharacter2)
            {
                faceTexture = targetBlinkSet.faceImg2;
            }

            if (faceTexture == null)
            {
                Valdezo.Debug.Log.Error("faceTexture not found, Invalid!", this.gameObject);
                if (endCallback != null)
                {
                    endCallback();
                }
                yield break;
            }

            // isBlink true makes the chosen face layer fully transparent; false makes it fully
            // opaque.
            if (isBlink)
            {
                faceTexture.alpha = 0;
            }
            else
            {
                faceTexture.alpha = 1;
            }

            easyRenderTexture.targetSizeWidget = targetBlinkSet.mainImg;

            // If a capture is already in progress, none is started, but endCallback still runs
            // below.
            if (!easyRenderTexture.IsCapturing)
            {
                yield return StartCoroutine(easyRenderTexture.Capture(targetTexture, null));
            }

            if (endCallback != null)
            {
                endCallback();
            }
        }
    }
}
