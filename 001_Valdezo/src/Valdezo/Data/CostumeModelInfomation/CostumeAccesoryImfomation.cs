/*
 * Plain record of one accessory's ID and asset bundle location. The copy constructor duplicates it
 * field by field, and CostumeModelInfomation uses that to give each copied costume its own
 * accessory objects.
 */
namespace Valdezo.Data.CostumeModelInfomation
{
    /// <summary>
    /// コスチュームアクセサリーのモデル情報 (one row of the accessory CSV).
    /// </summary>
    public class CostumeAccesoryImfomation
    {
        public int accesoryId_;
        public string assetBundleUrl_;
        public string assetBundleName_;

        public CostumeAccesoryImfomation()
        {
        }

        public CostumeAccesoryImfomation(CostumeAccesoryImfomation copy)
        {
            accesoryId_ = copy.accesoryId_;
            assetBundleUrl_ = copy.assetBundleUrl_;
            assetBundleName_ = copy.assetBundleName_;
        }
    }
}
