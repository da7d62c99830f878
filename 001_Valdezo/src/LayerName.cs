/// <summary>
/// レイヤー関連定数クラス
/// </summary>
public static class LayerName
{
    // レイヤー定数
    public const int Default = 0;
    /// <summary>
    /// These are Unity layer indices, and each must match the project's layer list; indices 3, 6, 7
    /// and 14 are not named here.
    /// </summary>
    public const int TransparentFX = 1;
    public const int IgnoreRaycast = 2;
    public const int Water = 4;
    public const int UI = 5;
    /// <summary>
    /// Indices 8 and above are Unity user layers, while 0 to 7 are built-in layers.
    /// </summary>
    public const int DanceSceneLayer = 8;
    public const int GameLayer = 9;
    public const int DanceRenderTextureLayer = 10;
    public const int CutIn = 11;
    public const int Button = 12;
    public const int Note = 13;
    public const int OutGameAvatarLayer = 15;
    /// <summary>
    /// This is the highest index here, so its mask is 1 &lt;&lt; 16 = 65536.
    /// </summary>
    public const int RenderTexture = 16;

    // レイヤーマスク定数
    public const int DefaultMask = 1 << LayerName.Default;
    /// <summary>
    /// Each mask sets only the bit of its layer, for example 1 &lt;&lt; 1 = 2 for TransparentFX and
    /// 1 &lt;&lt; 5 = 32 for UI. Masks can be combined with | to cover several layers in one camera
    /// culling mask or raycast filter.
    /// </summary>
    public const int TransparentFXMask = 1 << LayerName.TransparentFX;
    public const int IgnoreRaycastMask = 1 << LayerName.IgnoreRaycast;
    public const int WaterMask = 1 << LayerName.Water;
    public const int UIMask = 1 << LayerName.UI;
    // ダンス画面3Dシーンレイヤー
    public const int DanceSceneLayerMask = 1 << LayerName.DanceSceneLayer;
    // ゲームレイヤー
    public const int GameLayerMask = 1 << LayerName.GameLayer;
    // ダンス画面レンダリングテクスチャレイヤー
    public const int DanceRenderTextureLayerMask = 1 << LayerName.DanceRenderTextureLayer;
    // カットイン表示レイヤー
    public const int CutInMask = 1 << LayerName.CutIn;
    // ボタン表示レイヤー
    public const int ButtonMask = 1 << LayerName.Button;
    // ノート表示レイヤー
    public const int NoteMask = 1 << LayerName.Note;
    // アウトゲームアバター表示レイヤー
    public const int OutGameAvatarLayerMask = 1 << LayerName.OutGameAvatarLayer;
    // レンダリングテクスチャ用のレイヤーマスク
    public const int RenderTextureMask = 1 << LayerName.RenderTexture;
}
