/*
 * Loads a character's base and face images into two texture components on one scene-wide instance,
 * then renders them into a caller's UI texture through a render-texture helper. LoadTexture must
 * come before Capture. It starts a coroutine that clears both load flags and requests the image
 * keyed with suffix _0 into the base layer and _1 into the face layer. It calls back once the base
 * flag turns true. Capture then shows the base only if it is loaded, and the face only if both are
 * loaded and the type is not Blink, before rendering. Flush clears the cache key and destroys the
 * held textures, resetting their flags.
 */
using System;
using System.Collections;
using System.Collections.Generic;

using Valdezo.Common;
using Valdezo.Debug;

using UnityEngine;

namespace Valdezo.Character
{
    /// <summary>
    /// 初オーディションTOP、ライバルオーディション、SKIPオーディションで使用するcharacterの描画を行う
    /// </summary>
    public class GirlsCharacterRender : MonoBehaviour
    {
        /// <summary>
        /// Default lets a capture draw the face layer; Blink hides it so only the base layer is
        /// rendered.
        /// </summary>
        public enum Type
        {
            Default = 0,
            Blink = 1,
        }

        #region variable

        /// <summary>
        /// Bilinear filtering is applied to both the base and the face request.
        /// </summary>
        private static readonly TextureCacherLoadOption IMAGE_LOAD_OPTION = new TextureCacherLoadOption(FilterMode.Bilinear);
        private static readonly string CACHE_KEY = "GirlsTopCharacter";
        /// <summary>
        /// Set in Awake and cleared in OnDestroy; all the static members act on this instance, so
        /// the most recently awakened one is the instance that gets driven.
        /// </summary>
        internal static GirlsCharacterRender myInstance;                // 本クラスのインスタンス

        [SerializeField] private EasyRenderTexture easyRenderTexture;   // EasyRenderTexture
        [SerializeField] private UITextureCacher mainImg;               // 描画画像(base)
        [SerializeField] private UITextureCacher faceImg;               // 描画画像(face)

        /// <summary>
        /// These flags are set by the load success callbacks and reset at the start of every load
        /// and in Flush; MainImg, FaceImg and CaptureExe read them to decide whether a layer counts
        /// as ready.
        /// </summary>
        private bool isLoadCompleteBase;           // baseをロード完了したかどうか
        private bool isLoadCompleteFace;           // faceをロード完了したかどうか

        /// <summary>
        /// Holds the running load coroutine so a new LoadTexture call can stop it, and returns to
        /// null once a load has finished waiting.
        /// </summary>
        private static Coroutine loadTask = null;

        #endregion

        public static bool ExistInstance
        {
            get { return myInstance != null; }
        }

        /// <summary>
        /// Returns null until the base load completes, even while the component still holds a
        /// texture from an earlier load.
        /// </summary>
        internal Texture MainImg
        {
            get { return this.isLoadCompleteBase ? mainImg.mainTexture : null; }
        }

        internal Texture FaceImg
        {
            get { return this.isLoadCompleteFace ? faceImg.mainTexture : null; }
        }

        #region unity method

        void Awake()
        {
            // Both layers start transparent, so nothing is drawn until CaptureExe sets their
            // alpha.
            this.mainImg.alpha = 0.0f;
            this.faceImg.alpha = 0.0f;

            // compornent setting
            myInstance = this;
        }

        void OnDestroy()
        {
            myInstance = null;
        }

        #endregion

        /// <summary>
        /// キャッシュ管理しているtextureをflushする
        /// </summary>
        public static void Flush()
        {
            // The cache entry is cleared even when no instance exists; only the texture
            // destruction below needs one.
            TextureCacher.ClearByKey(CACHE_KEY);
            if (!ExistInstance) return;

            if (myInstance.mainImg.mainTexture != null)
            {
                // The texture object is destroyed and the reference nulled, so the component keeps
                // no destroyed texture and the flag matches its empty state.
                Destroy(myInstance.mainImg.mainTexture);
                myInstance.mainImg.mainTexture = null;
                myInstance.isLoadCompleteBase = false;
            }
            if (myInstance.faceImg.mainTexture != null)
            {
                Destroy(myInstance.faceImg.mainTexture);
                myInstance.faceImg.mainTexture = null;
                myInstance.isLoadCompleteFace = false;
            }
        }

        /// <summary>
        /// 各キー文字列に紐づいたUITextureをロードする
        /// </summary>
        /// <param name="loadKey">keyString</param>
        /// <param name="endCallback">end callback</param>
        public static void LoadTexture(string loadKey, Action endCallback)
        {
            // A stopped coroutine never reaches its endCallback, so only the latest request calls
            // back.
            if (loadTask != null) myInstance.StopCoroutine(loadTask);
            loadTask = myInstance.StartCoroutine(myInstance.LoadTask(loadKey, endCallback));
        }

        private IEnumerator LoadTask(string loadKey, Action endCallback)
        {
            // Both flags are reset before requesting, so the wait below cannot pass on the state
            // of a previous load.
            this.isLoadCompleteBase = false;
            this.isLoadCompleteFace = false;
            // A failed request only logs an error and leaves its flag false.
            this.mainImg.LoadTexture(loadKey + "_0",
                            (string obj) => { isLoadCompleteBase = true; },
                            () => { Log.Error("load failed. loadKey : " + loadKey + "_0"); },
                            IMAGE_LOAD_OPTION);

            this.faceImg.LoadTexture(loadKey + "_1",
                            (string ob) => { isLoadCompleteFace = true; },
                            () => { Log.Error("load failed. loadKey : " + loadKey + "_1"); },
                            IMAGE_LOAD_OPTION);

            // Only the base flag is awaited, so endCallback can run while the face is still
            // loading; CaptureExe then keeps the face hidden.
            while (!isLoadCompleteBase)
            {
                yield return null;
            }
            // Cleared so the next LoadTexture call does not try to stop a coroutine that has
            // already finished.
            loadTask = null;

            if (endCallback != null)
            {
                endCallback();
            }
        }

        /// <summary>
        /// 対象キャラクタの画像をrenderTextureに描画し、結果をtargetTextureに格納する。
        /// </summary>
        /// <param name="targetTexture">ReserveCharacter</param>
        /// <param name="type">キャラクタの描画タイプ</param>
        /// <param name="endCallback"></param>
        public static void Capture(UITexture targetTexture, Type type, Action endCallback = null)
        {
            myInstance.StartCoroutine(myInstance.CaptureExe(targetTexture, type, endCallback));
        }

        private IEnumerator CaptureExe(UITexture targetTexture, Type type, Action endCallback = null)
        {
            // The base alpha is 1 only after its load has completed, otherwise 0.
            this.mainImg.alpha = !this.isLoadCompleteBase ? 0 : 1;

            // For example, with the base loaded, the face still pending and type Default, this
            // branch hides the face.
            if (!this.isLoadCompleteBase || !this.isLoadCompleteFace)
            {
                this.faceImg.alpha = 0.0f;
            }
            else if (type == Type.Blink)
            {
                this.faceImg.alpha = 0.0f;
            }
            else
            {
                this.faceImg.alpha = 1.0f;
            }

            // When the helper is already capturing, rendering is skipped, but endCallback still
            // runs.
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
