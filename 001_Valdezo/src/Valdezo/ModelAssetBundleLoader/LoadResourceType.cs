namespace Valdezo.ModelAssetBundleLoader
{
	/// <summary>
	/// アセットバンドルの指定カテゴリ
	/// </summary>
	public enum LoadResourceType
	{
		/// <summary>
		/// なし
		/// </summary>
		None = 0,

		/// <summary>
		///ダンスモーション 
		/// </summary>
		DanceMotion			 = 1,

		/// <summary>
		/// ステージ
		/// </summary>
		Stage = 2,

		/// <summary>
		/// 3Dモデル
		/// </summary>
		Model = 3,

		/// <summary>
		/// フェイシャルアニメーション
		/// </summary>
		MainFacialAnimatorController = 4,

		//--------キャラクター固有スキルチャレンジ--------//

		/// <summary>
		/// 右手用スキルモーション
		/// </summary>
		SRCostumeMotionR = 5,

		/// <summary>
		///  左手用スキルモーション
		/// </summary>
		SRCostumeMotionL = 6,

		/// <summary>
		/// エフェクト
		/// </summary>
		SREffects = 7,

		//--------ゲームクリア用毛項目--------//

		/// <summary>
		/// 通常クリアモーション
		/// </summary>
		NormalClearMotion = 8,

		/// <summary>
		/// フルコンクリアモーション
		/// </summary>
		FullComboClearMotion = 9,

		/// <summary>
		/// ゲームオーバーモーション
		/// </summary>
		GameOverMotion = 10,

		/// <summary>
		///  開始待ちモーション
		/// </summary>
		StartWaitMotion = 11,

		/// <summary>
		/// 終了エフェクト
		/// </summary>
		GameClearEffects = 12,

		/// <summary>
		/// カード絵
		/// </summary>
		CardIllustration = 13,

		/// <summary>
		/// カードボイス
		/// </summary>
		CardVoive = 14,

		/// <summary>
		/// DOFアニメーター
		/// </summary>
		DofController = 15,

		/// <summary>
		/// エキストラ演出用エフェクト
		/// </summary>
		ExtraEffect = 16,
	}
}
