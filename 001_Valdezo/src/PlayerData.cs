/*
 * Holds the player's client-side state as plain serializable objects. PlayerData gathers values
 * sent by the server, profile fields, counters and collections. The smaller Player* classes below
 * pair a player record with related master records for decks, episodes, friends, missions, stages
 * and stories. Most values sit in a private field marked for Unity serialization, behind a
 * property. Getters treat null in one of three ways: they return the field as it is, return a
 * fresh empty value without storing it, or create the value, store it and return it. Which pattern
 * a property uses decides whether edits made through its result persist.
 */
using System;
using System.Collections.Generic;
using Valdezo.Utility;

/// <summary>
/// Root container of player state. Its collection and object getters mostly hand back a new empty
/// instance when the field is null and do not store it. A caller that adds to such a result changes
/// nothing in this object until it passes a list back through the setter. Example: while cardList
/// is null, CardList.Add(x) adds to a throwaway list, and CardList.Count still reads 0 afterwards.
/// </summary>
[Serializable]
public class PlayerData
{
	#region 初回のapiサーバからの情報

	/// <summary>
	/// Private fields carry SerializeField so Unity's serializer writes and restores them even
	/// though they are not public; the property names are not what the serializer sees.
	/// </summary>
	[UnityEngine.SerializeField]
	private string serverTime;

	/// <summary>
	/// ServerTime("yyyyMMddHHmmss")
	/// </summary>
	public string ServerTime
	{
		get
		{
			// Only null is replaced; an empty string passes through unchanged. Either way, callers
			// that parse the time must expect an empty result before the server value has been
			// set.
			if (serverTime == null)
			{
				return string.Empty;
			}
			return serverTime;
		}
		set
		{
			serverTime = value;
		}
	}

	/// <summary>
	/// Array of strings kept as sent; the getter never returns null, but it may return zero
	/// elements.
	/// </summary>
	[UnityEngine.SerializeField]
	private string[] debugServer;

	public string[] DebugServer
	{
		get
		{
			// A new zero-length array is allocated on every read while the field is null.
			// Comparing two reads by reference gives false, so check Length instead.
			if (debugServer == null)
			{
				return new string[0];
			}

			return debugServer;
		}
		// Assigning null is allowed and simply brings back the empty-array behaviour of the
		// getter.
		set { debugServer = value; }
	}
	#endregion

	#region User Data

	/// <summary>
	/// Unlike ServerTime, this property and the name and comment properties below return the raw
	/// field, so they can yield null. Callers must check before using string members.
	/// </summary>
	[UnityEngine.SerializeField]
	private string lastConnection;

	/// <summary>
	/// 最終接続再(yyyyMMdd)
	/// </summary>
	public string LastConnection
	{
		get { return lastConnection; }
		set { lastConnection = value; }
	}

	[UnityEngine.SerializeField]
	private string deviceId;

	/// <summary>
	/// deviceId
	/// </summary>
	public string DeviceId
	{
		get
		{
			// IsNullOrEmpty gives the same outcome as a plain null test here, since an empty field
			// also yields string.Empty. The result is never null.
			if (string.IsNullOrEmpty(deviceId))
			{
				return string.Empty;
			}
			return deviceId;
		}
		set
		{
			deviceId = value;
		}
	}

	[UnityEngine.SerializeField]
	private string deviceToken;

	/// <summary>
	/// deviceToken
	/// </summary>
	public string DeviceToken
	{
		get
		{
			// Same null-to-empty rule as DeviceId. An unset token reads as "", so a caller testing
			// for presence should use string.IsNullOrEmpty rather than a null check.
			if (string.IsNullOrEmpty(deviceToken))
			{
				return string.Empty;
			}
			return deviceToken;
		}
		set
		{
			deviceToken = value;
		}
	}

	[UnityEngine.SerializeField]
	private string userToken;

	/// <summary>
	/// userToken
	/// </summary>
	public string UserToken
	{
		get
		{
			// Same rule again: the getter never returns null, and the setter stores whatever it is
			// given, null included.
			if (string.IsNullOrEmpty(userToken))
			{
				return string.Empty;
			}
			return userToken;
		}
		set
		{
			userToken = value;
		}
	}

	[UnityEngine.SerializeField]
	private DataFormat dataFormat;

	/// <summary>
	/// Returned as stored with no default substitution, so its value is whatever was last assigned
	/// or deserialized.
	/// </summary>
	public DataFormat DataFormat
	{
		get { return dataFormat; }
		set { dataFormat = value; }
	}

	[UnityEngine.SerializeField]
	private string inviteCode;

	public string InviteCode
	{
		get
		{
			// Null becomes string.Empty on read; the field itself stays null until the setter is
			// called.
			if (inviteCode == null)
			{
				return string.Empty;
			}
			return inviteCode;
		}
		set
		{
			inviteCode = value;
		}
	}

	[UnityEngine.SerializeField]
	private string migrationToken;

