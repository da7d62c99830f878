using System;
using System.Collections.Generic;
using UnityEngine;
using Valdezo.Utility;

/// <summary>
/// プレイヤー情報
/// </summary>
[System.Serializable]
public class PlayerInfo : BaseModel<PlayerInfo>
{
	/// <summary>
	/// コンストラクタ
	/// </summary>
	/// <param name="param">初期化データ</param>
	public PlayerInfo(Dictionary<object, object> param = null)
	{
		// A null param leaves every int at 0, IsRepayment false and the three ID strings null.
		if (param == null)
		{
			return;
		}
		foreach (var data in param)
		{
			// Every key goes to SetProperty with its raw value. Unlike MissionRewardInfo, no key
			// is rebuilt into a nested model here.
			var keyString = ConvertUtility.ConvertByteToStringEncode(data.Key as byte[]);
			SetProperty(keyString, data.Value);
		}
	}

	/// <summary> レベル </summary>
	[SerializeField]
	private int level;
	/// <summary> 経験値 </summary>
	[SerializeField]
	private int exp;
	/// <summary> LP </summary>
	[SerializeField]
	private int lp;
	/// <summary> LP最大値 </summary>
	[SerializeField]
	private int lpMax;
	/// <summary> LP回復量の時間更新 </summary>
	[SerializeField]
	private int lpUpdate;
	/// <summary> LP回復量の最終時間 </summary>
	[SerializeField]
	private int lpRecoveryLast;
	/// <summary> メダル所持数 </summary>
	[SerializeField]
	private int galCount;
	/// <summary> ガシャポイント </summary>
	[SerializeField]
	private int gachaPoint;
	/// <summary> 持てる友達上限数 </summary>
	[SerializeField]
	private int friendCount;
	/// <summary> 友達申請の所持上限数 </summary>
	[SerializeField]
	private int friendLimit;
	/// <summary> 持てるカード上限数 </summary>
	[SerializeField]
	private int cardCount;
	/// <summary> カードの所持上限数 </summary>
	[SerializeField]
	private int cardLimit;
	/// <summary> 持てるコスチューム上限数 </summary>
	[SerializeField]
	private int costumeCount;
	/// <summary> コスチュームの所持上限数 </summary>
	[SerializeField]
	private int costumeLimit;
	/// <summary> 累積ログイン日数 </summary>
	[SerializeField]
	private int loginAccumCount;
	/// <summary> 連続ログイン日数 </summary>
	[SerializeField]
	private int loginContinueCount;
	/// <summary> 固定化しているアバターID </summary>
	[SerializeField]
	private string favoritePlayerAvatarId;
	/// <summary> アクティブなアバターID </summary>
	[SerializeField]
	private string activePlayerAvatarId;
	/// <summary> リーダーカードID </summary>
	[SerializeField]
	private string leadPlayerCardId;
	/// <summary> アバター招待上限数 </summary>
	[SerializeField]
	private int avatarInviteCount;
	/// <summary> アバター招待の所持上限数 </summary>
	[SerializeField]
	private int avatarInviteLimit;
	/// <summary> ギフトボックスの中身の総数 </summary>
	[SerializeField]
	private int giftCount;
	/// <summary> 開催中イベントの獲得ポイント総数 </summary>
	[SerializeField]
	private int eventTotalPoint;
	/// <summary> 復帰者の場合はtrue </summary>
	[SerializeField]
	private bool isRepayment;

	/// <summary> レベル </summary>
	public int Level
	{
		set { this.level = value; }
		get { return this.level; }
	}

	/// <summary> 経験値 </summary>
	public int Exp
	{
		set { this.exp = value; }
		get { return this.exp; }
	}

	/// <summary> LP </summary>
	public int Lp
	{
		// Lp, LpMax, LpUpdate and LpRecoveryLast share their names with the fields of PlayerLp.
		// Each class holds its own copy, and nothing here keeps the two in step.
		set { this.lp = value; }
		get { return this.lp; }
	}

	/// <summary> LP最大値 </summary>
	public int LpMax
	{
		set { this.lpMax = value; }
		get { return this.lpMax; }
	}

