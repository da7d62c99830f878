/*
 * Keeps one process-wide table of per-music 3D settings keyed by music resource id, filled from a
 * downloaded CSV. LoadInGameInfomation runs as a coroutine: it asks AssetDownloadManager for the
 * file, passes each parsed row through tryCreateFromCSVColumn when the download succeeds, and
 * yields until one of its two callbacks flags the end. GetMusicInfomation, GetMusicInfomationCount
 * and the enumerator read that table, which stays empty until a successful load has filled it.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using Valdezo.Utility;

namespace Valdezo.ModelAssetBundleLoader.InGame
{
    /// <summary>
    /// 楽曲ごとのゲーム内3D情報.
    /// Read from InGameMusicInfomation/InGameMusicInfomation.csv, one row a music resource: id,
    /// asset name, dance type, stage asset, dance object, camera object, DOF controller, loop
    /// count, facial type, wait frames.
    /// </summary>
    public class InGameInfomationContiner
    {
        /// <summary>
        /// Fields follow CSV columns 0 to 9 in declaration order; facialType_ holds an
        /// InGameFacialEnum.InGameFacialLoadType value as a plain int.
        /// </summary>
        public struct InGameMusicInfomation
        {
            public int musicResourceId_;
            public string assetName_;
            public DanceType danceType_;
            public string stageAssetName_;
            public string danceGameObjectName_;
            public string cameraObjectName_;
            public string dofControllerAssetName_;
            public int loopCount_;
            public int facialType_;
            public int waitFrame_;
        }

        private static InGameInfomationContiner instance_;

        /// <summary>
        /// Keyed by musicResourceId_; a repeated id in the CSV overwrites the earlier row, so the
        /// last one wins.
        /// </summary>
        private Dictionary<int, InGameMusicInfomation> infomationDictionary_ = new Dictionary<int, InGameMusicInfomation>();

        public static InGameInfomationContiner Instance
        {
            get
            {
                if (instance_ == null)
                {
                    instance_ = new InGameInfomationContiner();
                }
                return instance_;
            }
        }

        /// <summary>最後の読み込みが成功したか.</summary>
        public bool isLoadSuccess_ { get; private set; }

        /// <summary>A fresh enumerator over the music informations, by resource id.</summary>
        public Dictionary<int, InGameMusicInfomation>.Enumerator infomationDictionaryEnumerator_
        {
            // Dictionary enumerators are invalidated by changes, so one held across a reload
            // (which clears the table) throws on its next MoveNext.
            get { return infomationDictionary_.GetEnumerator(); }
        }

        public IEnumerator LoadInGameInfomation()
        {
            bool isEnd = false;
            Singleton<AssetDownloadManager>.Instance.GetCSVFile(
                x =>
                {
                    // Cleared only when the download succeeds, so a failed one keeps the previous
                    // table while isLoadSuccess_ turns false.
                    infomationDictionary_.Clear();
                    foreach (string[] row in CsvUtility.CsvToList(ConvertUtility.ConvertByteToStringEncode(x)))
                    {
                        InGameMusicInfomation infomation;
                        if (tryCreateFromCSVColumn(row, out infomation))
                        {
                            infomationDictionary_[infomation.musicResourceId_] = infomation;
                        }
                    }
                    // Set true even when every row was rejected; GetMusicInfomationCount tells
                    // whether anything was read.
                    isLoadSuccess_ = true;
                    isEnd = true;
                },
                () =>
                {
                    isLoadSuccess_ = false;
                    isEnd = true;
                },
                CSVFormat.InGameMusicInfomation);
            // The wait ends only when one of the two callbacks has run; until then the coroutine
            // yields one frame at a time.
            while (!isEnd)
            {
                yield return null;
            }
        }

        private static bool tryCreateFromCSVColumn(string[] column, out InGameMusicInfomation infomation)
        {
            DanceType danceType;
            infomation = new InGameMusicInfomation();
            // Only the id and the dance type can reject a row; e.g. a row "12,a,X,..." where X is
            // not a DanceType name (case ignored) is logged and dropped.
            if (column.Length < 10 || !int.TryParse(column[0], out infomation.musicResourceId_) || !Enum.TryParse(column[2], true, out danceType))
            {
                Debug.Log.Error("InGameMusicInfomation row is invalid: " + string.Join(",", column));
                return false;
            }
            infomation.assetName_ = column[1];
            infomation.danceType_ = danceType;
            infomation.stageAssetName_ = column[3];
            infomation.danceGameObjectName_ = column[4];
            infomation.cameraObjectName_ = column[5];
            infomation.dofControllerAssetName_ = column[6];
            // A non-numeric value in columns 7 to 9 does not reject the row: TryParse leaves that
            // field at 0.
            int.TryParse(column[7], out infomation.loopCount_);
            int.TryParse(column[8], out infomation.facialType_);
            int.TryParse(column[9], out infomation.waitFrame_);
            return true;
        }

        /// <summary>An empty information when the music is not in the list.</summary>
        public InGameMusicInfomation GetMusicInfomation(int musicResourceId)
        {
            InGameMusicInfomation infomation;
            // On a miss TryGetValue leaves the default struct: id 0, null strings, zero counts.
            infomationDictionary_.TryGetValue(musicResourceId, out infomation);
            return infomation;
        }

        public int GetMusicInfomationCount()
        {
            return infomationDictionary_.Count;
        }
    }
}
