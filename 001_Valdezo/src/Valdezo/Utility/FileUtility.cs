/*
 * Gathers the program's file-system helpers and its naming rules for stored resources. Thin
 * wrappers over System.IO read, write and delete files, and any exception they raise goes on to
 * the caller. GetPersistentDataPath and GetStreamingAssetsPath pick platform-dependent roots
 * through DeviceUtility. CleanMusicData lists the files in the persistent sound folder and deletes
 * each one that the music lists held by DataManager don't name. The remaining methods build
 * relative paths or file names from a Format or CSVFormat value and string ids, and GetImage
 * places some image names under the persistent path, hashed together with kUrlParamKey through
 * CryptUtility.
 */
using System;
using System.Collections.Generic;
using UniLinq;
using Valdezo.Debug;
using Valdezo.Data;
using UnityEngine;

namespace Valdezo.Utility {
	public class FileUtility {
		/// <summary>
		/// Prefixed to each file name before GetImage hashes it with CryptUtility.GetSha1Hash, so
		/// changing it changes every hashed image path and files saved under the old names are no
		/// longer found by it.
		/// </summary>
		private const string kUrlParamKey = "YOUR_URL_PARAM_KEY";

		/// <summary> ファイルの有無を取得 </summary>
		/// <param name="path">ファイル/ディレクトリの相対パス</param>
		public static bool IsFileExists(string path) {
			// Returns true for either a file or a directory at the path, so a true result alone
			// doesn't say which kind exists; a relative path resolves against the process's
			// current directory.
			return System.IO.File.Exists (path) || System.IO.Directory.Exists (path);
		}
		/// <summary> 指定パスにディレクトリを生成 </summary>
		/// <param name="path">ディレクトリの相対パス</param>
		public static void CreateDirectory(string path) {
			try {
				// Creates any missing parent directories as well, and does nothing when the
				// directory already exists.
				System.IO.Directory.CreateDirectory (path);
			} catch (Exception e) {
				throw e;
			}
		}
		/// <summary> 指定ファイルを削除 </summary>
		/// <param name="path">ファイルの相対パス</param>
		public static void DeleteFile(string path) {
			try {
				//パスのファイルが存在しない場合エラーになる可能性があります
				System.IO.File.Delete (path);
			} catch (Exception e) {
				throw e;
			}
		}
		/// <summary> 指定ディレクトリを削除 </summary>
		/// <param name="path">削除するディレクトリの相対パス</param>
		/// <param name="sw">ディレクトリ参照権限</param>
		public static void DeleteDirectory(string path, bool sw = false) {
			// With sw true the whole tree is removed; with the default false the call throws an
			// IOException when the directory still holds anything.
			try {
				//パスのファイルが存在しない場合エラーになる可能性があります
				System.IO.Directory.Delete (path, sw);
			} catch (Exception e) {
				// The message is logged first, then the same exception goes on to the caller.
				Log.Debug ("<color=blue>MasterDataディレクトリの削除失敗</color>");
				throw e;
			}
		}

