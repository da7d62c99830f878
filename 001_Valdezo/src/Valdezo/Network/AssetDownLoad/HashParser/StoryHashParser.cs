//-----------------------------------------------------------------------------
// インクルード.
//-----------------------------------------------------------------------------
using System.Collections.Generic;
using System.Linq;

namespace Valdezo.Network.AssetDownLoad.HashParser
{
    /// <summary>
    /// Decides which script-list entries from the story data need downloading, and queues them as
    /// DownloadType.Story.
    /// </summary>
    public class StoryHashParser : AbstractHashParser
    {
        //-----------------------------------------------------------------------------
        // メソッド.
        //-----------------------------------------------------------------------------

        public StoryHashParser()
            : base()
        {

        }

        /// <summary>
        /// Both lists come from the ScriptList of the story data.
        /// </summary>
        protected override void setDlHashList()
        {
            DownloadData nowDlList = Valdezo.Data.DataManager.StoryData;
            DownloadData pastDlList = Valdezo.Data.DataManager.DownloadList.StoryData;

            this.nowList_ = nowDlList.ScriptList;

            this.pastList_ = pastDlList.ScriptList;
        }

        /// <summary>
        /// With no past list, every entry that passes isTiming is queued, without checking the
        /// disk.
        /// </summary>
        protected override void parsePastListNotExist(StartDownLoadCustomeCoroutine targetCoroutine)
        {
            foreach (DlHash hash in this.nowList_)
            {
                if (isTiming(hash, targetCoroutine))
                {

                    targetCoroutine.AddToManageDictionaries(hash.FileName,
                        Valdezo.Utility.DownloadType.Story, hash);
                }
            }
        }

        /// <summary>
        /// Returns at once when either list is null or the current list is empty.
        /// </summary>
        protected override void parseOnPastListExist(StartDownLoadCustomeCoroutine targetCoroutine)
        {
            if (this.nowList_ == null || this.pastList_ == null || this.nowList_.Count <= 0)
            {
                return;
            }

            int nowListLength = this.nowList_.Count;

            Dictionary<string, DlHash> pastDictionary = StartDownLoadCustomeCoroutine.pastStoryDictionary_;

            // The static pastStoryDictionary_ is built once and reused while non-empty;
            // ToDictionary throws on a duplicate FileName, and no catch is present here.
            if (pastDictionary == null || pastDictionary.Count <= 0)
            {
                StartDownLoadCustomeCoroutine.pastStoryDictionary_ = this.pastList_.ToDictionary(x => x.FileName, x => x);
                pastDictionary = StartDownLoadCustomeCoroutine.pastStoryDictionary_;
            }

            for (int count = 0; count < nowListLength; count++)
            {
                DlHash hash = this.nowList_[count];

                if (isTiming(hash, targetCoroutine) == false)
                {
                    continue;
                }

                bool isUpdate = false;

                // With no past record, the entry is always queued. With a changed hash, it is
                // queued. With a matching hash, it is queued only if the file is missing under the
                // story directory.
                if (pastDictionary.ContainsKey(hash.FileName))
                {
                    string pastHash = pastDictionary[hash.FileName].Hash;

                    isUpdate = pastHash != hash.Hash;

                    if (isUpdate == false)
                    {
                        string fileName = AssetDownLoadUtility.GetAssetDirectoryPath(Valdezo.Utility.DownloadType.Story) + "/" + hash.FileName;
                        isUpdate = !Valdezo.Utility.FileUtility.IsFileExists(fileName);
                    }
                }
                else
                {
                    isUpdate = true;
                }

                if (isUpdate)
                {
                    targetCoroutine.AddToManageDictionaries(hash.FileName,
                        Valdezo.Utility.DownloadType.Story, hash);
                }
            }
        }
    }
}
