/*
 * Turns the login response, decoded as a dictionary with byte-array keys, into typed player data.
 * The constructor walks each entry once and converts its key to a string. PlayerInfo and StoneInfo
 * values become single objects. Each recognized list key becomes a List of its info type, built by
 * calling that type's dictionary constructor on each array element in order. The converted value,
 * or the raw value for any other key, goes to SetProperty from BaseModel under the key name,
 * except that PlayerStoryList is passed as StoryList and CardVoiceList is dropped.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// ログインAPIレスポンスクラス
/// </summary>
[Serializable]
public class ResponseHomeLogin : BaseModel<ResponseHomeLogin>
{
    #region Fields

    /// <summary>
    /// プレイヤー情報
    /// </summary>
    [SerializeField]
    private PlayerInfo playerInfo;

    /// <summary>
    /// 魔法石情報
    /// </summary>
    [SerializeField]
    private StoneInfo stoneInfo;

    /// <summary>
    /// カード数
    /// </summary>
    [SerializeField]
    private int cardCount;

    /// <summary>
    /// カードリスト
    /// </summary>
    [SerializeField]
    private List<CardInfo> cardList;

    /// <summary>
    /// コスチューム数
    /// </summary>
    [SerializeField]
    private int costumeCount;

    /// <summary>
    /// コスチュームリスト
    /// </summary>
    [SerializeField]
    private List<CostumeInfo> costumeList;

    /// <summary>
    /// アバター数
    /// </summary>
    [SerializeField]
    private int avatarCount;

    /// <summary>
    /// アバターリスト
    /// </summary>
    [SerializeField]
    private List<AvatarInfo> avatarList;

    /// <summary>
    /// デッキ数
    /// </summary>
    [SerializeField]
    private int deckCount;

    /// <summary>
    /// デッキリスト
    /// </summary>
    [SerializeField]
    private List<DeckInfo> deckList;

    /// <summary>
    /// ステージ数
    /// </summary>
    [SerializeField]
    private int stageCount;

    /// <summary>
    /// ステージリスト
    /// </summary>
    [SerializeField]
    private List<StageInfo> stageList;

    /// <summary>
    /// アバターレベルアップ素材数
    /// </summary>
    [SerializeField]
    private int avatarLevelupMaterialCount;

    /// <summary>
    /// アバターレベルアップ素材リスト
    /// </summary>
    [SerializeField]
    private List<AvatarLevelupMaterialInfo> avatarLevelupMaterialList;

    /// <summary>
    /// コスチューム限界突破素材数
    /// </summary>
    [SerializeField]
    private int costumeLimitMaterialCount;

    /// <summary>
    /// コスチューム限界突破素材リスト
    /// </summary>
    [SerializeField]
    private List<CostumeLimitMaterialInfo> costumeLimitMaterialList;

    /// <summary>
    /// ミッション数
    /// </summary>
    [SerializeField]
    private int missionCount;

    /// <summary>
    /// ミッションリスト
    /// </summary>
    [SerializeField]
    private List<MissionInfo> missionList;

    /// <summary>
    /// プレイヤーストーリー数
    /// </summary>
    [SerializeField]
    private int playerStoryCount;

    /// <summary>
    /// ストーリーリスト
    /// </summary>
    [SerializeField]
    private List<StoryInfo> storyList;

    /// <summary>
    /// アバターエピソード数
    /// </summary>
    [SerializeField]
    private int avatarEpisodeCount;

    /// <summary>
    /// アバターエピソードリスト
    /// </summary>
    [SerializeField]
    private List<AvatarEpisodeInfo> avatarEpisodeList;

    /// <summary>
    /// カードボイス数
    /// </summary>
    [SerializeField]
    private int cardVoiceCount;

    /// <summary>
    /// アバターボイス数
    /// </summary>
    [SerializeField]
    private int avatarVoiceCount;

    /// <summary>
    /// アバターボイスリスト
    /// </summary>
    [SerializeField]
    private List<AvatarVoiceInfo> avatarVoiceList;

    /// <summary>
    /// 毎日もらえる楽譜数
    /// </summary>
    [SerializeField]
    private int dailyMusicCount;

    /// <summary>
    /// 毎日もらえる楽譜リスト
    /// </summary>
    [SerializeField]
    private List<DailyMusicInfo> dailyMusicList;

    /// <summary>
    /// カード進化アイテム数
    /// </summary>
    [SerializeField]
    private int cardEvolveItemCount;

    /// <summary>
    /// カード進化アイテムリスト
    /// </summary>
    [SerializeField]
    private List<CardEvolveItemInfo> cardEvolveItemList;

    /// <summary>
    /// ログインボーナス数
    /// </summary>
    [SerializeField]
    private int loginBonusCount;

    /// <summary>
    /// ログインボーナスリスト
    /// </summary>
    [SerializeField]
    private List<LoginBonusInfo> loginBonusList;

    /// <summary>
    /// お知らせ新着アイテム数
    /// </summary>
    [SerializeField]
    private int noticeNewItemCount;

    /// <summary>
    /// お知らせ新着アイテムリスト
    /// </summary>
    [SerializeField]
    private List<NoticeNewItemInfo> noticeNewItemList;

    /// <summary>
    /// 新しい日かどうか
    /// </summary>
    [SerializeField]
    private int isNewDay;

    /// <summary>
    /// 現在プレイ日付
    /// </summary>
    [SerializeField]
    private string nowPlayDate;

    /// <summary>
    /// 最終ログイン日付
    /// </summary>
    [SerializeField]
    private string lastLoginDate;

    /// <summary>
    /// 総プレイ数
    /// </summary>
    [SerializeField]
    private int totalMusicScore;

    /// <summary>
    /// ログインアニメーションリスト
    /// </summary>
    [SerializeField]
    private List<LoginAnimationInfo> loginAnimationList;

    /// <summary>
    /// カーURL
    /// </summary>
    [SerializeField]
    private string carURL;

    #endregion

    /// <summary>
    /// コンストラクタ
    /// </summary>
    /// <param name="param">パラメータ</param>
    public ResponseHomeLogin(Dictionary<object, object> param = null)
    {
        // A null param returns before any work, so every field keeps its default: null for the
        // info objects, lists and strings, and 0 for the counts and IsNewDay.
        if (param == null)
        {
            return;
        }

        // Entries are handled one at a time in the dictionary's enumeration order. Each branch
        // below compares the key with a case-sensitive string ==, so a key that differs only in
        // case falls through to the raw branch at the end.
        foreach (KeyValuePair<object, object> kvPair in param)
        {
            // The key must be a byte array to be read; the as cast turns any other key type into
            // null, and the conversion call then receives that null.
            string key = Valdezo.Utility.ConvertUtility.ConvertByteToStringEncode(kvPair.Key as byte[]);			

            // 念のためタイプを判定して対処

            if ("PlayerInfo" == key)
            {
                // プレイヤー情報を度キュメントクラスに変換してセット

                PlayerInfo playerInfo = new PlayerInfo(kvPair.Value as Dictionary<object, object>);
                // The nested value is cast to Dictionary<object, object>. A value of any other
                // type reaches the PlayerInfo constructor as null, and the resulting PlayerInfo
                // object is still passed to SetProperty.
                this.SetProperty(key, playerInfo);
            }
            else if ("StoneInfo" == key)
            {
                // 魔法石情報を度キュメントクラスに変換してセット

                StoneInfo stoneInfo = new StoneInfo(kvPair.Value as Dictionary<object, object>);
                // Same single-object conversion as PlayerInfo, here with StoneInfo's dictionary
                // constructor.
                this.SetProperty(key, stoneInfo);
            }
            else if ("CardList" == key)
            {
                // カードリストを度キュメントクラスに変換してセット

                List<CardInfo> cardInfoList = new List<CardInfo>();
                // Every list branch expects the value to be an object[]. If it is not, the as cast
                // gives null and the foreach below throws NullReferenceException, so the remaining
                // entries are not processed.
                object[] cardList = kvPair.Value as object[];

                foreach (object card in cardList)
                {
                    // Each element becomes one CardInfo in array order, and an element that is not
                    // a dictionary reaches the CardInfo constructor as null; an array of 3 card
                    // dictionaries yields a list of 3 CardInfo objects, index for index.
                    cardInfoList.Add(new CardInfo(card as Dictionary<object, object>));
                }

                // SetProperty gets the typed list rather than the raw array; an empty array still
                // yields an empty, non-null list.
                this.SetProperty(key, cardInfoList);
            }
            else if ("CostumeList" == key)
            {
                // コスチュームリストを度キュメントクラスに変換してセット

                List<CostumeInfo> costumeInfoList = new List<CostumeInfo>();
                // A CostumeList value that is not an array throws in the foreach just as described
                // for CardList.
                object[] costumeList = kvPair.Value as object[];

                foreach (object costume in costumeList)
                {
                    // Costumes follow the card pattern: one CostumeInfo per element, built from
                    // its dictionary, in the same order as the array.
                    costumeInfoList.Add(new CostumeInfo(costume as Dictionary<object, object>));
                }

                this.SetProperty(key, costumeInfoList);
            }
            else if ("AvatarList" == key)
            {
                // アバターリストを度キュメントクラスに変換してセット

                List<AvatarInfo> avatarInfoList = new List<AvatarInfo>();
                object[] avatarList = kvPair.Value as object[];

                foreach (object avatar in avatarList)
                {
                    // One AvatarInfo per array element, with the same order and the same null
                    // handling as the card list.
                    avatarInfoList.Add(new AvatarInfo(avatar as Dictionary<object, object>));
                }

                this.SetProperty(key, avatarInfoList);
            }
            else if ("DeckList" == key)
            {
                // デッキリストを度キュメントクラスに変換してセット

                List<DeckInfo> deckInfoList = new List<DeckInfo>();
                object[] deckList = kvPair.Value as object[];

                foreach (object deck in deckList)
                {
                    // Decks use the same conversion with DeckInfo's dictionary constructor.
                    deckInfoList.Add(new DeckInfo(deck as Dictionary<object, object>));
                }

                this.SetProperty(key, deckInfoList);
            }
            else if ("StageList" == key)
            {
                // ステージリストを度キュメントクラスに変換してセット

                List<StageInfo> stageInfoList = new List<StageInfo>();
                object[] stageList = kvPair.Value as object[];

                foreach (object stage in stageList)
                {
                    // Stages use the same conversion, one StageInfo per element.
                    stageInfoList.Add(new StageInfo(stage as Dictionary<object, object>));
                }

                this.SetProperty(key, stageInfoList);
            }
            else if ("AvatarLevelupMaterialList" == key)
            {
                // アバターレベルアップマテリアルリスト

                List<AvatarLevelupMaterialInfo> avatarLevelupMaterialInfoList = new List<AvatarLevelupMaterialInfo>();
                object[] avatarLevelupMaterialList = kvPair.Value as object[];

                foreach (object avatarLevelupMaterial in avatarLevelupMaterialList)
                {
                    // Avatar level-up materials are converted element by element into
                    // AvatarLevelupMaterialInfo and passed on under the incoming key.
                    avatarLevelupMaterialInfoList.Add(new AvatarLevelupMaterialInfo(avatarLevelupMaterial as Dictionary<object, object>));
                }

                this.SetProperty(key, avatarLevelupMaterialInfoList);
            }
            else if ("CostumeLimitMaterialList" == key)
            {
                // コスチュームリミット突破マテリアルリスト

                List<CostumeLimitMaterialInfo> costumeLimitMaterialInfoList = new List<CostumeLimitMaterialInfo>();
                object[] costumeLimitMaterialList = kvPair.Value as object[];

                foreach (object costumeLimitMaterial in costumeLimitMaterialList)
                {
                    // Costume limit materials follow the same pattern with
                    // CostumeLimitMaterialInfo.
                    costumeLimitMaterialInfoList.Add(new CostumeLimitMaterialInfo(costumeLimitMaterial as Dictionary<object, object>));
                }

                this.SetProperty(key, costumeLimitMaterialInfoList);
            }
            else if ("MissionList" == key)
            {
                // ミッションリストを度キュメントクラスに変換してセット

                List<MissionInfo> missionInfoList = new List<MissionInfo>();
                object[] missionList = kvPair.Value as object[];

                foreach (object mission in missionList)
                {
                    // Missions become MissionInfo objects, one per element, in array order.
                    missionInfoList.Add(new MissionInfo(mission as Dictionary<object, object>));
                }

                this.SetProperty(key, missionInfoList);
            }
            else if ("PlayerStoryList" == key)
            {
                // ストーリーリストを度キュメントクラスに変換してセット

                List<StoryInfo> storyInfoList = new List<StoryInfo>();
                // The incoming key is PlayerStoryList, but the elements become StoryInfo and the
                // list is passed on under another name below.
                object[] storyList = kvPair.Value as object[];

                foreach (object story in storyList)
                {
                    storyInfoList.Add(new StoryInfo(story as Dictionary<object, object>));
                }

                // The literal StoryList replaces the incoming key, so the list reaches SetProperty
                // with the same name as the StoryList property and storyList field. Passing key
                // here would send the name PlayerStoryList instead.
                this.SetProperty("StoryList", storyInfoList);
            }
            else if ("AvatarEpisodeList" == key)
            {
                // アバターエピソードリスト

                List<AvatarEpisodeInfo> avatarEpisodeInfoList = new List<AvatarEpisodeInfo>();
                object[] avatarEpisodeList = kvPair.Value as object[];

                foreach (object avatarEpisode in avatarEpisodeList)
                {
                    // Avatar episodes are converted element by element into AvatarEpisodeInfo
                    // objects.
                    avatarEpisodeInfoList.Add(new AvatarEpisodeInfo(avatarEpisode as Dictionary<object, object>));
                }

                this.SetProperty(key, avatarEpisodeInfoList);
            }
            else if ("CardVoiceList" == key)
            {
                // CardVoiceList is skipped: continue moves to the next entry without building a
                // list or calling SetProperty, and the class has no field for such a list, only
                // cardVoiceCount.
                continue;
            }
            else
            {
                // The remaining list keys sit inside this else block. The nesting does not change
                // behavior, because the checks still run in order until one matches or the final
                // else is reached. That final else passes the raw decoded value with no conversion
                // and is the only path in this constructor for the scalar fields such as the
                // counts, IsNewDay, the date strings, TotalMusicScore and CarURL.
                if ("AvatarVoiceList" == key)
                {
                    // アバターボイスリスト

                    List<AvatarVoiceInfo> avatarVoiceInfoList = new List<AvatarVoiceInfo>();
                    object[] avatarVoiceList = kvPair.Value as object[];

                    foreach (object avatarVoice in avatarVoiceList)
                    {
                        // Avatar voices become AvatarVoiceInfo objects, one per array element.
                        avatarVoiceInfoList.Add(new AvatarVoiceInfo(avatarVoice as Dictionary<object, object>));
                    }

                    this.SetProperty(key, avatarVoiceInfoList);
                }
                else if ("DailyMusicList" == key)
                {
                    // 毎日もらえる楽譜リスト

                    List<DailyMusicInfo> dailyMusicInfoList = new List<DailyMusicInfo>();
                    object[] dailyMusicList = kvPair.Value as object[];

                    foreach (object dailyMusic in dailyMusicList)
                    {
                        // Daily music entries are converted the same way into DailyMusicInfo.
                        dailyMusicInfoList.Add(new DailyMusicInfo(dailyMusic as Dictionary<object, object>));
                    }

                    this.SetProperty(key, dailyMusicInfoList);
                }
                else if ("CardEvolveItemList" == key)
                {
                    // カード進化アイテムリスト

                    List<CardEvolveItemInfo> cardEvolveItemInfoList = new List<CardEvolveItemInfo>();
                    object[] cardEvolveItemList = kvPair.Value as object[];

                    foreach (object cardEvolveItem in cardEvolveItemList)
                    {
                        // Card evolve items are converted into CardEvolveItemInfo, one per
                        // element.
                        cardEvolveItemInfoList.Add(new CardEvolveItemInfo(cardEvolveItem as Dictionary<object, object>));
                    }

                    this.SetProperty(key, cardEvolveItemInfoList);
                }
                else if ("LoginBonusList" == key)
                {
                    // ログインボーナスリスト

                    List<LoginBonusInfo> loginBonusInfoList = new List<LoginBonusInfo>();
                    object[] loginBonusList = kvPair.Value as object[];

                    foreach (object loginBonus in loginBonusList)
                    {
                        // Login bonuses become LoginBonusInfo objects in array order.
                        loginBonusInfoList.Add(new LoginBonusInfo(loginBonus as Dictionary<object, object>));
                    }

                    this.SetProperty(key, loginBonusInfoList);
                }
                else if ("NoticeNewItemList" == key)
                {
                    // お知らせ新着アイテムリスト

                    List<NoticeNewItemInfo> noticeNewItemInfoList = new List<NoticeNewItemInfo>();
                    object[] noticeNewItemList = kvPair.Value as object[];

                    foreach (object noticeNewItem in noticeNewItemList)
                    {
                        // New notice items are converted into NoticeNewItemInfo objects.
                        noticeNewItemInfoList.Add(new NoticeNewItemInfo(noticeNewItem as Dictionary<object, object>));
                    }

                    this.SetProperty(key, noticeNewItemInfoList);
                }
                else if ("LoginAnimationList" == key)
                {
                    // ログインアニメーションリスト

                    List<LoginAnimationInfo> loginAnimationInfoList = new List<LoginAnimationInfo>();
                    object[] loginAnimationList = kvPair.Value as object[];

                    foreach (object loginAnimation in loginAnimationList)
                    {
                        // Login animations are converted into LoginAnimationInfo objects; this is
                        // the last typed list handled here.
                        loginAnimationInfoList.Add(new LoginAnimationInfo(loginAnimation as Dictionary<object, object>));
                    }

                    this.SetProperty(key, loginAnimationInfoList);
                }
                else
                {
                    // 念のためプロパティ以外はそのままセットする

                    this.SetProperty(key, kvPair.Value);
                }

            }
        }
    }

    #region Property

    /// <summary>
    /// プレイヤー情報
    /// </summary>
    public PlayerInfo PlayerInfo
    {
        // Reads the serialized field. The constructor never assigns fields itself and only calls
        // SetProperty, so this stays null after a null param.
        get { return this.playerInfo; }
        set { this.playerInfo = value; }
    }

    /// <summary>
    /// 魔法石情報
    /// </summary>
    public StoneInfo StoneInfo
    {
        // Stays null after a null param; the setter replaces the whole StoneInfo object.
        get { return this.stoneInfo; }
        set { this.stoneInfo = value; }
    }

    /// <summary>
    /// カード数
    /// </summary>
    public int CardCount
    {
        // CardCount and CardList are separate values. Nothing in this class ties the count to
        // CardList.Count, so either can be read without the other.
        get { return this.cardCount; }
        set { this.cardCount = value; }
    }

    /// <summary>
    /// カードリスト
    /// </summary>
    public List<CardInfo> CardList
    {
        // Returns the field's list reference itself, so a caller that changes its contents changes
        // what every later reader of this property sees.
        get { return this.cardList; }
        set { this.cardList = value; }
    }

    /// <summary>
    /// コスチューム数
    /// </summary>
    public int CostumeCount
    {
        // Like CardCount, a stored number with no link to the length of CostumeList.
        get { return this.costumeCount; }
        set { this.costumeCount = value; }
    }

    /// <summary>
    /// コスチュームリスト
    /// </summary>
    public List<CostumeInfo> CostumeList
    {
        // Setting this replaces the reference; passing null clears the list.
        get { return this.costumeList; }
        set { this.costumeList = value; }
    }

    /// <summary>
    /// アバター数
    /// </summary>
    public int AvatarCount
    {
        get { return this.avatarCount; }
        set { this.avatarCount = value; }
    }

    /// <summary>
    /// アバターリスト
    /// </summary>
    public List<AvatarInfo> AvatarList
    {
        get { return this.avatarList; }
        set { this.avatarList = value; }
    }

    /// <summary>
    /// デッキ数
    /// </summary>
    public int DeckCount
    {
        // DeckCount, like the other counts, is only what was stored; it is not recomputed from
        // DeckList.
        get { return this.deckCount; }
        set { this.deckCount = value; }
    }

    /// <summary>
    /// デッキリスト
    /// </summary>
    public List<DeckInfo> DeckList
    {
        // Returns the field's reference, not a copy, so editing the list edits this response's
        // data.
        get { return this.deckList; }
        set { this.deckList = value; }
    }

    /// <summary>
    /// ステージ数
    /// </summary>
    public int StageCount
    {
        get { return this.stageCount; }
        set { this.stageCount = value; }
    }

    /// <summary>
    /// ステージリスト
    /// </summary>
    public List<StageInfo> StageList
    {
        get { return this.stageList; }
        set { this.stageList = value; }
    }

    /// <summary>
    /// アバターレベルアップ素材数
    /// </summary>
    public int AvatarLevelupMaterialCount
    {
        get { return this.avatarLevelupMaterialCount; }
        set { this.avatarLevelupMaterialCount = value; }
    }

    /// <summary>
    /// アバターレベルアップ素材リスト
    /// </summary>
    public List<AvatarLevelupMaterialInfo> AvatarLevelupMaterialList
    {
        get { return this.avatarLevelupMaterialList; }
        set { this.avatarLevelupMaterialList = value; }
    }

    /// <summary>
    /// コスチューム限界突破素材数
    /// </summary>
    public int CostumeLimitMaterialCount
    {
        // Count for costume limit materials, separate from the length of their list.
        get { return this.costumeLimitMaterialCount; }
        set { this.costumeLimitMaterialCount = value; }
    }

    /// <summary>
    /// コスチューム限界突破素材リスト
    /// </summary>
    public List<CostumeLimitMaterialInfo> CostumeLimitMaterialList
    {
        get { return this.costumeLimitMaterialList; }
        set { this.costumeLimitMaterialList = value; }
    }

    /// <summary>
    /// ミッション数
    /// </summary>
    public int MissionCount
    {
        get { return this.missionCount; }
        set { this.missionCount = value; }
    }

    /// <summary>
    /// ミッションリスト
    /// </summary>
    public List<MissionInfo> MissionList
    {
        get { return this.missionList; }
        set { this.missionList = value; }
    }

    /// <summary>
    /// プレイヤーストーリー数
    /// </summary>
    public int PlayerStoryCount
    {
        // The count keeps the Player prefix, while its list is exposed as StoryList.
        get { return this.playerStoryCount; }
        set { this.playerStoryCount = value; }
    }

    /// <summary>
    /// ストーリーリスト
    /// </summary>
    public List<StoryInfo> StoryList
    {
        // Read stories here: the constructor hands the PlayerStoryList entry over under this name,
        // so there is no PlayerStoryList property.
        get { return this.storyList; }
        set { this.storyList = value; }
    }

    /// <summary>
    /// アバターエピソード数
    /// </summary>
    public int AvatarEpisodeCount
    {
        // Avatar episode count, independent of the length of AvatarEpisodeList.
        get { return this.avatarEpisodeCount; }
        set { this.avatarEpisodeCount = value; }
    }

    /// <summary>
    /// アバターエピソードリスト
    /// </summary>
    public List<AvatarEpisodeInfo> AvatarEpisodeList
    {
        get { return this.avatarEpisodeList; }
        set { this.avatarEpisodeList = value; }
    }

    /// <summary>
    /// カードボイス数
    /// </summary>
    public int CardVoiceCount
    {
        // This is the only card voice value in this class; the constructor drops the CardVoiceList
        // entry, so there is no list to go with this count.
        get { return this.cardVoiceCount; }
        set { this.cardVoiceCount = value; }
    }

    /// <summary>
    /// アバターボイス数
    /// </summary>
    public int AvatarVoiceCount
    {
        // Unlike card voices, avatar voices keep both the count and the converted AvatarVoiceInfo
        // list.
        get { return this.avatarVoiceCount; }
        set { this.avatarVoiceCount = value; }
    }

    /// <summary>
    /// アバターボイスリスト
    /// </summary>
    public List<AvatarVoiceInfo> AvatarVoiceList
    {
        get { return this.avatarVoiceList; }
        set { this.avatarVoiceList = value; }
    }

    /// <summary>
    /// ログインボーナス数
    /// </summary>
    public int LoginBonusCount
    {
        get { return this.loginBonusCount; }
        set { this.loginBonusCount = value; }
    }

    /// <summary>
    /// ログインボーナスリスト
    /// </summary>
    public List<LoginBonusInfo> LoginBonusList
    {
        // The constructor's LoginBonusList branch produces these objects in the order the response
        // array gave them.
        get { return this.loginBonusList; }
        set { this.loginBonusList = value; }
    }

    /// <summary>
    /// 毎日もらえる楽譜数
    /// </summary>
    public int DailyMusicCount
    {
        get { return this.dailyMusicCount; }
        set { this.dailyMusicCount = value; }
    }

    /// <summary>
    /// 毎日もらえる楽譜リスト
    /// </summary>
    public List<DailyMusicInfo> DailyMusicList
    {
        // The DailyMusicList branch produces one DailyMusicInfo per array element, in array order.
        get { return this.dailyMusicList; }
        set { this.dailyMusicList = value; }
    }

    /// <summary>
    /// カード進化アイテム数
    /// </summary>
    public int CardEvolveItemCount
    {
        get { return this.cardEvolveItemCount; }
        set { this.cardEvolveItemCount = value; }
    }

    /// <summary>
    /// カード進化アイテムリスト
    /// </summary>
    public List<CardEvolveItemInfo> CardEvolveItemList
    {
        get { return this.cardEvolveItemList; }
        set { this.cardEvolveItemList = value; }
    }

    /// <summary>
    /// お知らせ新着アイテム数
    /// </summary>
    public int NoticeNewItemCount
    {
        get { return this.noticeNewItemCount; }
        set { this.noticeNewItemCount = value; }
    }

    /// <summary>
    /// お知らせ新着アイテムリスト
    /// </summary>
    public List<NoticeNewItemInfo> NoticeNewItemList
    {
        // The constructor builds this list type from the NoticeNewItemList array and gives an
        // empty list for an empty array.
        get { return this.noticeNewItemList; }
        set { this.noticeNewItemList = value; }
    }

    /// <summary>
    /// 新しい日かどうか
    /// </summary>
    public int IsNewDay
    {
        // Kept as an int, not a bool. No conversion happens here, so callers compare the number
        // themselves.
        get { return this.isNewDay; }
        set { this.isNewDay = value; }
    }

    /// <summary>
    /// 現在プレイ日付
    /// </summary>
    public string NowPlayDate
    {
        // The current play date stays the string from the response; nothing in this class parses
        // it into a DateTime.
        get { return this.nowPlayDate; }
        set { this.nowPlayDate = value; }
    }

    /// <summary>
    /// 最終ログイン日付
    /// </summary>
    public string LastLoginDate
    {
        // Like NowPlayDate, a raw string; no comparison between the two dates is done here.
        get { return this.lastLoginDate; }
        set { this.lastLoginDate = value; }
    }

    /// <summary>
    /// 総プレイ数
    /// </summary>
    public int TotalMusicScore
    {
        // A plain int, set only through the raw branch of the constructor or through this setter.
        get { return this.totalMusicScore; }
        set { this.totalMusicScore = value; }
    }

    /// <summary>
    /// ログインアニメーションリスト
    /// </summary>
    public List<LoginAnimationInfo> LoginAnimationList
    {
        // List of LoginAnimationInfo objects, built in the constructor's last typed-list branch.
        get { return this.loginAnimationList; }
        set { this.loginAnimationList = value; }
    }

    /// <summary>
    /// カーURL
    /// </summary>
    public string CarURL
    {
        // Stored as a string; this class makes no URL format check.
        get { return this.carURL; }
        set { this.carURL = value; }
    }

    #endregion
}
