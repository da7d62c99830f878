/*
 * Carries the settings for starting an in-game session as one Unity-serializable object: a music
 * id, difficulty, play type, deck and guest data, avatar and costume ids, and several numeric ids
 * and flags. Each value sits in a private serialized field behind a plain get/set property. The
 * parameterless constructor calls Initialize to put every field at its default. The
 * sixteen-argument constructor and Set both overwrite all sixteen fields at once, so one call
 * fully replaces the object's state.
 */
using System;
using UnityEngine;
using Valdezo.Scene.Common.UI;
using Valdezo.Utility;

namespace Valdezo.Utility
{
    /// <summary>
    /// Play is pinned to 0 and the rest count up from it, so Debug is 1 and TestPlay is 5. Unity
    /// stores enum fields as their integer values, so inserting or reordering members changes how
    /// saved data reads back.
    /// </summary>
    public enum InGameType
    {
        Play = 0,
        Debug,
        Ghost,
        Marathon,
        Soul,
        TestPlay
    }
}

/// <summary>
/// The class-level Serializable attribute, together with SerializeField on each private field, lets
/// Unity save and inspect the values while other code goes through the properties.
/// </summary>
[System.Serializable]
public class InGamePrepareData
{
    [SerializeField]
    private int musicId_;
    /// <summary>
    /// Every property reads or writes its backing field directly, with no checks, so any value,
    /// including null or negative ids, is accepted.
    /// </summary>
    public int MusicId_
    {
        get { return musicId_; }
        set { musicId_ = value; }
    }

    [SerializeField]
    private int difficulty_;
    public int Difficulty_
    {
        get { return difficulty_; }
        set { difficulty_ = value; }
    }

    [SerializeField]
    private PlayType playType_;
    public PlayType PlayType_
    {
        get { return playType_; }
        set { playType_ = value; }
    }

    [SerializeField]
    private DeckInfo deckInfo_;
    public DeckInfo DeckInfo_
    {
        get { return deckInfo_; }
        set { deckInfo_ = value; }
    }

    [SerializeField]
    private StageGuestInfo stageGuestInfo_;
    public StageGuestInfo StageGuestInfo_
    {
        get { return stageGuestInfo_; }
        set { stageGuestInfo_ = value; }
    }

    [SerializeField]
    private string playerAvatarId_;
    public string PlayerAvatarId_
    {
        get { return playerAvatarId_; }
        set { playerAvatarId_ = value; }
    }

    [SerializeField]
    private string leftPlayerCostumeId_;
    public string LeftPlayerCostumeId_
    {
        get { return leftPlayerCostumeId_; }
        set { leftPlayerCostumeId_ = value; }
    }

    [SerializeField]
    private string rightPlayerCostumeId_;
    public string RightPlayerCostumeId_
    {
        get { return rightPlayerCostumeId_; }
        set { rightPlayerCostumeId_ = value; }
    }

    [SerializeField]
    private bool isAutoBlow_;
    public bool IsAutoBlow_
    {
        get { return isAutoBlow_; }
        set { isAutoBlow_ = value; }
    }

    [SerializeField]
    private Valdezo.Scene.InGame.GameType gameType_;
    public Valdezo.Scene.InGame.GameType GameType_
    {
        get { return gameType_; }
        set { gameType_ = value; }
    }

    [SerializeField]
    private int eventId_;
    public int EventId_
    {
        get { return eventId_; }
        set { eventId_ = value; }
    }

    [SerializeField]
    private InGameType ingameType_;
    public InGameType InGameType_
    {
        get { return ingameType_; }
        set { ingameType_ = value; }
    }

    [SerializeField]
    private int playRate_;
    public int PlayRate_
    {
        get { return playRate_; }
        set { playRate_ = value; }
    }

    [SerializeField]
    private int lessonTimeNoticeId_;
    public int LessonTimeNoticeId_
    {
        get { return lessonTimeNoticeId_; }
        set { lessonTimeNoticeId_ = value; }
    }

    [SerializeField]
    private int clearDropType_;
    public int ClearDropType_
    {
        get { return clearDropType_; }
        set { clearDropType_ = value; }
    }