		/// <summary>
		/// 不要な楽曲データを削除します
		/// </summary>
		public static void CleanMusicData() {
			//アセットバンドル保存先
			string saveDir = GetPersistentDataPath () + "/snd";

			// Read here so the OS check below can pick the platform's bundle list; the "OS" key
			// must be present or the indexer throws KeyNotFoundException.
			Dictionary<string, string> devInfo = DeviceUtility.GetDeviceInfo ();

			//現在端末に保存されている楽曲リスト
			List<string> dirLists = new List<string> ();
			// Only files directly in saveDir are listed, not its subfolders; GetFiles throws
			// DirectoryNotFoundException when the snd folder doesn't exist yet.
			foreach (string searchPattern in new [] { "*"}) {
				// GetFiles returns paths built as saveDir plus the platform's separator plus the
				// name. The separator is turned into "/", with which the entries in nowFiles are
				// built, so the join below matches on every platform.
				dirLists.AddRange (System.IO.Directory.GetFiles (saveDir, searchPattern).Select (p => p.Replace (System.IO.Path.DirectorySeparatorChar, '/')));
			}

			//端末保存場所
			List<string> nowFiles = new List<string>();
			//OSチェック(IPHONEだったらiPhone向けのアセットバンドルの名前とハッシュを取って
			if (devInfo["OS"] == "PC" || devInfo["OS"] == "iOS") {
				// PC shares the iPhone list, so on a desktop or editor build the iOS bundle names
				// are kept and any Android bundle files found there are deleted.
				DataManager.MusicData.IphoneList.ForEach(data => nowFiles.Add(saveDir + "/" + data.FileName));
			} else {
				// Every other OS value, Android included, keeps the Android list.
				DataManager.MusicData.AndroidList.ForEach(data => nowFiles.Add(saveDir + "/" + data.FileName));
			}
			//スコア用のアセットバンドルのフルパス作成
			DataManager.MusicData.ScoreList.ForEach(data => nowFiles.Add(saveDir + "/" + data.FileName));

			//配信楽曲(ハッシュリスト、tt=null) - 端末保存リスト(ハッシュリスト) = 不要楽曲リスト
			var deleteFiles = from dirs in dirLists
				join files in nowFiles on dirs equals files into sub
				from tt in sub.DefaultIfEmpty()
				where tt == null
				select new {fileName = dirs};

			//不要な楽曲データ削除
			foreach (var data in deleteFiles) {
				// The join keeps each listed file that has no equal entry in nowFiles, since tt
				// stays null only then: with saveDir files a, b and c and nowFiles naming a and c,
				// only b is deleted. Matching is exact and case-sensitive, and an exception from
				// DeleteFile stops the loop with the remaining files left in place.
				DeleteFile (data.fileName);
			}
		}
		/// <summary>
		/// 非同期で書き込みをします。
		/// </summary>
		/// <param name="path">保存パス.</param>
		/// <param name="data">保存データ.</param>
		/// <param name="onComplete">コールバック.</param>
		/// <param name="noBackupFlag">バックアップフラグ.</param>
		public static void BeginWriteAllBytes(string path, byte[] data, Action onComplete, bool noBackupFlag = true) {
			// FileMode.Create makes a new file or truncates an existing one to zero length before
			// the write starts.
			var fs = new System.IO.FileStream(path, System.IO.FileMode.Create);
			{
				// The whole buffer is written in one call; this method returns at once, and the
				// lambda runs when the write completes, which can be on a thread other than the
				// caller's.
				fs.BeginWrite( data, 0, data.Length, ( System.IAsyncResult r ) => {
					try {
						// EndWrite rethrows any error from the write; the finally still closes the
						// stream, but the exception then leaves the callback and onComplete is not
						// called.
						fs.EndWrite(r);
					} finally {
						fs.Dispose();
					}
					// Runs only after the stream is disposed, so the file is closed when the
					// callback sees it; a null onComplete means no notification.
					if(onComplete != null) onComplete();
				}, null );
			}
		}
		/// <summary> 書き込み中例外で落ちる可能性（上層で多重例外を行う） </summary>
		public static void WriteAllBytes(string path, byte[] data, bool noBackupFlag = true) {
			try {
				// Creates or overwrites the whole file in one call.
				System.IO.File.WriteAllBytes (path, data);
			} catch (Exception e) {
				throw e;
			}
		}
		/// <summary> 読み込み中例外で落ちる可能性（上層で多重例外を行う） </summary>
		public static byte[] ReadAllBytes(string path) {
			byte[] bytes;
			try {
				// Reads the whole file into one array; a missing file raises
				// FileNotFoundException, which goes on to the caller.
				bytes = System.IO.File.ReadAllBytes (path);
			} catch (Exception e) {
				throw e;
			}
			return bytes;
		}
		/// <summary> 指定テキストファイルの内容を読み込む </summary>
		/// <param name="path">テキストファイルの相対パス</param>
		public static string ReadTextFile(string path) {
			string text = String.Empty;
			// Decodes as UTF-8; the using block closes the reader even if ReadToEnd throws, and
			// that exception then goes to the caller.
			using (System.IO.StreamReader sr = new System.IO.StreamReader(path, System.Text.Encoding.GetEncoding("UTF-8"))) {
				text = sr.ReadToEnd ();
			}
			return text;
		}
		/// <summary> 指定テキストファイルに新しいテキストを書込み </summary>
		/// <param name="path">テキストファイルの相対パス</param>
		/// <param name="data">書込む内容</param>
		public static void WriteTextFile(string path, string data) {
			try {
				// append false replaces any existing content; StreamWriter's default encoding is
				// UTF-8 without a byte-order mark, which ReadTextFile reads back unchanged.
				using(var sw = new System.IO.StreamWriter(path, false)){
					sw.Write (data);
				}
			}catch(Exception e){
				throw e;
			}
		}
		/// <summary> StreamingAssetsのパス取得 </summary>
		public static string GetStreamingAssetsPath() {
			string path = string.Empty;				//デバイス依存性
			if (DeviceUtility.IsIOS()) {
				// iOS keeps streaming assets in a Raw folder under Application.dataPath.
				path = Application.dataPath + "/Raw";
			} else if(DeviceUtility.IsAndroid()){
				// On Android the result is a jar URL into the APK, which System.IO can't open; it
				// has to be read through Unity's web request loaders.
				path = "jar:file://" + Application.dataPath + "!/assets";
			} else {
				// Editor, desktop and any other platform use the StreamingAssets folder under
				// Application.dataPath.
				path = Application.dataPath + "/StreamingAssets";
			}
			return path;
		}
		/// <summary> PersistentDateのパス取得 </summary>
		public static string GetPersistentDataPath() {
			string path = string.Empty;				//デバイス依存性
			if (DeviceUtility.IsIOS()) {
				//OSバージョンが7以下の場合はPersistentDataPathが「/var/」始まりになってしまい、ipaがリジェクトされます。
				int version = int.Parse(DeviceUtility.getOsVersion());
				if (version <= 7) {
					// Drops the last five characters of dataPath, then everything from the last
					// '/', and appends /Documents: "/x/App.app/Data" becomes "/x/App.app", then
					// "/x/Documents".
					path = Application.dataPath.Substring(0, Application.dataPath.Length - 5);
					path = path.Substring(0, path.LastIndexOf('/')) + "/Documents";
				} else {
					path = Application.persistentDataPath;
				}
			} else {
				path = Application.persistentDataPath;
			}
			return path;
		}

