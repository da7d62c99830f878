/*
 * Holds lookup tables and names for the login bonus screens: prefab paths keyed by LoginBonusType
 * and by GenericCampaignType, a LoginBonusStatus per bonus type, Christmas atlas image names,
 * animation names and cell counts. An indexer read throws KeyNotFoundException for an absent key:
 * None has a null prefab path but no status, and GenericCampaign has a status but no prefab path
 * in the LoginBonusType table. Beginner, DownloadAnniversary and Attend share identical status
 * arguments, LeaderAnniversary changes only the first two, and GenericCampaign uses the
 * parameterless constructor.
 */
using System.Collections.Generic;
using Valdezo.Scene.LoginBonus;

namespace Valdezo.Const
{
	/// <summary>
	/// ログインボーナス定数を扱うクラス
	/// </summary>
	public static class LoginBonusConst
	{
		/// <summary>
		/// ログインボーナスタイプに応じたPrefabのリソースパス
		/// </summary>
        public static readonly Dictionary<Utility.LoginBonusType, string> NormalPrefabPathDic_ = new Dictionary<Utility.LoginBonusType, string>(){
            {Utility.LoginBonusType.None, null},
            {Utility.LoginBonusType.Beginner, "Prefab/LoginBonus/ChildDisplay/BeginnerLoginBonus"},
            {Utility.LoginBonusType.DownloadAnniversary, "Prefab/LoginBonus/ChildDisplay/DownloadsMemorialbonus"},
            {Utility.LoginBonusType.Attend, "Prefab/LoginBonus/ChildDisplay/NormalLoginBonus"},
			{Utility.LoginBonusType.LeaderAnniversary, "Prefab/LoginBonus/ChildDisplay/NumOfDayLoginBonus"}
        };
		/// <summary>
		/// Like the other tables, this dictionary is static readonly, which fixes only the
		/// reference; its entries can still be changed at run time. Only Generic, ThirdAnniv and
		/// Christmas have paths.
		/// </summary>
		public static readonly Dictionary<Utility.GenericCampaignType, string> CampaignPrefabPathDic_ = new Dictionary<Utility.GenericCampaignType, string>(){
			{Utility.GenericCampaignType.Generic, "Prefab/LoginBonus/ChildDisplay/CampaignLoginBonus"},
			{Utility.GenericCampaignType.ThirdAnniv, "Prefab/LoginBonus/ChildDisplay/ThirdAnnivLoginBonus"},
			{Utility.GenericCampaignType.Christmas, "Prefab/LoginBonus/ChildDisplay/ChristmasLoginBonus"}
		};

		/// <summary>
		/// ログインボーナスタイプに応じたログインボーナスステータスを扱うDictionary
		/// </summary>
		public static readonly Dictionary<Utility.LoginBonusType, LoginBonusStatus> ChildDisplaysStatusDic_ = new Dictionary<Utility.LoginBonusType, LoginBonusStatus>()
        {
			{Utility.LoginBonusType.Beginner, new LoginBonusStatus(35, false, "bgm_002_home", "bgm_011_home2")},
			{Utility.LoginBonusType.DownloadAnniversary, new LoginBonusStatus(35, false, "bgm_002_home", "bgm_011_home2")},
			{Utility.LoginBonusType.Attend, new LoginBonusStatus(35, false, "bgm_002_home", "bgm_011_home2")},
            {Utility.LoginBonusType.LeaderAnniversary, new LoginBonusStatus(4, true, "bgm_002_home", "bgm_011_home2")},
			{Utility.LoginBonusType.GenericCampaign, new LoginBonusStatus()}
        };

		// クリスマスログインボーナスの定数.

		/// <summary>
		/// 画像アトラスの枚数
		/// </summary>
		public static readonly string ImagePath_Xmas_RootNo = "1";

		/// <summary>
		/// [画像アトラス]上部テキスト情報
		/// </summary>
		public static readonly string ImagePath_Xmas_TopTitle = "LogBoTitle1.png";

