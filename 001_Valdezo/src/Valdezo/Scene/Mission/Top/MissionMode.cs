/*
 * Mode values numbered 0 to 2, unlike MissionMasterType's values 1 and 2.
 */
using Valdezo.Utility;

namespace Valdezo.Scene.Mission.Top
{
    public enum MissionMode:int
    {
        Normal = 0,

        TotalRecode = 1,

        AllGotItem = 2,
    }
}