    [SerializeField]
    private int clearDropId_;
    public int ClearDropId_
    {
        get { return clearDropId_; }
        set { clearDropId_ = value; }
    }

    /// <summary>
    /// Runs Initialize rather than relying on the runtime's zero defaults, because playType_ and
    /// playRate_ start at non-zero values.
    /// </summary>
    public InGamePrepareData()
    {
        Initialize();
    }

    public InGamePrepareData(int musicId, int difficulty, PlayType playType, DeckInfo deckInfo,
                         StageGuestInfo stageGuestInfo, string playerAvatarId, string leftPlayerCostumeId, string rightPlayerCostumeId, bool isAutoBlow,
                         Valdezo.Scene.InGame.GameType gameType, int eventId, InGameType inGameType, int playRate, int lessonTimeNoticeId, int clearDropType, int clearDropId)
    {
        musicId_ = musicId;
        difficulty_ = difficulty;
        playType_ = playType;
        deckInfo_ = deckInfo;
        stageGuestInfo_ = stageGuestInfo;
        playerAvatarId_ = playerAvatarId;
        leftPlayerCostumeId_ = leftPlayerCostumeId;
        rightPlayerCostumeId_ = rightPlayerCostumeId;
        isAutoBlow_ = isAutoBlow;
        // These three go through their properties while the rest write fields directly; the
        // properties only pass values through, so the result is the same.
        GameType_ = gameType;
        EventId_ = eventId;
        InGameType_ = inGameType;
        playRate_ = playRate;
        lessonTimeNoticeId_ = lessonTimeNoticeId;
        clearDropType_ = clearDropType;
        clearDropId_ = clearDropId;
    }

    /// <summary>
    /// Resets every field: numbers to 0, references and strings to null, the flag to false, and the
    /// enums to PlayType.None, NormalPlay and Play. It can be called again to clear an instance for
    /// reuse.
    /// </summary>
    public void Initialize()
    {
        musicId_ = 0;
        difficulty_ = 0;
        playType_ = PlayType.None;
        deckInfo_ = null;
        stageGuestInfo_ = null;
        playerAvatarId_ = null;
        leftPlayerCostumeId_ = null;
        rightPlayerCostumeId_ = null;
        isAutoBlow_ = false;
        GameType_ = Valdezo.Scene.InGame.GameType.NormalPlay;
        eventId_ = 0;
        ingameType_ = InGameType.Play;
        // The only numeric field whose default is not 0.
        playRate_ = 1;
        lessonTimeNoticeId_ = 0;
        clearDropType_ = 0;
        clearDropId_ = 0;
    }

    /// <summary>
    /// Takes the same arguments in the same order as the full constructor and assigns each one
    /// unchanged. The deck and guest info are reference types, as Initialize sets them to null, so
    /// the object keeps the caller's instances rather than copies.
    /// </summary>
    public void Set(
            int musicId, int difficulty, PlayType playType, DeckInfo deckInfo, StageGuestInfo stageGuestInfo,
            string playerAvatarId, string leftPlayerCostumeId, string rightPlayerCostumeId, bool isAutoBlow,
            Valdezo.Scene.InGame.GameType gameType, int eventId, InGameType inGameType, int playRate, int lessonTimeNoticeId, int clearDropType, int clearDropId)
    {

        musicId_ = musicId;
        difficulty_ = difficulty;
        playType_ = playType;
        deckInfo_ = deckInfo;
        stageGuestInfo_ = stageGuestInfo;
        playerAvatarId_ = playerAvatarId;
        leftPlayerCostumeId_ = leftPlayerCostumeId;
        rightPlayerCostumeId_ = rightPlayerCostumeId;
        isAutoBlow_ = isAutoBlow;
        gameType_ = gameType;
        eventId_ = eventId;
        ingameType_ = inGameType;
        playRate_ = playRate;
        lessonTimeNoticeId_ = lessonTimeNoticeId;
        clearDropType_ = clearDropType;
        clearDropId_ = clearDropId;
    }
}