		#region AssetBundleKeys
		/// <summary>
		/// AssetBundleのパスを指定(デバイス依存性)
		/// </summary>
		/// <returns>The asset bundle path.</returns>
		/// <param name="fileName">File name.</param>
		public static string AssetBundlePath(string fileName) {
			string OS = "iPhone";
			// Anything that isn't Android, the editor included, gets the iPhone folder; "foo"
			// gives "Android/foo" on Android and "iPhone/foo" elsewhere.
			if (DeviceUtility.IsAndroid ()) {
				OS = "Android";
			}
			string path = OS + "/" + fileName;
			return path;
		}
		#endregion//--------------------------------------------------------

		/// <summary> 画像のパスの取得HASH値必須 </summary>
		public static string GetImageHash(Format type, string id) {
			// Wraps the single id in an array so it goes through the same switch as GetImage's
			// params call.
			return GetImage(type, new string[]{id});
		}

		/// <summary> 画像のパスの取得 </summary>
		public static string GetImage(Format type, params string[] ids) {

			// Only a null array is caught here; an empty array passes and then makes string.Format
			// throw in any case that has a placeholder.
			if (ids == null) 
			{
				Log.Error ("params string id is null!");
				return string.Empty;
			}

			//コストを下げるためにインラインで実装

			Dictionary<string, string> devInfo = DeviceUtility.GetDeviceInfo ();

			string OS = "iPhone";
			// Any OS value other than "Android" maps to iPhone, so persistentPath ends in
			// "/ast/iPhone" on PC and iOS.
			if (devInfo["OS"] == "Android") {
				OS = "Android";
			}

			string path = string.Empty;
			// Built on every call but used only by the cases that return a path under the
			// persistent data folder.
			string persistentPath = GetPersistentDataPath() + "/ast/" + OS;
			// The ids array itself is handed to string.Format as its argument array, so {0} and
			// {1} take ids[0] and ids[1]; a case with {1} needs at least two ids or string.Format
			// throws FormatException, and extra ids are ignored. A Format with no case here
			// returns the empty string.
			switch(type)
			{
			case Format.AvatarFace:
				// With ids {"5"} this gives "Avatar/Face/ava_f_5.png"; most cases below give such
				// a relative path with no persistentPath prefix.
				path = string.Format("Avatar/Face/ava_f_{0}.png", ids);
				break;
			case Format.AvatarStanding:
				path = string.Format("Avatar/Standing/ava_s_{0}.png", ids);
				break;
			case Format.AvatarClipping:
				path = string.Format("Avatar/Clipping/ava_c_{0}.png", ids);
				break;
			case Format.Background:
				path = string.Format("Background/bg_{0}.jpg", ids);
				break;
			case Format.CharacterStanding:
				path = string.Format("Character/Standing/chara_s_{0}.png", ids);
				break;
			case Format.CharacterLoginBonus:
				// Needs two ids: {"3","1"} gives "Character/LoginBonus/chara_l_3_1.png".
				path = string.Format("Character/LoginBonus/chara_l_{0}_{1}.png", ids);
				break;

			case Format.CharacterStandingFace:
				path = string.Format("Character/Face/chara_f_{0}.png", ids);
				break;
			case Format.CharacterDownload:
				// The trailing _0 is fixed, so only the first id is used.
				path = string.Format("Character/Download/chara_d_{0}_0.png", ids);
				break;
			case Format.CharacterProfile:
				path = string.Format("Character/Profile/chara_p_{0}_0.png", ids);
				break;
			case Format.CostumeCard:
				path = string.Format("Costume/Card/cos_c_{0}.jpg", ids);
				break;
			case Format.CostumeSmallCard:
				path = string.Format("Costume/CardThumbnail/cos_g_{0}.jpg", ids);
				break;
			case Format.CostumeHangerIcon:
				path = string.Format("Costume/HangerIcon/cos_h_{0}.png", ids);
				break;
			case Format.CostumeSquareIcon:
				path = string.Format("Costume/SquareIcon/cos_s_{0}.jpg", ids);
				break;
			case Format.GachaBanner:
				path = string.Format("Gacha/Banner/girl_c_{0}.png", ids);
				break;
			case Format.GirlsCard:
				// The stored name is whatever CryptUtility.GetSha1Hash returns for kUrlParamKey
				// joined with the plain file name, placed under persistentPath/g/ with no
				// extension added here.
				path = persistentPath + "/g/" + CryptUtility.GetSha1Hash(kUrlParamKey + string.Format("girl_c_{0}.jpg", ids));
					break;
			case Format.GirlsCutin:
				path = string.Format("Girls/Cutin/girl_w_{0}.png", ids);
				break;
			case Format.GirlsCutInWithOutLocalPath:
				path = string.Format("Girls/Cutin/girl_w_{0}.unity3d", ids);
				break;
			case Format.GirlsHeart:
				path = persistentPath + "/g/" + CryptUtility.GetSha1Hash(kUrlParamKey + string.Format("girl_h_{0}.png", ids));
				break;
			case Format.GirlsHeartIconWithOutLocalPath:
				// Same hashed name as GirlsHeart, but relative: "g/" plus the hash, with no
				// persistentPath.
				path = "g/" + CryptUtility.GetSha1Hash(kUrlParamKey + string.Format("girl_h_{0}.png", ids));
				break;
			case Format.GirlsSmallCard:
				path = persistentPath + "/g/" + CryptUtility.GetSha1Hash(kUrlParamKey + string.Format("girl_g_{0}.jpg", ids));
				break;
			case Format.GirlsRoundIcon:
				path = persistentPath + "/g/" + CryptUtility.GetSha1Hash(kUrlParamKey + string.Format("girl_r_{0}.png", ids));
				break;
			case Format.GirlsSquareIcon:
				path = persistentPath + "/g/" + CryptUtility.GetSha1Hash(kUrlParamKey + string.Format("girl_sq_{0}.jpg", ids));
				break;
			case Format.GirlsStanding:
				path = persistentPath + "/g/" + CryptUtility.GetSha1Hash(kUrlParamKey + string.Format("girl_s_{0}.png", ids));
				break;
			case Format.GirlsWipeCutin:
				// Unlike the other persistent girl images this name is not hashed, so the plain
				// file name sits in persistentPath/g/.
				path = persistentPath + "/g/" + string.Format("girl_w_{0}.jpg", ids);
				break;
			case Format.HomeBanner:
				// HomeBanner, UIAtlasAvatar and UIAtlasCommon set no path and return the empty
				// string.
				break;

			case Format.LoginBonusAnniversary:
				path = string.Format("LoginBonus/Anniversary/lb_a_t_{0}.png", ids);
				break;

			case Format.LoginBonusDownloadMemorial:
				path = string.Format("LoginBonus/DownloadMemorial/lb_dl_t_{0}.png", ids);
				break;

			case Format.MusicDownload:
				path = string.Format("Music/Download/music_b_{0}.jpg", ids);
				break;
			case Format.MusicJacket:
				path = string.Format("Music/Jacket/music_j_{0}.jpg", ids);
				break;
			case Format.MusicLargeJacket:
				path = string.Format("Music/LargeJacket/music_u_{0}.jpg", ids);
				break;
			case Format.MusicSmallJacket:
				path = string.Format("Music/Small/music_r_{0}.jpg", ids);
				break;
			case Format.UIAtlasAvatar:
				break;
			case Format.UIAtlasCommon:
				break;
			case Format.UnitGroup:
				path = string.Format("Unit/Group/unit_g_{0}.png", ids);
				break;
			case Format.UnitLeader:
				path = string.Format("Unit/Leader/unit_l_{0}.png", ids);
				break;
			case Format.UnitLogo:
				path = string.Format("Unit/Logo/unit_r_{0}.png", ids);
				break;
			case Format.TheaterSchoolCaracterIcon:
				path = string.Format("Theater/SchoolCaracterIcon/sr_s_{0}.png", ids);
				break;
			case Format.TheaterSchoolEmblem:
				path = string.Format("Theater/SchoolEmblem/sr_b_{0}.png", ids);
				break;
			case Format.TheaterSchoolTitleLogo:
				path = string.Format("Theater/SchoolTitleLogo/sr_t_{0}.png", ids);
				break;
			case Format.TheaterTournamentTitleLogo:
				path = string.Format("Theater/TournamentTitleLogo/sr_l_{0}.png", ids);
				break;
			case Format.Reward:
				// ids are read by position: index 0 goes to GiftItemTypeConverter as the item
				// type, index 1 is passed on as the item id, and index 2 is a case tag that
				// becomes empty when FindByOrder gives null.
				string rewardCase = Utility.FindByOrder(ids, 2) ?? string.Empty;
				GiftItemType itemType = GiftItemTypeConverter.ConvertGiftItemTypeFromStringNum(Utility.FindByOrder(ids, 0));
				switch (itemType) {
				case GiftItemType.Card:
					switch(rewardCase)
					{
					case "Case_MissionRewardIcon":
						// Recurses with just the item id, so the result is a hashed persistent
						// girl icon path; the mission reward tag gets the round icon and every
						// other tag the square one.
						return GetImage(Format.GirlsRoundIcon, Utility.FindByOrder(ids, 1));
					default:			
						return GetImage(Format.GirlsSquareIcon, Utility.FindByOrder(ids, 1));
					}
				case GiftItemType.Costume:
					return GetImage(Format.CostumeSquareIcon, Utility.FindByOrder(ids, 1));
				case GiftItemType.MusicStage:
					// Music stage ids are zero-padded to three digits before the nested call, so
					// "7" becomes "007" and "123" stays as is.
					return GetImage(Format.MusicSmallJacket, Utility.FindByOrder(ids, 1).PadLeft(3, '0'));
				default:
					// Other item types use the type and the item id: {"4","10"} gives
					// "Reward/Large/r_l_4_10.png", and any third id is ignored.
					path = string.Format("Reward/Large/r_l_{0}_{1}.png", ids);
					break;
				}
				break;
			case Format.RewardSquare:
				path = string.Format("Reward/Square/r_sq_{0}_{1}.jpg", ids);
				break;
			case Format.RewardRound:
				path = string.Format("Reward/Round/r_r_{0}_{1}.png", ids);
				break;
			case Format.EventReward:
				// Same dispatch as Reward, except cards always get the round icon and music stages
				// fall through to the large reward image.
				GiftItemType itemType2 = GiftItemTypeConverter.ConvertGiftItemTypeFromStringNum(Utility.FindByOrder(ids, 0));
				switch (itemType2) {
				case GiftItemType.Card:
					return GetImage(Format.GirlsRoundIcon, Utility.FindByOrder(ids, 1));
				case GiftItemType.Costume:
					return GetImage(Format.CostumeSquareIcon, Utility.FindByOrder(ids, 1));
				default:
					path = string.Format("Reward/Large/r_l_{0}_{1}.png", ids);
					break;
				}
				break;
			case Format.AvatarsIntroductionAnimation:
				path = string.Format("AvatarsIntroduction/avatarsIntroduction_{0}.png", ids);
				break;
			case Format.EventTitle:
				path = string.Format("Event/Title/event_t_{0}.png", ids);
				break;
			case Format.EventCaption:
				path = string.Format("Event/Caption/event_c_{0}.png", ids);
				break;
			case Format.EventStanding:
				path = string.Format("Event/Standing/event_s_{0}_{1}.png", ids);
				break;
			case Format.EventHowToPlay:
				path = string.Format("Event/Howtoplay/event_h_{0}_{1}.png", ids);
				break;
			case Format.EventTopNoteSoul:
				path = string.Format("Event/NoteSoul/event_n_{0}.png", ids);
				break;
			case Format.AutoEventTop:
				path = string.Format("Event/Prize/event_p_{0}.png", ids);
				break;
			case Format.FirstPopupBalloon:
				path = string.Format("FirstPop/Balloon/firstpop_b_{0}.png", ids);
				break;
			case Format.FirstPopupDescription:
				path = string.Format("FirstPop/Description/firstpop_d_{0}.png", ids);
				break;
			case Format.FirstPopupNotice:
				path = string.Format("FirstPop/Notice/firstpop_n_{0}.png", ids);
				break;
			case Format.FirstPopupPuchiGirl:
				path = string.Format("FirstPop/PuchiGirl/firstpop_pg_{0}.png", ids);
				break;
			case Format.TutorialCutinCharacter:
				path = string.Format("Tutorial/CutinChara/tutorial_c_{0}.png", ids);
				break;
			case Format.TutorialCutinProfile:
				path = string.Format("Tutorial/CutinProfile/tutorial_p_{0}.png", ids);
				break;
			case Format.TutorialCutinBg:
				path = string.Format("Tutorial/CutinBg/tutorial_b_{0}.png", ids);
				break;
			case Format.TutorialCutinSubtitle:
				path = string.Format("Tutorial/CutinSubtitle/tutorial_s_{0}.png", ids);
				break;
			case Format.TutorialMakimono:
				path = string.Format("Tutorial/Makimono/tutorial_m_{0}.png", ids);
				break;
			case Format.TheaterReleaseTournament:
				path = string.Format("Theater/ReleaseTournament/sr_r_{0}_{1}.png", ids);
				break;
			case Format.CharacterTheater:
				path = string.Format("Character/Theater/chara_t_{0}_0.png", ids);
				break;
			case Format.GachaTitleLogo:
				path = string.Format("Gacha/TitleLogo/gacha_t_{0}.png", ids);
				break;
			case Format.GachaShowCaseBanner:
				path = string.Format("Gacha/ShowCaseBanner/gacha_sc_{0}.png", ids);
				break;
			case Format.GachaSeriesName:
				path = string.Format("Gacha/SeriesName/gacha_c_{0}.png", ids);
				break;
			case Format.LoginBonusAnniversaryGroup:
				path = string.Format("LoginBonus/Group/lb_g_{0}_{1}.png", ids);
				break;
			case Format.CenterGirlReleasePopup:
				path = string.Format("Avatar/Release/ava_p_{0}.png", ids);
				break;
			case Format.LoginBonusBeginnerTitle:
				path = string.Format("LoginBonus/Beginner/lb_b_t_{0}.png", ids);
				break;
			case Format.HomeGeneralButton:
				path = string.Format("Event/Home/event_j_{0}.png", ids);
				break;
			case Format.CharacterDisplayStanding:
				path = string.Format("Character/Display/chara_ts_{0}_{1}.png", ids);
				break;
			case Format.LoginBonusCampaignTitle:
				path = string.Format("LoginBonus/Campaign/Title/lb_c_t_{0}.png", ids);
				break;
			case Format.LoginBonusCampaignOnePoint:
				path = string.Format("LoginBonus/Campaign/Onepoint/lb_c_p_{0}.png", ids);
				break;
			case Format.GachaTicketTopBanner:
				path = string.Format("Gacha/TicketTop/gt_sc_{0}.png", ids);
				break;
			case Format.GachaEventBadge:
				path = string.Format("Gacha/EventBadge/gacha_eb_{0}.png", ids);
				break;
			case Format.IntroduceAnimationImage:
				path = string.Format("Gacha/IntroduceAnimationImage/Introduce_s_{0}.png", ids);
				break;
			case Format.GachaTicketOnePoint:
				path = string.Format("Gacha/TicketOPoint/gt_o_{0}.png", ids);
				break;
		case Format.LoginBonusCampaignTitleEffect:
			path = string.Format("LoginBonus/Campaign/TitleEffect/lb_c_te_{0}.png", ids);
			break;
			case Format.MusicHeadLineSeasonLimit:
				// Application.PersistentData/SeasonCampaign/participationPeriodId/keys
				string participationPeriodId = ids[0];
				// Needs two ids: the first is a plain folder name and the second is hashed with
				// kUrlParamKey; fewer than two ids throws IndexOutOfRangeException.
				path = persistentPath + "/SeasonCampaign/" + participationPeriodId + "/" + CryptUtility.GetSha1Hash(kUrlParamKey + string.Format("{0}", ids[1]));
				break;
			case Format.CampaignTitle:
				// SeasonCampaign/participationPeriodId/music_id.jpg
				path = string.Format("SeasonCampaign/{0}/{1}.jpg", ids[0], ids[1]);
				break;
		case Format.GhostStageLarge:
			path = string.Format("Event/GhostLarge/ghost_l_{0}_{1}.png", ids);
			break;
		case Format.GhostStageMiddle:
			path = string.Format("Event/GhostMiddle/ghost_m_{0}_{1}.png", ids);
			break;
		case Format.GhostStageSmall:
			path = string.Format("Event/GhostSmall/ghost_s_{0}_{1}.png", ids);
			break;
		case Format.GhostStageName:
			path = string.Format("Event/GhostName/ghost_n_{0}_{1}.png", ids);
			break;
			}

			// Reward and EventReward may return early from nested calls; every other case ends
			// here.
			return path;
		}

