/*
 * Tracks, per avatar, when the player last talked to it, and judges whether that talk is at least
 * three days old. SaveLastTalk finds or creates the avatar's AvatarBehaviourLastTalkData entry in
 * user preferences, stamps the current project time as Unix time, and saves the preferences.
 * Judgment reads that same entry back, converts the stamp to the project time zone, and compares
 * it with now.
 */
using System;
using Valdezo.Data;
using Valdezo.Utility;

namespace Valdezo.Avatar.AvatarBehaviourCondition {
	public class ConditionAvatarTalkDayAfter : ConditionBase<ConditionAvatarTalkDayAfter>
	{
		public ConditionAvatarTalkDayAfter() {}
		public override void Initalize ()
		{
		}
		/// <summary>
		/// Judgment the specified conditionOption.
		/// </summary>
		/// <param name="conditionOption">Avatar Id</param>
		protected override bool Judgment (int conditionOption)
		{
			bool answer = false;
			AvatarBehaviourLastTalkData avatarBehaviourLastTalkData = DataManager.UserPreference.AvatarBehaviourLastTalkDataList.Find( (AvatarBehaviourLastTalkData obj) => obj.AvatarId == conditionOption );
			// An avatar with no stored entry, or with a stamp of zero or less, counts as never
			// talked to, so the condition is false.
			if ( avatarBehaviourLastTalkData == null )
			{
				return false;	
			}
			if ( avatarBehaviourLastTalkData.time <= 0 )
			{
				return false;
			}
			DateTimeOffset lastTimeDate = new DateTimeOffset();
			lastTimeDate = lastTimeDate.SetUnixTime( avatarBehaviourLastTalkData.time );
			lastTimeDate = lastTimeDate.ToProjectTimeZone();
			DateTimeOffset date = TimeUtility.GetValdezoNowDateTimeOffset();
			// The three-day threshold is applied by IsOrMoreBeforeDay against the converted stamp.
			if ( date.IsOrMoreBeforeDay( lastTimeDate , 3 ) )
			{
				answer = true;
			}

			return answer;
		}
		protected override bool  Valid ( int conditionOption )
		{
			if ( conditionOption <= 0 )
			{
				Debug.Log.Error( "conditionOptions less than 0." );
				return false;
			}
			return true;
		}

		public void SaveLastTalk( int avatarId  )
		{
			AvatarBehaviourLastTalkData avatarBehaviourLastTalkData = DataManager.UserPreference.AvatarBehaviourLastTalkDataList.Find( (AvatarBehaviourLastTalkData obj) => obj.AvatarId == avatarId );
			if ( avatarBehaviourLastTalkData == null )
			{
				// A new entry starts at time 0, which Judgment treats as never talked, until the
				// stamp below overwrites it.
				avatarBehaviourLastTalkData = new AvatarBehaviourLastTalkData( avatarId , 0 );
				DataManager.UserPreference.AvatarBehaviourLastTalkDataList.Add( avatarBehaviourLastTalkData );
			}
			DateTimeOffset date = TimeUtility.GetValdezoNowDateTimeOffset();
			avatarBehaviourLastTalkData.time = date.GetUnixTime();
			UserPreferenceUtility.Save( DataManager.UserPreference);
		}
	}
}
