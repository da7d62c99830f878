/// <summary>
/// Request payload reporting a finished stage: the StageEntryId, play settings, avatar and
/// costumes, card and guest choices, continue count, and score statistics such as combo, mirror
/// rate and appeal count.
/// </summary>
public class RequestStageClose : RequestUserBase
{
    public string StageEntryId;
    public int StageResult;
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
    public int ContinueCount;
    public int PlayScore;
    public int PlayCombo;
    public int PlayMirrorRate;
    public int PlayAppealCount;
    public int StageNoteTotal;
}
