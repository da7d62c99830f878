/*
 * Keeps one AssetBundleContainer per path in a dictionary held by a lazily created singleton, and
 * counts how many callers share each one. LoadFromFile opens a local file at once, and the
 * cache-or-download call reuses it when the versioned cache file exists. When that file is absent,
 * the cache-or-download call returns an unready container immediately and a coroutine downloads
 * the bundle, writes it to the cache, opens it and registers it. UnloadBundle lowers the count and
 * drops the entry at zero. Callers poll IsReady and IsError on the container they got.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using Valdezo.Utility;

namespace isotope
{
    /// <summary>
    /// アセットバンドル管理.
    /// Loads each bundle file once and shares it among the loaders until the last one unloads it.
    /// </summary>
    public class AssetBundleManager : MonoBehaviour
    {
        private static AssetBundleManager instance_;

        private Dictionary<string, AssetBundleContainer> containerDictionary_ = new Dictionary<string, AssetBundleContainer>();

        public static AssetBundleManager Instance
        {
            get
            {
                // The host object survives scene loads, so the download coroutines started on this
                // component keep running.
                if (instance_ == null)
                {
                    GameObject managerObject = new GameObject(typeof(AssetBundleManager).ToString());
                    DontDestroyOnLoad(managerObject);
                    instance_ = managerObject.AddComponent<AssetBundleManager>();
                }
                return instance_;
            }
        }

        /// <summary>ファイルから読み込む. The container's AssetBundle is null when the file is missing or broken.</summary>
        public AssetBundleContainer LoadFromFile(string path)
        {
            AssetBundleContainer container;
            // A path already stored returns the shared container with its count raised, so the
            // file is opened only once.
            if (!containerDictionary_.TryGetValue(path, out container))
            {
                container = new AssetBundleContainer(path);
                if (FileUtility.IsFileExists(path))
                {
                    container.AssetBundle = AssetBundle.LoadFromFile(path);
                }
                // A failed open returns a container that is not ready, has no ErrorMsg, is not
                // stored and has count 0, so UnloadBundle ignores it.
                if (container.AssetBundle == null)
                {
                    return container;
                }
                container.IsReady = true;
                containerDictionary_.Add(path, container);
            }
            // Two loads of one path yield the same instance with count 2, and it stays stored
            // until UnloadBundle has run twice.
            container.referenceCount_++;
            return container;
        }

        /// <summary>キャッシュに無ければダウンロードしてから読み込む.</summary>
        public AssetBundleContainer LoadBundleFromCacheOrDownloadAsync(string url, int version, uint crc)
        {
            // With version 3 and a URL ending in "a.bundle" the path is persistentDataPath +
            // "/asbcache/3/a.bundle"; a new version downloads into a new folder.
            string cachePath = FileUtility.GetPersistentDataPath() + "/asbcache/" + version + "/" + FileUtility.GetFileName(url);
            if (FileUtility.IsFileExists(cachePath))
            {
                return LoadFromFile(cachePath);
            }
            // Returned before the download finishes; its name is the cache path, which
            // UnloadBundle later looks up.
            AssetBundleContainer container = new AssetBundleContainer(cachePath);
            StartCoroutine(downloadBundle(url, cachePath, container));
            return container;
        }

        private IEnumerator downloadBundle(string url, string cachePath, AssetBundleContainer container)
        {
            using (URLClient.HTTPClient client = new URLClient.HTTPClient(url))
            {
                while (!client.IsDone)
                {
                    yield return null;
                }
                // A transport error or an HTTP status of 400 or more ends here with ErrorMsg set
                // and IsReady true, and nothing is written to the cache.
                if (client.Error != null || client.Response.StatusCode >= 400)
                {
                    container.ErrorMsg = client.Error != null ? client.Error.Description : "HTTP " + client.Response.StatusCode;
                    container.IsReady = true;
                    yield break;
                }
                FileUtility.CreateDirectory(FileUtility.GetDirectoryName(cachePath));
                FileUtility.WriteAllBytes(cachePath, client.Response.ContentToBytes(), true);
            }
            container.AssetBundle = AssetBundle.LoadFromFile(cachePath);
            if (container.AssetBundle == null)
            {
                container.ErrorMsg = "broken bundle: " + url;
            }
            else if (!containerDictionary_.ContainsKey(cachePath))
            {
                // The container was new and uncounted, so its download counts as the first
                // reference; if the path was already stored meanwhile, this one stays
                // unregistered.
                container.referenceCount_ = 1;
                containerDictionary_.Add(cachePath, container);
            }
            // Set last, after AssetBundle and ErrorMsg, so a caller polling IsReady reads the
            // final state.
            container.IsReady = true;
        }

        public void UnloadBundle(AssetBundleContainer container)
        {
            if (container == null || !containerDictionary_.ContainsKey(container.name))
            {
                return;
            }
            container.referenceCount_--;
            // At zero the entry is removed and the reference cleared, so a later LoadFromFile of
            // that path builds a new container.
            if (container.referenceCount_ <= 0)
            {
                containerDictionary_.Remove(container.name);
                container.AssetBundle = null;
            }
        }
    }
}
