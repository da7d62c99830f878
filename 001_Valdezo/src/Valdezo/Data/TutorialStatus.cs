namespace Valdezo.Data
{
	/// <summary>
	/// チュートリアルの進捗状況を判断するのに使用
	/// </summary>
	public enum TutorialStatus
	{
		/// <summary>
		/// 何もしていない(最初の状態)
		/// </summary>
		BeforeBegin = 0,

		/// <summary>
		/// チュートリアル終了
		/// </summary>
		AllCompleted = 1,

	}
}
