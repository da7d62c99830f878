/*
 * Holds the background and music settings for a login bonus screen: an optional image ID, a blur
 * flag, and separate evening and night BGM names. The constructor defaults these to null, false,
 * null and null.
 */
namespace Valdezo.Scene.LoginBonus
{
    public struct LoginBonusStatus
    {
        public int? BackGroundImageID_;

        public bool IsBackGroundImageBlur_;

        public string BGMNameEvening_;

        public string BGMNameNight_;

        public LoginBonusStatus(int? backGrounfImageID = null, bool isBackGroundImageBlur = false, string bgmNameEvening = null, string bgmNameNight = null)
        {
            this.BackGroundImageID_ = backGrounfImageID;
            this.IsBackGroundImageBlur_ = isBackGroundImageBlur;
            this.BGMNameEvening_ = bgmNameEvening;
            this.BGMNameNight_ = bgmNameNight;
        }
    }
}
