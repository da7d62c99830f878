//-----------------------------------------------------------------------------
// インクルード.
//-----------------------------------------------------------------------------
using System.Collections.Generic;
using System;
using System.Linq;

namespace Valdezo.Network.AssetDownLoad.HashParser
{
    /// <summary>
    /// Decides which score-list entries from the music data need downloading, and queues them as
    /// DownloadType.Music.
    /// </summary>
    public class ScoreHashParser : AbstractHashParser
    {
        //-----------------------------------------------------------------------------
        // メソッド.
        //-----------------------------------------------------------------------------

        public ScoreHashParser()
            : base()
        {

        }

        /// <summary>
        /// Both lists come from the ScoreList of the music data.
        /// </summary>
        protected override void setDlHashList()
        {
            DownloadData nowDlList = Valdezo.Data.DataManager.MusicData;
            DownloadData pastDlList = Valdezo.Data.DataManager.DownloadList.MusicData;

            this.nowList_ = nowDlList.ScoreList;

            this.pastList_ = pastDlList.ScoreList;
        }

        protected override void parsePastListNotExist(StartDownLoadCustomeCoroutine targetCoroutine)
        {
            foreach (DlHash hash in this.nowList_)
            {
                if (isTiming(hash, targetCoroutine))
                {

                    // Queues as Music, like parseOnPastListExist in this
                    // class.
                    targetCoroutine.AddToManageDictionaries(hash.FileName,
                        Valdezo.Utility.DownloadType.Music, hash);
                }
            }
        }

        /// <summary>
        /// Returns at once when either list is null or the current list is empty, so nothing is
        /// queued in those cases.
        /// </summary>
        protected override void parseOnPastListExist(StartDownLoadCustomeCoroutine targetCoroutine)
        {
            if (this.nowList_ == null || this.pastList_ == null || this.nowList_.Count <= 0)
            {
                return;
            }

            int nowListLength = this.nowList_.Count;

            Dictionary<string, DlHash> pastDictionary = StartDownLoadCustomeCoroutine.pastMusicDictionary_;

            if (pastDictionary == null || pastDictionary.Count <= 0)
            {
                // ToDictionary throws when two past entries share a FileName; the exception is
                // logged, and pastMusicDictionary_ keeps its earlier value.
                try
                {
                    StartDownLoadCustomeCoroutine.pastMusicDictionary_ = this.pastList_.ToDictionary(x => x.FileName, x => x);
                }
                catch (Exception e)
                {
                    Dbg.Exception("e: " + e.Message);
                }

                pastDictionary = StartDownLoadCustomeCoroutine.pastMusicDictionary_;
            }

            // Each entry that passes isTiming is queued when it has no past record, or when its
            // hash differs. With a matching hash, it is queued only if the file is missing under
            // the music directory. For example, past "a1" and now "a2" queues, while "a1" twice
            // with the file present does not.
            for (int count = 0; count < nowListLength; count++)
            {
                DlHash hash = this.nowList_[count];

                if (isTiming(hash, targetCoroutine) == false)
                {
                    continue;
                }

                bool isUpdate = false;

                if (pastDictionary.ContainsKey(hash.FileName))
                {
                    string pastHash = pastDictionary[hash.FileName].Hash;

                    isUpdate = pastHash != hash.Hash;

                    if (isUpdate == false)
                    {
                        string fileName = AssetDownLoadUtility.GetAssetDirectoryPath(Valdezo.Utility.DownloadType.Music) + "/" + hash.FileName;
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
                        Valdezo.Utility.DownloadType.Music, hash);
                }


            }
        }
    }
}
