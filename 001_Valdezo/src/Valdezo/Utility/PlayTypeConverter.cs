/*
 * Casts an integer to PlayType only when the enum defines that value, and otherwise returns None.
 */
using System;

namespace Valdezo.Utility
{
    public class PlayTypeConverter
    {

        #region enumMethod
        public static PlayType ConvertFromInt(int id)
        {
            if (Enum.IsDefined(typeof(PlayType), id))
            {
                return (PlayType)id;
            }

            return PlayType.None;
        }
        #endregion
    }
}
