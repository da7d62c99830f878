/*
 * Plain data classes, one per request kind, grouped by area and action and carrying only public
 * values. Most derive from RequestBase to get PlayerToken, and a few derive from RequestUserBase,
 * which adds UserToken. RequestGetPlayerToken, RequestMasterData, RequestRegist, RequestZero and
 * RequestCardVoiceInfo stand outside that chain. Fields have no initializers except one array, so
 * unset ints are 0, bools false, and strings and arrays null. Only the MusicVideo start and top
 * requests declare constructors, and only RequestCardVoiceInfo wraps private serialized fields in
 * properties.
 */
using System;
using UnityEngine;
using Valdezo.Data;

/*=========================================================
    Request の先頭で継承されるプロパティを持つクラス
 */
public class RequestBase {
    /// <summary>
    /// Inherited by every class deriving from RequestBase or RequestUserBase; it is null until
    /// assigned.
    /// </summary>
    public string PlayerToken;
}

/*=========================================================
    User を伴うユーザー情報取得に使用するRequestの先頭で継承されるプロパティを持つクラス
 */
public class RequestUserBase : RequestBase {
    /// <summary>
    /// Subclasses carry both this and the inherited PlayerToken.
    /// </summary>
    public string UserToken;
}

/*=========================================================
    プロパティの無いリクエストを送信する際のクラス
 */
public class RequestZero { }

/*=========================================================
    avatar
 */
/// ----- getavatar -----
[Serializable]
public class RequestAvatarGetavatar : RequestBase {
    /// <summary>
    /// This is the only RequestBase subclass here that carries [Serializable].
    /// </summary>
    public string PlayerAvatarId;
}

/// ----- invite -----
public class RequestAvatarInvite : RequestBase {
    /// <summary>
    /// An int AvatarId, unlike the string PlayerAvatarId that the getavatar, levelup and setcostume
    /// requests send.
    /// </summary>
    public int AvatarId;
}

/// ----- levelup -----
public class RequestAvatarLevelup : RequestBase {
    public string PlayerAvatarId;
}

/// ----- setcostume -----
public class RequestAvatarSetcostume : RequestBase {
    /// <summary>
    /// One id per costume slot; a slot left unassigned stays null.
    /// </summary>
    public string PlayerAvatarId;
    public string HeadPlayerCostumeId;
    public string BodyPlayerCostumeId;
    public string FootPlayerCostumeId;
}

/*=================================================
    キャンペーン関連
    (serial：シリアル)
*/
/// ----- getcode -----
public class RequestCampaignGetcode : RequestBase {
    /// <summary>
    /// getcode takes an int CampaignId while sendcode takes the SerialCode string; the two share
    /// nothing beyond PlayerToken.
    /// </summary>
    public int CampaignId;
}

/// ----- sendcode -----
public class RequestCampaignSendcode : RequestBase {
	public string SerialCode;
}

/* =================================================
    カード一覧からアイテムを使用して進化させるリクエスト
*/
public class RequestCardEvolve : RequestBase {
    /// ---  カード詳細画面で選択した一つめのカードGUID   ///
    public string BasePlayerCardId;

    /// ---  カード一覧のうち素材となるカードGUID   ///
    public string MaterialPlayerCardId;

    /// ---  使用進化アイテムID ///
    public int CardEvolveItemId;
}

/// =================================================
/// カード保護リクエスト
/// =================================================
public class RequestCardProtect : RequestBase {
    /// ---  選択したカードGUID   ///
    public string PlayerCardId;
    /// <summary>
    /// An int flag rather than a bool, defaulting to 0; RequestCostumeProtect has the same field.
    /// </summary>
    public int ProtectFlg;
}

/// =================================================
/// カード一括売却リクエスト
/// =================================================
public class RequestCardSell : RequestBase {
    /// ---  売却するカードIDリスト   ///
    public string[] SellPlayerCardList;
}

