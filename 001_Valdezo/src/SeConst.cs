/// <summary>
/// Names the sound clips that the UI and game play ask for, one static readonly string per clip,
/// grouped by where they are heard. Most values follow the pattern "se_", a three-digit number and
/// a short word; the title music uses "bgm_", and the two in-game hit sounds have no prefix.
/// Because the fields are readonly rather than const, their values are read at run time and cannot
/// serve as switch case labels.
/// </summary>
public static class SeConst
{
	public static readonly string TitleBgm = "bgm_000_title";

	/* UI関係 */
	public static readonly string Ok = "se_001_ok";				
	public static readonly string Cancel = "se_002_cancel";
	public static readonly string Skip = "se_006_skip";
	public static readonly string Slide = "se_036_slide";	
	public static readonly string SimpleSlide = "se_076_simpleslide";	
	public static readonly string Selection = "se_013_selection";
	public static readonly string Badge = "se_060_badge";				
	public static readonly string Appear = "se_079_appear";				
	public static readonly string Friendly = "se_089_friendly";			
	public static readonly string FriendlyRank = "se_090_friendly_rank";
	public static readonly string Celebrate = "se_063_celebrate";		
	public static readonly string TapFall = "se_050_tapfall";			
	public static readonly string Cheer = "se_087_cheer";				
	public static readonly string Start = "se_015_start";				
	public static readonly string Iconwave = "se_034_iconwave";			
	/// <summary>
	/// BonusGet1, BonusGet2 and BonusGet3 use the consecutive clip numbers 131, 132 and 133.
	/// </summary>
	public static readonly string BonusGet1 = "se_131_bonus_get_1";		
	public static readonly string Stamp = "se_014_stamp";				
	public static readonly string BonusGet2 = "se_132_bonus_get_2";		
	public static readonly string BonusGet3 = "se_133_bonus_get_3";		
	public static readonly string PopupOpen = "se_012_popupopen";		
	public static readonly string PopupClose = "se_074_popupclose";	
	/// <summary>
	/// The countdown clips run 047, 048 and 049 for 3, 2 and 1, so the number rises as the count
	/// falls.
	/// </summary>
	public static readonly string CountDown3 = "se_047_countdown3";		
	public static readonly string CountDown2 = "se_048_countdown2";		
	public static readonly string CountDown1 = "se_049_countdown1";		
	/* ゲーム関係 */
	public static readonly string InGameHitPerfect = "hit_perfect";		
	/// <summary>
	/// The field name and the clip name differ: InGameHitNormal plays "hit_bad".
	/// </summary>
	public static readonly string InGameHitNormal = "hit_bad";         
	public static readonly string StrengthenLevelUp= "se_112_lesson_levelup";		
	public static readonly string StrengthenSkillLevelUp= "se_113_skill_levelup";	
	public static readonly string StrengthenCardUp = "se_114_card_up";	
	public static readonly string StrengthenCardDown = "se_115_card_down";	
	public static readonly string StrengthenComposition1 = "se_019_composition01";	
	public static readonly string StrengthenComposition2 = "se_020_composition02";	
	public static readonly string StrengthenComposition3 = "se_021_composition03";	
	public static readonly string SucceedStrengthen = "se_018_success";	
	public static readonly string GreatSucceedStrengthen = "se_017_supersuccess";	
	public static readonly string RiseGauge = "se_016_gauge";	
	public static readonly string CountUp = "se_004_countup";	
	public static readonly string Foward = "se_088_forward";	
	/* ガール進化関係*/
	public static readonly string EvolveCardUp = "se_022_develop";		
	public static readonly string EvolveMaterialCardUp = "se_116_develop2";
	public static readonly string EvolveTurnCard = "se_117_develop_turn";
	public static readonly string EvolveResultCard = "se_118_develop_result";
	/* その他 */
	public static readonly string Clacker = "se_056_clacker";			
	public static readonly string ItemGet = "se_009_itemget";			
	public static readonly string LoveLove = "se_075_lovelove";			
	public static readonly string RankClear = "se_072_rankclear";		
	public static readonly string Heal = "se_035_heal";					
	/// <summary>
	/// Setting3 to Setting1 take the clip numbers 141 to 143 in descending field order, and each
	/// field's digit matches the trailing digit of its clip name.
	/// </summary>
	public static readonly string Setting3 = "se_141_tap_setting_3";	
	public static readonly string Setting2 = "se_142_tap_setting_2";	
	public static readonly string Setting1 = "se_143_tap_setting_1";	
	/* ルーレットSE */
	public static readonly string rouletteStart = "se_096_roulette";
	public static readonly string rouletteStop = "se_097_roulette_stop";

	/* ゴーストイベント関係 */
	public static readonly string GhostEventMatchingCutin = "se_144_ghostevent_matching_cutin";

	/* EventStageSE */
	public static readonly string ShowEventStage = "se_098_show_stage";
	/// <summary>
	/// SelectMusic sits in the event-stage group but uses clip 003, far from ShowEventStage's 098.
	/// </summary>
	public static readonly string SelectMusic = "se_003_selectmusic";
}
