/*
 * Pairs an avatar's voice data with a list of library entries. Each getter creates the missing
 * object once and stores it in the field, so later reads share that instance and changes to it
 * persist.
 */
using System;
using System.Collections.Generic;

[Serializable]
public class PlayerAvatarVoiceInfo
{
	public AvatarVoiceInfo AvatarVoiceInfo
	{
		get
		{
			if (this.avatarVoiceInfo == null)
			{
				this.avatarVoiceInfo = new AvatarVoiceInfo(null);
			}
			return this.avatarVoiceInfo;
		}
		set
		{
			this.avatarVoiceInfo = value;
		}
	}

	public List<MasterAvatarLibrary> MasterAvatarLibrary
	{
		get
		{
			if (this.masterAvatarLibrary == null)
			{
				this.masterAvatarLibrary = new List<MasterAvatarLibrary>();
			}
			return this.masterAvatarLibrary;
		}
		set
		{
			this.masterAvatarLibrary = value;
		}
	}

	[UnityEngine.SerializeField]
	private AvatarVoiceInfo avatarVoiceInfo;

	[UnityEngine.SerializeField]
	private List<MasterAvatarLibrary> masterAvatarLibrary;
}