/// =================================================
/// カード育成リクエスト
/// =================================================
public class RequestCardUpgrade : RequestBase {
    /// ---  選択した一つめのカードGUID   ///
    public string BasePlayerCardId;

    /// ---  素材となるカード一覧   ///
    public string[] MaterialPlayerCardList;
}

/// =================================================
/// カード台詞再生記録リクエスト
/// =================================================
[Serializable]
public class RequestCardVoiceInfo : BaseModel<CardVoiceInfo> {
	/// ---  選択したカードのGUID   ///
	[SerializeField]
	private string PlayerCardId;
	/// <summary>
	/// Private fields marked [SerializeField] so Unity serializes them, while other code reaches
	/// them through the underscore-suffixed properties below.
	/// </summary>
	[SerializeField]
	private int CardId;
	/// <summary>
	/// Starts as an empty array, so a new instance holds no null here until the setter assigns one.
	/// </summary>
	[SerializeField]
	private int[] LinesCardIdList = new int[0];

	/// <summary>
	/// Each property is a plain pass-through with no checks.
	/// </summary>
	public string PlayerCardId_ {
		get { return PlayerCardId; }
		set { PlayerCardId = value; }
	}

	public int CardId_ {
		get { return CardId; }
		set { CardId = value; }
	}

	/// <summary>
	/// The getter hands out the stored array itself, so edits to its elements change this object's
	/// data.
	/// </summary>
	public int[] LinesCardIdList_ {
		get { return LinesCardIdList; }
		set { LinesCardIdList = value; }
	}
}

/* =================================================
    コスチューム限界突破
*/
public class RequestCostumeLimitbreak : RequestBase {
    /// ---  限界突破するコスチュームGUID   ///
    public string BasePlayerCostumeId;
}

/*  =================================================
    衣装保護リクエスト
*/
public class RequestCostumeProtect : RequestBase {
    /// ---  選択したコスチュームGUID   ///
    public string PlayerCostumeId;
    /// <summary>
    /// The same int flag as RequestCardProtect.ProtectFlg, applied to a costume.
    /// </summary>
    public int ProtectFlg;
}

/*  =================================================
    衣装一括売却リクエスト
*/
public class RequestCostumeSell : RequestBase {
    /// ---  売却する衣装IDリスト   ///
    public string[] SellPlayerCostumeList;
}

/*  =================================================
    衣装育成リクエスト
*/
public class RequestCostumeUpgrade : RequestBase {
    /// ---  選択した一つめの衣装GUID   ///
    public string BasePlayerCostumeId;

    /// ---  素材となる衣装一覧   ///
    public string[] MaterialPlayerCostumeList;
}

//========= Decks =========//
public class RequestDeckDelete : RequestBase {
    public int DeckIndex; //!< デッキナンバー（0 〜）
}

/// <summary>
/// RequestDeckDelete, RequestDeckDetail and RequestDeckInfo share one shape: PlayerToken plus a
/// DeckIndex.
/// </summary>
public class RequestDeckDetail : RequestBase {
    public int DeckIndex; //!< デッキナンバー（0 〜）
}

public class RequestDeckInfo : RequestBase {
    public int DeckIndex; //!< デッキナンバー（0 〜）
}

/// =================================================
/// デッキ更新リクエスト
/// =================================================
public class RequestDeckUpdate : RequestBase {
    public int DeckIndex; //!< デッキのインデックス
    public string Name; //!< デッキ名
    public string PlayerAvatarId;  //!< プレイヤーアバターID
    public string HeadPlayerCostumeId; //!< 頭プレイヤーコスチュームGUID
    public string BodyPlayerCostumeId; //!< 胴プレイヤーコスチュームGUID
    public string FootPlayerCostumeId; //!< 足プレイヤーコスチュームGUID
    public string[] PlayerCardIdList; //!< プレイヤーカードIDリスト

