/// <summary>
/// Definitions the game checks against.
/// </summary>
public static class Define
{
	/// <summary> Master rarity values of costumes. </summary>
	public static class COSTUME_RARELITY
	{
		public const int SR = (int)Valdezo.Utility.Rarity.SR;
	}

	/// <summary> Tutorial steps. </summary>
	public static class TutorialState
	{
		/// <summary>
		/// The player's own costumes are used from here on: the tutorial has finished (before it,
		/// the models wear the default costume).
		/// </summary>
		public const TutorialData.tutorialStatusType CharaEditComp = TutorialData.tutorialStatusType.TutorialFinished;

		/// <summary> Step 11200: the tutorial has finished. </summary>
		public const TutorialData.tutorialStatusType UI_11200 = TutorialData.tutorialStatusType.TutorialFinished;
	}
}
