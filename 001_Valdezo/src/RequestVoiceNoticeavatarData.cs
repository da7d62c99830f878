/// <summary>
/// Plain data entry pairing a player avatar and avatar ID with voice numbers.
/// </summary>
public class RequestVoiceNoticeavatarData
{
    public string PlayerAvatarId = null;
    public int AvatarId;
    public int[] VoiceNoList = null;
}