		/// <summary>
		/// Builds the relative path of a script .bin file; only ScriptEpisode reads id2 and only
		/// ScriptCampaign, ScriptEvent and ScriptEventMenu read id3, so their "" defaults give
		/// names like "Event/ScriptEvent_1__.bin" when omitted. Unknown formats return the empty
		/// string.
		/// </summary>
		public static string GetScript(Format type, string id1, string id2 = "", string id3 = "") {
			string path = string.Empty;

			switch (type) {
			case Format.ScriptAvatar:
				path = string.Format("Avatar/ScriptAvatar_{0}.bin", id1);
				break;
			case Format.ScriptCostume:
				path = string.Format("Costume/ScriptCostume_{0}.bin", id1);
				break;
			case Format.ScriptDebug:
				path = string.Format("Debug/ScriptDebug_{0}.bin", id1);
				break;
			case Format.ScriptEpisode:
				path = string.Format("Episode/ScriptEpisode_{0}_{1}.bin", id1, id2);
				break;
			case Format.ScriptGacha:
				path = string.Format("Gacha/ScriptGacha_{0}.bin", id1);
				break;
			case Format.ScriptStory:
				path = string.Format("Story/ScriptStory_{0}.bin", id1);
				break;
			case Format.ScriptTutorial:
				path = string.Format("Tutorial/ScriptTutorial_{0}.bin", id1);
				break;
			case Format.ScriptCampaign:
				path = string.Format("Campaign/ScriptCampaign_{0}_{1}_{2}.bin", id1, id2, id3);
				break;
			case Format.ScriptEvent:
				path = string.Format("Event/ScriptEvent_{0}_{1}_{2}.bin", id1, id2, id3);
				break;
			case Format.ScriptEventMenu:
				path = string.Format("Event/ScriptEventMenu_{0}_{1}_{2}.bin", id1, id2, id3);
				break;
			case Format.ScriptLoginBonus:
				path = string.Format("LoginBonus/ScriptLoginBonus_{0}.bin", id1);
				break;
			case Format.ScriptMission:
				path = string.Format("Mission/ScriptMission_{0}.bin", id1);
				break;
			case Format.ScriptMusic:
				path = string.Format("Music/ScriptMusic_{0}.bin", id1);
				break;
			case Format.ScriptProfile:
				path = string.Format("Profile/ScriptProfile_{0}.bin", id1);
				break;
			case Format.ScriptUnitCostume:
				path = string.Format("UnitCostume/ScriptUnitCostume_{0}.bin", id1);
				break;
			case Format.ScriptHighScore:
				path = string.Format("HighScore/ScriptHighScore_{0}.bin", id1);
				break;
			case Format.ScriptResult1:
				path = string.Format("Result/ScriptResult1_{0}.bin", id1);
				break;
			case Format.ScriptResult2:
				path = string.Format("Result/ScriptResult2_{0}.bin", id1);
				break;
			case Format.ScriptAddCostume:
			path = string.Format("AddCostume/ScriptAddCostume_{0}.bin", id1);
			break;	
			case Format.ScriptAvatarIntroduction:
				path = string.Format("AvatarIntroduction/ScriptAvatarIntroduction_{0}.bin", id1);
				break;
			case Format.ScriptAvatarEvent:
				path = string.Format("AvatarEvent/ScriptAvatarEvent_{0}.bin", id1);
				break;
			}
			return path;
		}

