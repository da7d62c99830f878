using System;
using System.Collections.Generic;
using Valdezo.Utility;

namespace Valdezo.Data.AvatarIdCharacterModelInfomationData
{
    /// <summary>
    /// アバターのコライダー情報.
    /// One CSV each for head, body and shoes; a row is one collider (center xyz, size xyz, then the
    /// path of its parent object).
    /// </summary>
    public class ModelColiderInfomations
    {
        private static ModelColiderInfomations instance_;

        public List<string[]> headColiderCSVStrList_ = new List<string[]>();
        public List<string[]> bodyColiderCSVStrList1_ = new List<string[]>();
        public List<string[]> shoeColiderCSVStrList_ = new List<string[]>();

        public static ModelColiderInfomations Instance
        {
            get
            {
                if (instance_ == null)
                {
                    instance_ = new ModelColiderInfomations();
                }
                return instance_;
            }
        }

        /// <summary>3つのCSVを読み込む. endAction runs once all three have ended, loaded or not.</summary>
        public void Initialize(Action endAction)
        {
            load(CSVFormat.AvatarColiderHead, x => headColiderCSVStrList_ = x, () =>
                load(CSVFormat.AvatarColiderBody, x => bodyColiderCSVStrList1_ = x, () =>
                    load(CSVFormat.AvatarColiderShoe, x => shoeColiderCSVStrList_ = x, endAction)));
        }

        private static void load(CSVFormat format, Action<List<string[]>> setList, Action nextAction)
        {
            Singleton<AssetDownloadManager>.Instance.GetCSVRows(setList, nextAction, format, "1");
        }
    }
}