	public string MigrationToken
	{
		get
		{
			// Same null-to-empty mapping as InviteCode; the migration token and user id are read
			// and written independently, and nothing here keeps them consistent.
			if(migrationToken == null)
			{
				return string.Empty;
			}
			return migrationToken;
		}
        set
		{
			migrationToken = value;
		}
    }
	[UnityEngine.SerializeField]
	private string migrationUserId;

	public string MigrationUserId
	{
	    get
		{
			if(migrationUserId == null)
			{
				return string.Empty;
			}
			return migrationUserId;
		}
        set
		{
			migrationUserId = value;
		}
    }

    /// <summary>
    /// The int counters from here through AdditionalAvatar default to 0 when never set. No range is
    /// enforced, so negative values are stored as given.
    /// </summary>
    [UnityEngine.SerializeField]
    private int giftBox;

    /// <summary>
	/// プレゼントボックスお届け物件
	/// </summary>
    public int GiftBox
    {
        get { return giftBox; }
        set { giftBox = value; }
    }

    [UnityEngine.SerializeField]
    private int friendInvite;

    /// <summary>
	/// フレンド申請
	/// </summary>
    public int FriendInvite
    {
        get { return friendInvite; }
        set { friendInvite = value; }
    }

    [UnityEngine.SerializeField]
    private int newMessage;

    /// <summary>
    /// 新着メッセージ
    /// </summary>
    public int NewMessage
    {
        get { return newMessage; }
        set { newMessage = value; }
    }

    [UnityEngine.SerializeField]
    private int additionalAvatar;

    /// <summary>
    /// 追加されたアバター
    /// </summary>
    public int AdditionalAvatar
    {
        get { return additionalAvatar; }
        set { additionalAvatar = value; }
    }

    [UnityEngine.SerializeField]
    private string lastName;

	/// <summary>
	/// lastName
	/// </summary>
	public string LastName
	{
		get { return lastName; }
		set { lastName = value; }
	}

	[UnityEngine.SerializeField]
	private string firstName;

	/// <summary>
	/// firstName
	/// </summary>
	public string FirstName
	{
		get { return firstName; }
		set { firstName = value; }
	}

	[UnityEngine.SerializeField]
	private string nickName;

	/// <summary>
	/// nickName
	/// </summary>
	public string NickName
	{
		get { return nickName; }
		set { nickName = value; }
	}

	[UnityEngine.SerializeField]
	private string comment;

	/// <summary>
	/// comment
	/// </summary>
	public string Comment
	{
		get { return comment; }
		set { comment = value; }
	}

	/// <summary>
	/// List of friend wrappers. While the field is null, each read returns a separate new empty
	/// list, and items added to it are lost. Assign a populated list through the setter to keep
	/// them.
	/// </summary>
	[UnityEngine.SerializeField]
	private List<PlayerFriendInfo> friendData;

	/// <summary>
	/// Friends
	/// </summary>
	public List<PlayerFriendInfo> FriendData
	{
		get
		{
			// The empty list is not stored in friendData, so the field stays null and later reads
			// allocate again.
			if (friendData == null)
			{
				return new List<PlayerFriendInfo>();
			}
			return friendData;
		}
		set
		{
			friendData = value;
		}
	}

	[UnityEngine.SerializeField]
	private string playerAvatarId;

	/// <summary>
	/// player_avatar_id
	/// </summary>
	public string PlayerAvatarId
	{
		get { return playerAvatarId; }
		set { playerAvatarId = value; }
	}

	/// <summary>
	/// The id and count fields from here to BirthDay are plain ints with no validation. BirthMonth
	/// and BirthDay are not checked against calendar ranges, so 0 or 13 is stored as given.
	/// </summary>
	[UnityEngine.SerializeField]
	private int avatarId;

	/// <summary>
	/// avatar_id
	/// </summary>
	public int AvatarId
	{
		get { return avatarId; }
		set { avatarId = value; }
	}

	[UnityEngine.SerializeField]
	private int headCostumeId;

	/// <summary>
	/// head_costume_id
	/// </summary>
	public int HeadCostumeId
	{
		get { return headCostumeId; }
		set { headCostumeId = value; }
	}

	[UnityEngine.SerializeField]
	private int bodyCostumeId;

	/// <summary>
	/// body_costume_id
	/// </summary>
	public int BodyCostumeId
	{
		get { return bodyCostumeId; }
		set { bodyCostumeId = value; }
	}

	[UnityEngine.SerializeField]
	private int footCostumeId;

	/// <summary>
	/// foot_costume_id
	/// </summary>
	public int FootCostumeId
	{
		get { return footCostumeId; }
		set { footCostumeId = value; }
	}

	[UnityEngine.SerializeField]
	private int supportCardId;

	/// <summary>
	/// support_card_id
	/// </summary>
	public int SupportCardId
	{
		get { return supportCardId; }
		set { supportCardId = value; }
	}

	[UnityEngine.SerializeField]
	private int clearCountEasy;

	/// <summary>
	/// clear_count_easy
	/// </summary>
	public int ClearCountEasy
	{
		get { return clearCountEasy; }
		set { clearCountEasy = value; }
	}

	[UnityEngine.SerializeField]
	private int clearCountNormal;

