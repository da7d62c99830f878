/// <summary>
/// Collects the fixed values for the local save area: the save directory and its subfolder names,
/// file names and suffixes, key and IV strings for each encrypted data kind, asset folder paths,
/// and the starting values for the settings options. Subfolder names start with "/" so they can be
/// appended to a base path, while file names such as "0" and "da" carry no slash. Every field is a
/// compile-time constant.
/// </summary>
public class UserPreferenceConst {

	/// <summary>
	/// Numbering starts at 1, so 0, the default value of an unset field of this type, matches no
	/// named OS.
	/// </summary>
	public enum deviceOs{ iOS=1,Android=2,PC=3}

	//セーブデータ用ディレクトリ名
	public const string DirectoryName = "gfmx";

	public const string LastConnection = "_zs_";

	// セーブデータ削除防止対策用のソルト
	public const string DirectorySalt = "SALT0000";

	// マスターデータのバイナリファイル名
	public const string MasterDataLocalBinFileName = "/dbin";

	// サーバーダウンロードリストファイル名
	public const string ServerDownloadListFileName = "/dba";

	// サウンド保存用ディレクトリ名
	public const string MusicSaveDirctoryName = "/snd";
	
	// マスターデータ保存用ディレクトリ名
	public const string MasterSaveDirctoryName = "/mst";
	
	// ストーリー保存用ディレクトリ名
	public const string StorySaveDirctoryName = "/str";
	
	// アセットデータ保存用ディレクトリ名
	public const string AssetSaveDirctoryName = "/ast";

	// バナーイメージデータ保存用ディレクトリ名
	public const string BannerDirctoryName = "/bnr";
	
	// フレンドリストサムネイル保存用ディレクトリ名
	public const string FriendDirctoryName = "/fss";

	// リプレイデータ保存用ディレクトリ名
	public const string ReplayDataDirctoryName = "/rpl";

	// リプレイデータ保存時ファイル名サフィックス
	public const string ReplayDataExtension = ".rpl";

	// リプレイ最大保存数
	public const int ReplayDataMaxSaveCount = 20;
	
	// ゲームデータスコア保存時ファイル名サフィックス
	public const string ScoreExtension = ".dsc";

	// セーブファイル名(インターフェースは必ずこのファイルを読む)
	public const string FileName = "0";
	// 最低限のデータしか保存されていないバックアップファイル(緊急救済用)
	public const string BackupFileName = "1";

	// ダウンロードリストファイル名(インターフェースは必ずこのファイルを読む)
	public const string DownloadListFileName = "da";
	// ダウンロードリスト対象外ファイルのみのバックアップファイル
	public const string BackupDownloadListFileName = "db";

	/// <summary>
	/// These are the avatar counterparts of "da" and "db", with "dd" in the backup position as its
	/// name says.
	/// </summary>
	public const string ForAvatarDownloadListFileName = "dc";
	public const string ForAvatarBackupDownloadListFileName = "dd";
	
	// 暗号化KEY
	public const string CryptKey = "CRYPT_KEY_000000";
	
	// 暗号化IV
	public const string CryptIv = "CRYPT_IV_0000000";
	
	// リプレイ暗号化KEY
	public const string ReplayCryptKey = "REPLAY_KEY_00000";

	// リプレイ暗号化IV
	public const string ReplayCryptIv = "REPLAY_IV_000000";

	// ゲームデータスコア暗号化KEY
	public const string ScoreCryptKey = "SCORE_KEY_000000";
	
	// ゲームデータスコア暗号化IV
	public const string ScoreCryptIv = "SCORE_IV_0000000";
	
	// デフォルトの音声ボリューム値定義
	public const float DefaultVolume = 0.75f;
	
	// チュートリアル時に使用する楽曲のID
	public const int TutorialMusicId = 10001;
	
	// クライアントID
	public const string ClientId = "ClientId";

	// 各種設定のハッシュ
	public const string Hash = "Hash";

	// AssetRootのパス
	public const string AssetRootDirectory = "asb/";
	// ダウンロード済み古いアセット
	public const string OldAssetDirectory = AssetRootDirectory + "4_6_4";
	// 新アセット
	public const string NewAssetDirectory = AssetRootDirectory + "5v1";

	// 開始ムービーのファイル名
	public const string OpeningMovieFileName = "GF-pv60-24fps.usm";

	// 接続先指定用
	public const string ConnectionTargetStatus = "ConnectionTargetStatus";
	/// <summary>
	/// As with ConnectionTargetStatus, the value is the field's own name.
	/// </summary>
	public const string ConnectionTargetApi = "ConnectionTargetApi";
	
	/// <summary>
	/// The volume options are integers on a 0 to 100 scale, so they do not share a scale with the
	/// float DefaultVolume of 0.75.
	/// </summary>
	public const int OptionTextSpeed = 1;		// メッセージ速度
	public const int OptionBgmVolume = 50;		// [内部保存]BGM音量(0～100)
	public const int OptionSeVolume = 80;		// [内部保存]SE音量(0～100)
	public const int OptionVoiceVolume = 50;		// ボイス音量(0～100)
	public const int OptionModeSelect = 1;		// 演出モードの選択(0:演出最大 1:標準 2:節約 3:演出無し)
	public const int OptionSkillCutinFlag = 0;	// スキルカットイン表示(0:OFF 1:ON)
	public const int OptionAppealCutinFlag = 0;	// 曲中会話カットイン表示(0:OFF 1:ON)
	public const int OptionPerformance = 1;		// 演出(0:非活性 1:活性)
	public const int OptionEffect = 0;			// エフェクト(0:大 1:中 2:小 3:無し)
	public const int OptionNoteLauncherClearFlag = 0;	// ノーツ払い切り処理の制御(0:OFF 1:ON)
	public const int OptionTapTiming = 0;		// タップタイミング(フレーム)
	public const int OptionStaminaNotificationFlag = 1; // スタミナ通知設定(0:OFF 1:ON)
	public const int OptionMessageNotificationFlag = 1;	// メッセージ通知設定(0:OFF 1:ON)
	public const int OptionCampaignNotificationFlag = 1; // キャンペーン通知設定(0:OFF 1:ON)
	/// <summary>
	/// Its value, 100, is the same number as SettingConst.NoteSpeedMax.
	/// </summary>
	public const int OptionAllNoteSpeed = 100;		// 全体ノーツ速度

	/// <summary>
	/// Unlike the int Option flags, which use 0 and 1, these two flags are bool.
	/// </summary>
	public const bool OptionIsHasSeenSettingTapTimig = false;	//タップタイミング設定一度見たか否か

	public const bool OptionIsShowLyrics = true;	//歌詞表示フラグ

	public const bool IsSortUseEvolveItemAdvanceBase = true;
}