		public static string GetSE(string id, string name) {
			// The result starts with a slash and names no root folder: ("01","tap") gives
			// "/Sound/SE/se_01_tap.wav".
			string path = string.Format("/Sound/SE/se_{0}_{1}.wav", id, name);
			return path;
		}

		public static string GetBGM(string id) {
			string path = string.Format("/Sound/Bgm/bgm_{0}.mp3", id);
			return path;
		}

		/// <summary>
		/// Full file paths under /Sound/Voice with one prefix per voice kind, vg, va or vc; any
		/// other format gives the empty string.
		/// </summary>
		public static string GetVoice(Format type, string id1, string id2, string id3) {

			string path = string.Empty;
			switch (type) {
			case Format.VoiceGirls:
				path = string.Format("/Sound/Voice/vg_{0}_{1}_{2}.wav", id1, id2, id3);
				break;
			case Format.VoiceCenterGirls:
				path = string.Format("/Sound/Voice/va_{0}_{1}_{2}.wav", id1, id2, id3);
				break;
			case Format.VoiceSpecial:
				path = string.Format("/Sound/Voice/vc_{0}_{1}_{2}.wav", id1, id2, id3);
				break;
			}
			return path;
		}

		/// <summary>
		/// Same names as GetVoice without folder or extension, except that VoiceCenterGirls adds a
		/// fourth part defaulting to "0": ("1","2","3") gives "va_1_2_3_0".
		/// </summary>
		public static string GetPlayVoiceName(Format type, string id1, string id2, string id3, string id4 = "0") {

			string path = string.Empty;
			switch (type) {
			case Format.VoiceGirls:
				path = string.Format("vg_{0}_{1}_{2}", id1, id2, id3);
				break;
			case Format.VoiceCenterGirls:
				path = string.Format("va_{0}_{1}_{2}_{3}", id1, id2, id3, id4);
				break;
			case Format.VoiceSpecial:
				path = string.Format("vc_{0}_{1}_{2}", id1, id2, id3);
				break;
			}
			return path;
		}