	/// <summary>
	/// clear_count_normal
	/// </summary>
	public int ClearCountNormal
	{
		get { return clearCountNormal; }
		set { clearCountNormal = value; }
	}

	[UnityEngine.SerializeField]
	private int clearCountHard;

	/// <summary>
	/// clear_count_hard
	/// </summary>
	public int ClearCountHard
	{
		get { return clearCountHard; }
		set { clearCountHard = value; }
	}

	[UnityEngine.SerializeField]
	private int clearCountExpert;

	/// <summary>
	/// clear_count_expert
	/// </summary>
	public int ClearCountExpert
	{
		get { return clearCountExpert; }
		set { clearCountExpert = value; }
	}

	[UnityEngine.SerializeField]
	private int birthMonth;

	/// <summary>
	/// birth_month
	/// </summary>
	public int BirthMonth
	{
		get { return birthMonth; }
		set { birthMonth = value; }
	}

	[UnityEngine.SerializeField]
	private int birthDay;

	/// <summary>
	/// birth_day
	/// </summary>
	public int BirthDay
	{
		get { return birthDay; }
		set { birthDay = value; }
	}
	#endregion

	#region Player Data

	/// <summary>
	/// While unset, each read builds a new PlayerInfo(null) and does not keep it. Any change made
	/// to that instance is discarded, and the next read returns yet another new object.
	/// </summary>
	[UnityEngine.SerializeField]
	private PlayerInfo playerInfo;

	/// <summary>
	/// Player.Effort
	/// </summary>
	public PlayerInfo PlayerInfo
	{
		get
		{
			if (playerInfo == null)
			{
				return new PlayerInfo(null);
			}

			return playerInfo;
		}
		set
		{
			playerInfo = value;
		}
	}

	[UnityEngine.SerializeField]
	private StoneInfo stoneInfo;

	/// <summary>
	/// Stone
	/// </summary>
	public StoneInfo StoneInfo
	{
		get
		{
			// Same non-storing default as PlayerInfo: a StoneInfo created here lives only as long
			// as the caller holds it.
			if (stoneInfo == null)
			{
				return new StoneInfo(null);
			}

			return stoneInfo;
		}
		set
		{
			stoneInfo = value;
		}
	}

	[UnityEngine.SerializeField]
	private List<PlayerCardInfo> cardList;

	/// <summary>
	/// MyCardsList
	/// </summary>
	public List<PlayerCardInfo> CardList
	{
		get
		{
			// As with FriendData, the fallback list is per call. Example: with cardList null,
			// CardList == CardList is false, because each side is a different new list.
			if (cardList == null)
			{
				return new List<PlayerCardInfo>();
			}
			return cardList;
		}
		set
		{
			cardList = value;
		}
	}

	[UnityEngine.SerializeField]
	private List<CardEvolveItemInfo> cardEvolveItemList;

	/// <summary>
	/// MyCardEvolveItemList
	/// </summary>
	public List<CardEvolveItemInfo> CardEvolveItemList
	{
		get
		{
			if (cardEvolveItemList == null)
			{
				return new List<CardEvolveItemInfo>();
			}
			return cardEvolveItemList;
		}
		set
		{
			cardEvolveItemList = value;
		}
	}

	[UnityEngine.SerializeField]
	private List<PlayerAvatarInfo> avatarList;

	/// <summary>
	/// MyAvatarsList
	/// </summary>
	public List<PlayerAvatarInfo> AvatarList
	{
		get
		{
			if (avatarList == null)
			{
				return new List<PlayerAvatarInfo>();
			}
			return avatarList;
		}
		set
		{
			avatarList = value;
		}
	}

	[UnityEngine.SerializeField]
	private List<PlayerAvatarLevelupMaterialInfo> avatarLevelupMaterialList;

	/// <summary>
	/// MyAvatarLevelupMaterialList
	/// </summary>
	public List<PlayerAvatarLevelupMaterialInfo> AvatarLevelupMaterialList
	{
		get
		{
			if (avatarLevelupMaterialList == null)
			{
				return new List<PlayerAvatarLevelupMaterialInfo>();
			}
			return avatarLevelupMaterialList;
		}
		set
		{
			avatarLevelupMaterialList = value;
		}
	}

	[UnityEngine.SerializeField]
	private List<PlayerCostumeInfo> costumeList;

	/// <summary>
	/// MyCostumeList
	/// </summary>
	public List<PlayerCostumeInfo> CostumeList
	{
		get
		{
			if (costumeList == null)
			{
				return new List<PlayerCostumeInfo>();
			}
			return costumeList;
		}
		set
		{
			costumeList = value;
		}
	}

	[UnityEngine.SerializeField]
	private List<PlayerCostumeLimitMaterialInfo> costumeLimitMaterialList;

	/// <summary>
	/// MyCostumeLimitMaterialList
	/// </summary>
	public List<PlayerCostumeLimitMaterialInfo> CostumeLimitMaterialList
	{
		get
		{
			if (costumeLimitMaterialList == null)
			{
				return new List<PlayerCostumeLimitMaterialInfo>();
			}
			return costumeLimitMaterialList;
		}
		set
		{
			costumeLimitMaterialList = value;
		}
	}