	/// <summary>
	/// Returns true whatever the field values are; it inspects none of them.
	/// </summary>
	public bool CheckIsFilledData () {
		return true;
	}
}

/*=========================================================
    event
*/
public class RequestEventGeteventmusic : RequestBase {
    public int EventId;
    public int Difficulty;
    /// <summary>
    /// DoublePlayFlag is an int, not a bool; the Ghost geteventmusic request carries the same field
    /// next to ChallengeId.
    /// </summary>
    public int DoublePlayFlag;
}

public class RequestEventGeteventstory : RequestBase {
    public int EventId;
}
public class RequestEventGetrewardall : RequestBase {
    public int EventId;
}
public class RequestEventGetrewardindex : RequestBase {
    public int EventId;
}

/*  ======================================================
     {} Ghost {}
*/
public class RequestEventGhostGameover : RequestBase {
    public int EventId;
    /// <summary>
    /// GameOver is an int, and nothing here limits its values.
    /// </summary>
    public int GameOver;
}

public class RequestEventGhostGeteventmusic : RequestBase {
    public int EventId;
    public int Difficulty;
    public int ChallengeId;
    public int DoublePlayFlag;
}

public class RequestEventGhostGeteventstory : RequestBase {
    public int EventId;
}
public class RequestEventGhostGetrewardall : RequestBase {
    public int EventId;
}
public class RequestEventGhostGetrewardindex : RequestBase {
    public int EventId;
}

/// <summary>
/// Matching sends the deck contents themselves, a card id list and three costume ids, rather than a
/// DeckIndex.
/// </summary>
public class RequestEventGhostMatching : RequestBase {
    public int EventId;
    public int MusicId;
    public int Difficulty;
    public int ChallengeId;
    public string[] PlayerCardIdList;
    public string HeadPlayerCostumeId;
    public string BodyPlayerCostumeId;
    public string FootPlayerCostumeId;
}

public class RequestEventGhostResult : RequestBase {
    public int EventId;
}

public class RequestEventGhostRetry : RequestBase {
    /// <summary>
    /// Retry carries every field of RequestEventGhostMatching plus a Data string.
    /// </summary>
    public string Data;
    public int EventId;
    public int MusicId;
    public int Difficulty;
    public int ChallengeId;
    public string[] PlayerCardIdList;
    public string HeadPlayerCostumeId;
    public string BodyPlayerCostumeId;
    public string FootPlayerCostumeId;
}

/// <summary>
/// Upload has no EventId, unlike the other Ghost requests; Score and PerformanceValue are ints, so
/// their values must fit in Int32.
/// </summary>
public class RequestEventGhostUpload : RequestBase {
    public string Data;
    public int MusicId;
    public int Difficulty;
    public int Score;
    public int PerformanceValue;
}

public class RequestEventGhostrankingGeteventfriend : RequestBase {
    public int EventId;
}
public class RequestEventGhostrankingGeteventpart : RequestBase {
    /// <summary>
    /// IndexStart and Count select a range by start index and number of entries, as in
    /// RequestRankingGetpart.
    /// </summary>
    public int EventId;
    public int IndexStart;
    public int Count;
}
public class RequestEventGhostrankingGeteventrival : RequestBase {
    public int EventId;
    public int Count;
}
public class RequestEventGhostrankingGeteventtop : RequestBase {
    public int EventId;
    public int Count;
}
public class RequestEventGhostrankingGetrewardrankingall : RequestBase {
    public int EventId;
    /// <summary>
    /// NextPoint appears only on the reward-ranking-all requests, here and in the Soul and plain
    /// event ranking sets.
    /// </summary>
    public int NextPoint;
}
public class RequestEventGhostrankingGetrewardrankingindex : RequestBase {
    public int EventId;
}

/*========================================================
     {} Soul {}
*/
public class RequestEventSoulEventmusiclist : RequestBase {
    /// <summary>
    /// Soul lists event music by EventId alone, with no Difficulty or DoublePlayFlag, unlike the
    /// Ghost and plain event music requests.
    /// </summary>
    public int EventId;
}

