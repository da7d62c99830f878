/*
 * Record of one costume: its master ID, its asset bundle location and the accessories that go with
 * it.
 */
using System.Collections.Generic;

namespace Valdezo.Data.CostumeModelInfomation
{
    /// <summary>
    /// コスチュームモデルの情報 (one row of the costume CSV: id, URL, name, accessory URLs).
    /// </summary>
    public class CostumeModelInfomation
    {
        public int masterCostumeId_;
        public string assetBundleUrl_;
        public string assetBundleName_;
        public List<CostumeAccesoryImfomation> accesoryList_;

        public CostumeModelInfomation()
        {
        }

        /// <summary>
        /// The copy builds a new list holding a new copy of each accessory, so editing the copy
        /// leaves the source untouched. The source's accessoryList_ must not be null, or the
        /// foreach throws.
        /// </summary>
        public CostumeModelInfomation(CostumeModelInfomation copy)
        {
            masterCostumeId_ = copy.masterCostumeId_;
            assetBundleUrl_ = copy.assetBundleUrl_;
            assetBundleName_ = copy.assetBundleName_;
            accesoryList_ = new List<CostumeAccesoryImfomation>();
            foreach (CostumeAccesoryImfomation accesory in copy.accesoryList_)
            {
                accesoryList_.Add(new CostumeAccesoryImfomation(accesory));
            }
        }
    }
}
