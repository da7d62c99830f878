/*
 * Maps a MasterMission's integer Type to a GiftItemType; a null mission logs an error and gives
 * None.
 */
namespace Valdezo.Utility
{
    public static class ConvertMasterMission
    {
        public static GiftItemType ConvertItemType(this MasterMission data)
        {
            if (data == null)
            {
                Debug.Log.Error("Not Found MasterMission");
                return GiftItemType.None;
            }

            return GiftItemTypeConverter.ConvertGiftItemTypeFromInt(data.Type);
        }
    }
}
