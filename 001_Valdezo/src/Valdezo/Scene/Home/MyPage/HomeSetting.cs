/*
 * Keeps the home screen type in the user preferences. GetHomeType reads the stored integer and
 * falls back to Home_3d when it is not a defined HomeType or is Invalid. It then writes the result
 * back, and SetHomeTypeAndSave saves only when the value actually changes. ToggleHomeType flips
 * between 2d and 3d and also sets the flag that stops the shine effect. SendLog reports 0 for 3d
 * and 1 for 2d.
 */
using System.Collections;

namespace Valdezo.Scene.Home.MyPage
{
    /// <summary>
    /// ホーム設定.
    /// </summary>
    public class HomeSetting
    {
        /// <summary>
        /// 現在のホームタイプ取得.
        /// </summary>
        /// <returns>ホームタイプ.</returns>
        public static HomeType GetHomeType()
        {
            HomeType type = HomeType.Invalid;
            // Example: a stored 99 that is not a HomeType value leaves type Invalid, which becomes
            // Home_3d and is saved back.
            if (System.Enum.IsDefined(typeof(HomeType), Valdezo.Data.DataManager.UserPreference.HomeType))
            {
                type = (HomeType)Valdezo.Data.DataManager.UserPreference.HomeType;
            }
            if (type == HomeType.Invalid)
            {
                type = HomeType.Home_3d;
            }

            SetHomeTypeAndSave(type);

            return type;
        }

        /// <summary>
        /// ホームタイプを設定して保存.
        /// </summary>
        /// <param name="homeType">設定するホームタイプ.</param>
        public static void SetHomeTypeAndSave(HomeType homeType)
        {
            if ((int)homeType != Valdezo.Data.DataManager.UserPreference.HomeType)
            {
                // 変更で保存.
                Valdezo.Data.DataManager.UserPreference.HomeType = (int)homeType;
                // Saves the whole preference object, so fields changed beforehand, such as the
                // shine flag set in ToggleHomeType, are written with it.
                Valdezo.Utility.UserPreferenceUtility.Save(Valdezo.Data.DataManager.UserPreference);
            }
        }

        /// <summary>
        /// ホームタイプの切り替え.
        /// </summary>
        public static void ToggleHomeType()
        {
            HomeType homeType = GetHomeType();
            if (homeType == HomeType.Home_2d)
            {
                homeType = HomeType.Home_3d;
            }
            else if (homeType == HomeType.Home_3d)
            {
                homeType = HomeType.Home_2d;
            }

            // シャインエフェクトを再生しない
            Valdezo.Data.DataManager.UserPreference.IsCHangedHomeButton = true;

            // The shine flag is set before this call so the same save stores it whenever the type
            // changes.
            SetHomeTypeAndSave(homeType);
        }

        /// <summary>
        /// ログ送信.
        /// </summary>
        /// <param name="homeType">ホームタイプ.</param>
        public static void SendLog(HomeType homeType)
        {
            // 3d:0
            // 2d:1
            int sendType = 0;
            
            // Invalid sends nothing; a HomeType other than Invalid, 3d or 2d is sent as 0.
            if (homeType == HomeType.Invalid)
            {
                // 何もしない
                return;
            }
            else if (homeType == HomeType.Home_3d)
            {
                sendType = 0;
            }
            else if (homeType == HomeType.Home_2d)
            {
                sendType = 1;
            }

            // ログ送信
            Hashtable lgHash = new Hashtable();
            lgHash["display_type"] = sendType;
            Singleton<LogManager>.Instance.SetLog("home_display", lgHash);
        }
    }
}