	[UnityEngine.SerializeField]
	private List<PlayerDeckInfo> deckList;

	/// <summary>
	/// Deck and DeckDetail
	/// </summary>
	public List<PlayerDeckInfo> DeckList
	{
		get
		{
			if (deckList == null)
			{
				return new List<PlayerDeckInfo>();
			}
			return deckList;
		}
		set
		{
			deckList = value;
		}
	}

	/// <summary>
	/// AllStageList holds raw StageInfo entries. StageList, DailyStageList, SpecialStageList and
	/// SoulEventStageList hold PlayerStageInfo wrappers, which can carry master data alongside each
	/// stage.
	/// </summary>
	[UnityEngine.SerializeField]
	private List<StageInfo> allStageList;

	/// <summary>
	/// All stage
	/// </summary>
	public List<StageInfo> AllStageList
	{
		get
		{
			if (allStageList == null)
			{
				return new List<StageInfo>();
			}
			return allStageList;
		}
		set
		{
			allStageList = value;
		}
	}

	[UnityEngine.SerializeField]
	private List<PlayerStageInfo> stageList;

	/// <summary>
	/// 前提検証でOKだったステージ
	/// </summary>
	public List<PlayerStageInfo> StageList
	{
		get
		{
			// Fallback list is not stored; code that fills this list must assign it through the
			// setter.
			if (stageList == null)
			{
				return new List<PlayerStageInfo>();
			}
			return stageList;
		}
		set
		{
			stageList = value;
		}
	}

	[UnityEngine.SerializeField]
	private List<PlayerStageInfo> dailyStageList;

	/// <summary>
	/// デイリーイベント
	/// </summary>
	public List<PlayerStageInfo> DailyStageList
	{
		get
		{
			if (dailyStageList == null)
			{
				return new List<PlayerStageInfo>();
			}
			return dailyStageList;
		}
		set
		{
			dailyStageList = value;
		}
	}

	[UnityEngine.SerializeField]
	private List<PlayerStageInfo> specialStageList;

	/// <summary>
	/// スペシャルイベント
	/// </summary>
	public List<PlayerStageInfo> SpecialStageList
	{
		get
		{
			if (specialStageList == null)
			{
				return new List<PlayerStageInfo>();
			}
			return specialStageList;
		}
		set
		{
			specialStageList = value;
		}
	}

	[UnityEngine.SerializeField]
	private List<PlayerStageInfo> soulEventStageList;

	/// <summary>
	/// ソウルイベント
	/// </summary>
	public List<PlayerStageInfo> SoulEventStageList
	{
		get
		{
			if (soulEventStageList == null)
			{
				return new List<PlayerStageInfo>();
			}
			return soulEventStageList;
		}
		set
		{
			soulEventStageList = value;
		}
	}

	[UnityEngine.SerializeField]
	private List<PlayerMissionInfo> playerMissionList;

	/// <summary>
	/// ミッション
	/// </summary>
	public List<PlayerMissionInfo> PlayerMissionList
	{
		get
		{
			if (playerMissionList == null)
			{
				return new List<PlayerMissionInfo>();
			}
			return playerMissionList;
		}
		set
		{
			playerMissionList = value;
		}
	}

	[UnityEngine.SerializeField]
	private List<PlayerStoryInfo> storyList;

	/// <summary>
	/// ストーリー
	/// </summary>
	public List<PlayerStoryInfo> StoryList
	{
		get
		{
			if (storyList == null)
			{
				return new List<PlayerStoryInfo>();
			}
			return storyList;
		}
		set
		{
			storyList = value;
		}
	}

	[UnityEngine.SerializeField]
	private List<PlayerEpisodeInfo> playerEpisodeList;

	/// <summary>
	/// エピソード
	/// </summary>
	public List<PlayerEpisodeInfo> PlayerEpisodeList
	{
		get
		{
			if (playerEpisodeList == null)
			{
				return new List<PlayerEpisodeInfo>();
			}
			return playerEpisodeList;
		}
		set
		{
			playerEpisodeList = value;
		}
	}

	[UnityEngine.SerializeField]
	private EventInfoBase eventInfo;

	/// <summary>
	/// 各イベント共通情報
	/// </summary>
	public EventInfoBase EventInfo
	{
		get
		{
			// When unset, each read returns a new EventInfoBase(null) that is not retained, so
			// settings applied to it do not survive.
			if (eventInfo == null)
			{
				return new EventInfoBase(null);
			}
			return eventInfo;
		}
		set
		{
			eventInfo = value;
		}
	}

	[UnityEngine.SerializeField]
	private List<PlayerAvatarVoiceInfo> avatarVoiceList;

	/// <summary>
	/// アバターボイス
	/// </summary>
	public List<PlayerAvatarVoiceInfo> AvatarVoiceList
	{
		get
		{
			if (avatarVoiceList == null)
			{
				return new List<PlayerAvatarVoiceInfo>();
			}
			return avatarVoiceList;
		}
		set
		{
			avatarVoiceList = value;
		}
	}

	/// <summary>
	/// Plain flag; defaults to false when never set.
	/// </summary>
	[UnityEngine.SerializeField]
	private bool ngword;

