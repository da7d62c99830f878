using System;
using System.Collections.Generic;
using Valdezo.Utility;

namespace Valdezo.CSwing
{
    /// <summary>
    /// ゆれもの設定 (SwingBoneList.csv, one row a swinging bone and its parameters).
    /// </summary>
    public static class CSwingCsv
    {
        /// <summary>Rows of the swing bone list; empty until loaded.</summary>
        public static List<string[]> SwingBoneList { get; private set; }

        static CSwingCsv()
        {
            SwingBoneList = new List<string[]>();
        }

        /// <summary>endAction runs on success and on failure.</summary>
        public static void LoadSwingBoneList(Action endAction)
        {
            Singleton<AssetDownloadManager>.Instance.GetCSVRows(x => SwingBoneList = x, endAction, CSVFormat.SwingBoneList);
        }
    }
}