	/// <summary> LP回復量の時間更新 </summary>
	public int LpUpdate
	{
		set { this.lpUpdate = value; }
		get { return this.lpUpdate; }
	}

	/// <summary> LP回復量の最終時間 </summary>
	public int LpRecoveryLast
	{
		set { this.lpRecoveryLast = value; }
		get { return this.lpRecoveryLast; }
	}

	/// <summary> メダル所持数 </summary>
	public int GalCount
	{
		// GalCount here is the amount held. PlayerRoseInfo has a GalCount of the same name that
		// holds a maximum instead.
		set { this.galCount = value; }
		get { return this.galCount; }
	}

	/// <summary> ガシャポイント </summary>
	public int GachaPoint
	{
		set { this.gachaPoint = value; }
		get { return this.gachaPoint; }
	}

	/// <summary> 持てる友達上限数 </summary>
	public int FriendCount
	{
		set { this.friendCount = value; }
		get { return this.friendCount; }
	}

	/// <summary> 友達申請の所持上限数 </summary>
	public int FriendLimit
	{
		set { this.friendLimit = value; }
		get { return this.friendLimit; }
	}

	/// <summary> 持てるカード上限数 </summary>
	public int CardCount
	{
		set { this.cardCount = value; }
		get { return this.cardCount; }
	}

	/// <summary> カードの所持上限数 </summary>
	public int CardLimit
	{
		set { this.cardLimit = value; }
		get { return this.cardLimit; }
	}

	/// <summary> コスチュームの所持上限数 </summary>
	public int CostumeLimit
	{
		// CostumeLimit is declared before CostumeCount, the reverse of the field order. The order
		// has no effect on behavior.
		set { this.costumeLimit = value; }
		get { return this.costumeLimit; }
	}

	/// <summary> 持てるコスチューム上限数 </summary>
	public int CostumeCount
	{
		set { this.costumeCount = value; }
		get { return this.costumeCount; }
	}

	/// <summary> 累積ログイン日数 </summary>
	public int LoginAccumCount
	{
		set { this.loginAccumCount = value; }
		get { return this.loginAccumCount; }
	}

	/// <summary> 連続ログイン日数 </summary>
	public int LoginContinueCount
	{
		set { this.loginContinueCount = value; }
		get { return this.loginContinueCount; }
	}

	/// <summary> 固定化しているアバターID </summary>
	public string FavoritePlayerAvatarId
	{
		// The avatar and card IDs here are strings, while CenterAvatarId in PlayerReplayData is an
		// int. They cannot be compared across the two models without conversion.
		set { this.favoritePlayerAvatarId = value; }
		get { return this.favoritePlayerAvatarId; }
	}

	/// <summary> アクティブなアバターID </summary>
	public string ActivePlayerAvatarId
	{
		set { this.activePlayerAvatarId = value; }
		get { return this.activePlayerAvatarId; }
	}

	/// <summary> リーダーカードID </summary>
	public string LeadPlayerCardId
	{
		set { this.leadPlayerCardId = value; }
		get { return this.leadPlayerCardId; }
	}

	/// <summary> アバター招待上限数 </summary>
	public int AvatarInviteCount
	{
		set { this.avatarInviteCount = value; }
		get { return this.avatarInviteCount; }
	}

	/// <summary> アバター招待の所持上限数 </summary>
	public int AvatarInviteLimit
	{
		set { this.avatarInviteLimit = value; }
		get { return this.avatarInviteLimit; }
	}

	/// <summary> ギフトボックスの中身の総数 </summary>
	public int GiftCount
	{
		set { this.giftCount = value; }
		get { return this.giftCount; }
	}

	/// <summary> 開催中イベントの獲得ポイント総数 </summary>
	public int EventTotalPoint
	{
		set { this.eventTotalPoint = value; }
		get { return this.eventTotalPoint; }
	}

	/// <summary> 復帰者の場合はtrue </summary>
	public bool IsRepayment
	{
		// IsRepayment is a real bool, whereas IsFullCombo and IsLock in PlayerReplayData are int
		// flags.
		set { this.isRepayment = value; }
		get { return this.isRepayment; }
	}
}
