/*
 * Turns sort conditions and order types into localized strings, using " - " when no condition
 * entry exists.
 */
using UnityEngine;

using Valdezo.Utility;

namespace Valdezo.Dialog.Sort
{
    // ソート条件の定義.
    public class SorterCondition : MonoBehaviour
    {
        public string GetConditionMessage(SortCondition condition) {
            var rt = Localization.Get("GirlStatus_" + condition);

            // The method treats a result that still contains its own key prefix as a missing entry
            // and returns " - ".
            if (0 <= rt.IndexOf ("GirlStatus_")) {
                return " - ";
            } else {
                return rt;
            }
        }

        public string GetOrderMessage(SortOrderType orderType, string key) {
            return Localization.Get("Order_" + orderType + key);
        }
    }
}
