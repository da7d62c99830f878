/// <summary>
/// Tutorial steps by the names the checks use, as steps of TutorialData.tutorialStatusType (the
/// type of UserPreference.TutorialState).
/// </summary>
public static class TutorialTable
{
	public static class TutorialState
	{
		/// <summary> The tutorial has finished. </summary>
		public const TutorialData.tutorialStatusType FINISH = TutorialData.tutorialStatusType.TutorialFinished;

		/// <summary> The back key works everywhere from the end of the tutorial on. </summary>
		public const TutorialData.tutorialStatusType AbleBackKey = FINISH;

		/// <summary> Until the end of the tutorial the models wear the default costume. </summary>
		public const TutorialData.tutorialStatusType EVENT_TUTORIAL_END = FINISH;

		/// <summary>
		/// The tutorial's second stage begins at my page; from here to FINISH the tutorial shows
		/// its own marquee and voices instead of the scripts'.
		/// </summary>
		public const TutorialData.tutorialStatusType STAGE_2_TOP = TutorialData.tutorialStatusType.TutorialMyPageTop;

		/// <summary> Before the real lesson's practice the dance uses the tutorial's fixed costumes. </summary>
		public const TutorialData.tutorialStatusType WAIT_CLEAR_PLAY = TutorialData.tutorialStatusType.PeformanceLessonPractice;

		/// <summary> The in-game costume built from master data serves the tutorial up to its closing screen. </summary>
		public const TutorialData.tutorialStatusType EndTutorialTitle = TutorialData.tutorialStatusType.TutorialCompleteScreen1;
	}
}
