/// <summary>
/// StartMenu -> GameManager (- PrepareGame - GameNormalScene) - GameManager 渡用データ
/// </summary>
[System.Serializable]
public class ReplayData
{
    /// <summary>
    /// 仮の中身 StartMenu -> GameManager に渡すもの
    /// </summary>
    public int Test;
}