	/// <summary>
	/// エフォート変化時 ngwordチェック
	/// </summary>
	public bool Ngword
	{
		get { return ngword; }
		set { ngword = value; }
	}

	/// <summary>
	/// Integer count; defaults to 0 and is not bounded here.
	/// </summary>
	[UnityEngine.SerializeField]
	private int freeGacha;

	/// <summary>
	///無料チケット利用回数
	/// </summary>
	public int FreeGacha
	{
		get { return freeGacha; }
		set { freeGacha = value; }
	}

	/// <summary>
    /// ガチャ回数に関する情報
    /// </summary>
    [UnityEngine.SerializeField]
    private List<TicketInfo> gachaTicketInfoList;

    /// <summary>
    /// Unlike the other lists in this class, this getter returns the field directly and so yields
    /// null until a list is assigned. Iterating it without a null check throws.
    /// </summary>
    public List<TicketInfo> GachaTicketInfoList
    {
        get { return gachaTicketInfoList; }
        set { gachaTicketInfoList = value; }
    }

	[UnityEngine.SerializeField]
	private List<LoginBonusInfo> loginBonusList;
	/// <summary>
	/// ログインボーナス情報
	/// </summary>
	public List<LoginBonusInfo> LoginBonusList
	{
		get
		{
			// Same non-storing empty-list fallback as the other collections.
			if(loginBonusList == null)
			{
				return new List<LoginBonusInfo>();
			}
			return loginBonusList;
		}
        set
		{
			loginBonusList = value;
		}
    }

	/// <summary>
	/// Defaults to false; nothing in this class sets it, so the caller decides when it becomes
	/// true.
	/// </summary>
	[UnityEngine.SerializeField]
	private bool isAlreadyNewsInfoDialogOpen;

	/// <summary>
	/// ニュース情報ダイアログ展開済みフラグ
	/// </summary>
	public bool IsAlreadyNewsInfoDialogOpen
	{
		get
		{
			return isAlreadyNewsInfoDialogOpen;
		}

		set
		{
			isAlreadyNewsInfoDialogOpen = value;
		}
	}

    /// <summary>
    /// Not marked SerializeField, and Unity's serializer does not handle Dictionary anyway, so this
    /// mapping exists only in memory and must be rebuilt after deserialization.
    /// </summary>
    private Dictionary<int, int> musicTotalScoreDictionary;

    /// <summary>
    /// 楽曲ごとの合計スコア
    /// </summary>
    public Dictionary<int, int> MusicTotalScoreDictionary
    {
        get
        {
            // While the field is null, each read returns a new empty dictionary that is not
            // stored; entries written to it are lost.
            if( musicTotalScoreDictionary == null )
            {
                return new Dictionary<int, int>();
            }
            return musicTotalScoreDictionary;
        }
        set
        {
            musicTotalScoreDictionary = value;
        }
    }

    [UnityEngine.SerializeField]
    private int totalMusicScore;

    /// <summary>
    /// 楽曲ごとの合計スコアの合計値
    /// </summary>
    public int TotalMusciScore
    {
        // Stored independently of MusicTotalScoreDictionary; nothing here sums the dictionary, so
        // the two stay consistent only if callers set both.
        get { return totalMusicScore; }
        set { totalMusicScore = value; }
    }

    [UnityEngine.SerializeField]
    private int needReLoginForSpecialMusic;

    /// <summary>
    /// DLC楽曲解放で再ログインが必要か
    /// </summary>
    public int NeedReLoginForSpecialMusic
    {
        // Int rather than bool. Any meaning of specific values is up to the code that writes and
        // reads it, since this class only stores it.
        get { return needReLoginForSpecialMusic; }
        set { needReLoginForSpecialMusic = value; }
    }

	[UnityEngine.SerializeField]
	private PlayerMusicVideoInfo musicVideoInfo;

	public PlayerMusicVideoInfo MusicVideoInfo
	{
		// Unlike the defaults above, the null-coalescing assignment stores the new object on first
		// read. Every later read returns that same instance, so changes made through it persist in
		// this PlayerData.
		get { return musicVideoInfo ?? (musicVideoInfo = new PlayerMusicVideoInfo()); }
		set { musicVideoInfo = value; }
	}

    [UnityEngine.SerializeField]
    private int lastSelectedMusicListPlayType;

    /// <summary>
    /// 楽曲リスト画面で選んでいる楽曲適性
    /// </summary>
    public int LastSelectedMusicListPlayType
    {
        // Stored as an int with no range check; it keeps whatever value the caller last assigned.
        get { return lastSelectedMusicListPlayType; }
        set { lastSelectedMusicListPlayType = value; }
    }

	[UnityEngine.SerializeField]
	private int reviewPopupStatus;

	/// <summary>
	/// ReviewPopupのステータス
	/// </summary>
	public int ReviewPopupStatus
	{
		// Int status with no validation; this class only stores the value.
		get { return reviewPopupStatus; }
		set { reviewPopupStatus = value; }
	}

	#endregion

}

