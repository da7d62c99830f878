/*
 * Keeps named camera movement limits for the dress-up screen, filled from a downloaded CSV and
 * looked up by the name that DressUpAfterStageInfo entries carry. Each row's first column is the
 * key, and the next 20 are parsed in order into LimitAngleInfoStruct's fields. A lookup before a
 * load, or with an unknown name, logs an error and gets an all-zero struct.
 */
using System;
using System.Collections.Generic;
using Valdezo.Utility;

namespace Valdezo.ModelAssetBundleLoader.OutGame.DressUpAfter
{
    /// <summary>
    /// 着せ替え後画面のカメラ可動範囲.
    /// Read from LimitAngleInfomation.csv, one row a named limit: name, then the 20 values in the
    /// order of LimitAngleInfoStruct.
    /// </summary>
    public class LimitAngleInfomation
    {
        /// <summary>
        /// The CSV mapping is spelled out in the loader's initializer, so a new field here also
        /// needs a new column there and a larger values array.
        /// </summary>
        public struct LimitAngleInfoStruct
        {
            public float positionYangleMax_;
            public float positionYangleIKMax_;
            public float positionYangleLimit_;
            public float limitYangleByXZStart_;
            public float limitYangleByXZReachLimit_;
            public float limitYangleByXZStartDecrease_;
            public float limitYangleByXZEndDecrease_;
            public float limitYangleByXZEndDecreaseNext_;
            public float maxTargetDistance_;
            public float minTragetDistance_;
            public float lookAtUpLimitDiffType1_;
            public float lookAtUpLimitDiffType2_;
            public float lookAtUpLimitDiffType3_;
            public float lookAtUpLimitDiffType4_;
            public float lookAtUpLimitDiffType5_;
            public float initYPositionDiffType1_;
            public float initYPositionDiffType2_;
            public float initYPositionDiffType3_;
            public float initYPositionDiffType4_;
            public float initYPositionDiffType5_;
        }

        private static LimitAngleInfomation instance_;

        /// <summary>
        /// Keyed by the first CSV column, compared case-sensitively.
        /// </summary>
        private Dictionary<string, LimitAngleInfoStruct> limitDictionary_ = new Dictionary<string, LimitAngleInfoStruct>();

        public static LimitAngleInfomation Instance_
        {
            get
            {
                if (instance_ == null)
                {
                    instance_ = new LimitAngleInfomation();
                }
                return instance_;
            }
        }

        /// <summary>endAction runs on success and on failure.</summary>
        public void LoadDressUpAfterAngleLimit(Action endAction)
        {
            Singleton<AssetDownloadManager>.Instance.GetCSVRows(
                rows =>
                {
                    // Cleared only when rows arrive, so a failed download keeps the earlier
                    // limits.
                    limitDictionary_.Clear();
                    foreach (string[] row in rows)
                    {
                        // A row needs the name plus 20 numbers, 21 columns in all; shorter rows
                        // are logged and skipped, and columns past the 21st are ignored.
                        if (row.Length < 21)
                        {
                            Debug.Log.Warning("LimitAngleInfomation row skipped: " + string.Join(",", row));
                            continue;
                        }
                        float[] values = new float[20];
                        for (int i = 0; i < values.Length; i++)
                        {
                            // Values sit one column past the name: values[8], which becomes
                            // maxTargetDistance_, comes from column 9.
                            values[i] = float.Parse(row[i + 1]);
                        }
                        LimitAngleInfoStruct info = new LimitAngleInfoStruct
                        {
                            positionYangleMax_ = values[0],
                            positionYangleIKMax_ = values[1],
                            positionYangleLimit_ = values[2],
                            limitYangleByXZStart_ = values[3],
                            limitYangleByXZReachLimit_ = values[4],
                            limitYangleByXZStartDecrease_ = values[5],
                            limitYangleByXZEndDecrease_ = values[6],
                            limitYangleByXZEndDecreaseNext_ = values[7],
                            maxTargetDistance_ = values[8],
                            minTragetDistance_ = values[9],
                            lookAtUpLimitDiffType1_ = values[10],
                            lookAtUpLimitDiffType2_ = values[11],
                            lookAtUpLimitDiffType3_ = values[12],
                            lookAtUpLimitDiffType4_ = values[13],
                            lookAtUpLimitDiffType5_ = values[14],
                            initYPositionDiffType1_ = values[15],
                            initYPositionDiffType2_ = values[16],
                            initYPositionDiffType3_ = values[17],
                            initYPositionDiffType4_ = values[18],
                            initYPositionDiffType5_ = values[19],
                        };
                        // Indexer assignment rather than Add, so a repeated name overwrites the
                        // earlier row instead of throwing.
                        limitDictionary_[row[0]] = info;
                    }
                },
                endAction,
                CSVFormat.LimitAngleInfomation);
        }

        /// <summary>名前の可動範囲 (unknown name: all zero).</summary>
        public LimitAngleInfoStruct GetLimiAngleInfoStruct(string name)
        {
            LimitAngleInfoStruct info;
            // Checking null first keeps TryGetValue from throwing on a null key; the zero struct
            // returned on a miss cannot be told apart from a CSV row of zeros.
            if (name == null || !limitDictionary_.TryGetValue(name, out info))
            {
                Debug.Log.Error("Unknown limit angle: " + name);
                return new LimitAngleInfoStruct();
            }
            return info;
        }
    }
}
