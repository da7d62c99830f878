/*
 * Base of the download coroutines, a Unity CustomYieldInstruction whose subclasses supply
 * keepWaiting. The constructor fixes the device name and the apple-check flag, then calls the
 * virtual Initialize. Initialize records the asset type, derives the per-type save folder in
 * filePath_ and makes sure the persistent data root exists. The static alreadyDetectCollection_
 * and isExistSavePathDirectory_ are shared by every instance, so each disk check happens once
 * until ClearAlreadyDetectCollection resets them.
 */
using Valdezo.Utility;
using System.Collections.Generic;
using UnityEngine;

namespace Valdezo.Network.AssetDownLoad
{
    /// <summary>
    /// アセットダウンロードコルーチン.
    /// </summary>
    public abstract class BaseDownLoadCustomeCoroutine : CustomYieldInstruction
    {
        #region Field
        /// <summary>Save先.</summary>
        public static readonly string SavePath_ = FileUtility.GetPersistentDataPath();
        /// <summary>Music保存場所.</summary>
        public static readonly string MusicSavePath_ = FileUtility.GetPersistentDataPath() + "/snd";
        /// <summary>Master保存場所.</summary>
        public static readonly string MasterSavePath_ = FileUtility.GetPersistentDataPath() + "/mst";
        /// <summary>Story保存場所.</summary>
        public static readonly string StroySavePath_ = FileUtility.GetPersistentDataPath() + "/str";
        /// <summary>Asset保存場所.</summary>
        public static readonly string AssetSavePath_ = FileUtility.GetPersistentDataPath() + "/ast";
        /// <summary>Banner保存場所.</summary>
        public static readonly string BannerSavePath_ = FileUtility.GetPersistentDataPath() + "/bnr";

        /// <summary>
        /// When true, the URLs requested through AssetUrlStringFactory leave out the
        /// DataManager.StatusServer.D segment.
        /// </summary>
        protected bool isAppleCheck_;
        protected string targetDevice_;
        protected string filePath_;
        protected string tempFilePath_;
        protected string targetUrl_;

        protected string fileName_;

        /// <summary>dl_list重複アクセスを防ぐためのCollection.</summary>
        public static HashSet<string> alreadyDetectCollection_ = new HashSet<string>();
        /// <summary>すでにディレクトリが存在しているかどうか.</summary>
        protected static bool isExistSavePathDirectory_ = false;
        #endregion


        public BaseDownLoadCustomeCoroutine(DownloadType type, string fileName, bool isAppleCheck)
        {
            // These are assigned before Initialize because an override runs inside this
            // constructor, before the subclass's own constructor body, and
            // DlListDownLoadCustomeCoroutine.Initialize reads both.
            targetDevice_ = "Android";
            isAppleCheck_ = isAppleCheck;
            Initialize(type, fileName);
        }


        #region Property
        /// <summary>成功したか返します.</summary>
        public bool isSuccess_
        {
            get;
            protected set;
        }

        /// <summary>エラーの情報を返します.</summary>
        public URLClient.Error downloadError_
        {
            get;
            protected set;
        }

        /// <summary>空き容量がなくてエラー発生したかどうかを返します.</summary>
        public bool isCapacityErrorOccuerd
        {
            get;
            protected set;
        }

        /// <summary>現在のダウンロードアセットの種類.</summary>
        public DownloadType currentAssetType_
        {
            get;
            protected set;
        }

        /// <summary>
        /// 保存済みパスの情報をクリアする.
        /// </summary>
        public static void ClearAlreadyDetectCollection()
        {
            alreadyDetectCollection_.Clear();
            // Resetting the flag as well makes the next Initialize check the persistent root
            // again, along with the per-type folders.
            isExistSavePathDirectory_ = false;
        }

        #endregion

        #region Method
        /// <summary>
        /// 初期化メソッド.
        /// </summary>
        /// <param name="type"></param>
        /// <param name="fileName"></param>
        protected virtual void Initialize( DownloadType type, string fileName)
        {
            this.currentAssetType_ = type;

            // filePath_ is reset to the root on each call before setDirectoryPath appends to it,
            // so folder names never stack.
            filePath_ = FileUtility.GetPersistentDataPath();
            fileName_ = fileName;

            this.setDirectoryPath(type);

            //まだチェックを行っていない場合は一連のチェックを行う
            if (!isExistSavePathDirectory_)
            {
                // This runs once until ClearAlreadyDetectCollection resets the flag; the flag is
                // set whether the directory already existed or was just created.
                if (!FileUtility.IsFileExists(BaseDownLoadCustomeCoroutine.SavePath_))
                {
                    FileUtility.CreateDirectory(BaseDownLoadCustomeCoroutine.SavePath_);
                }

                isExistSavePathDirectory_ = true;
            }
        }

        /// <summary>
        /// ディレクトリを設定する.　
        /// </summary>
        /// <param name="type"></param>
        private void setDirectoryPath(DownloadType type)
        {
			// Uses the same folder names as GetAssetDirectoryPath and the static save paths; a
			// type outside the switch leaves filePath_ at the root.
			switch (type)
			{
				case DownloadType.Music:
					filePath_ += "/snd";
					break;
				case DownloadType.Master:
					filePath_ += "/mst";
					break;
				case DownloadType.Story:
					filePath_ += "/str";
					break;
				case DownloadType.Asset:
					filePath_ += "/ast";
					break;
				case DownloadType.Banner:
					filePath_ += "/bnr";
					break;
			}
		}
        #endregion
    }
}
