/*
 * Flags that some avatar has recently set a high score. SetHighScoreData records that avatar's id,
 * increments a counter and saves preferences. Judgment is true while the stored id is positive,
 * and SetHighScoreFlagDown clears the id to 0.
 */
using Valdezo.Data;

namespace Valdezo.Avatar.AvatarBehaviourCondition {
	public class ConditionHighScore : ConditionBase<ConditionHighScore>
	{
		public ConditionHighScore() {}
		public override void Initalize ()
		{
		}
		protected override bool Judgment (int conditionOption)
		{
			bool result = false;
			if ( DataManager.UserPreference.AvatarBehaviourLatestHighScoreUpdateAvatarId > 0 )
			{
				result = true;
			}
			return result;
		}
		protected override bool  Valid ( int conditionOption  )
		{
			return true;
		}
		public void SetHighScoreData( int gotHighScoreAvatarId )
		{
			DataManager.UserPreference.AvatarBehaviourLatestHighScoreUpdateAvatarId = gotHighScoreAvatarId;
            DataManager.UserPreference.AvatarBehaviourLatestHighScoreUpdateCount += 1;
            Valdezo.Utility.UserPreferenceUtility.Save( DataManager.UserPreference );
		}
		public void SetHighScoreFlagDown()
		{
			// Only the in-memory value is reset here; no save follows.
			DataManager.UserPreference.AvatarBehaviourLatestHighScoreUpdateAvatarId = 0;
		}
	}
}
