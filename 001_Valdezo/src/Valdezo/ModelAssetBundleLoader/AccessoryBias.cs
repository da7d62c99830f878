/*
 * Reads the placement offsets of one accessory on one avatar from a CSV asset. LoadAccessaryBias
 * asks AssetDownloadManager for the CSV named accessory_avatar, so hat and avatar01 give
 * hat_avatar01, and its success callback parses the text into resultStruct_. Both callbacks set
 * isLoadCompleted_, and only the success callback sets isLoadSuccess_ true, so isLoadCompleted_ is
 * the flag to check before reading the result.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using Valdezo.Utility;
using UnityEngine;

namespace Valdezo.ModelAssetBundleLoader
{
    /// <summary>
    /// アクセサリーの採寸値を格納しているバンドルから各値を取得するクラス
    /// </summary>
    public class AccessoryBias
    {
        /// <summary>
        /// 採寸結果
        /// </summary>
        public AccessoryBiasStruct resultStruct_ { get; private set; }
        /// <summary>
        /// 全てのステップが成功したらtrue
        /// </summary>
        public bool isLoadSuccess_ { get; private set; }
        /// <summary>
        /// 全ての処理が終了したらtrue
        /// </summary>
        public bool isLoadCompleted_ { get; private set; }

        /// <summary>
        /// アクセサリーの採寸結果をアクセサリーと一致するアバター名とともに引数として受けとる
        /// 内部でAssetDownloadManagerから、値を取得する
        /// </summary>
        /// <param name="accessaryName">アクセサリー名</param>
        /// <param name="avatarName">アバター名</param>
        public void LoadAccessaryBias(string accessaryName, string avatarName)
        {
            string bundleName = accessaryName + "_" + avatarName;
            // Reset to all-zero vectors before the request, so a file with no valid row leaves
            // position, rotation and scale at zero.
            resultStruct_ = new AccessoryBiasStruct();
            string result = string.Empty;
            isLoadCompleted_ = false;
            Singleton<AssetDownloadManager>.Instance.GetCSVFile(x =>
            {
                result = ConvertUtility.ConvertByteToStringEncode(x);
                createBiasValue(result);
                // Success only means the file arrived; rows that fail to parse still leave
                // isLoadSuccess_ true.
                isLoadSuccess_ = true;
                isLoadCompleted_ = true;

            }, () =>
            {
                Debug.Log.Warning("AccessaryBias Load Faile...");
                isLoadSuccess_ = false;
                isLoadCompleted_ = true;

            }, CSVFormat.AccessaryBias, bundleName, 0);
        }

        /// <summary>
        /// csv結果を一行ずつ解析し、
        /// 各struct代入処理へ渡す
        /// </summary>
        /// <param name="result"></param>
        private void createBiasValue(string result)
        {
            // Rows need nine columns, position xyz, rotation xyz and scale xyz; shorter rows are
            // skipped with a warning. Each valid row overwrites resultStruct_, so the last good
            // row wins: 0,0.1,0,0,90,0,1,1,1 gives position (0,0.1,0), rotation (0,90,0) and scale
            // (1,1,1).
            List<string[]> resultList = CsvUtility.CsvToList(result);
            int listLength = resultList.Count;
            for (int i = 0; i < listLength; i++)
            {
                string[] column = resultList[i];
                if (column.Length < 9)
                {
                    Debug.Log.Warning("CSVList not enough clomun index: " + i);
                    continue;
                }
                try
                {
                    // Values are parsed with the invariant culture so dot decimals read the same
                    // in any locale; rows that fail to parse are logged and skipped.
                    float positionX = float.Parse(column[0], CultureInfo.InvariantCulture);
                    float positionY = float.Parse(column[1], CultureInfo.InvariantCulture);
                    float positionZ = float.Parse(column[2], CultureInfo.InvariantCulture);
                    Vector3 position = new Vector3(positionX, positionY, positionZ);

                    float rotationX = float.Parse(column[3], CultureInfo.InvariantCulture);
                    float rotationY = float.Parse(column[4], CultureInfo.InvariantCulture);
                    float rotationZ = float.Parse(column[5], CultureInfo.InvariantCulture);
                    Vector3 rotation = new Vector3(rotationX, rotationY, rotationZ);

                    float scaleX = float.Parse(column[6], CultureInfo.InvariantCulture);
                    float scaleY = float.Parse(column[7], CultureInfo.InvariantCulture);
                    float scaleZ = float.Parse(column[8], CultureInfo.InvariantCulture);
                    Vector3 scale = new Vector3(scaleX, scaleY, scaleZ);

                    resultStruct_ = new AccessoryBiasStruct(position, rotation, scale);
                }
                catch (Exception e)
                {
                    Debug.Log.Exception(e);
                }
            }
        }

        /// <summary>
        /// Plain value holding the three vectors read from one CSV row.
        /// </summary>
        public struct AccessoryBiasStruct
        {
            public Vector3 position_;
            public Vector3 eulerAngle_;
            public Vector3 scale_;

            public AccessoryBiasStruct(Vector3 position, Vector3 eulerAngle, Vector3 scale)
            {
                position_ = position;
                eulerAngle_ = eulerAngle;
                scale_ = scale;
            }
        }
    }
}
