/// <summary>
/// Request payload carrying one StoryId on top of RequestUserBase.
/// </summary>
public class RequestStoryNoticestory : RequestUserBase
{
    public int StoryId;
}
