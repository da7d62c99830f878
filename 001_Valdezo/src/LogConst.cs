/// <summary>
/// ログ送信で扱う項目名の定数クラス
/// </summary>
public class LogConst {

	// ログ種別
	public const string FirstAccess = "first_access";
	/// <summary>
	/// Each value is the literal string sent for one log kind. Because these are const, a value is
	/// compiled into each place that uses it, so a changed value reaches other code only once that
	/// code is rebuilt.
	/// </summary>
	public const string Login = "login";
	public const string ServiceIntro = "service_intro";
	public const string Regist = "regist";
	public const string Access = "access";
	public const string AddGameMoney = "add_game_money";
	public const string UseGameMoney = "use_game_money";
	public const string ActionGacha = "action_gacha";
	public const string LevelUp = "level_up";
	public const string UnitLevelUp = "unit_level_up";
	public const string ActionQuest = "action_quest";
	/// <summary>
	/// Unlike the other multi-word values, this one has no underscore between its words, so it
	/// cannot be rebuilt from the constant name by splitting the words.
	/// </summary>
	public const string ItemBox = "itembox";
	public const string AddItem = "add_item";
	public const string UseItem = "use_item";
	public const string ActionDeckEdit = "action_deck_edit";
	public const string ActionEnhance = "action_enhance";
	public const string CollectionAdd = "collection_add";
	public const string ActionInvite = "action_invite";
	public const string InvitePrize = "invite_prize";
	public const string UnitGet = "unit_get";
	public const string SpecialCode = "special_code";
	public const string SetOption = "set_option";
	public const string MissionClear = "mission_clear";
	public const string Post = "post";
	public const string FriendRequest = "friend_request";
	public const string FriendRemove = "friend_remove";
	public const string EventJoin = "event_join";
	public const string EventClear = "event_clear";
	public const string EventStageClear = "event_stage_clear";
	public const string EventAddItem = "event_add_item";
	public const string EventAddPoint = "event_add_point";
	public const string EventUseItem = "event_use_item";
	public const string EventUsePoint = "event_use_point";
	public const string ActionStory = "action_story";
	public const string ActionQuestDetail = "action_quest_detail";
	public const string LanrorioConnect = "lanrorio_connect";
	public const string UnitDressChange = "unit_dress_change";
	public const string Replay = "replay";
	public const string Collection = "collection";
	public const string UserStatus = "user_status";
	public const string Deck = "deck";
	public const string UnitStatus = "unit_status";
	public const string Status = "status";

	// ポイント種別
	public const string PointTypeGameCoin = "game_coin";
	public const string PointTypeGamePoint = "game_point";
	/// <summary>
	/// PointTypeBattle shares the string "battle" with AddPointTypeBattle and UsePointTypeBattle,
	/// so the value alone does not show which group it came from; the code writing it decides by
	/// choosing the field.
	/// </summary>
	public const string PointTypeBattle = "battle";
	public const string PointTypeQuestPoint = "quest_point";
	public const string PointTypeExperience = "experience";
	public const string PointTypeRaidPoint = "raid_point";

	// ポイント加算種別
	public const string AddPointTypeSell = "sell";
	/// <summary>
	/// AddPointTypeLogin has the same string as the log kind Login, "login", so the two groups
	/// overlap in value and are kept apart only by which field is used.
	/// </summary>
	public const string AddPointTypeLogin = "login";
	public const string AddPointTypeQuest = "quest";
	public const string AddPointTypeBattle = "battle";
	public const string AddPointTypeComplete = "complete";
	public const string AddPointTypeEvent = "event";
	public const string AddPointTypeGift = "gift";
	public const string AddPointTypeTrade = "trade";
	public const string AddPointTypeRankup = "rankup";
	public const string AddPointTypeYell = "yell";
	public const string AddPointTypeAdmin = "admin";
	public const string AddPointTypeRaid = "raid";

	// ポイント消費種別
	public const string UsePointTypeShop = "shop";
	/// <summary>
	/// Five use values, battle, gift, trade, quest and raid, repeat add values word for word;
	/// whether points were added or used is carried by the group's constant chosen, not by the
	/// string.
	/// </summary>
	public const string UsePointTypeEnhance = "enhance";
	public const string UsePointTypeEvolve = "evolve";
	public const string UsePointTypeRepair = "repair";
	public const string UsePointTypeGacha = "gacha";
	public const string UsePointTypeBattle = "battle";
	public const string UsePointTypeGift = "gift";
	public const string UsePointTypeTrade = "trade";
	public const string UsePointTypeTeam = "team";
	public const string UsePointTypeQuest = "quest";
	public const string UsePointTypeRaid = "raid";

	// ミッション種別
	public const string MissionTypeBeginner = "beginner";
	/// <summary>
	/// There are four mission kinds, and none of these values repeats another constant in this
	/// class.
	/// </summary>
	public const string MissionTypeNormal = "normal";
	public const string MissionTypeTerm = "term";
	public const string MissionTypeExtra = "extra";
}
