/*
 * Keeps the costume choice for a costume change: two costume keys as strings plus a scroll offset,
 * which other code sets and reads. GetTargetCostumeId and GetDefaultCostumeId each turn their key
 * into a numeric costume id through FindData.GetPlayerCostumeInfo. SetSchool clears the target key
 * to an empty string.
 */
using UnityEngine;
using Valdezo.Utility;


namespace Valdezo.Scene.FormUnit
{
    /// <summary>
    /// 着替え切り替え対象格納クラス
    /// </summary>
    public class ChangeCostumeTargetData
    {
        public string TargetCostumeId_
        {
            get;
            set;
        }
        public string DefaultCostumeId_
        {
            get;
            set;
        }
        public float ScrollOffset_
        {
            get;
            set;
        }
        public void SetSchool()
        {
            TargetCostumeId_ = string.Empty;
        }
        public int GetTargetCostumeId()
        {
            var playerCostumeInfo = FindData.GetPlayerCostumeInfo(TargetCostumeId_);
            if (playerCostumeInfo != null)
            {
                return playerCostumeInfo.CostumeInfo.CostumeId;
            }
            // A key for which FindData returns no player costume info yields 0 rather than a
            // costume id.
            return 0;
        }
        public int GetDefaultCostumeId()
        {
            var playerCostumeInfo = FindData.GetPlayerCostumeInfo(DefaultCostumeId_);
            if (playerCostumeInfo != null)
            {
                return playerCostumeInfo.CostumeInfo.CostumeId;
            }
            return 0;
        }
    }
}
