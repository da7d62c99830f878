using Valdezo.Scene;

/// <summary>
/// ゴーストチャレンジ用のランキングシーン
/// </summary>
public class EventGhostRankingScene : ValdezoSceneManagerBase
{
}
