/*
 * Gives display strings for a mission's reward: the gift name and the caption for its amount. Both
 * are looked up through GiftItemTypeConverter from the item type that ConvertItemType derives from
 * the mission's Type.
 */
namespace Valdezo.Utility
{
    public static class ExtensionMasterMission
    {
        /// <summary>
        /// ギフト名を返す
        /// </summary>
        /// <param name="data"></param>
        /// <returns></returns>
        public static string GetGiftText(this MasterMission data)
        {
            // Null is caught here and returns the literal Error!, so ConvertItemType's error log
            // never fires for these calls.
            if (data == null)
            {
                return "Error!";
            }

            return GiftItemTypeConverter.ConvertNameFromGiftItemType(data.ConvertItemType());
        }

        /// <summary>
        /// ギフト獲得時の数値名を返す
        /// </summary>
        /// <param name="data"></param>
        /// <returns></returns>
        public static string GetGiftNumCaption(this MasterMission data)
        {
            if (data == null)
            {
                return "Error!";
            }

            return GiftItemTypeConverter.ConvertNumCaptionFromGiftItemType(data.ConvertItemType());
        }
    }
}
