namespace Valdezo.Const
{
    /// <summary>
    /// ボイスコードの全ての値を保持する
    /// </summary>
    /// <remarks>
    /// キャラクター系の定数は定義場所が1つにまとまらない可能性もあるけど後からちゃんとまとめなおすかずっと暫定処置かどうしようか
    /// </remarks>
    public static class AvatarVoiceCodeConst
    {
        /// <summary>
        /// 通常時選曲
        /// </summary>
        public const string NormalMusicSelect_         = "103"; // 通常時選曲

        /// <summary>
        /// SP時選曲
        /// </summary>
        public const string SpecialMusicSelect_        = "104"; // SP時選曲

        /// <summary>
        /// ゲーム中に真ん中変わった時
        /// </summary>
        public const string InGameCenterGirlSelect_    = "105"; // ゲーム中に真ん中変わった時

        /// <summary>
        /// 回復
        /// </summary>
        public const string HealingAppeal_             = "106"; // 回復

        /// <summary>
        /// 勢い
        /// </summary>
        public const string ScoreAppeal_               = "107"; // 勢い

        /// <summary>
        /// 失敗挽回
        /// </summary>
        public const string LoseAppeal_                = "108"; // 失敗挽回

        /// <summary>
        /// リトライ
        /// </summary>
        public const string Continue_                  = "109"; // リトライ

        /// <summary>
        /// クリア
        /// </summary>
        public const string Clear_                     = "110"; // クリア

        /// <summary>
        /// クリア専用セリフ
        /// </summary>
        public const string ClearSerif_                = "111"; // クリア専用セリフ

        /// <summary>
        /// フルコン
        /// </summary>
        public const string FullCombo_                 = "112"; // フルコン

        /// <summary>
        /// EASYフルコン
        /// </summary>
        public const string FullComboEasy_             = "113"; // EASYフルコン

        /// <summary>
        /// HARDフルコン
        /// </summary>
        public const string FullComboHard_             = "114"; // HARDフルコン

        /// <summary>
        /// EXPERTフルコン
        /// </summary>
        public const string FullComboExpert_           = "115"; // EXPERTフルコン

        /// <summary>
        /// ゲームオーバー
        /// </summary>
        public const string GameOver_                  = "116"; // ゲームオーバー

        /// <summary>
        /// 編成位置確定
        /// </summary>
        public const string DecidedGameOver_           = "117"; // 編成位置確定

        /// <summary>
        /// ハイスコア
        /// </summary>
        public const string HighScore_                 = "120"; // ハイスコア

        /// <summary>
        /// ダメージユニットがCクリア未満
        /// </summary>
        public const string ScoreUnderCClear_          = "121"; // ダメージユニットがCクリア未満

        /// <summary>
        /// ダメージユニットがCクリア
        /// </summary>
        public const string ScoreCClear_               = "122"; // ダメージユニットがCクリア

        /// <summary>
        /// ダメージユニットがBクリア
        /// </summary>
        public const string ScoreBClear_               = "123"; // ダメージユニットがBクリア

        /// <summary>
        /// ダメージユニットがAクリア
        /// </summary>
        public const string ScoreAClear_               = "124"; // ダメージユニットがAクリア

        /// <summary>
        /// ダメージユニットがSクリア
        /// </summary>
        public const string ScoreSClear_               = "125"; // ダメージユニットがSクリア

        /// <summary>
        /// レベルアップ
        /// </summary>
        public const string LevelUp_                   = "126"; // レベルアップ

        /// <summary>
        /// ミッション一部達成
        /// </summary>
        public const string CompleteSomeMissions_      = "127"; // ミッション一部達成

        /// <summary>
        /// ミッション全達成
        /// </summary>
        public const string CompleteAllMission_        = "128"; // ミッション全達成
    }

	/// <summary>
	/// キャラクタボイスグループのIDを管理する。
	/// </summary>
	public static class CharacterVoiceGroupIdConst
	{
		/// <summary>
		/// These are voice group ids, separate from the string voice codes in AvatarVoiceCodeConst.
		/// Group 1 has nothing to do with code "103".
		/// </summary>
		public const int Combo10_		        = 1; // Combo10
		public const int Combo20_				= 2; // Combo20
		public const int Combo30_				= 3; // Combo30
		public const int Combo40_				= 4; // Combo40
		public const int Combo50_				= 5; // Combo50
		/// <summary>
		/// Ids stay consecutive while the combo counts jump, so an id is never derived from its
		/// count. Combo100_ is 6, Combo300_ is 8.
		/// </summary>
		public const int Combo100_				= 6; // Combo100
		public const int Combo200_				= 7; // Combo200
		public const int Combo300_				= 8; // Combo300
		/// <summary>
		/// Every value is written out, so a new group should take the next free number after 13
		/// rather than shift the ones above.
		/// </summary>
		public const int Combo_					= 9; // COMBO
		public const int ComboFail_				= 10; // COMBO失敗
		public const int NearDeath_				= 11; // 瀕死
		/// <summary>
		/// Interlude is written without the trailing underscore the other names carry, and
		/// references must use it as written.
		/// </summary>
		public const int Interlude				= 12; // 間奏
		public const int Introduce_				= 13; // 挨拶
	}
}
