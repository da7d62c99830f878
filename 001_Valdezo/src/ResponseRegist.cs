/*
 * Holds the registration or account handover reply: client ID, player token, hash, invite code,
 * tutorial state and registration date. The constructor converts each byte-array key to a string
 * and forwards it, with the raw value, to the inherited SetProperty. No value is checked or
 * decoded here.
 */
using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// 登録・引継完了時のレスポンスを扱います.
/// </summary>
[System.Serializable]
public class ResponseRegist : BaseModel<ResponseRegist> 
{
	/// <summary>
	/// ユーザのクライアントID. 
	/// </summary>
	[SerializeField]
	private string clientId;
	
	/// <summary>
	/// ユーザのプレイヤートークン. 
	/// </summary>
	[SerializeField]
	private string playerToken;
	
	/// <summary>
	/// ユーザのハッシュ. 
	/// </summary>
	[SerializeField]
	private string hash;
	
	/// <summary>
	/// 招待者発行コード. 
	/// </summary>
	[SerializeField]
	private string inviteCode;
	
	/// <summary>
	/// チュートリアル状態ID　（左記一覧）
	/// </summary>
	[SerializeField]
	private int tutorialState;
	
	/// <summary>
	/// 登録日時.
	/// </summary>
	[SerializeField]
	private int resistDate;
	
	/// <summary>
	///
	/// ResponseRegistのコンストラクタ
	///
	/// </summary>
	public ResponseRegist( Dictionary<object, object> param = null)
	{
		// A null map leaves every string null and both ints 0, so a caller cannot tell a missing
		// reply from a tutorial state of 0.
		if (param == null)
		{
			return;
		}

		foreach (var p in param)
		{
			var key = Valdezo.Utility.ConvertUtility.ConvertByteToStringEncode(p.Key as byte[]);
			var val = p.Value;

			SetProperty(key, val);
		}
	}		
	
	public string ClientId
	{
		get
		{
			return this.clientId;
		}
		
		set
		{
			this.clientId = value;
		}
	}
	
	public string PlayerToken
	{
		get
		{
			return this.playerToken;
		}
		
		set
		{
			this.playerToken = value;
		}
	}
	
	public string Hash
	{
		get
		{
			return this.hash;
		}
		
		set
		{
			this.hash = value;
		}
	}
	
	public string InviteCode
	{
		get
		{
			return this.inviteCode;
		}
		
		set
		{
			this.inviteCode = value;
		}
	}
	
	public int TutorialState
	{
		get
		{
			return this.tutorialState;
		}
		
		set
		{
			this.tutorialState = value;
		}
	}
	
	/// <summary>
	/// The registration date is held as an int, not as a date string like the notice dates in the
	/// purchase replies.
	/// </summary>
	public int ResistDate
	{
		get
		{
			return this.resistDate;
		}
		
		set
		{
			this.resistDate = value;
		}
	}
	
}
