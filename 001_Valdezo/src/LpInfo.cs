using Valdezo.Utility;
using System;
using System.Collections.Generic;

/// <summary>
/// LPデータ
/// </summary>
[Serializable]
public class LpInfo : BaseModel<LpInfo>
{
    /// <summary>
    /// LP
    /// </summary>
    [UnityEngine.SerializeField]
    private int lp;

    /// <summary>
    /// LP上限
    /// </summary>
    [UnityEngine.SerializeField]
    private int lpMax;

    /// <summary>
    /// 次回LP更新時間
    /// </summary>
    [UnityEngine.SerializeField]
    private int lpUpdate;

    /// <summary>
    /// LP回復最終時刻
    /// </summary>
    [UnityEngine.SerializeField]
    private int lpRecoveryLast;

    /// <summary>
    /// コンストラクタ
    /// </summary>
    /// <param name="param">パース対象のデータ</param>
    public LpInfo(Dictionary<object, object> param = null)
    {
        // A null map leaves every field at its default, so callers get zero stamina rather than an
        // exception.
        if (param == null)
            return;

        // Keys arrive as byte arrays and are turned into names before SetProperty matches them to
        // a member; keys it does not recognise are passed on to SetProperty like any other.
        foreach (var item in param)
        {
            //パラメータ名取得
            string key = ConvertUtility.ConvertByteToStringEncode(item.Key as byte[]);
            //値格納
            SetProperty(key, item.Value);
        }
    }

    /// <summary>
    /// LP
    /// </summary>
    public int Lp
    {
        // The value is returned as stored; nothing here holds it at or below LpMax.
        get { return lp; }
        set { lp = value; }
    }

    /// <summary>
    /// LP最大
    /// </summary>
    public int LpMax
    {
        get { return lpMax; }
        set { lpMax = value; }
    }

    /// <summary>
    /// 次回LP更新時間
    /// </summary>
    public int LpUpdate
    {
        // The time units come from the server and are not converted here.
        get { return lpUpdate; }
        set { lpUpdate = value; }
    }

    /// <summary>
    /// 最終LP回復時間
    /// </summary>
    public int LpRecoveryLast 
    {
        get { return lpRecoveryLast; }
        set { lpRecoveryLast = value; }
    }
}
