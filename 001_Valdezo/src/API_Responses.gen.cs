/*
 * Builds typed, Unity-serializable response objects from decoded server payloads, where each
 * payload is a Dictionary<object, object> whose keys arrive as byte arrays. Every class follows
 * the same pattern. Its constructor turns each key into a string with ConvertUtility, wraps nested
 * dictionaries and object arrays in model classes where the class expects them, and passes each
 * resulting value to the inherited SetProperty under that key. The properties are plain get/set
 * pairs over private [SerializeField] fields, so Unity can serialize the state even though the
 * fields are private. Calling a constructor with no argument skips the loop and leaves every field
 * at its default, 0 or null.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using Valdezo.Utility;

/// <summary>
/// Response model whose array-valued entries become lists of FriendMessageInfo, alongside the
/// player code, a message count and a result value.
/// </summary>
[System.Serializable]
public class ResponseMessageSendfriendmessage : BaseModel<ResponseMessageSendfriendmessage>
{
    #region Variable
    /// <summary>
    /// SerializeField makes Unity serialize this private field; the same attribute on every field
    /// below does the same.
    /// </summary>
    [SerializeField]
    private string playerCode;
    [SerializeField]
    private int friendMessageCount;
    [SerializeField]
    private List<FriendMessageInfo> friendMessageList;
    [SerializeField]
    private int result;
    #endregion Variable


    /// <summary>
    /// Param is optional: null returns at once, so every field keeps its default (0 for ints, null
    /// for the string and the list) until the properties are set by hand.
    /// </summary>
    public ResponseMessageSendfriendmessage(Dictionary<object, object> param = null)
    {
        if( param == null ) return;
        foreach(var pair in param)
        {
            // The as-cast gives null when a key is not a byte[], so keys must be byte arrays for
            // the string conversion to receive real input.
            var key = ConvertUtility.ConvertByteToStringEncode(pair.Key as byte[]);
            // The branch is chosen by the runtime type of the value, not by the key, so every
            // entry whose value is exactly object[] is built into a List<FriendMessageInfo>,
            // whatever its key. GetType is called on each value, so each value must be non-null.
            if( pair.Value.GetType() == typeof(object[]) )
            {
                var list = new List<FriendMessageInfo>();
                foreach(var d in pair.Value as object[])
                {
                    // Each element is cast to Dictionary<object, object>; an element of any other
                    // type reaches the FriendMessageInfo constructor as null.
                    list.Add(new FriendMessageInfo(d as Dictionary<object, object>));
                }
                SetProperty( key, list );
            }
            else
            {
                // Scalars such as PlayerCode or Result are forwarded as decoded; this constructor
                // performs no numeric or string conversion itself.
                SetProperty( key, pair.Value );
            }
        }
    }

    public string PlayerCode
    {
        set { playerCode = value; }
        get { return playerCode; }
    }
    /// <summary>
    /// Nothing here compares this count with the number of entries in FriendMessageList; the two
    /// are stored separately as received.
    /// </summary>
    public int FriendMessageCount
    {
        set { friendMessageCount = value; }
        get { return friendMessageCount; }
    }
    public List<FriendMessageInfo> FriendMessageList
    {
        set { friendMessageList = value; }
        get { return friendMessageList; }
    }
    public int Result
    {
        set { result = value; }
        get { return result; }
    }
}

/// <summary>
/// Flat response with only scalar fields, so the constructor forwards every value without
/// inspecting its type or its key.
/// </summary>
[System.Serializable]
public class ResponseMigrationCheck : BaseModel<ResponseMigrationCheck>
{
    #region Variable
    [SerializeField]
    private int result;
    [SerializeField]
    private int uploadTime;
    #endregion Variable


    /// <summary>
    /// The same flat pattern is used by the migration, mission open/clear, music video end, review
    /// popup and profile responses: null param returns early, otherwise each converted key and its
    /// raw value go straight to SetProperty.
    /// </summary>
    public ResponseMigrationCheck(Dictionary<object, object> param = null)
    {
        if( param == null ) return;
        foreach(var pair in param)
        {
            var key = ConvertUtility.ConvertByteToStringEncode(pair.Key as byte[]);
            SetProperty( key, pair.Value );
        }
    }

    public int Result
    {
        set { result = value; }
        get { return result; }
    }
    public int UploadTime
    {
        set { uploadTime = value; }
        get { return uploadTime; }
    }
}

/// <summary>
/// Flat response carrying a result, a string payload in Data and an upload time; no nested types
/// are built.
/// </summary>
[System.Serializable]
public class ResponseMigrationDownload : BaseModel<ResponseMigrationDownload>
{
    #region Variable
    [SerializeField]
    private int result;
    [SerializeField]
    private string data;
    [SerializeField]
    private int uploadTime;
    #endregion Variable


    /// <summary>
    /// Data is passed through as decoded, so if the value is a byte array rather than a string, the
    /// string field is not filled by anything in this constructor.
    /// </summary>
    public ResponseMigrationDownload(Dictionary<object, object> param = null)
    {
        if( param == null ) return;
        foreach(var pair in param)
        {
            var key = ConvertUtility.ConvertByteToStringEncode(pair.Key as byte[]);
            SetProperty( key, pair.Value );
        }
    }

    public int Result
    {
        set { result = value; }
        get { return result; }
    }
    public string Data
    {
        set { data = value; }
        get { return data; }
    }
    public int UploadTime
    {
        set { uploadTime = value; }
        get { return uploadTime; }
    }
}

/// <summary>
/// Smallest response here: a single result value read through the flat constructor.
/// </summary>
[System.Serializable]
public class ResponseMigrationRelease : BaseModel<ResponseMigrationRelease>
{
    #region Variable
    [SerializeField]
    private int result;
    #endregion Variable


    public ResponseMigrationRelease(Dictionary<object, object> param = null)
    {
        if( param == null ) return;
        foreach(var pair in param)
        {
            var key = ConvertUtility.ConvertByteToStringEncode(pair.Key as byte[]);
            SetProperty( key, pair.Value );
        }
    }

    public int Result
    {
        set { result = value; }
        get { return result; }
    }
}

/// <summary>
/// Flat response with a length, a Sha1 string and an upload time; nothing in this constructor
/// checks that Sha1 matches any data or that DataLen matches a length.
/// </summary>
[System.Serializable]
public class ResponseMigrationUpload : BaseModel<ResponseMigrationUpload>
{
    #region Variable
    [SerializeField]
    private int dataLen;
    [SerializeField]
    private string sha1;
    [SerializeField]
    private int uploadTime;
    #endregion Variable


    public ResponseMigrationUpload(Dictionary<object, object> param = null)
    {
        if( param == null ) return;
        foreach(var pair in param)
        {
            var key = ConvertUtility.ConvertByteToStringEncode(pair.Key as byte[]);
            SetProperty( key, pair.Value );
        }
    }

    public int DataLen
    {
        set { dataLen = value; }
        get { return dataLen; }
    }
    public string Sha1
    {
        set { sha1 = value; }
        get { return sha1; }
    }
    public int UploadTime
    {
        set { uploadTime = value; }
        get { return uploadTime; }
    }
}

/// <summary>
/// Flat response describing one mission by id, status and two time values; it has the same four
/// fields as ResponseMissionOpen.
/// </summary>
[System.Serializable]
public class ResponseMissionClear : BaseModel<ResponseMissionClear>
{
    #region Variable
    [SerializeField]
    private int missionId;
    [SerializeField]
    private int status;
    [SerializeField]
    private int openTime;
    [SerializeField]
    private int limitedEndTime;
    #endregion Variable


    public ResponseMissionClear(Dictionary<object, object> param = null)
    {
        if( param == null ) return;
        foreach(var pair in param)
        {
            var key = ConvertUtility.ConvertByteToStringEncode(pair.Key as byte[]);
            SetProperty( key, pair.Value );
        }
    }

    public int MissionId
    {
        set { missionId = value; }
        get { return missionId; }
    }
    public int Status
    {
        set { status = value; }
        get { return status; }
    }
    public int OpenTime
    {
        set { openTime = value; }
        get { return openTime; }
    }
    public int LimitedEndTime
    {
        set { limitedEndTime = value; }
        get { return limitedEndTime; }
    }
}

/// <summary>
/// Response holding a list of MissionInfo plus a count and two scalar values; only the MissionList
/// key gets nested handling.
/// </summary>
[System.Serializable]
public class ResponseMissionList : BaseModel<ResponseMissionList>
{
    #region Variable
    [SerializeField]
    private int missionCount;
    [SerializeField]
    private List<MissionInfo> missionList;
    [SerializeField]
    private int openTime;
    [SerializeField]
    private int needReLogin;
    #endregion Variable


    public ResponseMissionList(Dictionary<object, object> param = null)
    {
        if( param == null ) return;
        foreach(var pair in param)
        {
            var key = ConvertUtility.ConvertByteToStringEncode(pair.Key as byte[]);
            // The key is matched exactly and case-sensitively, so a payload that spells it
            // differently falls into the else branch and is forwarded raw.
            if( key == "MissionList" )
            {
                var list = new List<MissionInfo>();
                // For this key the value must be an object[]: any other type makes the as-cast
                // yield null, and foreach over null throws NullReferenceException. An empty array
                // yields an empty list, not null.
                foreach(var d in pair.Value as object[])
                {
                    list.Add(new MissionInfo(d as Dictionary<object, object>));
                }
                SetProperty( key, list );
            }
            else
            {
                SetProperty( key, pair.Value );
            }
        }
    }

    /// <summary>
    /// MissionCount is taken from its own key and is never derived from MissionList.Count; an array
    /// of 3 entries beside a count of 5 is stored as-is.
    /// </summary>
    public int MissionCount
    {
        set { missionCount = value; }
        get { return missionCount; }
    }
    public List<MissionInfo> MissionList
    {
        set { missionList = value; }
        get { return missionList; }
    }
    public int OpenTime
    {
        set { openTime = value; }
        get { return openTime; }
    }
    /// <summary>
    /// NeedReLogin is an int copied from the payload; this class attaches no meaning to its values.
    /// </summary>
    public int NeedReLogin
    {
        set { needReLogin = value; }
        get { return needReLogin; }
    }
}

[System.Serializable]
public class ResponseMissionOpen : BaseModel<ResponseMissionOpen>
{
    #region Variable
    [SerializeField]
    private int missionId;
    [SerializeField]
    private int status;
    [SerializeField]
    private int openTime;
    [SerializeField]
    private int limitedEndTime;
    #endregion Variable


    public ResponseMissionOpen(Dictionary<object, object> param = null)
    {
        if( param == null ) return;
        foreach(var pair in param)
        {
            var key = ConvertUtility.ConvertByteToStringEncode(pair.Key as byte[]);
            SetProperty( key, pair.Value );
        }
    }

    public int MissionId
    {
        set { missionId = value; }
        get { return missionId; }
    }
    public int Status
    {
        set { status = value; }
        get { return status; }
    }
    public int OpenTime
    {
        set { openTime = value; }
        get { return openTime; }
    }
    public int LimitedEndTime
    {
        set { limitedEndTime = value; }
        get { return limitedEndTime; }
    }
}

/// <summary>
/// Response with a single field, a list of MissionProgressInfo built from the MissionProgressList
/// entry.
/// </summary>
[System.Serializable]
public class ResponseMissionProgressList : BaseModel<ResponseMissionProgressList>
{
    #region Variable
    [SerializeField]
    private List<MissionProgressInfo> missionProgressList;
    #endregion Variable


    public ResponseMissionProgressList(Dictionary<object, object> param = null)
    {
        if( param == null ) return;
        foreach(var pair in param)
        {
            var key = ConvertUtility.ConvertByteToStringEncode(pair.Key as byte[]);
            // Any other key is still forwarded through the else branch, even though this class
            // declares no matching property.
            if( key == "MissionProgressList" )
            {
                var list = new List<MissionProgressInfo>();
                foreach(var d in pair.Value as object[])
                {
                    // One MissionProgressInfo is built per array element, in array order, so list
                    // index i matches element i of the payload.
                    list.Add(new MissionProgressInfo(d as Dictionary<object, object>));
                }
                SetProperty( key, list );
            }
            else
            {
                SetProperty( key, pair.Value );
            }
        }
    }

    public List<MissionProgressInfo> MissionProgressList
    {
        set { missionProgressList = value; }
        get { return missionProgressList; }
    }
}

/// <summary>
/// Response that combines an updated PlayerInfo, one mission's state and the list of items gained;
/// two keys get nested handling and the rest are forwarded raw.
/// </summary>
[System.Serializable]
public class ResponseMissionReward : BaseModel<ResponseMissionReward>
{
    #region Variable
    [SerializeField]
    private PlayerInfo playerInfo;
    [SerializeField]
    private int missionId;
    [SerializeField]
    private int status;
    [SerializeField]
    private int openTime;
    [SerializeField]
    private int limitedEndTime;
    [SerializeField]
    private int gainItemCount;
    [SerializeField]
    private List<RewardItem> gainItemList;
    #endregion Variable


    public ResponseMissionReward(Dictionary<object, object> param = null)
    {
        if( param == null ) return;
        foreach(var pair in param)
        {
            var key = ConvertUtility.ConvertByteToStringEncode(pair.Key as byte[]);
            // A PlayerInfo entry is wrapped from its dictionary; if the value is not a
            // Dictionary<object, object>, the PlayerInfo constructor receives null.
            if( key == "PlayerInfo" )
            {
                var value = new PlayerInfo(pair.Value as Dictionary<object, object>);
                SetProperty( key, value );
            }
            else if( key == "GainItemList" )
            {
                // GainItemList needs an object[] value, as in the other list branches; an empty
                // array gives an empty list of RewardItem.
                var list = new List<RewardItem>();
                foreach(var d in pair.Value as object[])
                {
                    list.Add(new RewardItem(d as Dictionary<object, object>));
                }
                SetProperty( key, list );
            }
            else
            {
                SetProperty( key, pair.Value );
            }
        }
    }

    public PlayerInfo PlayerInfo
    {
        set { playerInfo = value; }
        get { return playerInfo; }
    }
    public int MissionId
    {
        set { missionId = value; }
        get { return missionId; }
    }
    public int Status
    {
        set { status = value; }
        get { return status; }
    }
    public int OpenTime
    {
        set { openTime = value; }
        get { return openTime; }
    }
    public int LimitedEndTime
    {
        set { limitedEndTime = value; }
        get { return limitedEndTime; }
    }
    /// <summary>
    /// GainItemCount is read from its own key and is not checked against GainItemList.Count.
    /// </summary>
    public int GainItemCount
    {
        set { gainItemCount = value; }
        get { return gainItemCount; }
    }
    public List<RewardItem> GainItemList
    {
        set { gainItemList = value; }
        get { return gainItemList; }
    }
}

/// <summary>
/// Response pairing an updated PlayerInfo with a list of MissionRewardInfo and two counts. It has a
/// GainItemCount but no item list of its own.
/// </summary>
[System.Serializable]
public class ResponseMissionRewardList : BaseModel<ResponseMissionRewardList>
{
    #region Variable
    [SerializeField]
    private PlayerInfo playerInfo;
    [SerializeField]
    private int missionRewardCount;
    [SerializeField]
    private int gainItemCount;
    [SerializeField]
    private List<MissionRewardInfo> missionRewardList;
    #endregion Variable


    public ResponseMissionRewardList(Dictionary<object, object> param = null)
    {
        if( param == null ) return;
        foreach(var pair in param)
        {
            var key = ConvertUtility.ConvertByteToStringEncode(pair.Key as byte[]);
            // The branches are tested in order, PlayerInfo first and then MissionRewardList; any
            // other key, including both counts, is forwarded raw.
            if( key == "PlayerInfo" )
            {
                var value = new PlayerInfo(pair.Value as Dictionary<object, object>);
                SetProperty( key, value );
            }
            else if( key == "MissionRewardList" )
            {
                var list = new List<MissionRewardInfo>();
                foreach(var d in pair.Value as object[])
                {
                    // Each element becomes one MissionRewardInfo; a non-dictionary element is
                    // passed on as null.
                    list.Add(new MissionRewardInfo(d as Dictionary<object, object>));
                }
                SetProperty( key, list );
            }
            else
            {
                SetProperty( key, pair.Value );
            }
        }
    }

    public PlayerInfo PlayerInfo
    {
        set { playerInfo = value; }
        get { return playerInfo; }
    }
    public int MissionRewardCount
    {
        set { missionRewardCount = value; }
        get { return missionRewardCount; }
    }
    public int GainItemCount
    {
        set { gainItemCount = value; }
        get { return gainItemCount; }
    }
    public List<MissionRewardInfo> MissionRewardList
    {
        set { missionRewardList = value; }
        get { return missionRewardList; }
    }
}

/// <summary>
/// Flat response holding only an end time, forwarded unchanged.
/// </summary>
[System.Serializable]
public class ResponseMusicVideoEnd : BaseModel<ResponseMusicVideoEnd>
{
    #region Variable
    [SerializeField]
    private int endTime;
    #endregion Variable


    public ResponseMusicVideoEnd(Dictionary<object, object> param = null)
    {
        if( param == null ) return;
        foreach(var pair in param)
        {
            var key = ConvertUtility.ConvertByteToStringEncode(pair.Key as byte[]);
            SetProperty( key, pair.Value );
        }
    }

    public int EndTime
    {
        set { endTime = value; }
        get { return endTime; }
    }
}

/// <summary>
/// Response carrying the lyrics for a music video as a list of LyricsList entries.
/// </summary>
[System.Serializable]
public class ResponseMusicVideoStart : BaseModel<ResponseMusicVideoStart>
{
    #region Variable
    [SerializeField]
    private List<LyricsList> lyricsList;
    #endregion Variable


    public ResponseMusicVideoStart(Dictionary<object, object> param = null)
    {
        if( param == null ) return;
        foreach(var pair in param)
        {
            var key = ConvertUtility.ConvertByteToStringEncode(pair.Key as byte[]);
            // A switch on the key string selects the handling; only LyricsList gets nested
            // conversion.
            switch(key)
            {
                case "LyricsList":
                {
                    // This is the one list branch in the file that tests for a null value: a null
                    // LyricsList is stored as null rather than reaching foreach, which would
                    // throw. Null and an empty array therefore give different results, null versus
                    // an empty list.
                    if( pair.Value == null )
                    {
                        SetProperty( key, null );
                    }
                    else
                    {
                        // The list type has the same name as the property; each element is wrapped
                        // in a LyricsList instance built from its dictionary.
                        var list = new List<LyricsList>();
                        foreach(var d in pair.Value as object[])
                        {
                            list.Add(new LyricsList(d as Dictionary<object, object>));
                        }
                        SetProperty( key, list );
                    }
                }
                break;
                default:
                {
                    // Keys other than LyricsList are forwarded raw, although this class declares
                    // no other property.
                    SetProperty( key, pair.Value );
                }
                break;
            }
        }
    }

    public List<LyricsList> LyricsList
    {
        set { lyricsList = value; }
        get { return lyricsList; }
    }
}

/// <summary>
/// Response describing a music video setup: music id, difficulty, a list of avatars, one costume
/// object and two flag-like ints.
/// </summary>
[System.Serializable]
public class ResponseMusicVideoTop : BaseModel<ResponseMusicVideoTop>
{
    #region Variable
    [SerializeField]
    private int musicId;
    [SerializeField]
    private int difficulty;
    [SerializeField]
    private List<AvatarList> avatarList;
    [SerializeField]
    private MusicVideoCostume musicVideoCostume;
    [SerializeField]
    private int firstFlag;
    [SerializeField]
    private int playType;
    #endregion Variable


    public ResponseMusicVideoTop(Dictionary<object, object> param = null)
    {
        if( param == null ) return;
        foreach(var pair in param)
        {
            var key = ConvertUtility.ConvertByteToStringEncode(pair.Key as byte[]);
            // Two keys get nested handling: AvatarList becomes a List<AvatarList> and
            // MusicVideoCostume is wrapped as a single object. Every other key, such as MusicId or
            // PlayType, is forwarded raw.
            switch(key)
            {
                case "AvatarList":
                {
                    var list = new List<AvatarList>();
                    // Unlike the LyricsList branch, this one has no null test, so the AvatarList
                    // value must be an object[] for foreach to run.
                    foreach(var d in pair.Value as object[])
                    {
                       list.Add(new AvatarList(d as Dictionary<object, object>));
                    }
                    SetProperty( key, list );
                }
                break;
                case "MusicVideoCostume":
                {
                    // The costume is one nested dictionary, not an array; a value of another type
                    // reaches the MusicVideoCostume constructor as null.
                    var value = new MusicVideoCostume(pair.Value as Dictionary<object, object>);
                    SetProperty( key, value );
                }
                break;
                default:
                {
                    SetProperty( key, pair.Value );
                }
                break;
            }
        }
    }

    public int MusicId
    {
        set { musicId = value; }
        get { return musicId; }
    }
    public int Difficulty
    {
        set { difficulty = value; }
        get { return difficulty; }
    }
    public List<AvatarList> AvatarList
    {
        set { avatarList = value; }
        get { return avatarList; }
    }
    public MusicVideoCostume MusicVideoCostume
    {
        set { musicVideoCostume = value; }
        get { return musicVideoCostume; }
    }
    /// <summary>
    /// FirstFlag and PlayType are ints copied from the payload; this class gives no meaning to
    /// particular values.
    /// </summary>
    public int FirstFlag
    {
        set { firstFlag = value; }
        get { return firstFlag; }
    }
    public int PlayType
    {
        set { playType = value; }
        get { return playType; }
    }
}

/// <summary>
/// Response listing cards as CardInfo objects together with a separate card count.
/// </summary>
[System.Serializable]
public class ResponseNoticeBeginnerpopup : BaseModel<ResponseNoticeBeginnerpopup>
{
    #region Variable
    [SerializeField]
    private int cardCount;
    [SerializeField]
    private List<CardInfo> cardList;
    #endregion Variable


    public ResponseNoticeBeginnerpopup(Dictionary<object, object> param = null)
    {
        if( param == null ) return;
        foreach(var pair in param)
        {
            var key = ConvertUtility.ConvertByteToStringEncode(pair.Key as byte[]);
            // Only the CardList key is expanded; CardCount and any other key are forwarded raw.
            if( key == "CardList" )
            {
                var list = new List<CardInfo>();
                foreach(var d in pair.Value as object[])
                {
                    list.Add(new CardInfo(d as Dictionary<object, object>));
                }
                SetProperty( key, list );
            }
            else
            {
                SetProperty( key, pair.Value );
            }
        }
    }

    public int CardCount
    {
        set { cardCount = value; }
        get { return cardCount; }
    }
    public List<CardInfo> CardList
    {
        set { cardList = value; }
        get { return cardList; }
    }
}

/// <summary>
/// Response carrying a type value and a list of integer parameters with their count.
/// </summary>
[System.Serializable]
public class ResponseNoticeReceipt : BaseModel<ResponseNoticeReceipt>
{
    #region Variable
    [SerializeField]
    private int type;
    [SerializeField]
    private int paramCount;
    [SerializeField]
    private List<int> paramList;
    #endregion Variable


    public ResponseNoticeReceipt(Dictionary<object, object> param = null)
    {
        if( param == null ) return;
        foreach(var pair in param)
        {
            var key = ConvertUtility.ConvertByteToStringEncode(pair.Key as byte[]);
            // ParamList holds plain numbers rather than nested dictionaries, so its elements are
            // converted to int instead of wrapped in a model class.
            if( key == "ParamList" )
            {
                var list = new List<int>();
                foreach(var d in pair.Value as object[])
                {
                    // Convert.ToInt32 accepts any boxed numeric type: a decoded long 42 or byte 42
                    // both give 42, a null element gives 0, and a value above int.MaxValue, such
                    // as a long 3000000000, throws OverflowException.
                    list.Add(Convert.ToInt32(d));
                }
                SetProperty( key, list );
            }
            else
            {
                SetProperty( key, pair.Value );
            }
        }
    }

    public int Type
    {
        set { type = value; }
        get { return type; }
    }
    /// <summary>
    /// ParamCount is stored as received and never compared with ParamList.Count.
    /// </summary>
    public int ParamCount
    {
        set { paramCount = value; }
        get { return paramCount; }
    }
    public List<int> ParamList
    {
        set { paramList = value; }
        get { return paramList; }
    }
}

/// <summary>
/// Flat response with one int, SelectNumber, read through the same key loop as the other flat
/// types.
/// </summary>
public class ResponseNoticeReviewPopup : BaseModel<ResponseNoticeReviewPopup>
{
    #region Variable
    [SerializeField]
    private int selectNumber;
    #endregion Variable


    /// <summary>
    /// Null param leaves SelectNumber at 0, so a default instance cannot be told apart from a
    /// payload that sent 0.
    /// </summary>
    public ResponseNoticeReviewPopup(Dictionary<object, object> param = null)
    {
        if( param == null ) return;
        foreach(var pair in param)
        {
            var key = ConvertUtility.ConvertByteToStringEncode(pair.Key as byte[]);
            SetProperty( key, pair.Value );
        }
    }

    public int SelectNumber
    {
        set { selectNumber = value; }
        get { return selectNumber; }
    }
}

/// <summary>
/// Response holding a single PlayerLp object built from the payload.
/// </summary>
[System.Serializable]
public class ResponsePlayerGetlp : BaseModel<ResponsePlayerGetlp>
{
    #region Variable
    [SerializeField]
    private PlayerLp playerLp;
    #endregion Variable


    public ResponsePlayerGetlp(Dictionary<object, object> param = null)
    {
        if( param == null ) return;
        foreach(var pair in param)
        {
            var key = ConvertUtility.ConvertByteToStringEncode(pair.Key as byte[]);
            // Every entry is wrapped in PlayerLp whatever its key or value type, so the payload is
            // expected to hold only the PlayerLp dictionary. An entry whose value is not a
            // dictionary gives a PlayerLp built from null.
            var value = new PlayerLp(pair.Value as Dictionary<object, object>);
            SetProperty( key, value );
        }
    }

    public PlayerLp PlayerLp
    {
        set { playerLp = value; }
        get { return playerLp; }
    }
}

/// <summary>
/// Response holding a single PlayerInfo, chosen by value type rather than by key.
/// </summary>
[System.Serializable]
public class ResponsePlayerGetstatus : BaseModel<ResponsePlayerGetstatus>
{
    #region Variable
    [SerializeField]
    private PlayerInfo playerInfo;
    #endregion Variable


    public ResponsePlayerGetstatus(Dictionary<object, object> param = null)
    {
        if( param == null ) return;
        foreach(var pair in param)
        {
            var key = ConvertUtility.ConvertByteToStringEncode(pair.Key as byte[]);
            // The test is exact type equality, so only a value whose runtime type is
            // Dictionary<object, object> becomes a PlayerInfo. Any other value is forwarded raw,
            // and a null value makes GetType throw.
            if( pair.Value.GetType() == typeof(Dictionary<object, object>) )
            {
                var value = new PlayerInfo(pair.Value as Dictionary<object, object>);
                SetProperty( key, value );
            }
            else
            {
                // Non-dictionary values pass through unchanged under their own key.
                SetProperty( key, pair.Value );
            }
        }
    }

    public PlayerInfo PlayerInfo
    {
        set { playerInfo = value; }
        get { return playerInfo; }
    }
}

/// <summary>
/// Flat profile response: five string fields (names, comment and a player avatar id) and nine int
/// fields (avatar and costume ids, a support card id and four clear counts).
/// </summary>
[System.Serializable]
public class ResponseProfileGet : BaseModel<ResponseProfileGet>
{
    #region Variable
    [SerializeField]
    private string lastName;
    [SerializeField]
    private string firstName;
    [SerializeField]
    private string nickName;
    [SerializeField]
    private string comment;
    [SerializeField]
    private string playerAvatarId;
    [SerializeField]
    private int avatarId;
    [SerializeField]
    private int headCostumeId;
    [SerializeField]
    private int bodyCostumeId;
    [SerializeField]
    private int footCostumeId;
    [SerializeField]
    private int supportCardId;
    [SerializeField]
    private int clearCountEasy;
    [SerializeField]
    private int clearCountNormal;
    [SerializeField]
    private int clearCountHard;
    [SerializeField]
    private int clearCountExpert;
    #endregion Variable


    /// <summary>
    /// Every value is forwarded raw; none of the fourteen fields need nested conversion, so no key
    /// or type is tested.
    /// </summary>
    public ResponseProfileGet(Dictionary<object, object> param = null)
    {
        if( param == null ) return;
        foreach(var pair in param)
        {
            var key = ConvertUtility.ConvertByteToStringEncode(pair.Key as byte[]);
            SetProperty( key, pair.Value );
        }
    }

    public string LastName
    {
        set { lastName = value; }
        get { return lastName; }
    }
    public string FirstName
    {
        set { firstName = value; }
        get { return firstName; }
    }
    public string NickName
    {
        set { nickName = value; }
        get { return nickName; }
    }
    public string Comment
    {
        set { comment = value; }
        get { return comment; }
    }
    /// <summary>
    /// PlayerAvatarId is a string while AvatarId is an int; each is filled only from its own key,
    /// and nothing here relates one to the other.
    /// </summary>
    public string PlayerAvatarId
    {
        set { playerAvatarId = value; }
        get { return playerAvatarId; }
    }
    public int AvatarId
    {
        set { avatarId = value; }
        get { return avatarId; }
    }
    public int HeadCostumeId
    {
        set { headCostumeId = value; }
        get { return headCostumeId; }
    }
    public int BodyCostumeId
    {
        set { bodyCostumeId = value; }
        get { return bodyCostumeId; }
    }
    public int FootCostumeId
    {
        set { footCostumeId = value; }
        get { return footCostumeId; }
    }
    public int SupportCardId
    {
        set { supportCardId = value; }
        get { return supportCardId; }
    }
    /// <summary>
    /// The four clear counts, Easy, Normal, Hard and Expert, are independent ints, and nothing here
    /// sums them or checks their range.
    /// </summary>
    public int ClearCountEasy
    {
        set { clearCountEasy = value; }
        get { return clearCountEasy; }
    }
    public int ClearCountNormal
    {
        set { clearCountNormal = value; }
        get { return clearCountNormal; }
    }
    public int ClearCountHard
    {
        set { clearCountHard = value; }
        get { return clearCountHard; }
    }
    public int ClearCountExpert
    {
        set { clearCountExpert = value; }
        get { return clearCountExpert; }
    }
}
