/// <summary>
/// Request payload carrying only a StageEntryId on top of RequestUserBase.
/// </summary>
public class RequestStageContinue : RequestUserBase
{
    public string StageEntryId;
}
