namespace Valdezo.Scene.FirstDownloadScene
{
    /// <summary>
    /// 初回ダウンロードシーン
    /// </summary>
    public class FirstDownloadScene : ValdezoSceneManagerBase
    {
    }
}