		/// <summary>
		/// [画像アトラス]メインテキスト情報
		/// </summary>
		public static readonly string ImagePath_Xmas_MainTitle = "LogBoTitle2.png";

		/// <summary>
		/// [画像アトラス]吹き出し情報
		/// </summary>
		public static readonly string ImagePath_Xmas_Balloon = "LoginBalloon.png";

		/// <summary>
		/// [画像アトラス]告知メッセージ情報
		/// </summary>
		public static readonly string ImagePath_Xmas_Notice = "LogBoInfo.png";
		/// <summary>
		/// [画像アトラス]木
		/// </summary>
		public static readonly string ImagePath_Xmas_Tree = "Item1.png";
		
		// アニメーション定数
		public static readonly string Animation_Campaign_Main_IsNext = "isNext";
		/// <summary>
		/// Campaign's main reset state and Christmas's main init state below have different names,
		/// while both use the "isNext" parameter.
		/// </summary>
		public static readonly string Animation_Campaign_Main_Reset = "EventLoginBonus_Pouse";

		/// <summary>
		/// Every Campaign cell name from here to NextGetItem equals its Christmas counterpart, so
		/// changing one set alone makes the two screens diverge.
		/// </summary>
		public static readonly string Animation_Campaign_Cell_IsNext = "isNext";
		public static readonly string Animation_Campaign_Cell_IsGet = "isGet";
		public static readonly string Animation_Campaign_Cell_Reset = "DownloadsMemorialbonusIconAnim_UsuallyItem";
		public static readonly string Animation_Campaign_Cell_GetItem = "DownloadsMemorialbonusIconAnim_GetItem";
		/// <summary>
		/// The cell state names reuse names from the Beginner and DownloadsMemorial bonus
		/// animations rather than campaign-specific ones.
		/// </summary>
		public static readonly string Animation_Campaign_Cell_RecodeItem = "BeginnerloginbonusIconAnim_RecedeItem";
		public static readonly string Animation_Campaign_Cell_HaveGotItem = "DownloadsMemorialbonusIconAnim_HaveGotItem";
		public static readonly string Animation_Campaign_Cell_NextGetItem = "BeginnerloginbonusIconAnim_NextGet";
		
		public static readonly string Animation_Christmas_Main_IsNext = "isNext";
		public static readonly string Animation_Christmas_Main_Init = "XmasLoginBonus_Pause";

		public static readonly string Animation_Christmas_Cell_IsNext = "isNext";
		public static readonly string Animation_Christmas_Cell_IsGet = "isGet";
		public static readonly string Animation_Christmas_Cell_Reset = "DownloadsMemorialbonusIconAnim_UsuallyItem";
		public static readonly string Animation_Christmas_Cell_GetItem = "DownloadsMemorialbonusIconAnim_GetItem";
		public static readonly string Animation_Christmas_Cell_RecodeItem = "BeginnerloginbonusIconAnim_RecedeItem";
		public static readonly string Animation_Christmas_Cell_HaveGotItem = "DownloadsMemorialbonusIconAnim_HaveGotItem";
		public static readonly string Animation_Christmas_Cell_NextGetItem = "BeginnerloginbonusIconAnim_NextGet";
		/// <summary>
		/// The balloon has its own isNext parameter alongside the main and cell ones, plus separate
		/// init and start states.
		/// </summary>
		public static readonly string Animation_Christmas_Balloon_IsNext = "isNext";
		public static readonly string Animation_Christmas_Balloon_Init = "XmasSnowmanBalloon_pre";
		public static readonly string Animation_Christmas_Balloon_Start = "XmasSnowmanBalloon";

		/// <summary>
		/// Christmas has 12 cells and Campaign has 10; with at most 5 columns, the 10 campaign
		/// cells fill exactly 2 rows.
		/// </summary>
		public static readonly int MaxCell_Christmas = 12;
		public static readonly int MaxCell_Campaign = 10;
		public static readonly int MaxGridColumnLimit_Campaign = 5;
	}
}
