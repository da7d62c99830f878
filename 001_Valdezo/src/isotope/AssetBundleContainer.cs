using UnityEngine;

namespace isotope
{
    /// <summary>
    /// 読み込んだアセットバンドル. Ready once its bundle is loaded or its load failed.
    /// </summary>
    public class AssetBundleContainer
    {
        public string name { get; private set; }

        public AssetBundle AssetBundle { get; set; }

        public bool IsReady { get; set; }

        public string ErrorMsg { get; set; }

        public bool IsError
        {
            get { return !string.IsNullOrEmpty(ErrorMsg); }
        }

        /// <summary>Number of loaders that share this bundle.</summary>
        public int referenceCount_;

        public AssetBundleContainer(string name)
        {
            this.name = name;
        }

        public T GetAsset<T>(string assetName) where T : Object
        {
            if (AssetBundle == null)
            {
                return null;
            }
            return AssetBundle.LoadAsset(assetName, typeof(T)) as T;
        }
    }
}
