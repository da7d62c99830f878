/*
 * Holds one line to play: its script id, its avatar, and a per-line Id used for duplicate checks
 * and seen flags.
 */
using System;
using UnityEngine;
using Valdezo.Debug;

namespace Valdezo.Avatar
{
	[Serializable]
	public class AvatarBehaviourPlayData
	{
		[SerializeField]
		public int ScriptId;
		[SerializeField]
		public int AvatarId;
		[SerializeField]
		public int Id;

		public Action playEndCallBack; // last line call back block

		public AvatarBehaviourPlayData(int scriptId, int avatarId, int id = -1){
		
			ScriptId = scriptId;
			AvatarId = avatarId;
			
			// Leaving id at -1 makes Id equal avatarId, so (10, 4) gives Id 4.
			if (id == -1) {
				Id = avatarId;
			} else {
				Id = id;
			}

		}

		/// <summary>
		/// Valid this instance.
		/// </summary>
		public bool Valid()
		{
			if (ScriptId <= 0) {
				Log.Error ("ScriptId <= 0");
				return false;
			}
			if (Id <= 0) {
				Log.Error ("Id <= 0");
				return false;
			}

			return true;
		}
	}
}
