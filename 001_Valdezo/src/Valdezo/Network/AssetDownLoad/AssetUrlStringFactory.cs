/*
 * Single entry point for download URLs. It holds one builder per asset type for files and one for
 * dl_lists, picks a builder by casting the DownloadType to an array index, and passes its
 * appleCheckFlag_ into every build. Callers set that flag before asking for a URL, as
 * DlListDownLoadCustomeCoroutine.Initialize does. GetAssetType turns the folder words from
 * ChangeAssetTypeToString back into DownloadType values.
 */
using Valdezo.Utility;
using UnityEngine;


namespace Valdezo.Network.AssetDownLoad
{
    /// <summary>
    /// アセットダウンロード用URL作成クラス.
    /// </summary>
    public class AssetUrlStringFactory
    {

        /// <summary>アセットダウンロード用URL生成クラス インスタンス.</summary>
        private static AssetUrlStringFactory instance_;

        /// <summary>URL作成クラス用配列.</summary>
        private AbstractAssetUrlStringBuilder[] builders_ = new AbstractAssetUrlStringBuilder[]{
            new AssetUrlStringBuilder.MasterAssetUrlStringBuilder(),
            new AssetUrlStringBuilder.MusicAssetUrlStringBuilder(),
            new AssetUrlStringBuilder.MiscAssetUrlStringBuilder(),
            new AssetUrlStringBuilder.StoryAssetUrlStringBuilder(),
            new AssetUrlStringBuilder.BannerAssetUrlStringBuilder()
        };

        /// <summary>dl_list用URL作成クラス用配列.</summary>
        private AbstractDlListUrlStringBuilder[] dlListBuilders_ = new AbstractDlListUrlStringBuilder[] {
            new AssetUrlStringBuilder.MasterDlListUrlStringBuilder(),
            new AssetUrlStringBuilder.MusicDlListUrlStringBuilder(),
            new AssetUrlStringBuilder.MiscDlListUrlStringBuilder(),
            new AssetUrlStringBuilder.StoryDlListUrlStringBuilder(),
            new AssetUrlStringBuilder.BannerDlListUrlStringBuilder()
        };


        /// <summary>
        /// インスタンスを取得する.
        /// </summary>
        public static AssetUrlStringFactory Instance
        {
            get
            {
                // Created on first access and reused by every later call. The public constructor
                // can still make separate instances, and those do not share appleCheckFlag_ with
                // this one.
                if (instance_ == null)
                {
                    instance_ = new AssetUrlStringFactory();
                }

                return instance_;
            }
        }


        /// <summary>コンストラクタ.</summary>
        public AssetUrlStringFactory()
        {
        }


        /// <summary>AppleCheck状態かどうかを返します.</summary>
        public bool appleCheckFlag_
        {
            // Every URL built through this instance uses this value until someone sets it again.
            get;
            set;
        }


        /// <summary>
        /// アセットのURLを作成する.
        /// </summary>
        /// <param name="assetType"></param>
        /// <param name="fileName"></param>
        /// <param name="targetDevice"></param>
        /// <returns></returns>
        public string GetAssetUrl( DownloadType assetType, string fileName, string targetDevice)
        {
            // The array position is the DownloadType's integer value, so the builder order above
            // must follow the enum. Positions 0 to 4 hold Master, Music, Misc, Story and Banner,
            // and a value outside that range throws IndexOutOfRangeException.
            string url = builders_[(int)assetType].CreateAssetUrlString(fileName, targetDevice, appleCheckFlag_);
            return url;
        }

        /// <summary>
        /// dl_list用のURLを作成する.
        /// </summary>
        /// <param name="assetType"></param>
        /// <param name="suffix"></param>
        /// <returns></returns>
        public string GetDlListUrl(DownloadType assetType, string suffix)
        {
            // Same index rule for dlListBuilders_; the URL reflects whatever value was last
            // written to appleCheckFlag_, whoever wrote it.
            string url = dlListBuilders_[(int)assetType].CreateDlListUrlString(suffix, appleCheckFlag_);
            return url;
        }

        /// <summary>
        /// すべてのURL文字列をクリアして、内部バッファのキャパシティもリセットする.
        /// </summary>
        public void ClearUrlString()
        {
            // Resets all ten buffers, five for file URLs and five for list URLs; later builds
            // simply grow them again.
            foreach(AbstractAssetUrlStringBuilder instance in builders_)
            {
                instance.ClearStringBuilder();
            }

            foreach(AbstractDlListUrlStringBuilder instance in dlListBuilders_)
            {
                instance.ClearStringBuilder();
            }
        }


        /// <summary>
        /// 引数に与えられた文字列に合致する DownloadType を返す.
        /// </summary>
        /// <param name="assetType"></param>
        /// <returns></returns>
        public DownloadType GetAssetType(string assetType)
        {
            // The comparison is exact and case-sensitive, so "Music", null or any unknown word all
            // give DownloadType.Asset, which is also where "assets" lands.
            if (assetType == "music")
            {
                return DownloadType.Music;
            }
            else if (assetType == "master")
            {
                return DownloadType.Master;
            }
            else if (assetType == "banner")
            {
                return DownloadType.Banner;
            }
            else if (assetType == "story")
            {
                return DownloadType.Story;
            }

            return DownloadType.Asset;
        }
    }
}
