/*
 * Builds the reply for viewing another user's profile from a decoded map whose keys arrive as byte
 * arrays. Each key is converted to a string, and every value, whatever its key, is wrapped in a
 * GuestProfileInfo before going to the inherited SetProperty.
 */
using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// プロフィール参照時のレスポンスを扱います.
/// </summary>
[System.Serializable]
public class ResponseProfileOther : BaseModel<ResponseProfileOther>
{
	/// <summary>
	/// ユーザのゲストプロファイル情報.
	/// </summary>
	[SerializeField]
	private GuestProfileInfo guestProfile;
	
	
	public ResponseProfileOther( Dictionary<object, object> param = null)
	{
		// With no map the constructor returns at once, so GuestProfile stays null.
		if (param == null)
		{
			return;
		}

		foreach (var p in param)
		{
			var key = Valdezo.Utility.ConvertUtility.ConvertByteToStringEncode(p.Key as byte[]);
			var val = new GuestProfileInfo(p.Value as Dictionary<object, object>);

			SetProperty(key, val);
		}
	}		
	
	public GuestProfileInfo GuestProfile
	{
		get
		{
			return this.guestProfile;
		}
		
		set
		{
			this.guestProfile = value;
		}
	}
}
