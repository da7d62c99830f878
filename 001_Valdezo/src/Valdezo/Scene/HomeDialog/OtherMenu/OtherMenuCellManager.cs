/*
 * Fills a fixed set of menu rows from a list: every row is deactivated first, then row i takes
 * entry i's label and action.
 */
using UnityEngine;
using Valdezo.Utility;
using System.Collections.Generic;
namespace Valdezo.Scene.HomeDialog.OtherMenu
{
    public class OtherMenuCellManager : MonoBehaviour
    {
        [SerializeField]
        private OtherMenuCell[] cells_;

        public void SetData(List<CellDataObject> dataList)
        {
            InitCell();
            int dataCount = dataList.Count;

            // Stops at the shorter of rows and entries: with 8 rows and 10 entries the last two
            // entries are dropped, and with 5 entries rows 6 to 8 stay hidden.
            for (int i = 0; i < cells_.Length; i++)
            {
                if (i >= dataCount)
                {
                    break;
                }
                var tData = dataList[i];
                var tCell = cells_[i];
                tCell.Active(tData.Label_, tData.Action_);
            }
        }

        public void InitCell()
        {
            foreach (var el in cells_)
            {
                el.Deactive();
            }
        }
    }
}
