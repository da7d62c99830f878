/*
 * Builds asset bundle names for an avatar's head, body and shoe models, taking a costume value
 * when the caller supplies one and otherwise asking AssetBundleURLConst for the normal asset built
 * from the avatar info. Body costume names also get a body-type suffix chosen by
 * GetBodyHabitusString. A coroutine downloads one CSV per accessory in a costume loader and writes
 * the parsed id, bundle name and URL back into that loader's accessory list. GetCameraTypePreffix
 * picks a name suffix from the avatar's height type.
 */
using System.Collections;
using UnityEngine;
using System.Collections.Generic;
using Valdezo.Data;
using Valdezo.Data.AvatarIdCharacterModelInfomationData;

namespace Valdezo.Utility
{
    public static class AssetBundlePathUtility
    {
        #region -	Public Methods	-
        /// <summary>
        /// Each of the four known habitus types maps to its own AssetBundleURLConst value.
        /// </summary>
        public static string GetBodyHabitusString(BodyHabitusType habitusType)
        {
            if (habitusType == BodyHabitusType.First)
            {
                return AssetBundleURLConst.Instatnce.BodyType01;
            }
            else if (habitusType == BodyHabitusType.Second)
            {
                return AssetBundleURLConst.Instatnce.BodyType02;
            }
            else if (habitusType == BodyHabitusType.Third)
            {
                return AssetBundleURLConst.Instatnce.BodyType03;
            }
            else if (habitusType == BodyHabitusType.Fourth)
            {
                return AssetBundleURLConst.Instatnce.BodyType04;
            }
            else
            {
                // Any other value is logged and then falls back to the BodyType02 value, so
                // callers still get a usable suffix.
                Valdezo.Debug.Log.Error("undefined bodyHabitusType");
                return AssetBundleURLConst.Instatnce.BodyType02;
            }
        }

        /// <summary>
        /// A non-empty costume part is returned unchanged; null or empty falls back to the normal
        /// head bundle name.
        /// </summary>
        public static string GetHeadModelPath(AvatarIdCharacterModelInfomation avatarModelInfomation, string headCostumePathPart)
        {
            string result = string.Empty;

            //衣装用の頭をロードする場合はここで返る
            if (!string.IsNullOrEmpty(headCostumePathPart))
            {
                result = headCostumePathPart;
            }
            //ノーマルの頭をロードする場合はここで返る
            else
            {
                result = AssetBundleURLConst.Instatnce.GetNormalHeadAssetBundleName(avatarModelInfomation);
            }
            return result;
        }

        public static string GetBodyModelPath(AvatarIdCharacterModelInfomation avatarModelInfomation, string bodyCostumePath)
        {
            string result = string.Empty;

            //衣装用の体をロードする場合はここで返る
            if (!string.IsNullOrEmpty(bodyCostumePath) && !bodyCostumePath.Contains("_unf_"))
            {
                // Unlike head and shoe, the costume value here is only a prefix: a First-type
                // avatar gets bodyCostumePath followed by the BodyType01 value. Paths containing
                // "_unf_" take the normal body, the same as null or empty.
                result = bodyCostumePath + GetBodyHabitusString(avatarModelInfomation.bodyHabitusType_);
            }
            //ノーマルの体をロードする場合はここで返る
            else
            {
                result = AssetBundleURLConst.Instatnce.GetNormalBodyAssetBundleName(avatarModelInfomation);
            }
            return result;
        }

        /// <summary>
        /// Same rule as the head: a non-empty costume part wins, otherwise the normal shoe bundle
        /// name is used.
        /// </summary>
        public static string GetShoeModelPath(AvatarIdCharacterModelInfomation avatarModelInfomation, string shoeCostumePathPart)
        {
            string result = string.Empty;

            //衣装用の靴をロードする場合はここで返る
            if (!string.IsNullOrEmpty(shoeCostumePathPart))
            {
                result = shoeCostumePathPart;
            }
            //ノーマルの靴をロードする場合はここで返る
            else
            {
                result = AssetBundleURLConst.Instatnce.GetNormalShoeAsssetBundleName(avatarModelInfomation);
            }
            return result;
        }

