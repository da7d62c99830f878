namespace Valdezo.Scene.Mission.ScrollView {
	/// <summary>
	/// モード一覧です.
	/// </summary>
	public enum MissionListMode : int {
		/// <summary>
		/// Values are the implicit 0 and 1, so adding a mode between them would renumber Achieved.
		/// </summary>
		InEfforts,		//目標頑張り中モード
		Achieved		//目標達成モード
	}
}