/// <summary>
/// Pairs a DeckInfo with its DeckDetail. Both getters create and store a default on first read, so
/// they never return null and edits to the returned objects persist.
/// </summary>
[Serializable]
public class PlayerDeckInfo
{
	[UnityEngine.SerializeField]
	private DeckInfo deckInfo;

	public DeckInfo DeckInfo
	{
		get
		{
			if (deckInfo == null)
			{
				// Assigning the new instance back to the field means the first read fixes the
				// object that all later reads share.
				deckInfo = new DeckInfo(null);
			}

			return deckInfo;
		}
		set
		{
			deckInfo = value;
		}
	}

	[UnityEngine.SerializeField]
	private DeckDetail deckDetail;

	public DeckDetail DeckDetail
	{
		get
		{
			if (deckDetail == null)
			{
			    // Same store-on-first-read rule; setting DeckDetail to null makes the next read
			    // create a fresh DeckDetail(null) again.
			    deckDetail = new DeckDetail(null);
			}

			return deckDetail;
		}
		set
		{
			deckDetail = value;
		}
	}
}

/// <summary>
/// Episode record with its master data. The three single-object properties return their fields
/// directly and may be null; only the reward list is created and stored on demand.
/// </summary>
[Serializable]
public class PlayerEpisodeInfo
{
	[UnityEngine.SerializeField]
	private AvatarEpisodeInfo avatarEpisodeInfo;

	public AvatarEpisodeInfo AvatarEpisodeInfo
	{
		get { return avatarEpisodeInfo; }
		set { avatarEpisodeInfo = value; }
	}

	[UnityEngine.SerializeField]
	private MasterEpisode masterEpisode;

	public MasterEpisode MasterEpisode
	{
		get { return masterEpisode; }
		set { masterEpisode = value; }
	}

	[UnityEngine.SerializeField]
	private MasterEpisodePrologue masterEpisodePrologue;

	public MasterEpisodePrologue MasterEpisodePrologue
	{
		get { return masterEpisodePrologue; }
		set { masterEpisodePrologue = value; }
	}

	[UnityEngine.SerializeField]
	private List<MasterEpisodeReward> masterEpisodeRewardList;

	public List<MasterEpisodeReward> MasterEpisodeRewardList
	{
		get
		{
			if (masterEpisodeRewardList == null)
			{
				// Storing the new list lets callers add rewards through the getter without calling
				// the setter.
				masterEpisodeRewardList = new List<MasterEpisodeReward>();
			}

			return masterEpisodeRewardList;
		}
		set
		{
			masterEpisodeRewardList = value;
		}
	}
}

/// <summary>
/// Friend entry grouping the friend's info, avatar, costume and support card. Every getter returns
/// its field unchanged, so any of them can be null and callers must check.
/// </summary>
[Serializable]
public class PlayerFriendInfo
{
	[UnityEngine.SerializeField]
	private FriendInfo friendInfo;

	public FriendInfo FriendInfo
	{
		get { return friendInfo; }
		set { friendInfo = value; }
	}

	[UnityEngine.SerializeField]
	private PlayerAvatarInfo friendAvatarInfo;

	public PlayerAvatarInfo FriendAvatarInfo
	{
		get { return friendAvatarInfo; }
		set { friendAvatarInfo = value; }
	}

	[UnityEngine.SerializeField]
	private PlayerCostumeInfo friendCostumeInfo;

	public PlayerCostumeInfo FriendCostumeInfo
	{
		get { return friendCostumeInfo; }
		set { friendCostumeInfo = value; }
	}

	[UnityEngine.SerializeField]
	private PlayerCardInfo supportCardInfo;

	public PlayerCardInfo SupportCardInfo
	{
		get { return supportCardInfo; }
		set { supportCardInfo = value; }
	}

	[UnityEngine.SerializeField]
	private string friendImageCache;

	/// <summary>
	/// String kept as given; null when never set.
	/// </summary>
	public string FriendImageCache
	{
		get { return friendImageCache; }
		set { friendImageCache = value; }
	}
}

/// <summary>
/// Pairs avatar level-up master data with its material data. Both getters return a new
/// parameterless instance when null without storing it, so changes to that default are not kept.
/// </summary>
[Serializable]
public class PlayerMasterAvatarLevelup
{

	[UnityEngine.SerializeField]
	private MasterAvatarLevelup masterAvatarLevelup;

	public MasterAvatarLevelup MasterAvatarLevelup
	{
		get
		{
			if (masterAvatarLevelup == null)
			{
				return new MasterAvatarLevelup();
			}

			return masterAvatarLevelup;

		}
		set { masterAvatarLevelup = value; }
	}

	[UnityEngine.SerializeField]
	private MasterAvatarLevelupMaterial masterAvatarLevelupMaterial;

	public MasterAvatarLevelupMaterial MasterAvatarLevelupMaterial
	{
		get
		{
			if (masterAvatarLevelupMaterial == null)
			{
				return new MasterAvatarLevelupMaterial();
			}

			return masterAvatarLevelupMaterial;
		}
		set { masterAvatarLevelupMaterial = value; }
	}

}

