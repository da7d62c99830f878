/*
 * Extension that turns the integer LoginBonusType stored on a LoginBonusInfo into the
 * LoginBonusType enum, logging an error and returning None when the info is null.
 */
namespace Valdezo.Utility
{
    public static class ConvertLoginBonusInfo
    {
        public static LoginBonusType ConvertLoginBonusType(this LoginBonusInfo loginBonusInfo)
        {
            if (loginBonusInfo == null)
            {
                Debug.Log.Error("Not Found LoginBonusInfo");
                return LoginBonusType.None;
            }

            return LoginBonusTypeConverter.ConvertLoginBonusTypeFromInt(loginBonusInfo.LoginBonusType);
        }
    }
}