public class RequestEventSoulGeteventstory : RequestBase {
    public int EventId;
}
public class RequestEventSoulGetrewardall : RequestBase {
    public int EventId;
}
public class RequestEventSoulGetrewardindex : RequestBase {
    public int EventId;
}
/// <summary>
/// The Soul ranking classes repeat the Ghost ranking fields one for one.
/// </summary>
public class RequestEventSoulrankingGeteventfriend : RequestBase {
    public int EventId;
}
public class RequestEventSoulrankingGeteventpart : RequestBase {
    public int EventId;
    public int IndexStart;
    public int Count;
}
public class RequestEventSoulrankingGeteventrival : RequestBase {
    public int EventId;
    public int Count;
}
public class RequestEventSoulrankingGeteventtop : RequestBase {
    public int EventId;
    public int Count;
}
public class RequestEventSoulrankingGetrewardrankingall : RequestBase {
    public int EventId;
    public int NextPoint;
}
public class RequestEventSoulrankingGetrewardrankingindex : RequestBase {
    public int EventId;
}

/*========================================================
     {} ranking {}
*/
public class RequestEventrankingGeteventfriend : RequestBase {
    public int EventId;
}
public class RequestEventrankingGeteventpart : RequestBase {
    public int EventId;
    public int IndexStart;
    public int Count;
}
public class RequestEventrankingGeteventrival : RequestBase {
    public int EventId;
    public int Count;
}
public class RequestEventrankingGeteventtop : RequestBase {
    public int EventId;
    public int Count;
}
public class RequestEventrankingGetrewardrankingall : RequestBase {
    public int EventId;
    public int NextPoint;
}
public class RequestEventrankingGetrewardrankingindex : RequestBase {
    public int EventId;
}

/*==========================================================
    friend
*/
public class RequestFriendCancelapply : RequestBase {
    /// <summary>
    /// Friend requests name the other player by the string PlayerCode.
    /// </summary>
    public string PlayerCode;
}

public class RequestFriendRelease : RequestBase {
    public string PlayerCode;
}

public class RequestFriendReplyapply : RequestBase {
    public string PlayerCode;
    /// <summary>
    /// IsAccept is an int rather than a bool.
    /// </summary>
    public int IsAccept;
}

public class RequestFriendSearchid : RequestBase {
    /// <summary>
    /// The search requests use their own field names, SearchPlayerCode and SearchNickname, not
    /// PlayerCode.
    /// </summary>
    public string SearchPlayerCode;
}

public class RequestFriendSearchnickname : RequestBase {
    public string SearchNickname;
}

public class RequestFriendSendapply : RequestBase {
    public string PlayerCode;
}

/// =================================================
/// ガチャ抽選リクエスト
/// =================================================
public class RequestGachaLot : RequestUserBase {
    /// <summary>
    /// Derives from RequestUserBase, so a gacha lot carries UserToken as well as PlayerToken.
    /// </summary>
    public int GachaId; //!< ガチャID
    public int LotCount; //!< 抽選回数
    /// <summary>
    /// DailyFlag is the only bool field in these request classes; every other flag is an int.
    /// </summary>
    public bool DailyFlag; //!< デイリー抽選
    public int GachaDisplayTime;    //!< 演出時間   0:通常  1:早送り
}

/// =================================================
/// PlayerToken取得リクエスト
/// =================================================
public class RequestGetPlayerToken {
    /// <summary>
    /// Stands outside RequestBase, so this request has no PlayerToken and carries only ClientId.
    /// </summary>
    public string ClientId;
}

/// =================================================
/// プレゼントボックスリクエスト
/// =================================================
public class RequestGiftAllhistory : RequestBase {
    /// <summary>
    /// The separate page values for the Every, Card, Costume and Other lists all share one Unit
    /// value.
    /// </summary>
    public int Unit;
    public int EveryPage;
    public int CardPage;
    public int CostumePage;
    public int OtherPage;
}

