/*
 * Defines negative marker numbers that stand in place of avatar ids for a selection mode, and
 * converts them back to GetAvatarIdType.
 */
namespace Valdezo.Avatar.AvatarBehaviourConditionModule
{
	public class GetAvatarIdTypeNumber
	{
		/// <summary>
		/// Returned by the base module's helpers on failure.
		/// </summary>
		public static readonly int ERROR = -1;

		public static readonly int GetAvatarIdType_Number_Standard = -2;
		public static readonly int GetAvatarIdType_Number_StandardOrOther = -3;
		public static readonly int GetAvatarIdType_Number_Random = -4;

		/// <summary>
		/// Holds the three mode markers but not ERROR, so a membership test separates mode markers
		/// from real ids and from the error value.
		/// </summary>
		public static readonly System.Collections.Generic.List<int> GetAvatarIdTypeSpecialList = new System.Collections.Generic.List<int>()
		{
			GetAvatarIdType_Number_Standard,
			GetAvatarIdType_Number_StandardOrOther,
			GetAvatarIdType_Number_Random
		};

		public static GetAvatarIdType ConvertGetAvatarIdType(int number)
		{
			if (number == GetAvatarIdType_Number_Standard) return GetAvatarIdType.Standard;
			if (number == GetAvatarIdType_Number_StandardOrOther) return GetAvatarIdType.StandardOrOther;
			if (number == GetAvatarIdType_Number_Random) return GetAvatarIdType.Random;

			// ERROR, real avatar ids and any other number all map to Invalid.
			return GetAvatarIdType.Invalid;
		}
	}
}
