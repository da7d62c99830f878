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

	/// <summary> The material a stage's clear lots (MasterStageClearLots.Type) give. </summary>
	public static class STAGE_CATEGORY_TYPE
	{
		/// <summary> Men's hearts (avatar level-up materials). </summary>
		public const int MENSHEART = 1;
		/// <summary> Miracle senses (costume limit materials). </summary>
		public const int MIRACLE = 2;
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
