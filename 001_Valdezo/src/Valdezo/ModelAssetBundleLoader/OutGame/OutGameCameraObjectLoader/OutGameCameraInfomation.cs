namespace Valdezo.ModelAssetBundleLoader.OutGame.OutGameCameraObjectLoader
{
    /// <summary>
    /// アウトゲームカメラの情報 (one row of the gacha camera CSV). A struct, so a copy can take
    /// quality suffixes without changing the stored one.
    /// </summary>
    public struct OutGameCameraInfomation
    {
        public int cameraId_;
        public string urlAssetName_;
        public string gameObjectAssetName_;
        public string controllerAssetName_;
    }
}
