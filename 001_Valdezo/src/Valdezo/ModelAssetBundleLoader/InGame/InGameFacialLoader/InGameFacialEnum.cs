namespace Valdezo.ModelAssetBundleLoader.InGame.InGameFacialLoader
{
    /// <summary>
    /// 表情の読み込み方 (InGameMusicInfomation の facialType_)
    /// </summary>
    public static class InGameFacialEnum
    {
        public enum InGameFacialLoadType : int
        {
            /// <summary>表情のアセットだけを読む</summary>
            ContainAll = 0,
            /// <summary>表情レイヤーの ScriptableObject を使う</summary>
            UseFacialLayerScriptableObject = 1,
        }
    }
}
