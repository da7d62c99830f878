namespace isotope
{
    /// <summary>
    /// One asset bundle listed in AssetBundleManageData.
    /// </summary>
    [System.Serializable]
    public class AssetBundleData
    {
        public string name;
    }
}
