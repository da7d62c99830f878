using System;
using System.Collections.Generic;
using UnityEngine;
using Valdezo.Utility;

/// <summary>
/// バラのプレイヤー
/// </summary>
[Serializable]
public class PlayerRoseInfo : BaseModel<PlayerRoseInfo>
{
    /// <summary>
    /// コンストラクタ
    /// </summary>
    public PlayerRoseInfo(Dictionary<object, object> param = null)
    {
        // A null param leaves every value at 0.
        if (param == null)
        {
            return;
        }
        foreach (var value in param)
        {
            var keyString = ConvertUtility.ConvertByteToStringEncode(value.Key as byte[]);
            SetProperty(keyString, value.Value);
        }
    }

    /// <summary> レベル </summary>
    [SerializeField] private int level;
    /// <summary> 経験値 </summary>
    [SerializeField] private int exp;
    /// <summary> 最大のLP </summary>
    [SerializeField] private int lpMax;
    /// <summary> 友達申請の所持上限数 </summary>
    [SerializeField] private int friendLimit;
    /// <summary> アバター招待の所持上限数 </summary>
    [SerializeField] private int avatarInviteLimit;
    /// <summary> ガル商GALCTで取得出来る最大の所持数 </summary>
    [SerializeField] private int galCount;
    /// <summary> ガシャポイント最大値 </summary>
    [SerializeField] private int gachaPoint;
    /// <summary> プレミアム会員の場合の経験値加算(百分率で設定) </summary>
    [SerializeField] private int bounusExp;
    /// <summary> プレミアム会員の場合のGAL加算(百分率で設定) </summary>
    [SerializeField] private int bounusGal;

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

    /// <summary> 最大のLP </summary>
    public int LpMax
    {
        // LpMax shares its name with PlayerInfo.LpMax and PlayerLp.LpMax, but each model holds its
        // own copy.
        set { this.lpMax = value; }
        get { return this.lpMax; }
    }

    /// <summary> 友達申請の所持上限数 </summary>
    public int FriendLimit
    {
        set { this.friendLimit = value; }
        get { return this.friendLimit; }
    }

    /// <summary> アバター招待の所持上限数 </summary>
    public int AvatarInviteLimit
    {
        set { this.avatarInviteLimit = value; }
        get { return this.avatarInviteLimit; }
    }

    /// <summary> ガル商GALCTで取得出来る最大の所持数 </summary>
    public int GalCount
    {
        // GalCount here is a maximum, while PlayerInfo.GalCount is the amount held. The name is
        // the same, but the meaning differs.
        set { this.galCount = value; }
        get { return this.galCount; }
    }

    /// <summary> ガシャポイント最大値 </summary>
    public int GachaPoint
    {
        set { this.gachaPoint = value; }
        get { return this.gachaPoint; }
    }

    /// <summary> プレミアム会員の場合の経験値加算(百分率で設定) </summary>
    public int BounusExp
    {
        // BounusExp is a percentage: 10 means 10% added, so 200 experience gains 20 more.
        set { this.bounusExp = value; }
        get { return this.bounusExp; }
    }

    /// <summary> プレミアム会員の場合のGAL加算(百分率で設定) </summary>
    public int BounusGal
    {
        // BounusGal works the same way on GAL: 25 on 400 GAL adds 100.
        set { this.bounusGal = value; }
        get { return this.bounusGal; }
    }
}
