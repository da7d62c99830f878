/// <summary>
/// Request payload carrying one EpisodeId on top of RequestUserBase.
/// </summary>
public class RequestStoryNoticeepisode : RequestUserBase
{
    public int EpisodeId;
}
