/// <summary>
/// Request payload naming one player card, its card ID and a voice number.
/// </summary>
public class RequestVoiceNoticecard : RequestBase
{
    public string PlayerCardId;
    public int CardId;
    public int CardVoiceNo;
}
