/*
 * Keeps the list of stages offered after dressing up, filled from a downloaded CSV, and hands out
 * copies, a random pick, or generated entries for device cameras. Each entry names a
 * LimitAngleInfomation row through limitAngleInfoName_, so the generated camera entries rely on a
 * row named DeviceCamera there. The list is replaced only when rows arrive; before the first load
 * it is empty.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using Valdezo.Utility;

namespace Valdezo.ModelAssetBundleLoader.OutGame.DressUpAfter
{
    /// <summary>
    /// 着せ替え後画面のステージ一覧.
    /// Read from DressUpAfterStageInfo.csv, one row a stage: asset name, display name, limit angle
    /// name, EX stage (0/1), position xyz, scale xyz, rotation xyz.
    /// </summary>
    public class DressUpAfterStageInfo
    {
        public struct DressUpAfterStageInfoStruct
        {
            public string stageAssetName_;
            public string stageDisplayName_;
            public string limitAngleInfoName_;
            public bool isExStage_;
            public Vector3 postion_;
            public Vector3 scale_;
            public Vector3 eulerAngle_;
        }

        /// <summary>Asset name prefix of a stage that shows a device camera.</summary>
        private const string DeviceCameraStageName = "DeviceCamera";

        private static DressUpAfterStageInfo instance_;

        private List<DressUpAfterStageInfoStruct> stageList_ = new List<DressUpAfterStageInfoStruct>();

        public static DressUpAfterStageInfo Instance_
        {
            get
            {
                if (instance_ == null)
                {
                    instance_ = new DressUpAfterStageInfo();
                }
                return instance_;
            }
        }

        /// <summary>endAction runs on success and on failure.</summary>
        public void LoadDressUpAfterStageInfo(Action endAction)
        {
            Singleton<AssetDownloadManager>.Instance.GetCSVRows(
                rows =>
                {
                    stageList_.Clear();
                    foreach (string[] row in rows)
                    {
                        // A row needs 13 columns: three names, the EX flag and three vectors of
                        // three floats; extra columns are ignored.
                        if (row.Length < 13)
                        {
                            Debug.Log.Warning("DressUpAfterStageInfo row skipped: " + string.Join(",", row));
                            continue;
                        }
                        DressUpAfterStageInfoStruct info = new DressUpAfterStageInfoStruct();
                        info.stageAssetName_ = row[0];
                        info.stageDisplayName_ = row[1];
                        info.limitAngleInfoName_ = row[2];
                        // Only the exact text "1" marks an EX stage; "true" or " 1" read as false.
                        info.isExStage_ = row[3] == "1";
                        // Columns 4-6, 7-9 and 10-12 become position, scale and rotation; e.g.
                        // "0,-1,2" in columns 4-6 gives position (0,-1,2).
                        info.postion_ = new Vector3(float.Parse(row[4]), float.Parse(row[5]), float.Parse(row[6]));
                        info.scale_ = new Vector3(float.Parse(row[7]), float.Parse(row[8]), float.Parse(row[9]));
                        info.eulerAngle_ = new Vector3(float.Parse(row[10]), float.Parse(row[11]), float.Parse(row[12]));
                        stageList_.Add(info);
                    }
                },
                endAction,
                CSVFormat.DressUpAfterStageInfo);
        }

        /// <summary>ステージ一覧のコピー (null before loading).</summary>
        public List<DressUpAfterStageInfoStruct> GetList()
        {
            // Returns a new list on each call, so callers can change it without touching the
            // stored one; an empty store gives null, not an empty list.
            return stageList_.Count > 0 ? new List<DressUpAfterStageInfoStruct>(stageList_) : null;
        }

        public DressUpAfterStageInfoStruct GetRandomStageInfo()
        {
            if (stageList_.Count == 0)
            {
                return new DressUpAfterStageInfoStruct();
            }
            // The int form of Random.Range excludes its maximum, so with 3 stages the index is 0,
            // 1 or 2; an empty list gives a default entry with null names instead.
            return stageList_[UnityEngine.Random.Range(0, stageList_.Count)];
        }

        /// <summary>端末カメラの数だけカメラ背景のステージを作る (DeviceCamera0, DeviceCamera1...).</summary>
        public List<DressUpAfterStageInfoStruct> CreateDeviceCameraInfo(int deviceCount)
        {
            List<DressUpAfterStageInfoStruct> result = new List<DressUpAfterStageInfoStruct>();
            for (int i = 0; i < deviceCount; i++)
            {
                DressUpAfterStageInfoStruct info = new DressUpAfterStageInfoStruct();
                // With deviceCount 2 the names are DeviceCamera0 and DeviceCamera1, both sharing
                // the limit name DeviceCamera; a count of zero or less yields an empty list.
                info.stageAssetName_ = DeviceCameraStageName + i;
                info.stageDisplayName_ = DeviceCameraStageName + i;
                info.limitAngleInfoName_ = DeviceCameraStageName;
                // Position and rotation stay at zero; scale is set to one instead of the default
                // zero vector.
                info.scale_ = Vector3.one;
                result.Add(info);
            }
            return result;
        }
    }
}
