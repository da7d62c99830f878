/*
 * Renders a mission character's base and face layers into a caller's UI texture through one
 * scene-wide instance. Capture starts a coroutine on that instance. The coroutine waits frame by
 * frame until both layers hold a texture, shows or hides the face by type, and renders through the
 * render-texture helper unless it is already busy. It then calls back. Destroying the instance
 * clears both the static reference and the cache entry under this class's key.
 */
using System;
using System.Collections;
using System.Collections.Generic;

using Valdezo.Common;

using UnityEngine;


namespace Valdezo.Character
{
    /// <summary>
    /// ミッション演出で使用するcharacterの描画を行う
    /// </summary>
    public class MissionCharacterRender : MonoBehaviour
    {
        /// <summary>
        /// Blink hides the face layer in the capture, and Default shows it.
        /// </summary>
        public enum Type
        {
            Default = 0,
            Blink = 1,
        }

        #region variable

        private const string CACHE_KEY = "missionCharactorRender";          // メモリキャッシュに格納するキー名
        /// <summary>
        /// Assigned in Awake and cleared in OnDestroy; Capture needs it to be set.
        /// </summary>
        private static MissionCharacterRender myInstance;                   // 本クラスのインスタンス

        [SerializeField] private EasyRenderTexture easyRenderTexture;       // EasyRenderTexture
        [SerializeField] private UITexture mainImg;                         // 描画画像(base)
        [SerializeField] private UITexture faceImg;                         // 描画画像(face)

        #endregion

        public static bool ExistInstance
        {
            get { return myInstance != null; }
        }

        #region unity method

        void Awake()
        {
            myInstance = this;
        }

        void OnDestroy()
        {
            myInstance = null;
            // Textures cached under this key are released together with the instance.
            TextureCacher.ClearByKey(CACHE_KEY);
        }

        #endregion

        /// <summary>
        /// 対象キャラクタの画像をrenderTextureに描画し、結果をtargetTextureに格納する。
        /// </summary>
        /// <param name="targetTexture">MissionCharacter</param>
        /// <param name="type">キャラクタの描画タイプ</param>
        /// <param name="endCallback"></param>
        public static void Capture(UITexture targetTexture, Type type, Action endCallback = null)
        {
            myInstance.StartCoroutine(myInstance.CaptureExe(targetTexture, type, endCallback));
        }

        private IEnumerator CaptureExe(UITexture targetTexture, Type type, Action endCallback = null)
        {
            // 読み込みテクスチャがセットされるまで待機
            while (this.mainImg.mainTexture == null || this.faceImg.mainTexture == null)
            {
                yield return null;
            }

            if (type == Type.Blink)
            {
                this.faceImg.alpha = 0.0f;
            }
            else
            {
                this.faceImg.alpha = 1.0f;
            }

            // A busy helper means this capture is skipped, though endCallback is still invoked.
            if (!this.easyRenderTexture.IsCapturing)
            {
                yield return StartCoroutine(this.easyRenderTexture.Capture(targetTexture));
            }

            if (endCallback != null)
            {
                endCallback();
            }
        }
    }
}