public class RequestGiftAlltab : RequestBase {
    /// <summary>
    /// Alltab adds SortOrder and refine parameters to the Allhistory fields: three for cards, three
    /// for costumes and one for other.
    /// </summary>
    public int SortOrder;
    public int Unit;
    public int EveryPage;
    public int CardPage;
    public int CostumePage;
    public int OtherPage;
    public int CardRefineParam1; //!< カード絞り込みパラメーター1
    public int CardRefineParam2; //!< カード絞り込みパラメーター2
    public int CardRefineParam3; //!< カード絞り込みパラメーター3
    public int CostumeRefineParam1; //!< コスチューム絞り込みパラメーター1
    public int CostumeRefineParam2; //!< コスチューム絞り込みパラメーター2
    public int CostumeRefineParam3; //!< コスチューム絞り込みパラメーター3
    public int OtherRefineParam1; //!< その他絞り込みパラメーター1
}

public class RequestGiftGetlist : RequestUserBase {
    /// <summary>
    /// Getlist repeats every Alltab field, adds PlayerGiftIdList, and derives from RequestUserBase
    /// for UserToken.
    /// </summary>
    public string[] PlayerGiftIdList;
    public int SortOrder;
    public int Unit;
    public int EveryPage;
    public int CardPage;
    public int CostumePage;
    public int OtherPage;
    public int CardRefineParam1; //!< カード絞り込みパラメーター1
    public int CardRefineParam2; //!< カード絞り込みパラメーター2
    public int CardRefineParam3; //!< カード絞り込みパラメーター3
    public int CostumeRefineParam1; //!< コスチューム絞り込みパラメーター1
    public int CostumeRefineParam2; //!< コスチューム絞り込みパラメーター2
    public int CostumeRefineParam3; //!< コスチューム絞り込みパラメーター3
    public int OtherRefineParam1; //!< その他絞り込みパラメーター1
}

public class RequestGiftHistorypage : RequestBase {
    public int Unit;
    /// <summary>
    /// Historypage names a single Tab and Page, whereas Allhistory carries a page value for each
    /// list.
    /// </summary>
    public int Tab;
    public int Page;
}

public class RequestGiftTabpage : RequestBase {
    public int SortOrder;
    public int Unit;
    public int Tab;
    public int Page;
    /// <summary>
    /// Tabpage uses the generic RefineParam1 to RefineParam3 for the named Tab instead of per-list
    /// parameters.
    /// </summary>
    public int RefineParam1; //!< 絞り込みパラメーター1
    public int RefineParam2; //!< 絞り込みパラメーター2
    public int RefineParam3; //!< 絞り込みパラメーター3
}

/*==========================================================
    home
*/
public class RequestHomeSetfavoriteavatar : RequestBase {
    public string PlayerAvatarId;
}

public class RequestHomeSetleadcard : RequestBase {
    public string PlayerCardId;
}

public class RequestHomeWebpageend : RequestBase {
    /// <summary>
    /// The web page start and end requests send the same int WebPageButtonStatus field.
    /// </summary>
    public int WebPageButtonStatus;
}
public class RequestHomeWebpagestart : RequestBase {
    public int WebPageButtonStatus;
}

/*==========================================================
    invite
*/
public class RequestInviteSendcode : RequestBase {
    public string InviteCode;
}

/// =================================================
/// マスターデータ押し出しが必要な場合のマスターデータ取得リクエスト
/// =================================================
public class RequestMasterData {
    /// <summary>
    /// Declares PlayerToken itself instead of deriving from RequestBase, giving the same field name
    /// and type.
    /// </summary>
    public string PlayerToken; //!< PlayerToken
}

/// =================================================
/// メッセージ情報取得リクエスト
/// =================================================
public class RequestMessageGetfriendmessage : RequestBase {
    public string PlayerCode; //!< プレイヤーコード
}