		/// <summary>
		/// True only for CharacterModelInfomationList and InGameMusicInfomation, the same two
		/// formats that GetImportantCSVCpkFileName maps to a cpk name.
		/// </summary>
		public static bool IsCalledSetMultiBindOnLoadFailed(CSVFormat type)
		{
			if (type == CSVFormat.CharacterModelInfomationList || type == CSVFormat.InGameMusicInfomation)
			{
				return true;
			}
			return false;
		}

		/// <summary>
		/// Returns a fixed cpk file name for each of those two formats and the empty string for any
		/// other.
		/// </summary>
		public static string GetImportantCSVCpkFileName(CSVFormat type)
		{
			if (type == CSVFormat.CharacterModelInfomationList)
			{
				return "cpka_acCM.cpk";
			}

			if (type == CSVFormat.InGameMusicInfomation)
			{
				return "cpka_acII.cpk";
			}

			return string.Empty;
		}

		/// <summary> CSVファイルの取得 </summary>
		public static string GetCSV(CSVFormat type, string id, int position) {

			// Maps a CSV kind to its path; id and position matter only to the cases that embed
			// them.
			switch (type) {
			case CSVFormat.AvararReleaseScriptList:
				return "AvararReleaseScriptList/AvararReleaseScriptList.csv";
			case CSVFormat.AvatarColiderBody:
				// Every id, and any other value, gives the same body collider file.
				if( id == "1" ) return "AvatarColider/CharColider_Body.csv";
				else if( id == "2" ) return "AvatarColider/CharColider_Body.csv";
				else if( id == "3" ) return "AvatarColider/CharColider_Body.csv";
				else if( id == "4" ) return "AvatarColider/CharColider_Body.csv";
				else return "AvatarColider/CharColider_Body.csv";
			case CSVFormat.AvatarColiderHead:
				return "AvatarColider/CharColider_Head.csv";
			case CSVFormat.AvatarColiderShoe:
				return "AvatarColider/CharColider_Shoe.csv";
			case CSVFormat.CharacterModelInfomationList:
				return "CharacterModelInfomationList/CharacterModelInfomationList.csv";
            case CSVFormat.CostumeCSVs:
                // position becomes a suffix through CostumePosition: with id "12", a HEAD position
                // gives "costumeCSVs/12_head.csv", LEG gives the "shoe" suffix, and any other
                // position drops the suffix to "costumeCSVs/12.csv".
                string resultName = GetPositionName(position);
                if (!string.IsNullOrEmpty(resultName))
                {
                    return string.Format("costumeCSVs/{0}_" + resultName + ".csv", id);
                }
                else
                {
                    return string.Format("costumeCSVs/{0}.csv", id);
                }
			case CSVFormat.CostumeSkillFacial:
				return "CostumeSkillFacial/CostumeSkillFacial.csv";
			case CSVFormat.InGameMusicInfomation:
				return "InGameMusicInfomation/InGameMusicInfomation.csv";
			case CSVFormat.StoryMotion:
				return "storyMotion/storyMotion.csv";
			case CSVFormat.InGameEndInfomation:
				// id is concatenated as is, so a null id leaves "GameEnd/_End.csv".
				return "GameEnd/" + id + "_End.csv";
			case CSVFormat.GachaCamera:
				return "GachaCameraInfomation/GachaCameraCSV.csv";
			case CSVFormat.VJTexture:
					return "VJTexture/VJTexture.csv";
			case CSVFormat.Costume:
					return "Costume/Costume.csv";
			case CSVFormat.CharacterList:
					return "CharacterList/CharacterList.csv";
			case CSVFormat.FacialMotion:
					return "FacialMotion/FacialMotion.csv";
			case CSVFormat.EffectList:
					return "EffectList/EffectList.csv";
			case CSVFormat.CameraMoveList:
					return "CameraMoveList/" + id + ".csv";
			case CSVFormat.StageShadow:
					return "StageShadow/" + id + ".csv";
			case CSVFormat.AndroidEffectLevel:
					return "AndroidEffectLevel/AndroidEffectLevel.csv";
			case CSVFormat.FeverPattern:
				return "FeverPattern/FeverPattern.csv";
				case CSVFormat.CueNameDictionary:
					return "AcbDictionary/CueNameDictionary.csv";
				case CSVFormat.CueSheetNameDictionary:
					return "AcbDictionary/CueSheetNameDictionary.csv";
				case CSVFormat.SwingBoneList:
					return "SwingBoneList/SwingBoneList.csv";
				case CSVFormat.SightControl:
					return string.Format("SightControl/SightControl{0}.csv", id);
				case CSVFormat.DofInfomation:
					return string.Format("Dof/dof_{0}.csv", id);
				case CSVFormat.BloomInfomation:
					// position is formatted as a number here, not mapped to a name: ("3", 2) gives
					// "Bloom/bloom_3_2.csv".
					return string.Format("Bloom/bloom_{0}_{1}.csv", id, position);
				case CSVFormat.AccessaryBias:
					return string.Format("AccessoryBias/{0}.csv", id);
				case CSVFormat.CameraBias:
					return string.Format("CameraBias/{0}.csv", id);
				case CSVFormat.DressUpAfterStageInfo:
					return "DressUpAfterStageInfo/DressUpAfterStageInfo.csv";

				case CSVFormat.LimitAngleInfomation:
					return "LimitAngleInfomation/LimitAngleInfomation.csv";
				case CSVFormat.DofDisableInfomation:
					return "DofDisableInfomation/DofDisableInfomation.csv";
				case CSVFormat.ExtraEffectInfomation:
					return "ExtraEffectInfomation/ExtraEffectInfomation.csv";
				case CSVFormat.DebugMenu:
					return "DebugMenu/DebugMenu.csv";
			}
			// Reached only for a CSVFormat with no case above; the error is logged through Log and
			// Dbg and the empty string returned, so a caller gets an empty path rather than an
			// exception.
			Debug.Log.Error ("Unknown CSVFormatType: " + type + " id: " + id + " position: " + position);
			Dbg.Error ("Unknown CSVFormatType: " + type + " id: " + id + " position: " + position, null);
			Debug.Log.Error ("Unknown CSVFormatType: " + type + " id: " + id + " position: " + position);
			return string.Empty;
		}

