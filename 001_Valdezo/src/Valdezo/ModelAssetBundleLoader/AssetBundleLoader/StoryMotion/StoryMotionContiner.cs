/*
 * Keeps one shared map from story motion index to the asset bundle address of that motion. The map
 * is filled once from a CSV fetched through AssetDownloadManager. Callers must wait for
 * LoadStroyMotionDictionary's callback before looking anything up. Initialize empties the map, so
 * the next load downloads the CSV again.
 */
using UnityEngine;
using System.Collections.Generic;
using System.Linq;
using System;
using Valdezo.Data;
using Valdezo.Utility;
using Valdezo.Scene.DanceScene.StageObject;
using Valdezo.Debug;

namespace Valdezo.ModelAssetBundleLoader.AssetBundleLoader.StoryMotion
{
    public class StoryMotionContiner
    {
        private Dictionary<int, BaseAssetBundleStruct> storyMotinoDictionary_ = new Dictionary<int, BaseAssetBundleStruct>();
        private static StoryMotionContiner instance_ = null;

        /// <summary>
        /// Created on first access with no locking, so it assumes access from a single thread such
        /// as Unity's main thread.
        /// </summary>
        public static StoryMotionContiner Instance
        {
            get
            {
                if (instance_ == null)
                {
                    instance_ = new StoryMotionContiner();
                }
                return instance_;
            }
        }

        public void Initialize()
        {
            storyMotinoDictionary_.Clear();
        }

        /// <summary>
        /// StoryMotionContinerの辞書を生成するメソッド
        /// </summary>
        public void LoadStroyMotionDictionary(Action onEndAction)
        {
            // The map is already filled, so the callback runs at once without a download.
            if (storyMotinoDictionary_ != null && storyMotinoDictionary_.Count > 0)
            {
                if (onEndAction != null) onEndAction();
                return;
            }

            Singleton<AssetDownloadManager>.Instance.GetCSVFile((result) =>
            {
                string text = ConvertUtility.ConvertByteToStringEncode(result);
                // Each row supplies column 0 as the motion index, parsed with int.Parse, which
                // throws on non-numeric text, and column 1 as the bundle URL part.
                List<string[]> csvDateList = CsvUtility.CsvToList(text);
                foreach (string[] curCsvData in csvDateList)
                {
                    BaseAssetBundleStruct tempAssetBundleStruct = new BaseAssetBundleStruct();
                    tempAssetBundleStruct.urlPart_ = curCsvData[1];
                    int curMotionIndex = int.Parse(curCsvData[0]);
                    // On a duplicate index the first row wins. For example, rows "3,A" then "3,B"
                    // map 3 to "A".
                    if (!storyMotinoDictionary_.ContainsKey(curMotionIndex))
                    {
                        storyMotinoDictionary_.Add(curMotionIndex, tempAssetBundleStruct);
                    }
                }

                if (onEndAction != null) onEndAction();
            }, () =>
            {
                if (onEndAction != null) onEndAction();
            }, CSVFormat.StoryMotion, String.Empty);
        }

        public BaseAssetBundleStruct GetAssetBundleStruct(int motionIndex)
        {
            if (storyMotinoDictionary_.ContainsKey(motionIndex))
            {
                return storyMotinoDictionary_[motionIndex];
            }
            else
            {
                Debug.Log.Error("unknown storyMotionIndex: " + motionIndex);
                // An unknown index logs an error and returns a fresh default struct instead of
                // throwing.
                return new BaseAssetBundleStruct();
            }
        }

        /// <summary>
        /// 辞書型で持っているアセットバンドルの情報を配列で返す
        /// </summary>
        /// <returns></returns>
        public BaseAssetBundleStruct[] GetAssetBundleStructArray()
        {
            // Values come out in the dictionary's enumeration order, not sorted by motion index.
            return storyMotinoDictionary_.Values.ToArray();
        }

        /// <summary>
        /// Builds one URL per map entry with GetAssetBundleUrl, in the same enumeration order as
        /// GetAssetBundleStructArray.
        /// </summary>
        public string[] GetAssetBundleUrlArray()
        {
            var urlList = new List<string>();
            foreach (var tempKeyPairDisplay in storyMotinoDictionary_)
            {
                urlList.Add(tempKeyPairDisplay.Value.GetAssetBundleUrl());
            }

            return urlList.ToArray();
        }
    }
}
