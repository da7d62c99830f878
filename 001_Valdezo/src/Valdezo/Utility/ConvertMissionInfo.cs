/*
 * Maps the Status integer held in a PlayerMissionInfo's nested MissionInfo to a MissionStatusType,
 * returning None after logging when the wrapper is null.
 */
namespace Valdezo.Utility
{
    public static class ConvertMissionInfo
    {
        public static MissionStatusType ConvertMissionStatusType(this PlayerMissionInfo missionInfo)
        {
            if (missionInfo == null)
            {
                Debug.Log.Error("Not Found MissionInfo");
                return MissionStatusType.None;
            }

            // Only the wrapper is null-checked; the nested MissionInfo must be set.
            return MissionStatusTypeConverter.ConvertMissionStatusTypeFromInt(missionInfo.MissionInfo.Status);
        }
    }
}
