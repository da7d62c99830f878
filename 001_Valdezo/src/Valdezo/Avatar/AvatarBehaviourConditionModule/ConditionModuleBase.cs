/*
 * Picks script ids and avatar ids for the condition modules that follow. Each concrete module is a
 * lazily created singleton of its own type; the getter builds it and calls Initalize before first
 * returning it. Subclasses declare their candidate ScriptIds and use the helpers here to ask
 * AvatarBehaviourManager about read state and to pick an id. An id can be chosen at random from
 * all candidates, at random from the unread ones, or as the first unread one in declared order.
 * Failure paths log and return GetAvatarIdTypeNumber.ERROR (-1) instead of throwing.
 */
using System;
using System.Collections.Generic;
using Valdezo.Data;
using Valdezo.Debug;
using UnityEngine;

namespace Valdezo.Avatar.AvatarBehaviourConditionModule
{
	/// <summary>
	/// ***ActionModuleの条件判定はここに集約させます***
	/// </summary>
	public abstract class ConditionModuleBase<T> : ConditionModuleImpl
		where T : ConditionModuleBase<T>, new()
	{
		private static T instance;
		public static T Instance
		{
			get
			{
				// Creation is not locked, and Initalize runs right after construction, so the
				// first caller gets an already initialised instance.
				if (instance == null)
				{
					instance = new T();
					instance.Initalize();
				}
				return instance;
			}
		}

		protected abstract int[] ScriptIds { get; }

		public abstract void Initalize();
		public abstract AvatarBehaviourPlayData Execute();
		public abstract void ResetConditionExecute();

		protected bool IsAllreadyReadScriptId(int scriptId)
		{
			return AvatarBehaviourManager.Instance.IsAllreadyReadScriptId(scriptId);
		}

		protected bool IsAllreadyReadScriptId(int scriptId, int id)
		{
			return AvatarBehaviourManager.Instance.IsAllreadyReadScriptId(scriptId, id);
		}

		protected bool IsReadAllScriptId()
		{
			bool result = true;

			// Stops at the first unread id; an empty ScriptIds array leaves result true.
			for (int i = 0; i < ScriptIds.Length; ++i)
			{
				if (!IsAllreadyReadScriptId(ScriptIds[i]))
				{
					result = false;
					break;
				}
			}

			return result;
		}

		private int GetRandomArray(int[] array)
		{
			// On an empty array this logs and returns ERROR (-1), so callers get a negative id
			// rather than an exception.
			if (array.Length == 0)
			{
				Log.Error("ScriptIds.Length equals 0");
				return GetAvatarIdTypeNumber.ERROR;
			}

			// Range(int, int) excludes the maximum: for a length of 3 the index is 0, 1 or 2.
			var random = UnityEngine.Random.Range(0, array.Length);
			return array[random];
		}

		protected int GetScriptIdRandom()
		{
			return GetRandomArray(ScriptIds);
		}

		private int[] GetNotReadScriptIds()
		{
			var result = new List<int>();

			for (int i = 0; i < ScriptIds.Length; ++i)
			{
				if (!IsAllreadyReadScriptId(ScriptIds[i]))
				{
					result.Add(ScriptIds[i]);
				}
			}

			return result.ToArray();
		}

		protected int GetScriptIdNotReadRandom()
		{
			// When every id is already read the unread array is empty, and GetRandomArray returns
			// ERROR.
			var notReadScriptIds = GetNotReadScriptIds();
			return GetRandomArray(notReadScriptIds);
		}

		protected int GetScriptIdNotReadFastDefinedOrder()
		{
			var notReadScriptIds = GetNotReadScriptIds();

			if (notReadScriptIds.Length <= 0)
			{
				Log.Error("GetScriptIdNotReadFastDefinedOrder, notReadScriptIds.Length <= 0");
				return GetAvatarIdTypeNumber.ERROR;
			}

			// GetNotReadScriptIds keeps ScriptIds order, so this is the earliest declared unread
			// id.
			return notReadScriptIds[0];
		}

		protected int GetAvatarId(GetAvatarIdType type)
		{
			// An empty avatar list is checked first, so even Standard returns ERROR in that case.
			if (DataManager.PlayerData.AvatarList.Count <= 0)
			{
				Log.Error("DataManager.PlayerData.AvatarList.Count <= 0, Invalid!!!");
				return GetAvatarIdTypeNumber.ERROR;
			}

			// Returns a negative marker from GetAvatarIdTypeNumber (-2 or -3), not an actual
			// avatar id; Random and any other type fall through to ERROR.
			if (type == GetAvatarIdType.Standard)
			{
				return GetAvatarIdTypeNumber.GetAvatarIdType_Number_Standard;
			}

			if (type == GetAvatarIdType.StandardOrOther)
			{
				return GetAvatarIdTypeNumber.GetAvatarIdType_Number_StandardOrOther;
			}

			return GetAvatarIdTypeNumber.ERROR;
		}
	}
}
