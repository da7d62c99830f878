/*
 * Computes how many whole days have passed since the player acquired a given avatar. It leaves the
 * answer in the public ElapsedDate and AvatarId fields for the caller to read after Judge.
 * Judgment looks the avatar up by master id, truncates both the acquisition time and the daily
 * base now to midnight, and returns true whenever the avatar exists.
 */
using System;
using Valdezo.Utility;
using Valdezo.Data;

namespace Valdezo.Avatar.AvatarBehaviourCondition {
	public class ConditionGetAvatarElapsedDate : ConditionBase<ConditionGetAvatarElapsedDate>
	{
		public int ElapsedDate;
		public int AvatarId;
		public ConditionGetAvatarElapsedDate() {}
		public override void Initalize ()
		{
		}

		protected override bool Judgment ( int conditionOption )
		{
			// Both fields are reset first, so a missing avatar leaves them at 0.
			ElapsedDate = 0;
			AvatarId = 0;
			PlayerAvatarInfo targetPlayerAvatarInfo = DataManager.PlayerData.AvatarList.Find( (PlayerAvatarInfo obj) => obj.MasterAvatar.Avatar_id == conditionOption );
			if ( targetPlayerAvatarInfo == null ){
				Debug.Log.Error( "targetPlayerAvatarInfo is null !?" );
				return false;
			}
			DateTimeOffset acquisitionDate = new DateTimeOffset();
			acquisitionDate = acquisitionDate.SetUnixTime( targetPlayerAvatarInfo.AvatarInfo.GetTime );
			acquisitionDate = acquisitionDate.ToGetValdezoDailyBaseTimeOffset();
			acquisitionDate = acquisitionDate.TruncationTime();

			DateTimeOffset date = TimeUtility.GetValdezoDailyBaseDateTimeOffset();
			date = date.TruncationTime();

			ElapsedDate = 0;
			// For example, an avatar acquired on the 1st and judged on the 4th gives 3.
			TimeSpan elapsed = date - acquisitionDate;
			ElapsedDate = elapsed.Days;
			AvatarId = conditionOption;
			return true;
		}
		
		protected override bool  Valid ( int conditionOption  )
		{
			if ( conditionOption <= 0 )
			{
				Debug.Log.Error( "conditionOption <= 0, please set AvatarId" );
			}
			return true;
		}
	}
}
