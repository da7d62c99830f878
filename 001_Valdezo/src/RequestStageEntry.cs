/// <summary>
/// Request payload for entering a stage: play type and IDs, music and difficulty, avatar with head,
/// body and foot costumes, card list, guest choice, play rate and drop settings.
/// </summary>
public class RequestStageEntry : RequestBase
{
    public int PlayType;
    public int PlayId;
    public int MusicId;
    public int Difficulty;
    public string PlayerAvatarId;
    public string HeadPlayerCostumeId;
    public string BodyPlayerCostumeId;
    public string FootPlayerCostumeId;
    public string[] PlayerCardIdList;
    public string GuestPlayerCode;
    public int GuestSupportCardId;
    public int GuestIsFriend;
    public int PlayRate;
    public int LessonTimeNoticeId;
    public int ClearDropType;
    public int ClearDropId;
}