		public static string GetPreviewMusicFileName(int resource_id) {
			// 42 gives "42_prev"; no folder or extension is added.
			string fileName = string.Format("{0}_prev", resource_id);

			return fileName;
		}
		
        private static string GetPositionName(int position)
        {
            // Maps through CostumePositionConverter; LEG is named "shoe", and any other position
            // gives the empty string that GetCSV treats as no suffix.
            CostumePosition position_enum = CostumePositionConverter.ConvertIntToCostumePosition(position);
            if (position_enum == CostumePosition.HEAD)
            {
                return "head";
            }
            else if (position_enum == CostumePosition.BODY)
            {
                return "body";
            }
            else if (position_enum == CostumePosition.LEG)
            {
                return "shoe";
            }
            else
            {
                return string.Empty;
            }
        }

		// You should use System.IO.Path
		public static string GetFileName(string path) { return System.IO.Path.GetFileName(path); }
		/// <summary>
		/// Each of these forwards straight to System.IO.Path, with the same results and exceptions.
		/// </summary>
		public static string GetExtension(string path) { return System.IO.Path.GetExtension(path); }
		public static string GetFileNameWithoutExtension(string path) { return System.IO.Path.GetFileNameWithoutExtension(path); }
		public static string GetDirectoryName(string path) { return System.IO.Path.GetDirectoryName(path); }

		private static void setLog(string message)
		{
			// Writes through Unity's own logger rather than the Log class used elsewhere in this
			// class.
			UnityEngine.Debug.Log (message);
		}
	}
}
