/*
 * Fetches the character shadow settings for one stage from a per-stage CSV and exposes them in
 * resultShadowStruct_. LoadStageShadowInfomation is a coroutine that clears the result, requests
 * the file named after the stage, parses only its first row, and yields until the end callback
 * fires.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using Valdezo.Utility;

namespace Valdezo.ModelAssetBundleLoader.InGame.StageShadowInfomation
{
    /// <summary>
    /// ステージごとのキャラクター影の設定.
    /// Reads StageShadow/[stage].csv, one row: type (None/Cross/Round), red, green, blue, alpha,
    /// height. A stage without the file gets no shadow.
    /// </summary>
    public class StageShadowInfoGetter
    {
        public enum ShadowType
        {
            None,
            Cross,
            Round,
        }

        public struct StageShadowStruct
        {
            public ShadowType type_;
            public float red_;
            public float green_;
            public float blue_;
            public float alpha_;
            public float height_;

            public override string ToString()
            {
                return string.Format("type:{0} color:({1},{2},{3},{4}) height:{5}", type_, red_, green_, blue_, alpha_, height_);
            }
        }

        private static StageShadowInfoGetter instance_;

        public static StageShadowInfoGetter Instance_
        {
            get
            {
                if (instance_ == null)
                {
                    instance_ = new StageShadowInfoGetter();
                }
                return instance_;
            }
        }

        /// <summary>最後に読み込んだステージの影.</summary>
        public StageShadowStruct resultShadowStruct_;

        public IEnumerator LoadStageShadowInfomation(string stageName)
        {
            bool isEnd = false;
            // Reset first, so a missing file, an empty file or a rejected row all leave
            // ShadowType.None (the enum's first value) with zero color and zero height.
            resultShadowStruct_ = new StageShadowStruct();
            Singleton<AssetDownloadManager>.Instance.GetCSVRows(
                rows =>
                {
                    if (rows.Count > 0)
                    {
                        resultShadowStruct_ = parse(rows[0]);
                    }
                },
                () => { isEnd = true; },
                CSVFormat.StageShadow, stageName);
            while (!isEnd)
            {
                yield return null;
            }
        }

        private static StageShadowStruct parse(string[] row)
        {
            StageShadowStruct result = new StageShadowStruct();
            ShadowType type;
            // The type is trimmed and matched ignoring case, so " round" reads as Round; an
            // unknown type or fewer than six columns logs an error and returns the default None
            // struct.
            if (row.Length < 6 || !Enum.TryParse(row[0].Trim(), true, out type))
            {
                Debug.Log.Error("StageShadow row is invalid: " + string.Join(",", row));
                return result;
            }
            result.type_ = type;
            // E.g. "Cross,0,0,0,0.5,0.02" gives a black cross shadow at half alpha with height
            // 0.02.
            result.red_ = float.Parse(row[1]);
            result.green_ = float.Parse(row[2]);
            result.blue_ = float.Parse(row[3]);
            result.alpha_ = float.Parse(row[4]);
            result.height_ = float.Parse(row[5]);
            return result;
        }
    }
}
