/*
 * Turns an integer read from CSV data into a LoginBonusType, keeping only values that match one of
 * five listed members.
 */
using Valdezo.Debug;

namespace Valdezo.Utility
{
    /// <summary>
    /// CSVで使用している数値をLoginBonusTypeに変換するConverter
    /// </summary>
    /// <remarks>
    /// CSVでは文字列の○○Typeが数値として定義されている。 これをLoginBonusTypeとしてリテラルで使えるようにする。
    /// そのために文字列→列挙型への変換を行うクラス群を作成する。
    /// 新たに○○Typeを作成するたびに同様のクラスを作っておく
    /// </remarks>
    public class LoginBonusTypeConverter
    {
        #region enumMethod

        /// <summary>
        /// 数値から変換
        /// </summary>
        /// <param name="id">enumの内容</param>
        /// <returns>変換結果</returns>
        public static LoginBonusType ConvertLoginBonusTypeFromInt(int id)
        {
            // Each case compares against the enum's own numeric value, so a listed id comes back
            // as the member with that value.
            switch (id)
            {
            case (int)LoginBonusType.Beginner: return LoginBonusType.Beginner;                                 //新規ログインボーナス
            case (int)LoginBonusType.DownloadAnniversary: return LoginBonusType.DownloadAnniversary;           //ダウンロード記念ログインボーナス
            case (int)LoginBonusType.Attend: return LoginBonusType.Attend;                                     // 新規ログインボーナス(アテンドを追加)
            case (int)LoginBonusType.LeaderAnniversary: return LoginBonusType.LeaderAnniversary;               //リーダー交代
            case (int)LoginBonusType.GenericCampaign: return LoginBonusType.GenericCampaign;                   //汎用キャンペーン
            // Any other id, including one that matches an unlisted LoginBonusType member, gives
            // None rather than an unchecked cast.
            default: return LoginBonusType.None;                                                               //指定なし
            }
        }

        #endregion
    }
}
