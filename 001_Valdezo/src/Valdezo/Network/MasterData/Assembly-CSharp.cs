/*
 * Declares the named constants and small interfaces that other parts of the program share,
 * covering master data, scroll views, slide panels, home dialogs, the in-game play session, login
 * bonuses, missions, profiles and line groups. The file holds no state and runs no logic. Each
 * enum maps names to Int32 values, and each interface lists the methods an implementing class must
 * provide. Most enums number their members implicitly, so each value is its position counted from
 * the last explicit value, and inserting or reordering members changes every later value. Several
 * enums give None the value -1, so the zero that an unassigned field holds is a real member rather
 * than None.
 */
namespace Valdezo.Network.MasterData {
	/// <summary>
	/// Every value is implicit, starting at none = 0 and rising by one per member, so master_config
	/// is 1, id is 2 and secret_no is 418. Entries prefixed master_ are interleaved with the other
	/// names rather than grouped. A member added anywhere except after secret_no renumbers
	/// everything below it, which changes any number that was stored or used as an index.
	/// </summary>
	public enum MasterDataUsedStringEnum
	: System.Int32 {
		/// <summary>
		/// none is 0, so it is the value of any field of this type that was never assigned.
		/// </summary>
		none,
		master_config,
		id,
		config_id,
		param,
		priority,
		start_date,
		end_date,
		master_player_level,
		player_level,
		exp_max,
		lp_max,
		friend_max,
		avatar_max,
		master_avatar_choices,
		avatar_id,
		master_character,
		character_id,
		sort,
		character_name,
		character_cv_id,
		catch_copy,
		catch_copy_short,
		character_grade_id,
		character_class_id,
		birthday,
		age,
		character_constellation_id,
		character_blood_id,
		character_height,
		character_weight,
		good_subject,
		character_club_id,
		favorite_food,
		dislikes_food,
		hobby,
		character_introduce,
		school_id,
		master_character_cv,
		character_cv,
		master_character_grade,
		character_grade,
		master_character_class,
		character_class,
		master_character_constellation,
		character_constellation,
		master_character_blood,
		character_blood,
		master_character_club,
		character_club,
		master_rival_school,
		display_status,
		name,
		detail,
		master_rival_school_unit,
		story_unit_id,
		master_card,
		card_id,
		category,
		rarity,
		type,
		deck_permit,
		upgrade_permit,
		support_permit,
		evolve_permit,
		evolve_level,
		group_id,
		friendly_max,
		level_start,
		level_end,
		stage_lp_start,
		stage_lp_end,
		attack_start,
		attack_end,
		material_exp,
		material_skill_levelup_ratio,
		sell_price,
		description,
		open_date,
		master_card_level,
		card_level,
		upgrade_money,
		master_card_rarity,
		evolve_money,
		base_skill_base,
		base_skill_add,
		material_skill_base,
		material_skill_add,
		master_card_skill,
		normal_skill_id,
		normal_level_max,
		normal_skill_group_id,
		normal_name,
		normal_detail,
		leader_skill_id,
		leader_name,
		leader_detail,
		master_normal_skill,
		skill_level,
		type_id,
		type_value,
		term_id,
		term_value,
		rate,
		master_leader_skill,
		master_avatar,
		like_music_id,
		cheek_ratio,
		master_avatar_level,
		avatar_level,
		avatar_friendly_rank,
		costume_revise,
		levelup_money,
		master_avatar_levelup,
		material_id,
		count,
		master_avatar_levelup_material,
		avatar_levelup_material_id,
		master_avatar_friendly_rank,
		rank_name,
		master_costume,
		costume_id,
		equip_permit,
		avatar_special,
		special_voice_id,
		position,
		limit_max,
		series_name,
		level_max_start,
		level_step,
		material_blow_levelup_ratio,
		master_costume_specify_avatar,
		master_costume_level,
		costume_level,
		master_costume_rarity,
		master_costume_limit_money,
		limit_level,
		money,
		master_costume_limit_levelup,
		master_costume_limit_material,
		costume_limit_material_id,
		master_costume_skill,
		blow_skill_id,
		blow_level_max,
		blow_skill_group_id,
		blow_name,
		blow_detail,
		master_blow_skill,
		end_id,
		end_value,
		master_music,
		music_id,
		music_recouce_id,
		dance_motion,
		sample_enable,
		replay_permit,
		release_date,
		close_date,
		difficulty_reward_set_type,
		master_music_profile,
		vocal,
		songwriter,
		composer,
		arranger,
		lyrics,
		bpm,
		master_music_release,
		master_music_forte_avatar,
		master_stage,
		difficulty,
		difficulty_level,
		need_lp,
		score_target_c,
		score_target_b,
		score_target_a,
		score_target_s,
		score_target_ss,
		combo_target_c,
		combo_target_b,
		combo_target_a,
		combo_target_s,
		mirror_target_c,
		mirror_target_b,
		mirror_target_a,
		mirror_target_s,
		clear_target_c,
		clear_target_b,
		clear_target_a,
		clear_target_s,
		reward_exp,
		reward_gal,
		reward_gal_score_c,
		reward_gal_score_b,
		reward_gal_score_a,
		reward_gal_score_s,
		reward_gal_score_ss,
		mirror_combo_count,
		master_stage_clear_lots,
		day_of_week,
		score_rank,
		ratio,
		master_stage_get_chance,
		master_stage_first_reward,
		target,
		rank,
		master_stage_friendly_reward,
		border,
		friendly,
		master_voice_card,
		voice_card_id,
		group_idx_id,
		book_repeat,
		subtitle,
		master_voice_avatar,
		voice_avatar_id,
		master_story,
		story_id,
		tournament_id,
		story_number,
		story_name,
		represent_character_id,
		coming_soon,
		master_tournament,
		tournament_name,
		master_story_in_character,
		display_order,
		master_story_reward,
		master_episode,
		episode_id,
		master_episode_reward,
		master_episode_prologue,
		prologue,
		master_story_unit,
		sort_order,
		unit_type,
		master_story_unit_member,
		unit_leader,
		master_story_friend_connection,
		story_friend_connection_id,
		host_character_id,
		guest_character_id,
		connection_name,
		connection_detail,
		master_mission,
		mission_id,
		mission_type,
		gift_message_template_id,
		sort_value,
		master_mission_parameter,
		mission_category,
		display_type,
		display_param1,
		display_param2,
		display_param3,
		clear_type,
		clear_param1,
		clear_param2,
		clear_param3,
		master_gacha,
		gacha_id,
		master_id,
		lottery_value,
		master_gacha_11_present,
		lottery_coefficient,
		master_loginbonus_beginner,
		loginbonus_id,
		day,
		about_speech,
		about_voice_file,
		from_speech,
		from_voice_file,
		master_loginbonus_attend,
		loginbonus_attend_id,
		master_loginbonus_attend_chara,
		attend_chara_id,
		bonus1_speech,
		bonus1_voice_file,
		bonus2_speech,
		bonus2_voice_file,
		master_loginbonus_attend_manage,
		master_loginbonus_anniv,
		no,
		anniversary_id,
		master_loginbonus_anniv_manage,
		lapsed_days,
		start1_speech,
		start1_voice_file,
		start2_speech,
		start2_voice_file,
		script_id,
		master_loginbonus_dl,
		download_id,
		left_card_master,
		left_adjust_x,
		left_adjust_y,
		left_speech,
		left_voice_file,
		right_card_master,
		right_adjust_x,
		right_adjust_y,
		right_speech,
		right_voice_file,
		master_loginbonus_dl_manage,
		master_loginbonus_cp,
		campaign_id,
		rare,
		background,
		bgm,
		master_loginbonus_cp_manage,
		campaign_title_effect,
		master_lines_card,
		lines_card_id,
		card_group_id,
		lines_group_id,
		lines_group_idx_id,
		has_voice,
		title,
		hint,
		master_lines_avatar,
		lines_avatar_id,
		master_lines_avatar_group,
		master_lines_character,
		lines_character_id,
		master_gift_message_template,
		message_text,
		master_friend_message_template,
		friend_message_template_id,
		master_notice_new_item,
		notice_new_item_id,
		notice_start_date,
		notice_end_date,
		notice_type,
		gacha_start_date,
		gacha_end_date,
		gacha_name,
		logo_file,
		init_card_id,
		evolve_card_id,
		head_costume_id,
		body_costume_id,
		foot_costume_id,
		costume_series_name,
		master_language,
		message_key,
		message_jpn,
		master_avatar_library,
		avatar_library_id,
		disp_flg,
		master_avatar_library_menu,
		master_event,
		top_file_name,
		reward_girl_id,
		reward_girl_script_id,
		opening_script_id,
		reward_start_date,
		reward_end_date,
		master_event_character_lots,
		event_id,
		lottery_group_id,
		voice_file,
		master_event_combo,
		event_point,
		combo,
		master_event_music,
		master_event_music_forte_avatar,
		master_event_music_lots,
		master_event_play_guide,
		index_max,
		first_view_index,
		master_event_reward,
		event_reward_id,
		reward_type,
		reward_id,
		reward_count,
		master_event_score,
		score,
		master_event_stage,
		master_event_stage_clear_lots,
		master_event_stage_target_lots,
		master_event_story,
		event_story_id,
		event_score,
		event_story_number,
		event_story_name,
		master_event_sub,
		sub_title,
		caution,
		master_event_top_costume,
		master_event_soul_music,
		sort_id,
		master_event_soul_need,
		need_soul,
		note_soul_file_name,
		master_event_soul_bonus,
		multiple_number,
		master_event_soul_amount_score,
		star_amount,
		soul_amount,
		master_event_soul_amount_combo,
		combo_rank,
		master_event_soul_amount_mirror,
		mirror_rank,
		master_item,
		item_id,
		item_type,
		master_card_evolve_item,
		card_evolve_item_id,
		master_card_evolve_item_terms,
		item_ssr_count,
		item_sr_count,
		item_r_count,
		master_campaign_top,
		campaign_top_id,
		top_image_path,
		top_music_path,
		dialog_message,
		secret_open_date,
		master_avatar_secret,
		/// <summary>
		/// secret_no is the last member with value 418, so new names appended after it leave all
		/// existing values unchanged.
		/// </summary>
		secret_no,
	}
}
namespace Valdezo.Parts {
	/// <summary>
	/// No base type is given, so the enum is Int32. Mode01 is 0 and Mode02 is 1, which means each
	/// suffix digit is one above its value.
	/// </summary>
	public enum GirlIconMode {
		Mode01,
		Mode02,
	}
}
namespace Valdezo.Scene.Avatar.AvatarDetail {
	/// <summary>
	/// Implementers supply one handler for each avatar-detail menu action, plus
	/// OnClickMenuButtonCommon. The interface fixes no order in which the common handler and the
	/// specific handlers are called.
	/// </summary>
	public interface AvatarMenuImpl {
		void OnClickMenuButtonCommon();
		void OnClickMensHeart();
		void OnClickEpisode();
		void OnClickAppreciation();
		void OnClickSecret();
		void OnClickMemories();
	}
}
namespace Valdezo.Scene.Common.UI.ScrollView {
	/// <summary>
	/// SameTime is 0 and is therefore the default. FromAbove is 1 and Below is 2.
	/// </summary>
	public enum AllCellAnimationType
	: System.Int32 {
		SameTime,
		FromAbove,
		Below,
	}
}
namespace Valdezo.Scene.Common.UI.ScrollView {
	/// <summary>
	/// HORIZONTAL is 0 and is the default, and VERTICAL is 1.
	/// </summary>
	public enum AnimationScrollViewType
	: System.Int32 {
		HORIZONTAL,
		VERTICAL,
	}
}
namespace Valdezo.Scene.Common.UI.ScrollView {
	/// <summary>
	/// None is 0 and is the default, followed by Init 1, Active 2 and Deactive 3.
	/// Valdezo.Scene.LoginBonus also declares an enum named CellState, so code that imports both
	/// namespaces must qualify the name.
	/// </summary>
	public enum CellState
	: System.Int32 {
		None,
		Init,
		Active,
		Deactive,
	}
}
namespace Valdezo.Scene.Common.UI.ScrollView {
	/// <summary>
	/// Numbering starts at 1, so default(GroupReferencePoint) is 0 and matches no named member. A
	/// field left unassigned will fall through any switch that only handles BEGIN and CENTER.
	/// </summary>
	public enum GroupReferencePoint
	: System.Int32 {
		BEGIN = 1,
		CENTER = 2,
	}
}
namespace Valdezo.Scene.Common.UI.ScrollView {
	/// <summary>
	/// As with GroupReferencePoint, the members start at 1, so the zero default is an unnamed value
	/// rather than SPEED or TIME.
	/// </summary>
	public enum ScrollEasingType
	: System.Int32 {
		SPEED = 1,
		TIME = 2,
	}
}
namespace Valdezo.Scene.Common.UI.ScrollView {
	/// <summary>
	/// PileUpData is 0 and is the default, and FluctuationData is 1.
	/// </summary>
	public enum ScrollViewVariableSizeMode
	: System.Int32 {
		PileUpData,
		FluctuationData,
	}
}
namespace Valdezo.Scene.Common.UI.SlidePanel {
	/// <summary>
	/// HORIZONTAL 0 is the default, followed by VERTICAL 1, CROSS 2 and DIRECTION_8 3.
	/// </summary>
	public enum MoveType
	: System.Int32 {
		HORIZONTAL,
		VERTICAL,
		CROSS,
		DIRECTION_8,
	}
}
namespace Valdezo.Scene.Common.UI.SlidePanel {
	/// <summary>
	/// STAY is 0 and is the default. The four single directions take 1 to 4 in the order up, right,
	/// down, left, and the four diagonals take 5 to 8.
	/// </summary>
	public enum SlideType
	: System.Int32 {
		STAY,
		UP,
		RIGHT,
		DOWN,
		LEFT,
		UP_RIGHT,
		UP_LEFT,
		DOWN_RIGHT,
		DOWN_LEFT,
	}
}
namespace Valdezo.Scene.CommonUI {
	/// <summary>
	/// Show takes only a target status, but both animation methods take the current and the target
	/// status. They return a DOTween Tweener, so a caller can attach callbacks to the returned
	/// tween or kill it. Hide takes no argument.
	/// </summary>
	public interface ICommonUI {
		void Hide();
		void Show(DisplayStatus target);
		DG.Tweening.Tweener HideAnimation(DisplayStatus current, DisplayStatus target);
		DG.Tweening.Tweener ShowAnimation(DisplayStatus current, DisplayStatus target);
	}
}
namespace Valdezo.Scene.DanceScene.StageObject {
	/// <summary>
	/// The enum is marked Serializable and has an implicit Int32 base. None is 0, NULL is 1 and
	/// Tsuujo_01 is 2, so every numbered name's suffix is one less than its value. For example,
	/// Mabataki_40 is 41 and Hannme50_47 is 48. Reordering the members changes the value stored for
	/// any serialized field of this type.
	/// </summary>
	[System.Serializable()]
	 public enum FacialMotionEnum {
		None,
		NULL,
		Tsuujo_01,
		Shinken_02,
		Akaruiwarai_03,
		Hohoemi_04,
		Bakusyo_05,
		Komariwarai_06,
		Hikitsuriwarai_07,
		Nakiwarai_08,
		Futekinawarai_09,
		Fukigen_10,
		Ikari_11,
		Punpunokori_12,
		Kanashii_13,
		Naki_14,
		Goukyuu_15,
		Iyasou_16,
		Gakkari_17,
		Suneru_18,
		Tsumaranai_19,
		Akire_20,
		Fuan_21,
		Kuyashii_22,
		Itai_23,
		Aserikomatta_24,
		Kiduku_25,
		Odoroki_26,
		Tyouodoroki_27,
		Ando_28,
		Kyoumi_29,
		Tere_30,
		Kyoton_31,
		Kanngaetyuu_32,
		Takurami_33,
		Migimeuinku_34,
		Hidarimeuinku_35,
		Kobetsu01_36,
		Kobetsu02_37,
		Kobetsu03_38,
		Kobetsu04_39,
		Mabataki_40,
		A_41,
		I_42,
		U_43,
		E_44,
		O_45,
		Hannme75_46,
		Hannme50_47,
	}
}
namespace Valdezo.Scene.Home.Girls {
	/// <summary>
	/// None is 0 and is the default, and EvolveItem is 1.
	/// </summary>
	public enum GirlIconSpecialType
	: System.Int32 {
		None,
		EvolveItem,
	}
}
namespace Valdezo.Scene.Home.Girls.Advance {
	/// <summary>
	/// None is 0 and is the default, kept separate from the three drawn states Normal 1,
	/// ItemShortage 2 and Incompatible 3.
	/// </summary>
	public enum EvolveCellDrawState
	: System.Int32 {
		None,
		Normal,
		ItemShortage,
		Incompatible,
	}
}
namespace Valdezo.Scene.Home.Girls.Advance {
	/// <summary>
	/// None is 0 and is the default, so a value that was never set is distinct from both Available
	/// 1 and Unavailable 2.
	/// </summary>
	public enum EvolvePossibleState
	: System.Int32 {
		None,
		Available,
		Unavailable,
	}
}
namespace Valdezo.Scene.Home.MyPage {
	/// <summary>
	/// Invalid is 0, so an unassigned HomeType reads as Invalid rather than as either home variant.
	/// </summary>
	public enum HomeType
	: System.Int32 {
		Invalid,
		Home_3d,
		Home_2d,
	}
}
namespace Valdezo.Scene.HomeDialog {
	/// <summary>
	/// None is 0, OtherMenu is 1 and Settings is 2. These values line up number for number with the
	/// members of HomeDialogDisplay.
	/// </summary>
	public enum HomeDialogCategory
	: System.Int32 {
		None,
		OtherMenu,
		Settings,
	}
}
namespace Valdezo.Scene.HomeDialog {
	/// <summary>
	/// None is 0, OtherMenuTop is 1 and SettingsTop is 2, matching the order of HomeDialogCategory.
	/// </summary>
	public enum HomeDialogDisplay
	: System.Int32 {
		None,
		OtherMenuTop,
		SettingsTop,
	}
}
namespace Valdezo.Scene.HomeDialog {
	/// <summary>
	/// Front is explicitly 0 and is therefore the default, and Back is 1.
	/// </summary>
	public enum ModalLayerState
	: System.Int32 {
		Front = 0,
		Back = 1,
	}
}
namespace Valdezo.Scene.HomeDialog {
	/// <summary>
	/// None is 0 and is the default, followed by AfterTapTimingScene 1 and SettingMusicSelect 2.
	/// </summary>
	public enum SpesialProcessInTargetDisplay
	: System.Int32 {
		None,
		AfterTapTimingScene,
		SettingMusicSelect,
	}
}
namespace Valdezo.Scene.HomeDialog.Settings {
	/// <summary>
	/// Every value is explicit and the declaration order differs from the numeric order. Sorted by
	/// value, the members run TextSpeed 11, CutInShout 12, CutInAppeal 13, Performance 14,
	/// NoticeRecovery 15, NoticeMessage 16, Effect 17, NoteLauncherClear 18, VolumeBgm 20, VolumeSe
	/// 21, VolumeVoice 22, TapTiming 23 and NoticeCampaign 24. No member uses 19, and None is -1.
	/// The zero default therefore matches no member.
	/// </summary>
	public enum SettingLogType
	: System.Int32 {
		TextSpeed = 11,
		VolumeBgm = 20,
		VolumeSe = 21,
		VolumeVoice = 22,
		CutInShout = 12,
		CutInAppeal = 13,
		Performance = 14,
		Effect = 17,
		NoteLauncherClear = 18,
		TapTiming = 23,
		NoticeRecovery = 15,
		NoticeMessage = 16,
		NoticeCampaign = 24,
		None = -1,
	}
}
namespace Valdezo.Scene.InGame {
	/// <summary>
	/// The non-negative values follow the iOS AVAudioSession route-change reason numbering, which
	/// also has no value 5. Error at -1 sits outside that range.
	/// </summary>
	public enum AVAudioSessionRouteChangeReason
	: System.Int32 {
		Error = -1,
		Unknown = 0,
		NewDeviceAvailable = 1,
		OldDeviceUnavailable = 2,
		CategoryChange = 3,
		Override = 4,
		WakeFromSleep = 6,
		NoSuitableRouteForCategory = 7,
		RouteConfigurationChange = 8,
	}
}
namespace Valdezo.Scene.InGame {
	/// <summary>
	/// None is 0 and is the default, followed by Girl 1, MirrorBall 2, Skill 3 and UI 4.
	/// </summary>
	public enum ButtonCategory
	: System.Int32 {
		None,
		Girl,
		MirrorBall,
		Skill,
		UI,
	}
}
namespace Valdezo.Scene.InGame {
	/// <summary>
	/// None is -1, so the zero default is Girl1 rather than None. Girl4 is declared after
	/// GirlGuest, so the values run Girl1 0, Girl2 1, Girl3 2, GirlLeader 3, GirlGuest 4, Girl4 5,
	/// Girl5 6, Girl6 7, MirrorBall 8, LeftSkill 9, RightSkill 10 and Pause 11.
	/// </summary>
	public enum ButtonType
	: System.Int32 {
		None = -1,
		Girl1,
		Girl2,
		Girl3,
		GirlLeader,
		GirlGuest,
		Girl4,
		Girl5,
		Girl6,
		MirrorBall,
		LeftSkill,
		RightSkill,
		Pause,
	}
}
namespace Valdezo.Scene.InGame {
	/// <summary>
	/// Normal is 0 and is the default, followed by FullCombo 1, ScoreRankSS 2 and
	/// FullComboAndMirrorBonus 3.
	/// </summary>
	public enum ClearAnimationMode
	: System.Int32 {
		Normal,
		FullCombo,
		ScoreRankSS,
		FullComboAndMirrorBonus,
	}
}
namespace Valdezo.Scene.InGame {
	/// <summary>
	/// The values are explicit and equal each member's suffix, from None 0 up to ComboBorder8 8.
	/// </summary>
	public enum ComboBorder
	: System.Int32 {
		None = 0,
		ComboBorder1 = 1,
		ComboBorder2 = 2,
		ComboBorder3 = 3,
		ComboBorder4 = 4,
		ComboBorder5 = 5,
		ComboBorder6 = 6,
		ComboBorder7 = 7,
		ComboBorder8 = 8,
	}
}
namespace Valdezo.Scene.InGame {
	/// <summary>
	/// None is 0 and is the default, followed by Continue 1 through FailedLoadResource 5.
	/// </summary>
	public enum DialogMode
	: System.Int32 {
		None,
		Continue,
		ContinueConfirm,
		Pause,
		PauseConfirm,
		FailedLoadResource,
	}
}
namespace Valdezo.Scene.InGame {
	/// <summary>
	/// None is 0, Easy through Expert take 1 to 4, and Max is 5, one above Expert.
	/// </summary>
	public enum DifType
	: System.Int32 {
		None,
		Easy,
		Normal,
		Hard,
		Expert,
		Max,
	}
}
namespace Valdezo.Scene.InGame {
	/// <summary>
	/// None is 0 and is the default, followed by Right 1 and Left 2.
	/// </summary>
	public enum Direction
	: System.Int32 {
		None,
		Right,
		Left,
	}
}
namespace Valdezo.Scene.InGame {
	/// <summary>
	/// Prepare is 0 and Finish is 27, and each step adds one. Because every ...Start member is
	/// declared directly before its ...End member, each End value is its Start value plus one.
	/// </summary>
	public enum GameState
	: System.Int32 {
		Prepare,
		AwakeStart,
		AwakeEnd,
		StartStart,
		OPFirstAnimStart,
		OPFirstAnimEnd,
		OPLastAnimStart,
		OPLastAnimEnd,
		StartEnd,
		PlayingNone,
		PlayingMotion,
		PlayingSound,
		PlayingSoundMotion,
		PauseNone,
		PauseMotion,
		PauseSound,
		PauseSoundMotion,
		GameOverMotionFirstStart,
		GameOverMotionFirstEnd,
		GameOverMotionLastStart,
		GameOverMotionLastEnd,
		GameContinueAnimStart,
		GameContinueAnimEnd,
		GameClearAnimStart,
		GameClearAnimEnd,
		ClearMotionStart,
		ClearMotionEnd,
		Finish,
		/// <summary>
		/// None is an alias of Prepare, so both are 0. Enum.ToString does not specify which of two
		/// equal names it returns, so a logged value of 0 may print as either name.
		/// </summary>
		None = Prepare,
	}
}
namespace Valdezo.Scene.InGame {
	/// <summary>
	/// NormalPlay is 0 and is the default, followed by RePlay 1, AutoPlay 2 and TestPlay 3.
	/// </summary>
	public enum GameType
	: System.Int32 {
		NormalPlay,
		RePlay,
		AutoPlay,
		TestPlay,
	}
}
namespace Valdezo.Scene.InGame {
	/// <summary>
	/// None is -1, so the zero default is Enabled, not None. Running is 1 and Finish is 2.
	/// </summary>
	public enum GhostBlowState
	: System.Int32 {
		None = -1,
		Enabled = 0,
		Running = 1,
		Finish = 2,
	}
}
namespace Valdezo.Scene.InGame {
	/// <summary>
	/// None is -1, so a field that was never assigned holds Running (0) rather than None.
	/// </summary>
	public enum GhostSkillState
	: System.Int32 {
		None = -1,
		Running = 0,
		Finish = 1,
	}
}
namespace Valdezo.Scene.InGame {
	/// <summary>
	/// The values rise from Miss 0 to PerfectPlus 5 in declaration order, so a numeric comparison
	/// between two members follows that order. None is -1, and the zero default is Miss.
	/// </summary>
	public enum NoteResultType
	: System.Int32 {
		None = -1,
		Miss = 0,
		Bad = 1,
		Good = 2,
		Great = 3,
		Perfect = 4,
		PerfectPlus = 5,
	}
}
namespace Valdezo.Scene.InGame {
	/// <summary>
	/// None is -1, so the zero default is Move. Wait is 1, Stop is 2 and Deactive is 3.
	/// </summary>
	public enum NoteState
	: System.Int32 {
		None = -1,
		Move = 0,
		Wait = 1,
		Stop = 2,
		Deactive = 3,
	}
}
namespace Valdezo.Scene.InGame {
	/// <summary>
	/// None is -1, so the zero default is Normal. Long is 1, Synchronized is 2 and LongFlont is 3.
	/// </summary>
	public enum NoteType
	: System.Int32 {
		None = -1,
		Normal = 0,
		Long = 1,
		Synchronized = 2,
		LongFlont = 3,
	}
}
namespace Valdezo.Scene.InGame {
	/// <summary>
	/// None is 0 and is the default, followed by Small 1, Middle 2 and Large 3.
	/// </summary>
	public enum RecognizeUpType
	: System.Int32 {
		None,
		Small,
		Middle,
		Large,
	}
}
namespace Valdezo.Scene.InGame {
	/// <summary>
	/// None is declared last but is explicitly -1. GameStart through GameRetire take 0 to 3, so the
	/// zero default is GameStart.
	/// </summary>
	public enum StageResult
	: System.Int32 {
		GameStart,
		GameOver,
		GameClear,
		GameRetire,
		None = -1,
	}
}
namespace Valdezo.Scene.InGame {
	/// <summary>
	/// Sound is 0 and is the default, and Motion is 1.
	/// </summary>
	public enum StartMode
	: System.Int32 {
		Sound,
		Motion,
	}
}
namespace Valdezo.Scene.LoginBonus {
	/// <summary>
	/// None is 0 and is the default, followed by Reset 1, HaveGotItem 2, GetItem 3, RecodeItem 4
	/// and NextGetItem 5. The ScrollView namespace declares an unrelated CellState with the same
	/// name.
	/// </summary>
	public enum CellState
	: System.Int32 {
		None,
		Reset,
		HaveGotItem,
		GetItem,
		RecodeItem,
		NextGetItem,
	}
}
namespace Valdezo.Scene.Mission {
	/// <summary>
	/// Empty is 0 and is the default, followed by Costume 1 and Card 2.
	/// </summary>
	public enum RewardDetailPopupType
	: System.Int32 {
		Empty,
		Costume,
		Card,
	}
}
namespace Valdezo.Scene.Mission.Top {
	/// <summary>
	/// Normal is 0 and is the default, followed by TotalRecode 1 and AllGotItem 2.
	/// </summary>
	public enum MissionTabMode
	: System.Int32 {
		Normal,
		TotalRecode,
		AllGotItem,
	}
}
namespace Valdezo.Scene.Profile {
	/// <summary>
	/// Hide is 0, so an unassigned FriendRequestMode reads as Hide. Request is 1, NotRequest is 2
	/// and Cancel is 3.
	/// </summary>
	public enum FriendRequestMode
	: System.Int32 {
		Hide,
		Request,
		NotRequest,
		Cancel,
	}
}
namespace Valdezo.Scene.Profile {
	/// <summary>
	/// None is 0 and is the default, followed by My 1 and Friend 2.
	/// </summary>
	public enum ProfileMode
	: System.Int32 {
		None,
		My,
		Friend,
	}
}
namespace Valdezo.Scene.Profile {
	/// <summary>
	/// Hide is 0 and is the default, followed by NotSend 1 and Send 2.
	/// </summary>
	public enum SendMessageMode
	: System.Int32 {
		Hide,
		NotSend,
		Send,
	}
}
namespace Valdezo.Scene.TapTimingSettingScene {
	/// <summary>
	/// No None member exists, so the zero default is SettingStartPopup, a real popup type.
	/// </summary>
	public enum TapTimingScenePopupType
	: System.Int32 {
		SettingStartPopup,
		SettingResultPopup,
		SettingTestPlayConfirmPopup,
	}
}
namespace Valdezo.ScrollView {
	/// <summary>
	/// OnPress receives a flag for the press state, and OnDrag receives the drag movement as a
	/// Vector2 delta.
	/// </summary>
	public interface ValdezoDragPanelTouchEvent {
		void OnPress(bool isTouched);
		void OnDrag(UnityEngine.Vector2 delta);
	}
}
namespace Valdezo.Utility {
	/// <summary>
	/// None is -1 and All is 0, so the zero default is All. Pink through Blue take 1 to 5.
	/// </summary>
	public enum ValdezoAttribute
	: System.Int32 {
		None = -1,
		All = 0,
		Pink = 1,
		Orange = 2,
		Yellow = 3,
		Green = 4,
		Blue = 5,
	}
}
namespace Valdezo.Utility {
	/// <summary>
	/// Every value is implicit from None 0, so HomeLoginMorning is 1 and EventRandom2 is 177.
	/// Members sharing a name with ValdezoCharactorLinesGroupId have different numbers here; for
	/// example, Combo10 is 144 here but 1 there.
	/// </summary>
	public enum ValdezoAvatarLinesGroupId
	: System.Int32 {
		None,
		HomeLoginMorning,
		HomeLoginDayLight,
		HomeLoginEvening,
		HomeLoginNight,
		Special1To20,
		Special21To40,
		Special41To60,
		Special61To80,
		Special81To100,
		OneDayAccesshome30Times,
		FirstLogin,
		SecondLogin,
		ThirdLogin,
		FourthLogin,
		FifthLogin,
		SixthLogin,
		SeventhLogin,
		FourteenthLogin,
		AccessHomeAfter1Week,
		AccessHomeAfterAMonth,
		AccessHomeAfterHalfYear,
		AccessHomeAfterAYear,
		EndOfMonthSpecialLow,
		EndOfMonthSpecialMiddle,
		EndOfMonthSpecialHigh,
		AccessHomeAtNewMoon,
		AccessHomeFirstInMoreThan1Week,
		AnniversaryFirstDay,
		AnniversarySecondDay,
		AnniversaryThirdDay,
		AnniversaryFourthDay,
		AnniversaryFifthDay,
		AnniversarySixthDay,
		AnniversaryOneWeek,
		AnniversaryTwoWeeks,
		AnniversaryOneMonth,
		AnniversaryThreeMonths,
		AnniversaryOneYear,
		SelectFavoriteFirstTime,
		FirstDressUp,
		NoOneWearDressUpNormal,
		NoOneWearDressUpRare,
		NoOneWearDressUpSRare,
		FirstPlayMusic,
		AccessHomeAfterHighScore,
		AccessHomeFailThreeTimes,
		AccessHomeAfterLevelUp,
		WhenPassing,
		WhenPassingUnknown,
		AccessHomeAdvanceRegional,
		AccessHomeAdvanceNational,
		PushNotification,
		WaitForFirstTalk,
		WaitForTalkWithFavorite,
		WaitForFirstMusicPlay,
		WaitForComingRoom,
		AtHomeAfterFirstTalk,
		AtHomeWhenBirthday,
		TouchNotBreastBelow20,
		TouchNotBreastOver20,
		TouchNotBreastStranger,
		TouchBreast,
		TouchBreastBelow20,
		TouchBreastOver20,
		TouchBreastForever,
		PatHead,
		PatHeadMany,
		PatHeadTooMany,
		PatHeadForever,
		AccessRoomFirst,
		AccessRoomWhenCanTalk,
		AccessRoomNeverDressUp,
		AccessRoomLevel1To20,
		AccessRoomLevel21To40,
		AccessRoomLevelOver40,
		AccessRoomAccidentDressUp,
		AccessRoomAccidentAfterDressUp,
		AccessRoomAccidentSleeping,
		AccessRoomAccidentCheer,
		AccessRoomAccidentVeryClose,
		AccessRoomAccidentHighTouch,
		AccessRoomAccidentHighTouchResult,
		AccessRoomWhenUserBirthday,
		AccessRoomWhenAfterBirthday,
		AccessRoomWhenGirlBirthday,
		SecretBoardAnswer1,
		SecretBoardAnswer2,
		SecretBoardAnswer3,
		SecretBoardAnswer4,
		SecretBoardAnswer5,
		SecretBoardAnswer6,
		SecretBoardAnswer7,
		SecretBoardAnswer8,
		SecretBoardAnswer9,
		SecretBoardAnswer10,
		SecretBoardAnswer11,
		SecretBoardAnswer12,
		SecretBoardAnswer13,
		SecretBoardAnswer14,
		SecretBoardAnswer15,
		SecretBoardAnswer16,
		SecretBoardAnswer17,
		SecretBoardAnswer18,
		SecretBoardAnswer19,
		SecretBoardAnswer20,
		BeforeAppearSecretBoard,
		AvatarLevelUpGrade1,
		AvatarLevelUpGrade2,
		AvatarLevelUpGrade3,
		AvatarLevelUpGrade4,
		AvatarLevelUpGrade5,
		AvatarLevelUpGrade6,
		AvatarLevelUpGrade7,
		AvatarLevelUpGrade8,
		AvatarLevelUpGrade9,
		RestoreStamina,
		AfterFirstDressUp,
		AfterNormalDressUp,
		AfterRareDressUp,
		AfterSRareDressUp,
		UnderDressUp,
		UnderSelectingCostume,
		AccessDressUp,
		AppearInviteAvatar,
		TouchUpInviteAvatar,
		LongIntroduction,
		PictureStory1,
		PictureStory2,
		PictureStory3,
		PictureStory4,
		PictureStory5,
		IntroQuestion,
		BirthdayQuestion,
		ThankQuestion,
		NormalMusicSelect,
		SpecialMusicSelect,
		DeckSelected,
		AppealHealing,
		AppealScoreUp,
		AppealJudgementUp,
		AfterContinue,
		StartMusic,
		Fever,
		Combo10,
		Combo20,
		Combo30,
		Combo40,
		Combo50,
		Combo100,
		Combo150,
		Combo200,
		Combo300,
		Combo400,
		Combo500,
		Combo,
		ComboBreak,
		Dying,
		PerformanceClear,
		FullCombo,
		EasyAndNormalFullCombo,
		HardFullCombo,
		ExpertFullCombo,
		GameOver,
		GameOverCheer,
		RankingRankIn,
		RankingRankUp,
		HighScore,
		LevelUp,
		ResultLessThanC,
		ResultC,
		ResultB,
		ResultA,
		ResultS,
		MusicMissionClear,
		MusicMissionComplete,
		EventRandom1,
		EventRandom2,
	}
}
namespace Valdezo.Utility {
	/// <summary>
	/// The values are implicit, running from None 0 to EventTop 22.
	/// </summary>
	public enum ValdezoCardLinesGroupId
	: System.Int32 {
		None,
		GirlsTop_Evolve1,
		GirlsTop_Evolve2,
		GirlsTop_Evolve3,
		Detail_Evolve1,
		DetailAndAdvance_Evolve2,
		DetailAndAdvance_Evolve3,
		Lesson_PowerUp,
		Lesson_LevelMax,
		Lesson_AbilityUp,
		FavorabilityStory_Favoite1,
		FavorabilityStory_Favoite2,
		FavorabilityStory_Favoite3,
		FavorabilityStory_Favoite4,
		FavorabilityStory_Favoite5,
		BeforeMusic_OnPlay,
		PlayingMusic_HpRecovery,
		PlayingMusic_ScoreUp,
		PlayingMusic_Judgment,
		AfterMusic_FavoriteUp,
		AfterMusic_FavoriteLevelUp,
		AfterMusic_FavoriteMax,
		EventTop,
	}
}
namespace Valdezo.Utility {
	/// <summary>
	/// The values are implicit, running from None 0 to Introduction 13. Casting a value between
	/// this enum and ValdezoAvatarLinesGroupId does not keep the member's name.
	/// </summary>
	public enum ValdezoCharactorLinesGroupId
	: System.Int32 {
		None,
		Combo10,
		Combo20,
		Combo30,
		Combo40,
		Combo50,
		Combo100,
		Combo200,
		Combo300,
		Combo,
		ComboBreak,
		Dying,
		Cheer,
		Introduction,
	}
}
namespace Valdezo.Utility {
	/// <summary>
	/// TargetTop is 0 and is the default, followed by TargetLeft 1, TargetRight 2 and TargetBottom
	/// 3.
	/// </summary>
	public enum AnchorPointType
	: System.Int32 {
		TargetTop,
		TargetLeft,
		TargetRight,
		TargetBottom,
	}
}
namespace Valdezo.Utility {
	/// <summary>
	/// Other is 0 and is the default, and FullComboClear is 1.
	/// </summary>
	public enum AssetBundleCameraType
	: System.Int32 {
		Other,
		FullComboClear,
	}
}
namespace Valdezo.Utility {
	/// <summary>
	/// NoError, Success, Noting and NONE are all aliases of None, so all of them equal 0 and
	/// compare equal to each other. TimeOut is 1 and Other is 2.
	/// </summary>
	public enum AssetBundleLoadError
	: System.Int32 {
		None,
		TimeOut,
		Other,
		NoError = None,
		Success = None,
		Noting = None,
		NONE = None,
	}
}
namespace Valdezo.Utility {
	/// <summary>
	/// The values are explicit from None 0 to Foot_L 13. The right arm parts take 4 to 6 and the
	/// left arm parts 7 to 9, and each leg is followed by its foot.
	/// </summary>
	public enum AvatarBoxColiderPart
	: System.Int32 {
		None = 0,
		Head = 1,
		Breast = 2,
		Waist = 3,
		UpperArm_R = 4,
		UnderArm_R = 5,
		Hand_R = 6,
		UpperArm_L = 7,
		UnderArm_L = 8,
		Hand_L = 9,
		Leg_R = 10,
		Foot_R = 11,
		Leg_L = 12,
		Foot_L = 13,
	}
}
namespace Valdezo.Utility {
	/// <summary>
	/// SelectUnit is declared first but is 3, while Other is 0 and is therefore the default.
	/// </summary>
	public enum AvatarDepthType
	: System.Int32 {
		SelectUnit = 3,
		Other = 0,
	}
}
