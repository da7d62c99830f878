/// <summary>
/// Request payload holding an array of RequestVoiceNoticeavatarData entries, null until assigned.
/// </summary>
public class RequestVoiceNoticeavatarlistForServerRequest : RequestBase
{
    public RequestVoiceNoticeavatarData[] AvatarVoiceNoticeList = null;
}
