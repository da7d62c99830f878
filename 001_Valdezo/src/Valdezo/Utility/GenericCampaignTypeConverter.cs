/*
 * Turns an integer read from CSV data into a GenericCampaignType.
 */
using Valdezo.Debug;

namespace Valdezo.Utility
{
    /// <summary>
    /// CSVで使用している数値をGenericCampaignTypeに変換するConverter
    /// </summary>
    /// <remarks>
    /// CSVでは文字列の○○Typeが数値として定義されている。 これをGenericCampaignTypeとしてリテラルで使えるようにする。
    /// そのために文字列→列挙型への変換を行うクラス群を作成する。
    /// 新たに○○Typeを作成するたびに同様のクラスを作っておく
    /// </remarks>
    public class GenericCampaignTypeConverter
    {
        #region enumMethod

        /// <summary>
        /// 数字から変換
        /// </summary>
        /// <param name="id">enumの内容</param>
        /// <returns>変換結果</returns>
        public static GenericCampaignType ConvertGenericCampaignTypeFromInt(int id)
        {
            // Every branch, including the ids that match Christmas and ThirdAnniv, returns
            // Generic, so the result does not depend on id.
            switch (id)
            {
            case (int)GenericCampaignType.Christmas:
                return GenericCampaignType.Generic;           //クリスマスキャンペーン
            case (int)GenericCampaignType.ThirdAnniv:
                return GenericCampaignType.Generic;           // 3ｒｄ Anniversary
            default: return GenericCampaignType.Generic;           //指定なし
            }
        }
        #endregion
    }
}
