using System;
using System.Collections.Generic;

/// <summary>
/// A replay of one play: who played with which unit, the result and every note, skill and blow in
/// time order. The ghost event sends a rival's replay packed; the game records its own.
/// </summary>
[Serializable]
public class GhostData
{
    public string userNickName;
    public int userLevel;
    public int avatarMasterId;
    public CostumeInfo headCostumeInfo;
    public CostumeInfo bodyCostumeInfo;
    public CostumeInfo footCostumeInfo;
    public string leftPlayerCostumeId;
    public string rightPlayerCostumeId;
    public CardInfo girlLeaderCardInfo;
    public CardInfo girl1CardInfo;
    public CardInfo girl2CardInfo;
    public CardInfo girl3CardInfo;
    public CardInfo girl4CardInfo;
    public CardInfo girl5CardInfo;
    public CardInfo girl6CardInfo;
    public CardInfo girlGuestCardInfo;
    public int performance_;
    public int maxScore;
    public int maxCombo;
    public int perfectCount_;
    public int greatCount_;
    public int goodCount_;
    public int badCount_;
    public int missCount_;
    public int mirrorBonusRate_;
    public List<NoteGhostData> normalNoteList = new List<NoteGhostData>();
    public List<NoteGhostData> longFlontNoteList = new List<NoteGhostData>();
    public List<NoteGhostData> longAfterNoteList = new List<NoteGhostData>();
    public List<SkillGhostData> skillList = new List<SkillGhostData>();
    public List<BlowGhostData> blowList = new List<BlowGhostData>();
}
