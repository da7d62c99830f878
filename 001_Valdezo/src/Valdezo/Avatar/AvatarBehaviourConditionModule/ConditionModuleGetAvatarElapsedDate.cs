/*
 * Returns at most one elapsed-date milestone script per daily period, shared across all avatars.
 * Execute compares the stored last-play time with today's daily base date and returns null on a
 * match. Otherwise it walks avatars in standard order and calls Judge on
 * ConditionGetAvatarElapsedDate for each. It then reads AvatarId and ElapsedDate back from that
 * singleton and maps the day count to a script. On the first match it stores the current time,
 * which blocks later calls in the same period.
 */
using System;
using Valdezo.Avatar.AvatarBehaviourCondition;
using Valdezo.Data;
using Valdezo.Debug;
using Valdezo.Utility;

namespace Valdezo.Avatar.AvatarBehaviourConditionModule
{
	public class ConditionModuleGetAvatarElapsedDate : ConditionModuleBase<ConditionModuleGetAvatarElapsedDate>
	{
		protected override int[] ScriptIds
		{
			get
			{
				return new int[] {
					AvatarBehaviourConst.Script_14,
					AvatarBehaviourConst.Script_15,
					AvatarBehaviourConst.Script_16,
					AvatarBehaviourConst.Script_17,
					AvatarBehaviourConst.Script_18,
					AvatarBehaviourConst.Script_19,
					AvatarBehaviourConst.Script_20,
					AvatarBehaviourConst.Script_21,
					AvatarBehaviourConst.Script_22,
					AvatarBehaviourConst.Script_23,
					AvatarBehaviourConst.Script_24,
				};
			}
		}

		public override void Initalize()
		{

		}

		public override AvatarBehaviourPlayData Execute()
		{
			if(IsAnybodyReadToday())
			{
				return null;
			}

			var playerAvatarInfoList = AvatarBehaviourManager.Instance.GetPlayerAvatarInfoListStandardOrder();

			foreach(var data in playerAvatarInfoList) {
				if(ConditionGetAvatarElapsedDate.Instance.Judge(data.MasterAvatar.Avatar_id)) {
					// AvatarId and ElapsedDate are read from the condition singleton after Judge;
					// this comparison stops values that belong to another avatar from being used,
					// and logs when they differ.
					if(ConditionGetAvatarElapsedDate.Instance.AvatarId == data.MasterAvatar.Avatar_id) {
						var elapsedDate = ConditionGetAvatarElapsedDate.Instance.ElapsedDate;
						var scriptId = GetScriptIdByElapsedDate(elapsedDate);
						// A day count with no milestone maps to 0, and the loop moves on to the
						// next avatar.
						if(scriptId != 0)
						{
							// Recorded before returning, so a later call in the same daily period
							// stops at IsAnybodyReadToday.
							AnybodyRead();
							return new AvatarBehaviourPlayData(scriptId, data.MasterAvatar.Avatar_id);
						}
					} else {
						Log.Error("judge avatar data is not find...");
					}
				} else {
					Log.Error("judge failed...");
				}
			}

			return null;
		}

		public override void ResetConditionExecute()
		{

		}

		private void AnybodyRead()
		{
			var nowTime = TimeUtility.GetValdezoNowDateTimeOffset();
			DataManager.UserPreference.AvatarBehaviourGetAvatarElapsedLastPlayUnixDatetime = nowTime.GetUnixTime();
		}

		private bool IsAnybodyReadToday()
		{
			// The stored Unix time becomes a DateTimeOffset and is shifted to the game's daily
			// base. It is then compared by year, month and day with today's daily base date.
			var lastSave = new DateTimeOffset();
			lastSave = lastSave.SetUnixTime(DataManager.UserPreference.AvatarBehaviourGetAvatarElapsedLastPlayUnixDatetime);
			lastSave = lastSave.ToGetValdezoDailyBaseTimeOffset();
			var now = TimeUtility.GetValdezoDailyBaseDateTimeOffset();
			return lastSave.EqualYMD(now);
		}

		private int GetScriptIdByElapsedDate(int elapsedDate)
		{
			// Only exact counts match: 1 to 7, 14, 30, 90 and 365. For example, day 8 returns 0.
			if (elapsedDate == 1)
			{
				return AvatarBehaviourConst.Script_14;
			}
			else if (elapsedDate == 2)
			{
				return AvatarBehaviourConst.Script_15;
			}
			else if (elapsedDate == 3)
			{
				return AvatarBehaviourConst.Script_16;
			}
			else if (elapsedDate == 4)
			{
				return AvatarBehaviourConst.Script_17;
			}
			else if (elapsedDate == 5)
			{
				return AvatarBehaviourConst.Script_18;
			}
			else if (elapsedDate == 6)
			{
				return AvatarBehaviourConst.Script_19;
			}
			else if (elapsedDate == 7)
			{
				return AvatarBehaviourConst.Script_20;
			}
			else if (elapsedDate == 14)
			{
				return AvatarBehaviourConst.Script_21;
			}
			else if (elapsedDate == 30)
			{
				return AvatarBehaviourConst.Script_22;
			}
			else if (elapsedDate == 90)
			{
				return AvatarBehaviourConst.Script_23;
			}
			else if (elapsedDate == 365)
			{
				return AvatarBehaviourConst.Script_24;
			}

			return 0;
		}
	}
}
