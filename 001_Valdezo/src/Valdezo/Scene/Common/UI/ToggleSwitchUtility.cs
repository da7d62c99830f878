/*
 * Extension methods over a list of switches: set one up and add it, find the first switch with a
 * given group id, and set that switch's state.
 */
using System;
using System.Collections.Generic;

using Valdezo.Debug;

namespace Valdezo.Scene.Common.UI
{
    /// <summary>
    /// トグルスイッチのユーティリティ
    /// </summary>
    public static class ToggleSwitchUtility
    {
        /// <summary>
        /// ToggleをSetUpして登録
        /// </summary>
        public static void AddWithSetUp(this List<ToggleSwitch> toggleList, ToggleSwitch setToggle, int setGroupId, bool setState, Action<ToggleSwitch> setChangeAction)
        {
            // A null switch is logged and left out of the list.
            if (setToggle == null)
            {
                Valdezo.Debug.Log.Error("ToggleSwitchUtility.AddWithSetUp() Log : setToggle is null.(setGroupId : " + setGroupId + ", setState : " + setState + ")");
                return;
            }

            setToggle.SetUp(setGroupId, setState, setChangeAction);
            toggleList.Add(setToggle);
        }

        /// <summary>
        /// GroupIdで変更する
        /// </summary>
        public static bool ChangeInGroupId(this List<ToggleSwitch> toggleList, int targetGroupId, bool isSetState)
        {
            // Only the first switch with the id changes; Change does not call that switch's
            // callback.
            var toggle = toggleList.FindByGroupID(targetGroupId);
            if (toggle == null)
            {
                return false;
            }

            toggle.Change(isSetState);
            return true;
        }

        /// <summary>
        /// GroupIdでToggle取得
        /// </summary>
        public static ToggleSwitch FindByGroupID(this List<ToggleSwitch> toggleList, int targetGroupId)
        {
            // A null list gives null instead of throwing, so ChangeInGroupId then returns false.
            if (toggleList == null)
            {
                return null;
            }

            foreach (var toggle in toggleList)
            {
                // Null entries are logged and skipped, not removed from the list.
                if (toggle == null)
                {
                    Valdezo.Debug.Log.Error("ToggleSwitchUtility.FindByGroupID() Log : child in toggleList is null.(GroupId : " + targetGroupId + ")");
                    continue;
                }

                if (toggle.GroupId_ != targetGroupId)
                {
                    continue;
                }

                // The first match in list order wins, so switches that share an id after the first
                // are never returned.
                return toggle;
            }

            return null;
        }
    }
}