/// =================================================
/// メッセージ送信リクエスト
/// =================================================
public class RequestMessageSendfriendmessage : RequestBase {
    public string PlayerCode; //!< プレイヤーコード
    public string MessageText; //!< メッセージ本文
}

/// =================================================
/// 引継ぎデータアップロードリクエスト
/// =================================================
public class RequestMigrationUpload : RequestBase {
    public string Data; //!< 引継ぎデータ
}

/// =================================================
/// ミッション、クリア状態への移行リクエスト
/// =================================================
public class RequestMissionClear : RequestBase {
    /// <summary>
    /// The open, clear and reward requests each name one MissionId, while RequestMissionRewardList
    /// takes an array.
    /// </summary>
    public int MissionId;
}

/// =================================================
/// ミッション、初期状態からオープンへの移行リクエスト
/// =================================================
public class RequestMissionOpen : RequestBase {
    public int MissionId;
}

/// =================================================
/// ミッションクリア報酬取得リクエスト
/// =================================================
public class RequestMissionReward : RequestBase {
    public int MissionId;
}

/// =================================================
/// ミッションクリア報酬リスト取得リクエスト
/// =================================================
public class RequestMissionRewardList : RequestBase {
    public int[] MissionIdList;
}

/* ======================================================
    MusicVideo
*/
public class RequestMusicVideoEnd : RequestBase {
    public int PlayType;    // 0:custom  1:story
    public int PlayId;    // playType = 0 -> customDeck playType = 1 -> episodeid
    /// <summary>
    /// End has no constructor, so each field is set one by one; unlike Start, it adds PauseFlag.
    /// </summary>
    public int MusicId;
    public int Difficulty;
    public string PlayerAvatarId;  //!< プレイヤーアバターID
    public string HeadPlayerCostumeId; //!< 頭プレイヤーコスチュームGUID
    public string BodyPlayerCostumeId; //!< 胴プレイヤーコスチュームGUID
    public string FootPlayerCostumeId; //!< 足プレイヤーコスチュームGUID
    public int PauseFlag; //!< ポーズ機能使用 1 機能使用
}
public class RequestMusicVideoStart : RequestBase {
    public int PlayType;
    public int PlayId;    // playType = 0 -> customDeck playType = 1 -> episodeid
    public int MusicId;
    public int Difficulty;
    public string PlayerAvatarId;
    public string HeadPlayerCostumeId;
    public string BodyPlayerCostumeId;
    public string FootPlayerCostumeId;

    /// <summary>
    /// Leaves every field at its default, so PlayType and PlayId start at 0 and the id strings
    /// start at null.
    /// </summary>
    public RequestMusicVideoStart() { }
    /// <summary>
    /// Copies each argument into the field of the same name.
    /// </summary>
    public RequestMusicVideoStart (int playType,
                                   int playId,
                                   int musicId,
                                   int difficulty,
                                   string playerAvatarId,
                                   string headPlayerCostumeId,
                                   string bodyPlayerCostumeId,
                                   string footPlayerCostumeId) {
        PlayType = playType;
        PlayId = playId;
        MusicId = musicId;
        Difficulty = difficulty;
        PlayerAvatarId = playerAvatarId;
        HeadPlayerCostumeId = headPlayerCostumeId;
        BodyPlayerCostumeId = bodyPlayerCostumeId;
        FootPlayerCostumeId = footPlayerCostumeId;
    }
}
public class RequestMusicVideoTop : RequestBase {
    public int PlayType;
    public int PlayId;
    public int MusicId;
    /// <summary>
    /// MusicRecouceId exists only on Top; the Start and End requests do not carry it.
    /// </summary>
    public int MusicRecouceId;
    public int Difficulty;

