/*
 * Loads a card's two textures through a pair of UITextureCacher components: the key plus "_0" for
 * the main image and the key plus "_1" for the blink image. StartLoad runs a LoadTask coroutine
 * that starts both loads and waits only for the main one to finish or fail. After one more frame,
 * the coroutine calls the end callback. MainTexture and SubTexture return null until their own
 * load completes, and IsLoaded tracks the main image alone. Flush stops the cachers and destroys
 * the textures they hold.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using Valdezo.Debug;
using Valdezo.Common.StaticScripts;

namespace Valdezo.Common.My2dCardView
{

    /// <summary>
    /// 画像ロードクラス
    /// </summary>
    public class Girls2dImageLoader : MonoBehaviour
    {

        private static readonly TextureCacherLoadOption IMAGE_LOAD_OPTION = new TextureCacherLoadOption(FilterMode.Bilinear);

        /// <summary>
        /// ロードキーを取得
        /// </summary>
        public string LoadKey
        {
            get;
            private set;
        }

        /// <summary>
        /// メインテクスチャ（最初に表示されるテクスチャ）
        /// </summary>
        public Texture MainTexture
        {
            get
            {
                // Gated by the completion flag, so while a new key is loading, the texture left in
                // the cacher from the previous key is not returned.
                if (isLoadCompleteMain)
                {
                    return mainTextureCacher.mainTexture;
                }
                return null;
            }
        }

        /// <summary>
        /// サブテクスチャ（瞬き時に表示されるテクスチャ）
        /// </summary>
        public Texture SubTexture
        {
            get
            {
                if (isLoadCompleteSub)
                {
                    return subTextureCacher.mainTexture;
                }
                return null;
            }
        }


        /// <summary>
        /// ロード済みを取得
        /// </summary>
        public bool IsLoaded
        {
            get
            {
                return isLoadCompleteMain;
            }
        }


        /// <summary>
        /// メインテクスチャキャッシャー
        /// </summary>
        [SerializeField]
        private UITextureCacher mainTextureCacher;

        /// <summary>
        /// サブテクスチャキャッシャー
        /// </summary>
        [SerializeField]
        private UITextureCacher subTextureCacher;

        //データロードタスク
        private Coroutine loadTask;


        /// <summary>
        /// Set by the success callbacks in LoadTask, and cleared at the start of each LoadTask and
        /// by Flush.
        /// </summary>
        private bool isLoadCompleteMain;
        private bool isLoadCompleteSub;


        /// <summary>
        /// フラッシュ
        /// </summary>
        public void Flush()
        {
            // Halts the cachers' loads before each texture is destroyed; each flag is cleared only
            // when its texture existed.
            StopLoad();

            //メインテクスチャを開放
            if (mainTextureCacher.mainTexture != null)
            {
                Destroy(mainTextureCacher.mainTexture);
                mainTextureCacher.mainTexture = null;
                isLoadCompleteMain = false;
            }

            //サブテクスチャを開放
            if (subTextureCacher.mainTexture != null)
            {
                Destroy(subTextureCacher.mainTexture);
                subTextureCacher.mainTexture = null;
                isLoadCompleteSub = false;
            }

        }


        /// <summary>
        /// リソース非同期取得開始
        /// </summary>
        public void StartLoad(string loadKey, System.Action endCallback)
        {
            // Only one LoadTask runs at a time: the previous one is stopped before the key is
            // replaced, so its end callback never fires.
            if (loadTask != null)
            {
                StopCoroutine(loadTask);
            }
            this.LoadKey = loadKey;
            loadTask = StartCoroutine(LoadTask(loadKey, endCallback));
        }

        /// <summary>
        /// ロードを中止する
        /// </summary>
        public void StopLoad()
        {
            // Only the cachers are told to stop; a running LoadTask coroutine is not stopped here.
            mainTextureCacher.StopLoad();
            subTextureCacher.StopLoad();
        }

        /// <summary>
        /// ロードタスク
        /// </summary>
        IEnumerator LoadTask(string loadKey, System.Action endCallback)
        {
            // Both flags are reset first, so the texture getters return null until this key's
            // loads finish. For example, key "1203" loads "1203_0" and "1203_1".
            isLoadCompleteMain = false;
            isLoadCompleteSub = false;

            bool isLoadFailedMain = false;

            //通常
            mainTextureCacher.LoadTexture(loadKey + "_0", (string obj) => { isLoadCompleteMain = true; },
                                          () => { Log.Error("load failed. loadKey : " + loadKey + "_0"); isLoadFailedMain = true; },
                                          IMAGE_LOAD_OPTION
                                         );

            //まばたき
            subTextureCacher.LoadTexture(loadKey + "_1", (string ob) => { isLoadCompleteSub = true; },
                                         () => { Log.Error("load failed. loadKey : " + loadKey + "_1"); },
                                         IMAGE_LOAD_OPTION
                                        );


            // Waits only for the main image. If its load fails, this loop ends and endCallback is
            // still called with no main texture loaded.
            while (isLoadCompleteMain == false && isLoadFailedMain == false)
            {
                yield return null;
            }

            // One more frame passes before the callback. The sub load is not awaited, so
            // SubTexture may still be null when endCallback runs.
            yield return null;
            loadTask = null;

            if (endCallback != null)
            {
                endCallback();
            }
        }
    }
}
