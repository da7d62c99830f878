namespace Valdezo.ModelAssetBundleLoader.InGame.GameEndInfomation
{
	/// <summary>
	/// ゲーム終了の演出、エフェクトを再生するときに使用
	/// </summary>
	public enum GameEndInfomationType
	{
		/// <summary> クリアモーション </summary>
		Clear = 1,
		/// <summary> クリアセリフ </summary>
		ClearSerif = 2,
		/// <summary> フルコンモーション </summary>
		FullComboCleaer = 3,
		/// <summary> フルコンイージーモーション </summary>
		FullComboEasyClear = 4,
		/// <summary> フルコンハードモーション </summary>
		FullComboHardClear = 5,
		/// <summary> フルコンエキスパートモーション </summary>
		FullComboExpertClear = 6,
		/// <summary> ゲームオーバーモーション </summary>
		GameOver = 7,
		/// <summary> ゲームオーバーセリフ </summary>
		GameOverSerif = 8,
	}

}
