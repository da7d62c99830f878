namespace Valdezo.Scene.CampaignAct
{
    /// <summary>
    /// Adds no members; all behaviour comes from ValdezoSceneManagerBase.
    /// </summary>
    public class CampaignActSceneManager : ValdezoSceneManagerBase
    {
    }
}
