/// <summary>
/// Request payload naming one avatar, by player and base ID, and a voice number.
/// </summary>
public class RequestVoiceNoticeavatar : RequestBase
{
    public string PlayerAvatarId;
    public int AvatarId;
    public int AvatarVoiceNo;
}