/// <summary>
/// Joins a mission's player-side state with its master mission. Null fields yield new non-stored
/// defaults: MissionInfo(null) and a parameterless MasterMission.
/// </summary>
[Serializable]
public class PlayerMissionInfo
{

	[UnityEngine.SerializeField]
	private MissionInfo missionInfo;

	public MissionInfo MissionInfo
	{
		get
		{
			if (missionInfo == null)
			{
				return new MissionInfo(null);
			}

			return missionInfo;
		}
		set { missionInfo = value; }
	}

	[UnityEngine.SerializeField]
	private MasterMission masterMission;

	public MasterMission MasterMission
	{
		get
		{
			if (masterMission == null)
			{
				return new MasterMission();
			}

			return masterMission;
		}
		set { masterMission = value; }
	}

}

/// <summary>
/// Wraps the list of music-video release entries. Its getter creates and stores the list on first
/// read, so the result is never null and is always the same list.
/// </summary>
[Serializable]
public class PlayerMusicVideoInfo
{
	[UnityEngine.SerializeField]
	private List<MusicVideoReleaseInfo> releaseInfoList_;
	public List<MusicVideoReleaseInfo> ReleaseInfoList
	{
		// The assignment inside ?? keeps the created list, so Add calls on the result are
		// retained.
		get { return releaseInfoList_ ?? (releaseInfoList_ = new List<MusicVideoReleaseInfo>()); }
		set { releaseInfoList_ = value; }
	}
}

/// <summary>
/// Stage wrapper mixing the three getter styles. StageInfo, DailyMusicInfo, SoulEventMusicInfo and
/// three of the four lists are created and stored when null. MasterStage,
/// MasterStageFirstRewardList, MasterStageFriendlyReward, MasterMusic and MasterMusicProfile are
/// returned raw and can be null.
/// </summary>
[Serializable]
public class PlayerStageInfo
{
	[UnityEngine.SerializeField]
	private StageInfo stageInfo;

	public StageInfo StageInfo
	{
		get
		{
			if (stageInfo == null)
			{
				// The default is kept in the field, so a wrapper used for a daily or soul-event
				// stage still returns a usable StageInfo and keeps changes made to it.
				stageInfo = new StageInfo(null);
			}

			return stageInfo;
		}
		set { stageInfo = value; }
	}

	[UnityEngine.SerializeField]
	private DailyMusicInfo dailyMusicInfo;

	public DailyMusicInfo DailyMusicInfo
	{
		get
		{
			if (dailyMusicInfo == null)
			{
				dailyMusicInfo = new DailyMusicInfo(null);
			}

			return dailyMusicInfo;
		}
		set { dailyMusicInfo = value; }
	}

	[UnityEngine.SerializeField]
	private ValdezoEventMusicList soulEventMusicInfo;

	public ValdezoEventMusicList SoulEventMusicInfo
	{
		get
		{
			if (soulEventMusicInfo == null)
			{
				soulEventMusicInfo = new ValdezoEventMusicList(null);
			}

			return soulEventMusicInfo;
		}
		set { soulEventMusicInfo = value; }
	}

	[UnityEngine.SerializeField]
	private MasterStage masterStage;

	public MasterStage MasterStage
	{
		get { return masterStage; }
		set { masterStage = value; }
	}

	[UnityEngine.SerializeField]
	private List<MasterStageClearLots> masterStageClearLotsList;

	public List<MasterStageClearLots> MasterStageClearLotsList
	{
		get
		{
			if (masterStageClearLotsList == null)
			{
				masterStageClearLotsList = new List<MasterStageClearLots>();
			}

			return masterStageClearLotsList;
		}
		set { masterStageClearLotsList = value; }
	}

	[UnityEngine.SerializeField]
	private List<MasterStageGetChance> masterStageGetChanceList;

	public List<MasterStageGetChance> MasterStageGetChanceList
	{
		get
		{
			if (masterStageGetChanceList == null)
			{
				masterStageGetChanceList = new List<MasterStageGetChance>();
			}

			return masterStageGetChanceList;
		}
		set { masterStageGetChanceList = value; }
	}

	[UnityEngine.SerializeField]
	private List<MasterStageFirstReward> masterStageFirstRewardList;

	public List<MasterStageFirstReward> MasterStageFirstRewardList
	{
		// Unlike the neighbouring lists, this one is not created on demand; it returns null until
		// assigned, so check before iterating.
		get { return masterStageFirstRewardList; }
		set { masterStageFirstRewardList = value; }
	}

	[UnityEngine.SerializeField]
	private MasterStageFriendlyReward masterStageFriendlyReward;

	public MasterStageFriendlyReward MasterStageFriendlyReward
	{
		// Single reward object returned as stored; may be null for stages that have none assigned.
		get { return masterStageFriendlyReward; }
		set { masterStageFriendlyReward = value; }
	}

	[UnityEngine.SerializeField]
	private List<MasterStageTargetLots> masterStageTargetLotsList;

	public List<MasterStageTargetLots> MasterStageTargetLotsList
	{
		get
		{
			if (masterStageTargetLotsList == null)
			{
				masterStageTargetLotsList = new List<MasterStageTargetLots>();
			}

			return masterStageTargetLotsList;
		}
		set { masterStageTargetLotsList = value; }
	}