    /// <summary>
    /// Declaring this constructor removes the implicit parameterless one, so every
    /// RequestMusicVideoTop is built with all five values.
    /// </summary>
    public RequestMusicVideoTop (int playType,
                                   int playId,
                                   int musicId,
                                   int musicRecouceId,
                                   int difficulty) {
        PlayType = playType;
        PlayId = playId;
        MusicId = musicId;
        MusicRecouceId = musicRecouceId;
        Difficulty = difficulty;
    }
}

/*==================================================
    notice
*/
public class RequestNoticeReceipt : RequestBase {
    public int Type;
    /// <summary>
    /// ParamList is an int array next to a single Type; they default to null and 0.
    /// </summary>
    public int[] ParamList;
}

public class RequestNoticeReviewPopup : RequestBase {
	public int SelectNumber;
	public int TriggerId;
	public string Path;
}

/* ==========================================================
    profile
*/
public class RequestProfileOther : RequestBase {
    public string PlayerCode;
}

public class RequestProfileSetbirthday : RequestBase {
    /// <summary>
    /// The birth date is three separate ints, and no range or calendar check is enforced here.
    /// </summary>
    public int BirthYear;
    public int BirthMonth;
    public int BirthDay;
}

public class RequestProfileSetcomment : RequestBase {
    public string Comment;
}

public class RequestProfileSetname : RequestBase {
    /// <summary>
    /// Three name strings; any left unassigned stays null.
    /// </summary>
    public string LastName;
    public string FirstName;
    public string NickName;
}

/* ==========================================================
    purchase
*/
public class RequestPurchaseCheckAlert : RequestUserBase {
    /// <summary>
    /// PurchasePrice is an int, and the request derives from RequestUserBase for UserToken.
    /// </summary>
    public int PurchasePrice;
}

/// <summary>
/// Declares UserToken on a RequestBase subclass instead of deriving from RequestUserBase, so it has
/// the same two token fields but is not a RequestUserBase.
/// </summary>
public class RequestPurchaseGetinfo : RequestBase {
    public string UserToken;
}

public class RequestPurchaseSetbirthday : RequestUserBase {
    /// <summary>
    /// Mirrors the three ints of RequestProfileSetbirthday but also carries UserToken.
    /// </summary>
    public int BirthYear;
    public int BirthMonth;
    public int BirthDay;
}

/// =================================================
/// ランキング記録等リクエスト
/// =================================================
public class RequestRankingGetfriend : RequestBase {
    public int MusicId; //!< 楽曲ID
    /// <summary>
    /// EventId sits beside MusicId in each music ranking request and is 0 when left unset.
    /// </summary>
    public int EventId;
}


/// =================================================
/// ランキング記録等リクエスト
/// =================================================
public class RequestRankingGetpart : RequestBase {
    public int MusicId; //!< 楽曲ID
    /// <summary>
    /// CollectDate is a string, so the type enforces no date format.
    /// </summary>
    public string CollectDate; //!< 同期する場合は前回保持データの日次
    public int IndexStart; //!< 折り返しデータ取得時のインデックス開始位置
    public int Count; //!< 折り返しデータ取得時の件数
    public int EventId;
}

/// =================================================
/// ランキング記録等リクエスト
/// =================================================
public class RequestRankingGetrival : RequestBase {
    public int MusicId; //!< 楽曲ID
    public int Count; //!< データ取得時の件数
    public int EventId;
}

/// =================================================
/// ランキング記録等リクエスト
/// =================================================
public class RequestRankingGettop : RequestBase {
    public int MusicId; //!< 楽曲ID
    public int Count; //!< データ取得時の件数
    public int EventId;
}

/* ==========================================================
    regist
*/
public class RequestRegist {
    /// <summary>
    /// Stands outside RequestBase, so registration sends no PlayerToken; it carries device and OS
    /// fields, the app version, UserToken and ClientId.
    /// </summary>
    public string DeviceId;
    public int OsType;
    public string UserToken;
    public string AppVersion;
    public string OsVersion;
    public string ClientDetail;
    public string ClientId;
}
