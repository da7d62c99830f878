/*
 * Builds the serialized request bodies sent to the server. Each static method fills a request
 * object with identity values read from DataManager and device facts from DeviceUtility, then
 * turns it into bytes. The bytes are JSON when PlayerData.DataFormat is Json and MessagePack
 * otherwise, except MasterData, which is always MessagePack. Values are read at call time, so the
 * tokens in DataManager must be in place before a request is built. The rest of the file declares
 * serializable records whose public fields hold rows of master tables for avatars, cards,
 * costumes, characters, events, gacha and login bonuses.
 */
using System;
using Valdezo.Data;
using Valdezo.Utility;

/// <summary>
/// Holds no state of its own. Several methods also write into the request object the caller passes
/// in, so that object changes as a side effect of building the bytes.
/// </summary>
public static class MakeRequestParameter
{
	/// <summary>
	/// Builds a fresh registration request from the stored device id and user token plus the
	/// current OS type, app version, OS version and device info JSON. No player token is set on
	/// this request.
	/// </summary>
	public static Byte[] Regist()
	{
		RequestRegist request = new RequestRegist();
		{
			request.DeviceId = DataManager.PlayerData.DeviceId;
			request.UserToken = DataManager.PlayerData.UserToken;
			request.OsType = DeviceUtility.GetOsToInt();
			request.AppVersion = DeviceUtility.AppVersion;
			request.OsVersion = DeviceUtility.OsVersion;
			request.ClientDetail = DeviceUtility.GetDeviceInfoToJson();
		}
		// Any DataFormat value other than Json falls through to MessagePack, the same rule
		// convertRequest applies.
		if (DataManager.PlayerData.DataFormat == DataFormat.Json)
		{
			return ConvertUtility.ConvertClassToJson(request);
		}
		else
		{
			return ConvertUtility.ConvertClassToMsgPack(request);
		}
	}
	/// <summary>
	/// Updates the caller's object in place and then serializes it. The device id and the four
	/// device fields are overwritten. UserToken is left as the caller set it, unlike Regist, which
	/// takes it from PlayerData.
	/// </summary>
	public static Byte[] ReRegist(RequestRegist param)
	{
		param.DeviceId = DataManager.PlayerData.DeviceId;
		param.OsType = DeviceUtility.GetOsToInt();
		param.AppVersion = DeviceUtility.AppVersion;
		param.OsVersion = DeviceUtility.OsVersion;
		param.ClientDetail = DeviceUtility.GetDeviceInfoToJson();
		if (DataManager.PlayerData.DataFormat == DataFormat.Json)
		{
			return ConvertUtility.ConvertClassToJson(param);
		}
		else
		{
			return ConvertUtility.ConvertClassToMsgPack(param);
		}
	}
	/// <summary>
	/// Only ClientId from UserPreference is sent; neither the player token nor the user token is
	/// attached.
	/// </summary>
	public static Byte[] GetPlayerToken()
	{
		RequestGetPlayerToken request = new RequestGetPlayerToken();
		request.ClientId = DataManager.UserPreference.ClientId;
		if (DataManager.PlayerData.DataFormat == DataFormat.Json)
		{
			return ConvertUtility.ConvertClassToJson(request);
		}
		else
		{
			return ConvertUtility.ConvertClassToMsgPack(request);
		}
	}
	/// <summary>
	/// Copies the caller's list-based request into the array-based shape that is serialized. The
	/// caller's PlayerToken is also overwritten as a side effect. For example, two entries in
	/// AvatarVoiceNoticeList give an array of length 2. Each VoiceNoList is copied with ToArray, so
	/// later edits to the caller's lists do not change this request. A null list in param makes
	/// this method throw.
	/// </summary>
	public static byte[] VoiceNoticeavatarlist(RequestVoiceNoticeavatarlist param)
	{
		param.PlayerToken = DataManager.PlayerToken;
		RequestVoiceNoticeavatarlistForServerRequest request = new RequestVoiceNoticeavatarlistForServerRequest();
		request.PlayerToken = param.PlayerToken;
		// The array is sized from Count, so the loop below fills every slot and leaves no null
		// entries.
		request.AvatarVoiceNoticeList = new RequestVoiceNoticeavatarData[param.AvatarVoiceNoticeList.Count];
		for (int index = 0; index < param.AvatarVoiceNoticeList.Count; index++)
		{
			RequestVoiceNoticeavatarData p = new RequestVoiceNoticeavatarData();
			p.AvatarId = param.AvatarVoiceNoticeList[index].AvatarId;
			p.PlayerAvatarId = param.AvatarVoiceNoticeList[index].PlayerAvatarId;
			p.VoiceNoList = param.AvatarVoiceNoticeList[index].VoiceNoList.ToArray();
			request.AvatarVoiceNoticeList[index] = p;
		}
		return convertRequest<RequestVoiceNoticeavatarlistForServerRequest>(request);
	}
	/// <summary>
	/// Only the player token is stamped onto the caller's object before serializing; every other
	/// field is sent as the caller set it.
	/// </summary>
	public static byte[] VoiceGetcardlist(RequestVoiceGetcardlist param)
	{
		param.PlayerToken = DataManager.PlayerToken;
		return convertRequest<RequestVoiceGetcardlist>(param);
	}
	/// <summary>
	/// Follows the same pattern as VoiceGetcardlist: the caller's object is mutated with the
	/// current player token and then serialized.
	/// </summary>
	public static byte[] VoiceNoticecardlist(RequestVoiceNoticecardlist param)
	{
		param.PlayerToken = DataManager.PlayerToken;
		return convertRequest<RequestVoiceNoticecardlist>(param);
	}
	/// <summary>
	/// Packs the locally stored user data for upload. The raw bytes are Base64-encoded so they fit
	/// the string Data field in either format.
	/// </summary>
	public static byte[] MigrationUpload()
	{
		RequestMigrationUpload request = new RequestMigrationUpload();
		request.PlayerToken = DataManager.PlayerToken;
		var data = UserPreferenceUtility.GetUserData();
		// When no user data is stored, nothing is serialized and an empty array is returned.
		// Callers can check for Length == 0 to tell this case apart from a real request body.
		if (data != null)
		{
			request.Data = Convert.ToBase64String(data);
			return convertRequest<RequestMigrationUpload>(request);
		}
		return new Byte[0];
	}
	/// <summary>
	/// Ignores DataFormat and always serializes as MessagePack, so this body can differ in format
	/// from the other requests.
	/// </summary>
	public static byte[] MasterData()
	{
		RequestMasterData request = new RequestMasterData();
		request.PlayerToken = DataManager.PlayerToken;
		return ConvertUtility.ConvertClassToMsgPack(request);
	}
	/// <summary>
	/// Stamps the current player token onto an existing request and serializes it. The constraint
	/// to RequestBase is what makes PlayerToken reachable and lets convertRequest accept the
	/// object.
	/// </summary>
	public static byte[] GetRequestSetPlayerToken<T>(T t) where T : RequestBase
	{
		t.PlayerToken = DataManager.PlayerToken;
		return convertRequest<T>(t);
	}
	/// <summary>
	/// Same as the overload above, but it creates a default instance through the new() constraint.
	/// It suits requests whose only needed field is the player token.
	/// </summary>
	public static byte[] GetRequestSetPlayerToken<T>() where T : RequestBase,new()
	{
		var t = new T();
		t.PlayerToken = DataManager.PlayerToken;
		return convertRequest<T>(t);
	}
	/// <summary>
	/// For requests derived from RequestUserBase, both tokens are set. PlayerToken comes from
	/// DataManager itself, while UserToken comes from PlayerData, the same source Regist uses.
	/// </summary>
	public static byte[] GetRequestSetPlayerTokenAndUserToken<T>(T t) where T : RequestUserBase
	{
		t.PlayerToken = DataManager.PlayerToken;
		t.UserToken = DataManager.PlayerData.UserToken;
		return convertRequest<T>(t);
	}
	/// <summary>
	/// Parameterless twin of the overload above. It builds a default T and sets both tokens before
	/// serializing.
	/// </summary>
	public static byte[] GetRequestSetPlayerTokenAndUserToken<T>() where T : RequestUserBase,new()
	{
		var t = new T();
		t.PlayerToken = DataManager.PlayerToken;
		t.UserToken = DataManager.PlayerData.UserToken;
		return convertRequest<T>(t);
	}
	/// <summary>
	/// Chooses the wire format for every RequestBase request. Json goes to ConvertClassToJson and
	/// any other DataFormat goes to ConvertClassToMsgPack, so a new format value would silently be
	/// sent as MessagePack.
	/// </summary>
	private static byte[] convertRequest<T>(T t) where T : RequestBase
	{
		if (DataManager.PlayerData.DataFormat == DataFormat.Json)
		{
			return ConvertUtility.ConvertClassToJson(t);
		}
		else
		{
			return ConvertUtility.ConvertClassToMsgPack(t);
		}
	}
}
/// <summary>
/// Each master record is a plain field bag with no logic. A row's identity is carried in its id
/// fields, for example Avatar_id together with Player_level here.
/// </summary>
[Serializable]
public class MasterAvatarChoices
{
	public int Avatar_id;
	public int Player_level;
}
[Serializable]
public class MasterAvatarFriendlyRank
{
	public int Avatar_friendly_rank;
	public string Rank_name;
}
[Serializable]
public class MasterAvatarLevel
{
	public int Avatar_level;
	public int Avatar_friendly_rank;
	public int Costume_revise;
	public int Levelup_money;
}
[Serializable]
public class MasterAvatarLevelup
{
	/// <summary>
	/// A row pairs an avatar and a target level with one material and its count. Several rows can
	/// share the same Avatar_id and Avatar_level.
	/// </summary>
	public int Avatar_id;
	public int Avatar_level;
	public int Material_id;
	public int Count;
}
[Serializable]
public class MasterAvatarLevelupMaterial
{
	public int Avatar_levelup_material_id;
	public string Name;
	public int Category;
	public int Rarity;
}
[Serializable]
public class MasterAvatarLibrary
{
	public int Avatar_library_id;
	public int Avatar_id;
	public int Script_id;
	public string Title;
	public int Disp_flg;
}
[Serializable]
public class MasterAvatarLibraryMenu
{
	public int Script_id;
	public int Avatar_level;
	public string Hint;
}
[Serializable]
public class MasterAvatarSecret
{
	/// <summary>
	/// These field names are lowercase, while the other records capitalize theirs.
	/// </summary>
	public int id;
	public int avatar_id;
	public int secret_no;
	public int avatar_level;
	public string title;
	public int script_id;
}
[Serializable]
public class MasterCampaignTop
{
	public int Campaign_top_id;
	/// <summary>
	/// Start_date and End_date are typed as DateTime here. Other records, such as MasterGachaManage
	/// and MasterEventMusic, hold their dates as strings and leave any parsing to the code that
	/// reads them.
	/// </summary>
	public DateTime Start_date;
	public DateTime End_date;
	public string Top_image_path;
	public string Top_music_path;
	public string Dialog_message;
}
[Serializable]
public class MasterCardEvolveItem
{
	public int Card_evolve_item_id;
	public int Rarity;
	public string Name;
}
[Serializable]
public class MasterCardLevel
{
	public int Card_level;
	public int Exp_max;
	public int Upgrade_money;
}
[Serializable]
public class MasterCardRarity
{
	public int Rarity;
	public string Name;
	public int Evolve_money;
	public int Base_skill_base;
	public int Base_skill_add;
	public int Material_skill_base;
	public int Material_skill_add;
}
[Serializable]
public class MasterCardSkill
{
	public int Card_id;
	public int Normal_skill_id;
	public int Normal_level_max;
	public int Normal_skill_group_id;
	public string Normal_name;
	public string Normal_detail;
	public int Leader_skill_id;
	public string Leader_name;
	public string Leader_detail;
}
[Serializable]
public class MasterCharacter
{
	public int Character_id;
	public int Sort;
	public string Character_name;
	public int Character_cv_id;
	public string Catch_copy;
	public string Catch_copy_short;
	public int Character_grade_id;
	public int Character_class_id;
	public string Birthday;
	public string Age;
	public int Character_constellation_id;
	public int Character_blood_id;
	public string Character_height;
	public string Character_weight;
	public string Good_subject;
	public int Character_club_id;
	public string Favorite_food;
	public string Dislikes_food;
	public string Hobby;
	public string Character_introduce;
	public int School_id;
}
[Serializable]
public class MasterCharacterBlood
{
	public int Character_blood_id;
	public string Character_blood;
}
[Serializable]
public class MasterCharacterClass
{
	public int Character_class_id;
	public string Character_class;
}
[Serializable]
public class MasterCharacterClub
{
	public int Character_club_id;
	public string Character_club;
}
[Serializable]
public class MasterCharacterConstellation
{
	public int Character_constellation_id;
	public string Character_constellation;
}
[Serializable]
public class MasterCharacterCv
{
	public int Character_cv_id;
	public string Character_cv;
}
[Serializable]
public class MasterCharacterGrade
{
	public int Character_grade_id;
	public string Character_grade;
}
[Serializable]
public class MasterCostumeLevel
{
	public int Costume_level;
	public int Exp_max;
	public int Upgrade_money;
}
[Serializable]
public class MasterCostumeLimitLevelup
{
	/// <summary>
	/// A row gives the material and count for one Limit_level of one costume. The money for the
	/// same step is kept separately in MasterCostumeLimitMoney, keyed by Rarity and Limit_level.
	/// </summary>
	public int Costume_id;
	public int Limit_level;
	public int Material_id;
	public int Count;
}
[Serializable]
public class MasterCostumeLimitMaterial
{
	public int Costume_limit_material_id;
	public string Name;
	public int Category;
	public int Rarity;
}
[Serializable]
public class MasterCostumeLimitMoney
{
	public int Rarity;
	public int Limit_level;
	public int Money;
}
[Serializable]
public class MasterCostumeRarity
{
	public int Rarity;
	public string Name;
	public int Base_skill_base;
	public int Base_skill_add;
	public int Material_skill_base;
	public int Material_skill_add;
}
[Serializable]
public class MasterCostumeSkill
{
	public int Costume_id;
	public int Blow_skill_id;
	public int Blow_level_max;
	public int Blow_skill_group_id;
	public string Blow_name;
	public string Blow_detail;
}
[Serializable]
public class MasterCostumeSpecifyAvatar
{
	public int Costume_id;
	public int Avatar_id;
}
[Serializable]
public class MasterEpisode
{
	public int Episode_id;
	public int Avatar_id;
	public int Avatar_level;
	public string Story_number;
	public string Story_name;
	public int Script_id;
	public int Coming_soon;
}
[Serializable]
public class MasterEpisodePrologue
{
	public int Avatar_id;
	public string Prologue;
}
[Serializable]
public class MasterEpisodeReward
{
	public int Episode_id;
	public int Type;
	public int Id;
	public int Count;
}
[Serializable]
public class MasterEventCharacterLots
{
	/// <summary>
	/// Lottery_value is a per-row integer stored together with a Lottery_group_id. How it is used
	/// in a draw is decided by whatever code reads these rows.
	/// </summary>
	public int Event_id;
	public int Character_id;
	public string Title;
	public string Voice_file;
	public int Lottery_value;
	public int Lottery_group_id;
}
[Serializable]
public class MasterEventCombo
{
	public int Event_point;
	public int Event_id;
	public int Combo;
}
[Serializable]
public class MasterEventMusic
{
	public int Music_id;
	public int Event_id;
	public int Music_recouce_id;
	public int Type;
	public int Category;
	public int Dance_motion;
	public string Open_date;
	public string Release_date;
	public string Close_date;
}
[Serializable]
public class MasterEventMusicForteAvatar
{
	public int Music_id;
	public int Avatar_id;
}
[Serializable]
public class MasterEventMusicLots
{
	public int Event_id;
	public int Music_id;
	public int Difficulty;
	public int Lottery_value;
}
[Serializable]
public class MasterEventPlayGuide
{
	public int Event_id;
	public int Index_max;
	public string Description;
	public int First_view_index;
}
[Serializable]
public class MasterEventReward
{
	public int Event_reward_id;
	public int Event_id;
	public int Event_point;
	public int Reward_type;
	public int Reward_id;
	public int Reward_count;
	public int Sort_order;
	public int Gift_message_template_id;
}
[Serializable]
public class MasterEventScore
{
	public int Event_point;
	public int Event_id;
	public int Score;
}
[Serializable]
public class MasterEventSoulAmountCombo
{
	public int Event_id;
	public int Difficulty;
	public int Star_amount;
	public int Combo_rank;
	public int Soul_amount;
}
[Serializable]
public class MasterEventSoulAmountMirror
{
	public int Event_id;
	public int Difficulty;
	public int Star_amount;
	public int Mirror_rank;
	public int Soul_amount;
}
[Serializable]
public class MasterEventSoulAmountScore
{
	public int Event_id;
	public int Difficulty;
	public int Star_amount;
	public int Score_rank;
	public int Soul_amount;
}
[Serializable]
public class MasterEventSoulBonus
{
	public int Event_id;
	public int Difficulty;
	public int Type;
	public int Multiple_number;
	public int Need_soul;
}
[Serializable]
public class MasterEventSoulMusic
{
	public int Event_id;
	public int Music_id;
	public int Sort_id;
}
[Serializable]
public class MasterEventSoulNeed
{
	public int Event_id;
	public int Difficulty;
	public int Need_soul;
	public string Note_soul_file_name;
}
[Serializable]
public class MasterEventStageClearLots
{
	public int Music_id;
	public int Event_id;
	public int Difficulty;
	public int Day_of_week;
	public int Score_rank;
	public int Group_id;
	public int Type;
	public int Id;
	public int Count;
	public int Ratio;
}
[Serializable]
public class MasterEventStageTargetLots
{
	public int Music_id;
	public int Event_id;
	public int Difficulty;
	public int Day_of_week;
	public int Target;
	public int Rank;
	public int Type;
	public int Id;
	public int Count;
	public int Ratio;
}
[Serializable]
public class MasterEventStory
{
	public int Event_story_id;
	public int Event_id;
	public int Event_score;
	public string Event_story_number;
	public string Event_story_name;
	public string Release_date;
}
[Serializable]
public class MasterEventSub
{
	public int Event_id;
	public string Sub_title;
	public string Caution;
}
[Serializable]
public class MasterEventTopCostume
{
	public int Event_id;
	public int Costume_id;
}
[Serializable]
public class MasterFriendMessageTemplate
{
	public int Friend_message_template_id;
	public int Sort_order;
	public string Message_text;
}
[Serializable]
public class MasterGacha
{
	public int Id;
	public int Gacha_id;
	public int Category;
	public int Master_id;
	public int Lottery_value;
}
[Serializable]
public class MasterGacha11Present
{
	public int Id;
	public int Category;
	public int Master_id;
	public int Lottery_value;
	public int Lottery_coefficient;
}
[Serializable]
public class MasterGachaManage
{
	/// <summary>
	/// Cost1, Cost11, Event_flag and Active_flag are plain ints. The dates are strings, in contrast
	/// to the DateTime fields of MasterCampaignTop.
	/// </summary>
	public int Gacha_id;
	public int Type;
	public int Cost1;
	public int Cost11;
	public int Event_flag;
	public string Start_date;
	public string End_date;
	public int Active_flag;
}
[Serializable]
public class MasterGiftMessageTemplate
{
	public int Gift_message_template_id;
	public string Message_text;
}
[Serializable]
public class MasterLanguage
{
	/// <summary>
	/// Maps a message key to its text. Message_jpn is the only text column this record has.
	/// </summary>
	public string Message_key;
	public string Message_jpn;
}
[Serializable]
public class MasterLeaderSkill
{
	public int Leader_skill_id;
	public string Category;
	public int Type_id;
	public int Type_value;
}
[Serializable]
public class MasterLoginbonusAnniv
{
	/// <summary>
	/// No is an int stored next to Anniversary_id. A row lists one reward by Type, Id and Count,
	/// along with the gift message template to attach.
	/// </summary>
	public int No;
	public int Anniversary_id;
	public int Type;
	public int Id;
	public int Count;
	public int Gift_message_template_id;
}
[Serializable]
public class MasterLoginbonusAnnivManage
{
	/// <summary>
	/// Lapsed_days is kept alongside two speech and voice-file pairs, a script id and a character
	/// id for each anniversary login bonus.
	/// </summary>
	public int Loginbonus_id;
	public int Anniversary_id;
	public int Lapsed_days;
	public string Start1_speech;
	public string Start1_voice_file;
	public string Start2_speech;
	public string Start2_voice_file;
	public int Script_id;
	public int Character_id;
}
