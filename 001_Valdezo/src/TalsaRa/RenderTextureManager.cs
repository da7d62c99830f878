/*
 * Keeps render textures alive across application pauses. Each RenderTextureStatic pairs a
 * RenderTexture with a Texture2D backup. On pause the manager reads every pooled render texture
 * into its backup and releases the GPU copy. On resume it blits the backups back, one entry per
 * frame. Only textures made through CreateRenderTexture join the pool, and Update drops entries
 * whose render texture has been destroyed.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

namespace TalsaRa
{
    [Serializable]
    public class RenderTextureStatic
    {
        public RenderTexture renderTexture;
        public Texture2D saveTexture;
        public RenderTextureFormat format = RenderTextureFormat.ARGB32;

        // RenderTexture → Texture2D
        public bool CopyToTexture2D()
        {
            if (renderTexture == null)
            {
                return false;
            }

            if (saveTexture == null)
            {
                // Created lazily on first copy, sized to the render texture and without mipmaps.
                saveTexture = new Texture2D(renderTexture.width, renderTexture.height, TextureFormat.ARGB32, false);
            }

            // ReadPixels reads from whatever render texture is active, so this one is made active
            // for the read and the previous one is restored afterwards.
            RenderTexture savedRt = RenderTexture.active;
            RenderTexture.active = this.renderTexture;
            saveTexture.ReadPixels(new Rect(0, 0, renderTexture.width, renderTexture.height), 0, 0, false);
            saveTexture.Apply();
            RenderTexture.active = savedRt;

            return true;
        }

        // Texture2D → RenderTexture
        public bool CopyToRenderTexture()
        {
            if (saveTexture == null || renderTexture == null)
            {
                return false;
            }

            Graphics.Blit(saveTexture, renderTexture);

            return true;
        }
    }

    public class RenderTextureManager : MonoBehaviourSingleton<RenderTextureManager>
    {
        [SerializeField]
        private List<RenderTextureStatic> _renderTexturePool;

        protected override void OnAwake()
        {
            DontDestroyOnLoad(this.gameObject);
            _renderTexturePool = new List<RenderTextureStatic>();
        }

        /// <summary>
        /// Removes at most one stale entry per frame. The break also avoids skipping the element
        /// that shifts into the removed index, so three leaked entries take three frames to clear.
        /// </summary>
        void Update()
        {
            for (int i = 0; i < _renderTexturePool.Count; ++i)
            {
                var data = _renderTexturePool[i];
                if (data == null)
                {
                    _renderTexturePool.RemoveAt(i);
                    break;
                }
                
                // renderTextureがもれていたら消す
                if (data.renderTexture == null)
                {
                    if (data.saveTexture != null)
                    {
                        GameObject.Destroy(data.saveTexture);
                    }
                    _renderTexturePool.RemoveAt(i);
                    break;
                }
            }
        }

        /// <summary>
        /// Only the CPU-side backups are destroyed here; the render textures themselves are left to
        /// their creators.
        /// </summary>
        void OnDestroy()
        {
            foreach (var data in _renderTexturePool)
            {
                if (data != null && data.saveTexture != null)
                {
                    GameObject.Destroy(data.saveTexture);
                    data.saveTexture = null;
                }
            }
        }

        void OnApplicationPause(bool pause)
        {
            if (pause)
            {
                for (int i = 0; i < _renderTexturePool.Count; ++i)
                {
                    var data = _renderTexturePool[i];
                    // On success the pixels are safe in the backup, so the render texture's GPU
                    // memory can be released. Otherwise any stale backup is discarded.
                    if (data.CopyToTexture2D())
                    {
                        data.renderTexture.Release();
                    }
                    else if (data.saveTexture != null)
                    {
                        GameObject.Destroy(data.saveTexture);
                        data.saveTexture = null;
                    }
                }
            }
            else
            {
                for (int i = 0; i < _renderTexturePool.Count; ++i)
                {
                    var data = _renderTexturePool[i];
                    if (data != null)
                    {
                        // The delay of i + 1 frames staggers the restores: entry 0 is restored
                        // after one frame, entry 1 after two, and so on.
                        StartCoroutine(Draw(data, i + 1));
                    }
                }
            }
        }

        IEnumerator Draw(RenderTextureStatic data, int delayFrame)
        {
            for (int i = 0; i < delayFrame; ++i)
            {
                // Yielding 0 waits one frame before continuing.
                yield return 0;
            }
            if (! data.CopyToRenderTexture())
            {
                Debug.Log("fail");
            }
        }

        private RenderTextureStatic _CreateRenderTexture(int width, int height, RenderTextureFormat format)
        {
            RenderTextureStatic data = new RenderTextureStatic();
            // The depth buffer is 0 bits, so these textures carry colour only.
            data.renderTexture = new RenderTexture(width, height, 0, format, RenderTextureReadWrite.Default);
            data.format = format;
            _renderTexturePool.Add(data);
            return data;
        }

        public static RenderTextureStatic CreateRenderTexture(int width, int height)
        {
            // Prefers RGB565 where the device supports it, otherwise the platform's default
            // format.
            return CreateRenderTexture(width, height, SystemInfo.SupportsRenderTextureFormat(RenderTextureFormat.RGB565) ? RenderTextureFormat.RGB565 : RenderTextureFormat.Default);
        }

        public static RenderTextureStatic CreateRenderTexture(int width, int height, RenderTextureFormat format)
        {
            return Instance._CreateRenderTexture(width, height, format);
        }
    }
}
