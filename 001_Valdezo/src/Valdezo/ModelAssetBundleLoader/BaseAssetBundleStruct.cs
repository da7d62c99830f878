namespace Valdezo.ModelAssetBundleLoader
{
  /// <summary>
  /// assetBundle load parameter.
  /// </summary>
  public struct BaseAssetBundleStruct
  {
    public uint crc_;
    public string urlPart_;

    /// <summary>
    /// full url of assetBundle.
    /// </summary>
    /// <returns></returns>
    public string GetAssetBundleUrl()
    {
      // The full URL is the base URL, then urlPart_, then the extension; crc_ is passed separately
      // to the cached download.
      return AssetBundleURLConst.Instatnce.AssetBundleURL + this.urlPart_ + AssetBundleURLConst.Instatnce.AssetBundleExtension;
    }
  }
}
