/*
 * Keeps gacha camera settings keyed by camera id, filled from a downloaded CSV by
 * LoadOutGameCameraInfomations and read through a TryGetValue-style lookup. Rows are checked one
 * at a time, and a bad row is logged and skipped without stopping the rest.
 */
using System;
using System.Collections.Generic;
using Valdezo.Utility;

namespace Valdezo.ModelAssetBundleLoader.OutGame.OutGameCameraObjectLoader
{
    /// <summary>
    /// アウトゲームカメラ情報の一覧.
    /// Read from GachaCameraInfomation/GachaCameraCSV.csv, one row a camera: id, asset bundle URL
    /// part, game object asset name, animator controller asset name.
    /// </summary>
    public class OutGameCameraInfomationContiner
    {
        private static OutGameCameraInfomationContiner instance_;

        private Dictionary<int, OutGameCameraInfomation> infomationDictionary_ = new Dictionary<int, OutGameCameraInfomation>();

        public static OutGameCameraInfomationContiner Instance
        {
            get
            {
                if (instance_ == null)
                {
                    instance_ = new OutGameCameraInfomationContiner();
                }
                return instance_;
            }
        }

        /// <summary>endAction runs on success and on failure.</summary>
        public void LoadOutGameCameraInfomations(Action endAction)
        {
            Singleton<AssetDownloadManager>.Instance.GetCSVRows(
                rows =>
                {
                    // Cleared only in the row callback, so a failed download keeps the earlier
                    // cameras.
                    infomationDictionary_.Clear();
                    foreach (string[] row in rows)
                    {
                        int cameraId;
                        // Unlike the other tables, the first row for an id wins: a later duplicate
                        // is skipped here, which also keeps the Add below from throwing.
                        if (row.Length < 4 || !int.TryParse(row[0], out cameraId) || infomationDictionary_.ContainsKey(cameraId))
                        {
                            Debug.Log.Warning("GachaCamera row skipped: " + string.Join(",", row));
                            continue;
                        }
                        OutGameCameraInfomation infomation = new OutGameCameraInfomation();
                        infomation.cameraId_ = cameraId;
                        // Columns past the fourth are ignored.
                        infomation.urlAssetName_ = row[1];
                        infomation.gameObjectAssetName_ = row[2];
                        infomation.controllerAssetName_ = row[3];
                        infomationDictionary_.Add(cameraId, infomation);
                    }
                },
                endAction,
                CSVFormat.GachaCamera);
        }

        public bool GetOutGameCameraInfomation(int cameraId, out OutGameCameraInfomation infomation)
        {
            // On a miss this returns false and leaves infomation as the default struct with null
            // names, so check the result before using it.
            return infomationDictionary_.TryGetValue(cameraId, out infomation);
        }
    }
}
