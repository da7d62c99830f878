namespace Valdezo.Utility
{
    /// <summary>
    /// The cameras of a play.
    /// </summary>
    public enum InGameCameraType : int
    {
        MainCamera = 0,
        StagePreview,
        SR_Left,
        SR_Right,
        Clear,
        FullClear,
        StageClear,
        GameOver,
    }
}