	[UnityEngine.SerializeField]
	private MasterMusic masterMusic;

	public MasterMusic MasterMusic
	{
		get { return masterMusic; }
		set { masterMusic = value; }
	}

	[UnityEngine.SerializeField]
	private MasterMusicProfile masterMusicProfile;

	public MasterMusicProfile MasterMusicProfile
	{
		get { return masterMusicProfile; }
		set { masterMusicProfile = value; }
	}

}

/// <summary>
/// Links a story to one character and that character's master records. All getters return their
/// fields unchanged, so each may be null.
/// </summary>
[Serializable]
public class PlayerStoryInCharacter
{

	[UnityEngine.SerializeField]
	private MasterStoryInCharacter masterStoryInCharacter;

	public MasterStoryInCharacter MasterStoryInCharacter
	{
		get { return masterStoryInCharacter; }
		set { masterStoryInCharacter = value; }
	}

	[UnityEngine.SerializeField]
	private MasterCharacter masterCharacter;

	public MasterCharacter MasterCharacter
	{
		get { return masterCharacter; }
		set { masterCharacter = value; }
	}

	[UnityEngine.SerializeField]
	private MasterCharacterCv masterCharacterCv;

	public MasterCharacterCv MasterCharacterCv
	{
		get { return masterCharacterCv; }
		set { masterCharacterCv = value; }
	}

	[UnityEngine.SerializeField]
	private MasterCharacterGrade masterCharacterGrade;

	public MasterCharacterGrade MasterCharacterGrade
	{
		get { return masterCharacterGrade; }
		set { masterCharacterGrade = value; }
	}

	[UnityEngine.SerializeField]
	private MasterCharacterClass masterCharacterClass;

	public MasterCharacterClass MasterCharacterClass
	{
		get { return masterCharacterClass; }
		set { masterCharacterClass = value; }
	}

	[UnityEngine.SerializeField]
	private MasterCharacterConstellation masterCharacterConstellation;

	public MasterCharacterConstellation MasterCharacterConstellation
	{
		get { return masterCharacterConstellation; }
		set { masterCharacterConstellation = value; }
	}

	[UnityEngine.SerializeField]
	private MasterCharacterBlood masterCharacterBlood;

	public MasterCharacterBlood MasterCharacterBlood
	{
		get { return masterCharacterBlood; }
		set { masterCharacterBlood = value; }
	}

	[UnityEngine.SerializeField]
	private MasterCharacterClub masterCharacterClub;

	public MasterCharacterClub MasterCharacterClub
	{
		get { return masterCharacterClub; }
		set { masterCharacterClub = value; }
	}
}

/// <summary>
/// Story record with its master data, characters, rewards, unit and unit members. StoryInfo,
/// MasterStory and MasterStoryUnit are returned raw and may be null, while the three lists are
/// created and stored on first read.
/// </summary>
[Serializable]
public class PlayerStoryInfo
{
	[UnityEngine.SerializeField]
	private StoryInfo storyInfo;

	public StoryInfo StoryInfo
	{
		get { return storyInfo; }
		set { storyInfo = value; }
	}

	[UnityEngine.SerializeField]
	private MasterStory masterStory;

	public MasterStory MasterStory
	{
		get { return masterStory; }
		set { masterStory = value; }
	}

	[UnityEngine.SerializeField]
	private List<PlayerStoryInCharacter> playerStoryInCharacterList;

	public List<PlayerStoryInCharacter> PlayerStoryInCharacterList
	{
		get
		{
			if (playerStoryInCharacterList == null)
			{
				// Storing the new list means characters added through the getter remain part of
				// this story record.
				playerStoryInCharacterList = new List<PlayerStoryInCharacter>();
			}

			return playerStoryInCharacterList;
		}
		set { playerStoryInCharacterList = value; }
	}

	[UnityEngine.SerializeField]
	private List<MasterStoryReward> masterStoryRewardList;

	public List<MasterStoryReward> MasterStoryRewardList
	{
		get
		{
			if (masterStoryRewardList == null)
			{
				masterStoryRewardList = new List<MasterStoryReward>();
			}

			return masterStoryRewardList;
		}
		set { masterStoryRewardList = value; }
	}

	[UnityEngine.SerializeField]
	private MasterStoryUnit masterStoryUnit;

	public MasterStoryUnit MasterStoryUnit
	{
		get { return masterStoryUnit; }
		set { masterStoryUnit = value; }
	}

	[UnityEngine.SerializeField]
	private List<PlayerStoryUnitMember> playerStoryUnitMemberList;

	public List<PlayerStoryUnitMember> PlayerStoryUnitMemberList
	{
		get
		{
			if (playerStoryUnitMemberList == null)
			{
				// Same store-on-first-read rule as the other story lists, so the result is never
				// null.
				playerStoryUnitMemberList = new List<PlayerStoryUnitMember>();
			}

			return playerStoryUnitMemberList;
		}
		set { playerStoryUnitMemberList = value; }
	}
}