        /// <summary>
        /// Runs as a coroutine, handling one accessory at a time and yielding frames while each
        /// download is pending. A null loader or an empty accessory list ends it at once.
        /// </summary>
        public static IEnumerator GetAccessoryMaodelPathsInCostumeInfomationLoader(Valdezo.Data.CostumeModelInfomation.CostumeModelInfomationLoader costumeInfoLoader)
        {
            if (costumeInfoLoader != null)
            {
                if (costumeInfoLoader.CostumeModelInfo.accesoryList_.Count > 0)
                {
                    int acceUrlIndex = 0;
                    for (acceUrlIndex = 0; acceUrlIndex < costumeInfoLoader.CostumeModelInfo.accesoryList_.Count; acceUrlIndex++)
                    {
                        string result = string.Empty;
                        // Either callback sets this flag, so the wait below ends on failure as
                        // well as on success.
                        bool isLoadEnd = false;

                        // Downloads from the accessory's current assetBundleUrl_ with the NONE
                        // costume position.
                        Singleton<AssetDownloadManager>.Instance.GetCSVFile(
                            (x) =>
                        {
                            result = ConvertUtility.ConvertByteToStringEncode(x);
                            isLoadEnd = true;
                        }
                            , () =>
                        {
                            isLoadEnd = true;
                        }
                            , CSVFormat.CostumeCSVs
                            , costumeInfoLoader.CostumeModelInfo.accesoryList_[acceUrlIndex].assetBundleUrl_
                            , CostumePositionConverter.ConvertCostumePositionToInt(CostumePosition.NONE)
                            );

                        while (isLoadEnd == false)
                        {
                            yield return null;
                        }

                        // A failed download leaves result empty, so that entry keeps its old
                        // values and the loop moves to the next index.
                        if (string.IsNullOrEmpty(result))
                        {
                            continue;
                        }

                        // Only the first row of the parsed CSV is read.
                        Valdezo.Data.CostumeModelInfomation.CostumeAccesoryImfomation tempAcceInfo = costumeInfoLoader.CreateAccesoryImfomationFromCSVColumn(CsvUtility.CsvToList(result)[0]);
                        costumeInfoLoader.CostumeModelInfo.accesoryList_[acceUrlIndex].accesoryId_ = tempAcceInfo.accesoryId_;
                        costumeInfoLoader.CostumeModelInfo.accesoryList_[acceUrlIndex].assetBundleName_ = tempAcceInfo.assetBundleName_;
                        // The URL is overwritten as well, so a later run over the same loader
                        // downloads from the new URL.
                        costumeInfoLoader.CostumeModelInfo.accesoryList_[acceUrlIndex].assetBundleUrl_ = tempAcceInfo.assetBundleUrl_;
                    }
                }
            }
        }

        /// <summary>
        /// Height First gives "_low" and Fifth gives "_high". Fourth gives "_high" only with
        /// FullComboClear, so Fourth with the default Other gives an empty string, as do all other
        /// heights.
        /// </summary>
        public static string GetCameraTypePreffix(AvatarIdCharacterModelInfomation avatarInfomation, AssetBundleCameraType asbCameraType = AssetBundleCameraType.Other)
        {
            //小さい場合
            if (avatarInfomation.bodyHeightType_ == BodyHeightType.First)
            {
                return "_low";
            }
            //大きい場合
            else if (avatarInfomation.bodyHeightType_ == BodyHeightType.Fifth)
            {
                return "_high";
            }
            else if (avatarInfomation.bodyHeightType_ == BodyHeightType.Fourth && asbCameraType == AssetBundleCameraType.FullComboClear)
            {
                return "_high";
            }
            return string.Empty;
        }
        #endregion
    }
}
