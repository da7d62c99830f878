/*
 * Turns decoded response data into typed, Unity-serializable model objects, one class per response
 * shape. Each class keeps its data in private [SerializeField] fields and exposes them through
 * plain get/set properties that do no checking or conversion. Each constructor takes a
 * Dictionary<object, object> whose keys are byte arrays and decodes every key to a string with
 * ConvertUtility.ConvertByteToStringEncode. It then builds nested model objects or typed lists for
 * the keys it recognises and passes each result, with the decoded key as the name, to the
 * inherited SetProperty. With a null argument, or no argument, the constructor returns at once, so
 * ints stay 0 and strings, lists and nested objects stay null.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using Valdezo.Utility;


/// <summary>
/// Carries one finished play: its identifiers, outfit and card selection, the play's score, combo
/// and lyric-match figures beside the previous and updated highs, ranks, event points and
/// everything the play unlocked. Every int flag and every Count field is stored exactly as it
/// arrives, and no Count is checked against the length of the list beside it. [Serializable] with
/// [SerializeField] lets Unity's serializer read the private fields directly, without going through
/// the properties.
/// </summary>
[Serializable]
public class ResponseStageClose : BaseModel<ResponseStageClose>
{
    /// <summary>
    /// Kept as a public constant so callers can compare an incoming status value against 1. Nothing
    /// in this class reads it.
    /// </summary>
    public const int UpdateHighScoreID = 1; // ハイスコア更新された場合

    // ===============================================
    // フィールド
    // ===============================================

    [SerializeField]
    string stageEntryId;

    /// <summary>
    /// Filled by the constructor's final branch, so it holds whatever integer the response carries,
    /// with no range check.
    /// </summary>
    [SerializeField]
    int stageResult;

    [SerializeField]
    int playType;

    [SerializeField]
    int playId;

    [SerializeField]
    int musicId;

    [SerializeField]
    int difficulty;

    /// <summary>
    /// Only the costume IDs and the avatar ID are strings. The other identifiers in this block are
    /// ints, and the constructor's raw branch assigns values of either type unchanged.
    /// </summary>
    [SerializeField]
    string playerAvatarId;

    [SerializeField]
    string headPlayerCostumeId;

    [SerializeField]
    string bodyPlayerCostumeId;

    [SerializeField]
    string footPlayerCostumeId;

    /// <summary>
    /// Built from an array whose elements are byte arrays. Each element is decoded with the same
    /// utility used for keys, so a list of N byte arrays becomes N strings, in the same order.
    /// </summary>
    [SerializeField]
    List<string> playerCardIdList;

	[SerializeField]
    string guestInviteCode;

    /// <summary>
    /// An int, unlike the string invite code above it. Both arrive through the raw branch of the
    /// constructor.
    /// </summary>
    [SerializeField]
    int guestCardMasterId;

    // コンティニュー可能回数
    [SerializeField]
    int continueCount;

    // プレイスコア
    [SerializeField]
    int playScore;

    // プレイコンボ
    [SerializeField]
    int playCombo;

    // プレイ歌詞一致率
    [SerializeField]
    int playMirrorRate;

    // 更新されたハイスコア
    [SerializeField]
    int updateHighScore;

    // 更新されたハイコンボ
    [SerializeField]
    int updateHighCombo;

    // 更新されたハイ歌詞一致率
    [SerializeField]
    int updateHighMirrorRate;

    // 更新前のハイスコア
    [SerializeField]
    int lastHighScore;

    // 更新前のハイコンボ
    [SerializeField]
    int lastHighCombo;

    // 更新前のハイ歌詞一致率
    [SerializeField]
    int lastHighMirrorRate;

    // ハイスコア順位
    [SerializeField]
    int scoreRank;

    // ハイコンボ順位
    [SerializeField]
    int comboRank;

    // 達成率
    [SerializeField]
    int clearRank;

    // 歌詞一致率
    [SerializeField]
    int mirrorRank;
    /// <summary>
    /// The constructor matches this key by name and builds the object from a nested dictionary, so
    /// it never holds the raw dictionary from the response.
    /// </summary>
    [SerializeField]
    PlayerRoseInfo playerRoseInfo;

    // ローズ情報のリスト
    [SerializeField]
    List<DeckCardRoseInfo> deckCardRoseList;
    /// <summary>
    /// Also matched by name in the constructor and built with its own constructor from the nested
    /// dictionary.
    /// </summary>
    [SerializeField]
    StageRewardInfo stageRewardInfo;

    // プレイヤー情報
    [SerializeField]
    PlayerInfo playerInfo;

    // ステージ情報
    [SerializeField]
    StageInfo stageInfo;

    // 石更新有無
    [SerializeField]
    int isStoneUpdate;

    // デッキカード情報リスト
    [SerializeField]
    List<CardInfo> deckCardList;

    // 更新前のトータルミュージックスコア
    [SerializeField]
    int totalMusicScore;

    // 更新後のトータルミュージックスコア
    [SerializeField]
    int updateTotalMusicScore;

    // 解放されたカード情報数
    [SerializeField]
    int addCardCount;

    // 解放されたカード情報リスト
    [SerializeField]
    List<CardInfo> addCardList;

    // 解放されたコスチューム情報リスト
    [SerializeField]
    int addCostumeCount;

    // 解放されたコスチューム情報リスト
    [SerializeField]
    List<CostumeInfo> addCostumeList;

    // 解放されたプレイヤーキャラ情報リスト
    [SerializeField]
    int addAvatarCount;

    // 解放されたプレイヤーキャラ情報リスト
    [SerializeField]
    List<AvatarInfo> addAvatarList;

    // 解放されたステージ情報リスト
    [SerializeField]
    int addStageCount;

    // 解放されたステージ情報リスト
    [SerializeField]
    List<StageInfo> addStageList;

    // 獲得された完凸レベル用対象素材リスト
    [SerializeField]
    int updateAvatarLevelupMaterialCount;

    // 獲得された完凸レベル用対象素材リスト
    [SerializeField]
    List<AvatarLevelupMaterialInfo> updateAvatarLevelupMaterialList;

    // 獲得されたコスチューム限界突破用対象素材リスト
    [SerializeField]
    int updateCostumeLimitMaterialCount;

    // 獲得されたコスチューム限界突破用対象素材リスト
    [SerializeField]
    List<CostumeLimitMaterialInfo> updateCostumeLimitMaterialList;

    // 贈り物フラグ
    [SerializeField]
    int giftIsUpdate;

    // 解放されたストーリーIDリスト
    [SerializeField]
    int addStoryIdCount;

    // 解放されたストーリーIDリスト
    [SerializeField]
    List<int> addStoryIdList;

    // 解放されたカード進化用アイテム情報リスト
    [SerializeField]
	int updateCardEvolveItemCount;

    // 解放されたカード進化用アイテム情報リスト
    [SerializeField]
    List<CardEvolveItemInfo> updateCardEvolveItemList;

    // トータルイベントポイント
    [SerializeField]
    int eventTotalPoint;

    // レッスンタイムモード中ステージ開始フラグ
    [SerializeField]
    int isLessonTimeStart;

    // スコアイベントポイント
    [SerializeField]
    int eventScorePoint;

    // コンボイベントポイント
    [SerializeField]
    int eventComboPoint;

    // スコア・コンボボーナスイベントポイント加算リスト
    [SerializeField]
    List<EventPointRewardInfo> eventPointRewardList;

    // 順位(コンバート時に修正)
    [SerializeField]
    int eventRanking;

    // イベントポイント加算フラグ
    [SerializeField]
    int eventPointAddFlag;

    // イベントソウルフラグ
    [SerializeField]
    int eventSoulFlag;

    // イベントソウルデータリスト
    [SerializeField]
    EventSoulDataInfo eventSoulDataList;

    // リプレイ送信対象フラグ
    [SerializeField]
    int replayUploadFlag;

    // ミュージックビデオリスト
    [SerializeField]
    MusicVideoInfo musicVideoList;

    // レビュー表示可能フラグ
    [SerializeField]
    int reviewPopupStatus;

    /// <summary>
    /// The stage entry ID read from the response. The entry and continue models each carry a field
    /// with the same name.
    /// </summary>
    public string StageEntryId
    {
        get
        {
            return stageEntryId;
        }
		set
		{
			stageEntryId = value;
		}
    }

    public int StageResult
    {
        get
        {
            return stageResult;
        }
        set
        {
            stageResult = value;
        }
    }

    public int PlayType
    {
        get
        {
            return playType;
        }
        set
        {
            playType = value;
        }
    }

    public int PlayId
    {
        get
        {
            return playId;
        }
        set
        {
            playId = value;
        }
    }

    public int MusicId
    { 
        get
        {
            return musicId;
        }
        set
        {
            musicId = value;
        }
    }

    public int Difficulty
    {
        get
        {
            return difficulty;
        }
        set
        {
            difficulty = value;
        }
    }

    public string PlayerAvatarId
    {
        get
        {
            return playerAvatarId;
        }
        set
        {
            playerAvatarId = value;
        }
    }

    public string HeadPlayerCostumeId
    {
        get
        {
            return headPlayerCostumeId;
        }
        set
        {
            headPlayerCostumeId = value;
        }
    }

    public string BodyPlayerCostumeId
    {
        get
        {
            return bodyPlayerCostumeId;
        }
        set
        {
            bodyPlayerCostumeId = value;
        }
    }

    public string FootPlayerCostumeId
    {
        get
        {
            return footPlayerCostumeId;
        }
        set
        {
            footPlayerCostumeId = value;
        }
    }
    
    /// <summary>
    /// Returns the stored list itself, so a caller that adds or removes items changes this model's
    /// contents. The setter likewise keeps the caller's list without copying it.
    /// </summary>
    public List<string> PlayerCardIdList
    {
        get
        {
            return playerCardIdList;
        }

        set
        {
            playerCardIdList = value;
        }
    }

	public string GuestInviteCode
    {
        get
        {
            return guestInviteCode;
        }
        set
        {
            guestInviteCode = value;
        }
    }

    public int GuestCardMasterId
    {
        get
        {
            return guestCardMasterId;
        }

        set
        {
            guestCardMasterId = value;
        }
    }

    public int ContinueCount
    {
        get
        {
            return continueCount;
        }

        set
        {
            continueCount = value;
        }
    }

    public int PlayScore
    {
        get
        {
            return playScore;
        }

        set
        {
            playScore = value;
        }
    }

    public int PlayCombo
    {
        get
        {
            return playCombo;
        }

        set
        {
            playCombo = value;
        }
    }

    public int PlayMirrorRate
    {
        get
        {
            return playMirrorRate;
        }

        set
        {
            playMirrorRate = value;
        }
    }

    public int UpdateHighScore
    {
        get
        {
            return updateHighScore;
        }

        set
        {
            updateHighScore = value;
        }
    }

    public int UpdateHighCombo
    {
        get
        {
            return updateHighCombo;
        }

        set
        {
            updateHighCombo = value;
        }
    }

    public int UpdateHighMirrorRate
    {
        get
        {
            return updateHighMirrorRate;
        }

        set
        {
            updateHighMirrorRate = value;
        }
    }

    public int LastHighScore
    {
        get
        {
            return lastHighScore;
        }

        set
        {
            lastHighScore = value;
        }
    }

    public int LastHighCombo
    {
        get
        {
            return lastHighCombo;
        }

        set
        {
            lastHighCombo = value;
        }
    }

    public int LastHighMirrorRate
    {
        get
        {
            return lastHighMirrorRate;
        }

        set
        {
            lastHighMirrorRate = value;
        }
    }

    public int ScoreRank
    {
        get
        {
            return scoreRank;
        }

        set
        {
            scoreRank = value;
        }
    }

    public int ComboRank
    {
        get
        {
            return comboRank;
        }

        set
        {
            comboRank = value;
        }
    }

    public int ClearRank
    {
        get
        {
            return clearRank;
        }

        set
        {
            clearRank = value;
        }
    }

    public int MirrorRank
    {
        get
        {
            return mirrorRank;
        }

        set
        {
            mirrorRank = value;
        }
    }

    /// <summary>
    /// The accessors in this section return and store object and list references directly. No null
    /// check is made here; each value is null until a matching key sets it.
    /// </summary>
    public PlayerRoseInfo PlayerRoseInfo
    {
        get { return playerRoseInfo; }
        set { playerRoseInfo = value; }
    }

    public List<DeckCardRoseInfo> DeckCardRoseList
    {
        get { return deckCardRoseList; }
        set { deckCardRoseList = value; }
    }

    public StageRewardInfo StageRewardInfo
    {
        get { return stageRewardInfo; }
        set { stageRewardInfo = value; }
    }

    public PlayerInfo PlayerInfo
    {
        get { return playerInfo; }
        set { playerInfo = value; }
    }

    public StageInfo StageInfo
    {
        get { return stageInfo; }
        set { stageInfo = value; }
    }

    public int IsStoneUpdate
    {
        get { return isStoneUpdate; }
        set { isStoneUpdate = value; }
    }

    public List<CardInfo> DeckCardList
    {
        get { return deckCardList; }
        set { deckCardList = value; }
    }

    /// <summary>
    /// Set from its own key, separately from AddCardList. Code that loops over the list should use
    /// the list's Count rather than assuming the two values agree.
    /// </summary>
    public int AddCardCount
    {
        get { return addCardCount; }
        set { addCardCount = value; }
    }

    /// <summary>
    /// Together with UpdateTotalMusicScore, this gives the total before and after the play.
    /// Subtracting this value from that one gives the gain, so 1200 before and 1350 after is a gain
    /// of 150.
    /// </summary>
    public int TotalMusicScore
    {
        get
        {
            return totalMusicScore;
        }
        set
        {
            totalMusicScore = value;
        }
    }

    public int UpdateTotalMusicScore
    {
        get
        {
            return updateTotalMusicScore;
        }
        set
        {
            updateTotalMusicScore = value;
        }
    }

    public List<CardInfo> AddCardList
    {
        get { return addCardList; }
        set { addCardList = value; }
    }

    public int AddCostumeCount
    {
        get { return addCostumeCount; }
        set { addCostumeCount = value; }
    }

    public List<CostumeInfo> AddCostumeList
    {
        get { return addCostumeList; }
        set { addCostumeList = value; }
    }

    public int AddAvatarCount
    {
        get { return addAvatarCount; }
        set { addAvatarCount = value; }
    }

    public List<AvatarInfo> AddAvatarList
    {
        get { return addAvatarList; }
        set { addAvatarList = value; }
    }

    public int AddStageCount
    {
        get { return addStageCount; }
        set { addStageCount = value; }
    }

    public List<StageInfo> AddStageList
    {
        get { return addStageList; }
        set { addStageList = value; }
    }

    public int UpdateAvatarLevelupMaterialCount
    {
        get { return updateAvatarLevelupMaterialCount; }
        set { updateAvatarLevelupMaterialCount = value; }
    }

    public List<AvatarLevelupMaterialInfo> UpdateAvatarLevelupMaterialList
    {
        get { return updateAvatarLevelupMaterialList; }
        set { updateAvatarLevelupMaterialList = value; }
    }

    public int UpdateCostumeLimitMaterialCount
    {
        get { return updateCostumeLimitMaterialCount; }
        set { updateCostumeLimitMaterialCount = value; }
    }

    public List<CostumeLimitMaterialInfo> UpdateCostumeLimitMaterialList
    {
        get { return updateCostumeLimitMaterialList; }
        set { updateCostumeLimitMaterialList = value; }
    }

    public int GiftIsUpdate
    {
        get { return giftIsUpdate; }
        set { giftIsUpdate = value; }
    }

    public int AddStoryIdCount
    {
        get { return addStoryIdCount; }
        set { addStoryIdCount = value; }
    }

    /// <summary>
    /// Each element comes from Convert.ToInt32 in the constructor, so boxed numbers of any integral
    /// width all end up as int.
    /// </summary>
    public List<int> AddStoryIdList
    {
        get { return addStoryIdList; }
        set { addStoryIdList = value; }
    }

    public int UpdateCardEvolveItemCount
    {
        get
        {
            return updateCardEvolveItemCount;
        }
        set
        {
            updateCardEvolveItemCount = value;
        }
    }

    public List<CardEvolveItemInfo> UpdateCardEvolveItemList
    {
        get
        {
            return updateCardEvolveItemList;
        }
        set
        {
            updateCardEvolveItemList = value;
        }
    }

    public int IsLessonTimeStart
    {
        get
        {
            return isLessonTimeStart;
        }

        set
        {
            isLessonTimeStart = value;
        }
    }

    public int EventTotalPoint
    {
        get
        {
            return eventTotalPoint;
        }

        set
        {
            eventTotalPoint = value;
        }
    }        

    public int EventScorePoint
    {
        get
        {
            return eventScorePoint;
        }

        set
        {
            eventScorePoint = value;
        }
    }        

    public int EventComboPoint
    {
        get
        {
            return eventComboPoint;
        }

        set
        {
            eventComboPoint = value;
        }
    }        

    public List<EventPointRewardInfo> EventPointRewardList
    {
        get
        {
            return eventPointRewardList;
        }

        set
        {
            eventPointRewardList = value;
        }
    }

    public int EventRanking
    {
        get
        {
            return eventRanking;
        }

        set
        {
            eventRanking = value;
        }
    }

    public int EventPointAddFlag
    {
        get
        {
            return eventPointAddFlag;
        }

        set
        {
            eventPointAddFlag = value;
        }
    }

    public int EventSoulFlag
    {
        get
        {
            return eventSoulFlag;
        }

        set
        {
            eventSoulFlag = value;
        }
    }

    /// <summary>
    /// Holds one EventSoulDataInfo, not a collection. The constructor builds it from a single
    /// nested dictionary, even though the name ends in List.
    /// </summary>
    public EventSoulDataInfo EventSoulDataList
    {
        get
        {
            return eventSoulDataList;
        }

        set
        {
            eventSoulDataList = value;
        }
    }

    public int ReplayUploadFlag
    {
        get
        {
            return replayUploadFlag;
        }

        set
        {
            replayUploadFlag = value;
        }
    }

    /// <summary>
    /// Like EventSoulDataList, this holds one MusicVideoInfo built from a single nested dictionary.
    /// </summary>
    public MusicVideoInfo MusicVideoList
    {
        get
        {
            return musicVideoList;
        }

        set
        {
            musicVideoList = value;
        }
    }

    public int ReviewPopupStatus
    {
        get
        {
            return reviewPopupStatus;
        }

        set
        {
            reviewPopupStatus = value;
        }
    }

    // =====================================================
    // // コンストラクタ/プロパティ
    // =====================================================

    // ==============================
    // // public
    // ==============================

    // 初期化(パラメータは必要に応じて)
    public ResponseStageClose(Dictionary<object,object> param = null)
    {
        // Lets the class be created empty, for example before any data is available, without
        // touching the dictionary.
        if(param == null)
        {
            return;
        }

        // The order of entries does not matter, because each key sets its own property. Byte-array
        // keys compare by reference, so two separate arrays with the same bytes can both be
        // present, and each is passed to SetProperty in enumeration order.
        foreach (KeyValuePair<object, object> kvp in param)
        {
            // 変換
            string str = ConvertUtility.ConvertByteToStringEncode( kvp.Key as byte[] );

            // The single nested objects are tested by name before the array-type test. Their
            // values are dictionaries, so this order keeps them from reaching the generic raw
            // branch below.
            if (str == "PlayerRoseInfo")
            {
                // The as cast gives null when the value is not a Dictionary<object, object>, and
                // that null is what the PlayerRoseInfo constructor then receives. The same holds
                // for the other nested branches.
                var obj = new PlayerRoseInfo(kvp.Value as Dictionary<object, object>);
                SetProperty(str, obj);
            }
            else if (str == "PlayerInfo")
            {
                var obj = new PlayerInfo(kvp.Value as Dictionary<object, object>);
                SetProperty(str, obj);
            }
            else if (str == "StageInfo")
            {
                var obj = new StageInfo(kvp.Value as Dictionary<object, object>);
                SetProperty(str, obj);
            }
            else if (str == "StageRewardInfo")
            {
                var obj = new StageRewardInfo(kvp.Value as Dictionary<object, object>);
                SetProperty(str, obj);
            }
            else if (str == "EventSoulDataList")
            {
                var obj = new EventSoulDataInfo(kvp.Value as Dictionary<object, object>);
                SetProperty(str, obj);
            }
            else if (str == "MusicVideoList")
            {
                var obj = new MusicVideoInfo(kvp.Value as Dictionary<object, object>);
                SetProperty(str, obj);
            }
            else if (kvp.Value.GetType() == typeof(object[]))
            {
                // Reached for any value whose runtime type is exactly object[]. The key then
                // decides the element type, because the array alone does not say what its elements
                // are.
                switch(str)
                {
                    case "PlayerCardIdList":
                        {
                            // Each list case builds a fresh list, converts the elements one at a
                            // time in array order and stores the list with a single SetProperty
                            // call. An empty array gives an empty list, not null.
                            var ary = new List<string>();
                            foreach ( object obj in kvp.Value as object[])
                            {
                                ary.Add( ConvertUtility.ConvertByteToStringEncode( obj as byte[] ) );
                            }
                            SetProperty(str, ary);
                        }
                        break;
                    // Each element is a nested dictionary handed to the element type's
                    // constructor. Elements that are not dictionaries become null arguments
                    // through the as cast.
                    case "DeckCardRoseList":
                        {
                            var ary = new List<DeckCardRoseInfo>();
                            foreach (object obj in kvp.Value as object[])
                            {
                                ary.Add(new DeckCardRoseInfo(obj as Dictionary<object, object>));
                            }
                            SetProperty(str, ary);
                        }
                        break;
                    // DeckCardList and AddCardList both build CardInfo items, yet they are stored
                    // under their own names. Deck and unlocked cards therefore never share one
                    // list.
                    case "DeckCardList":
                        {
                            var ary = new List<CardInfo>();
                            foreach (object obj in kvp.Value as object[])
                            {
                                ary.Add(new CardInfo(obj as Dictionary<object, object>));
                            }
                            SetProperty(str, ary);
                        }
                        break;

                    case "AddCardList":
                        {
                            var ary = new List<CardInfo>();
                            foreach (object obj in kvp.Value as object[])
                            {
                                ary.Add(new CardInfo(obj as Dictionary<object, object>));
                            }
                            SetProperty(str, ary);
                        }
                        break;

                    case "AddCostumeList":
                        {
                            var ary = new List<CostumeInfo>();
                            foreach (object obj in kvp.Value as object[])
                            {
                                ary.Add(new CostumeInfo(obj as Dictionary<object, object>));
                            }
                            SetProperty(str, ary);
                        }
                        break;

                    case "AddAvatarList":
                        {
                            var ary = new List<AvatarInfo>();
                            foreach (object obj in kvp.Value as object[])
                            {
                                ary.Add(new AvatarInfo(obj as Dictionary<object, object>));
                            }
                            SetProperty(str, ary);
                        }
                        break;

                    case "AddStageList":
                        {
                            var ary = new List<StageInfo>();
                            foreach (object obj in kvp.Value as object[])
                            {
                                ary.Add(new StageInfo(obj as Dictionary<object, object>));
                            }
                            SetProperty(str, ary);
                        }
                        break;

                    case "UpdateAvatarLevelupMaterialList":
                        {
                            var ary = new List<AvatarLevelupMaterialInfo>();
                            foreach (object obj in kvp.Value as object[])
                            {
                                ary.Add(new AvatarLevelupMaterialInfo(obj as Dictionary<object, object>));
                            }
                            SetProperty(str, ary);
                        }
                        break;

                    case "UpdateCostumeLimitMaterialList":
                        {
                            var ary = new List<CostumeLimitMaterialInfo>();
                            foreach (object obj in kvp.Value as object[])
                            {
                                ary.Add(new CostumeLimitMaterialInfo(obj as Dictionary<object, object>));
                            }
                            SetProperty(str, ary);
                        }
                        break;

                    // Story IDs come as plain numbers rather than dictionaries, so each element
                    // goes through Convert.ToInt32. A boxed long 42 becomes 42, and a value
                    // outside the int range makes Convert throw OverflowException.
                    case "AddStoryIdList":
                        {
                            var ary = new List<int>();
                            foreach (object obj in kvp.Value as object[])
                            {
                                ary.Add(Convert.ToInt32(obj));
                            }
                            SetProperty(str, ary);
                        }
                        break;

                    case "EventPointRewardList":
                        {
                            var ary = new List<EventPointRewardInfo>();
                            foreach (object obj in kvp.Value as object[])
                            {
                                ary.Add(new EventPointRewardInfo(obj as Dictionary<object, object>));
                            }
                            SetProperty(str, ary);
                        }
                        break;

                    case "UpdateCardEvolveItemList":
                        {
                            var ary = new List<CardEvolveItemInfo>();
                            foreach (object obj in kvp.Value as object[])
                            {
                                ary.Add(new CardEvolveItemInfo(obj as Dictionary<object, object>));
                            }
                            SetProperty(str, ary);
                        }
                        break;

                    // An array under any key not listed above is dropped. SetProperty is never
                    // called for it, so that property keeps its default.
                    default:
                        break;
                }

            }
            else
            {
                // Every other value, such as ints, strings and byte arrays, is passed as it is.
                // Any conversion to the field's type is left to SetProperty.
                SetProperty(str, kvp.Value);
            }
        }
    }
}

/// <summary>
/// Holds the short result of a continue: the entry ID and the stone-update flag.
/// </summary>
[Serializable]
public class ResponseStageContinue : BaseModel<ResponseStageContinue>
{

    // ===============================================
    // フィールド
    // ===============================================

    [SerializeField]
    string stageEntryId;

    // 石更新有無
    [SerializeField]
    int isStoneUpdate;

    /// <summary>
    /// The matching property name lets SetProperty find this value from the decoded key.
    /// </summary>
    public string StageEntryId
    {
        get
        {
            return stageEntryId;
        }

        set
        {
            stageEntryId = value;
        }
    }

    public int IsStoneUpdate
    {
        get { return isStoneUpdate; }
        set { isStoneUpdate = value; }
    }

    // =====================================================
    // // コンストラクタ/プロパティ
    // =====================================================

    // ==============================
    // // public
    // ==============================

    // 初期化(パラメータは必要に応じて)
    public ResponseStageContinue(Dictionary<object, object> param = null)
    {
        // Null input gives an object whose ID is null and whose flag is 0.
        if (param == null)
        {
            return;
        }

        // No key needs special handling here, since both fields are scalars. Each decoded key and
        // its raw value go straight to SetProperty.
        foreach (KeyValuePair<object, object> kvp in param)
        {
            // 変換
            string str = ConvertUtility.ConvertByteToStringEncode(kvp.Key as byte[]);

            SetProperty(str, kvp.Value);
        }
    }
}
/// <summary>
/// Holds the daily music sets and lesson time entries. Each list is built by key name, and
/// everything else is stored raw.
/// </summary>
[Serializable]
public class ResponseStageDailylist : BaseModel<ResponseStageDailylist>
{

    // ===============================================
    // フィールド
    // ===============================================

    [SerializeField]
    int dailyMusicSetCount;

    /// <summary>
    /// Built by the constructor from an array of dictionaries, one DailyMusicSet per element.
    /// </summary>
    [SerializeField]
    List<DailyMusicSet> dailyMusicSetList;

    /// <summary>
    /// Filled the same way as DailyMusicSetList, with LessonTimeInfo elements.
    /// </summary>
    [SerializeField]
    List<LessonTimeInfo> lessonTimeList;

    /// <summary>
    /// Set from its own key and not compared with the length of DailyMusicSetList.
    /// </summary>
    public int DailyMusicSetCount
    {
        get { return dailyMusicSetCount; }
        set { dailyMusicSetCount = value; }
    }

    public List<DailyMusicSet> DailyMusicSetList
    {
        get { return dailyMusicSetList; }
        set { dailyMusicSetList = value; }
    }

    public List<LessonTimeInfo> LessonTimeList
    {
        get { return lessonTimeList; }
        set { lessonTimeList = value; }
    }

    // =====================================================
    // // コンストラクタ/プロパティ
    // =====================================================

    // ==============================
    // // public
    // ==============================

    // 初期化(パラメータは必要に応じて)
    public ResponseStageDailylist(Dictionary<object, object> param = null)
    {
        if (param == null)
        {
            return;
        }

        foreach (KeyValuePair<object, object> kvp in param)
        {
            // 変換
            string str = ConvertUtility.ConvertByteToStringEncode(kvp.Key as byte[]);

            // Keys are matched by exact, case-sensitive string comparison. A key that differs only
            // in case falls through to the raw branch.
            if (str == "DailyMusicSetList")
            {
                var ary = new List<DailyMusicSet>();
                // An empty array yields an empty list. The constructor calls SetProperty once,
                // after every element has been converted.
                foreach (object obj in kvp.Value as object[])
                {
                    ary.Add(new DailyMusicSet(obj as Dictionary<object, object>));
                }
                SetProperty(str, ary);
            }
            else if (str == "LessonTimeList")
            {
                var ary = new List<LessonTimeInfo>();
                foreach (object obj in kvp.Value as object[])
                {
                    ary.Add(new LessonTimeInfo(obj as Dictionary<object, object>));
                }
                SetProperty(str, ary);
            }
            else
            {
                // Scalar values such as the count are passed unchanged.
                SetProperty(str, kvp.Value);
            }
        }
    }
}

/// <summary>
/// Holds what is returned when a stage is entered: the entry ID, play type, LP figures and the
/// stage details. Only PlayerLp and StageInfo are built as nested objects.
/// </summary>
[Serializable]
public class ResponseStageEntry : BaseModel<ResponseStageEntry>
{

    // ===============================================
    // フィールド
    // ===============================================

    [SerializeField]
    string stageEntryId;

    /// <summary>
    /// Declared here but filled like the other scalars, through the constructor's final branch.
    /// </summary>
    [SerializeField]
    int playType;

    // 課金済み支払いLP量
    [SerializeField]
    int paidLp;

    // プレイヤーのLP量
    [SerializeField]
    PlayerLp playerLp;

    // ステージ詳細データ
    [SerializeField]
    StageInfo stageInfo;

    public string StageEntryId
    {
        get
        {
            return stageEntryId;
        }

        set
        {
            stageEntryId = value;
        }
    }

    /// <summary>
    /// An int taken directly from the response, kept separate from the PlayerLp object below.
    /// </summary>
    public int PaidLp
    {
        get
        {
            return paidLp;
        }

        set
        {
            paidLp = value;
        }
    }

    public int PlayType
    {
        get
        {
            return playType;
        }

        set
        {
            playType = value;
        }
    }

    public PlayerLp PlayerLp
    {
        get { return playerLp; }
        set { playerLp = value; }
    }

    public StageInfo StageInfo
    {
        get { return stageInfo; }
        set { stageInfo = value; }
    }

    // =====================================================
    // // コンストラクタ/プロパティ
    // =====================================================

    // ==============================
    // // public
    // ==============================

    // 初期化(パラメータは必要に応じて)
    public ResponseStageEntry(Dictionary<object, object> param = null)
    {
        if (param == null)
        {
            return;
        }

        foreach (KeyValuePair<object, object> kvp in param)
        {
            // 変換
            string str = ConvertUtility.ConvertByteToStringEncode(kvp.Key as byte[]);

            // Nested objects are matched by name. Any other key, including ones holding arrays,
            // goes to SetProperty unchanged.
            if (str == "PlayerLp")
            {
                // PlayerLp gets the nested dictionary, or null if the value is of another type,
                // because of the as cast.
                var obj = new PlayerLp(kvp.Value as Dictionary<object, object>);
                SetProperty(str, obj);
            }
            else if (str == "StageInfo")
            {
                var obj = new StageInfo(kvp.Value as Dictionary<object, object>);
                SetProperty(str, obj);
            }

            else
            {
                SetProperty(str, kvp.Value);
            }
        }
    }
}

/// <summary>
/// Holds the list of guests available for a stage, together with its count.
/// </summary>
[Serializable]
public class ResponseStageGuestlist : BaseModel<ResponseStageGuestlist>
{

    // ===============================================
    // フィールド
    // ===============================================

    [SerializeField]
    int stageGuestCount;

    /// <summary>
    /// Filled from any array value in the response, whatever its key.
    /// </summary>
    [SerializeField]
    List<StageGuestInfo> stageGuestList;

    public int StageGuestCount
    {
        get { return stageGuestCount; }
        set { stageGuestCount = value; }
    }

    public List<StageGuestInfo> StageGuestList
    {
        get { return stageGuestList; }
        set { stageGuestList = value; }
    }

    // =====================================================
    // // コンストラクタ/プロパティ
    // =====================================================

    // ==============================
    // // public
    // ==============================

    // 初期化(パラメータは必要に応じて)
    public ResponseStageGuestlist(Dictionary<object, object> param = null)
    {
        if (param == null)
        {
            return;
        }

        foreach (KeyValuePair<object, object> kvp in param)
        {
            // 変換
            string str = ConvertUtility.ConvertByteToStringEncode(kvp.Key as byte[]);

            // Unlike the other constructors, this one chooses by value type, not by key. Every
            // object[] value becomes a List<StageGuestInfo>, stored under its decoded key.
            if (kvp.Value.GetType() == typeof(object[]))
            {
                // Each array element is treated as a guest dictionary. An array of three
                // dictionaries gives a list of three StageGuestInfo objects, in the same order.
                var ary = new List<StageGuestInfo>();
                foreach (object obj in kvp.Value as object[])
                {
                    ary.Add(new StageGuestInfo(obj as Dictionary<object, object>));
                }
                SetProperty(str, ary);
            }
            else
            {
                // Non-array values, such as StageGuestCount, are stored as they arrive.
                SetProperty(str, kvp.Value);
            }
        }
    }
}
/// <summary>
/// Holds the result of a story episode notice: the episode ID, the items gained with their count,
/// and the updated player information.
/// </summary>
[Serializable]
public class ResponseStoryNoticeepisode : BaseModel<ResponseStoryNoticeepisode>
{

    // ===============================================
    // フィールド
    // ===============================================

    [SerializeField]
    int episodeId;


    /// <summary>
    /// Set from its own key and never compared with the length of GainItemList.
    /// </summary>
    [SerializeField]
    int gainItemCount;

    [SerializeField]
    List<RewardItem> gainItemList;

    [SerializeField]
    PlayerInfo playerInfo;

    public int EpisodeId
    {
        get { return episodeId; }
        set { episodeId = value; }
    }

    public int GainItemCount
    {
        get { return gainItemCount; }
        set { gainItemCount = value; }
    }

    public List<RewardItem> GainItemList
    {
        get { return gainItemList; }
        set { gainItemList = value; }
    }

    /// <summary>
    /// Built from a nested dictionary by the constructor, not stored raw.
    /// </summary>
    public PlayerInfo PlayerInfo
    {
        get { return playerInfo; }
        set { playerInfo = value; }
    }


    // =====================================================
    // // コンストラクタ/プロパティ
    // =====================================================

    // ==============================
    // // public
    // ==============================

    // 初期化(パラメータは必要に応じて)
    public ResponseStoryNoticeepisode(Dictionary<object, object> param = null)
    {
        if (param == null)
        {
            return;
        }

        foreach (KeyValuePair<object, object> kvp in param)
        {
            // 変換
            string str = ConvertUtility.ConvertByteToStringEncode(kvp.Key as byte[]);

            // GainItemList and PlayerInfo are matched by name. Every other key, such as EpisodeId,
            // is passed through unchanged.
            if (str == "GainItemList")
            {
                var ary = new List<RewardItem>();
                // Each element of the array is a dictionary converted to one RewardItem. An empty
                // array results in an empty list.
                foreach (object obj in kvp.Value as object[])
                {
                    ary.Add(new RewardItem(obj as Dictionary<object, object>));
                }
                SetProperty(str, ary);
            }
            else if (str == "PlayerInfo")
            {
                // Uses the same PlayerInfo construction as the stage close model, taking the
                // nested dictionary through an as cast.
                var obj = new PlayerInfo(kvp.Value as Dictionary<object, object>);
                SetProperty(str, obj);
            }
            else
            {
                // Scalar values such as the episode ID and the item count go to SetProperty
                // unchanged, under their decoded key names.
                SetProperty(str, kvp.Value);
            }
        }
    }
}
