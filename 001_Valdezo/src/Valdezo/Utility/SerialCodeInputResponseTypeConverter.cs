/*
 * Casts an integer to SerialCodeInputResponseType only when the enum defines that value; any other
 * integer gives None.
 */
using System;

namespace Valdezo.Utility
{
    public class SerialCodeInputResponseTypeConverter
    {
        #region enumMethod
        public static SerialCodeInputResponseType ConvertFromInt(int id)
        {
            if (Enum.IsDefined(typeof(SerialCodeInputResponseType), id))
            {
                return (SerialCodeInputResponseType)id;
            }

            return SerialCodeInputResponseType.None;
        }
        #endregion
    }
}
