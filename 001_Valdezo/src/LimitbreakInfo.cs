/*
 * Holds the two resource amounts a limit break consumes. They are read from a decoded server map
 * whose byte-array keys are converted to strings with ConvertUtility and passed, with their raw
 * values, to SetProperty from BaseModel.
 */
using System;
using System.Collections.Generic;
using Valdezo.Utility;

/// <summary>
/// 限界突破で消費するリソースの情報
/// </summary>
[Serializable]
public class LimitbreakInfo : BaseModel<LimitbreakInfo>
{
    //天城精酒の消費量
    [UnityEngine.SerializeField]
    private int useGal;
    //探索竜玉の消費量
    [UnityEngine.SerializeField]
    private int roseLimit;


    /// <summary>
    /// コンストラクタ。
    /// </summary>
    public LimitbreakInfo(Dictionary<object, object> param = null) 
    {
        // A null map leaves both amounts at 0.
        if (param == null)
            return ;

        foreach (KeyValuePair<object,object> pair in param)
        {
            string key = ConvertUtility.ConvertByteToStringEncode(pair.Key as byte[]);
            SetProperty(key, pair.Value);
        }
    } 

  /// <summary>
    ///天城精酒の消費量を取得・設定する
    /// </summary>
    public int UseGal
    {
        get { return this.useGal; }
        set { this.useGal = value; }
    }

  /// <summary>
    ///探索竜玉の消費量を取得・設定する
    /// </summary>
    public int RoseLimit
    {
        get { return this.roseLimit; }
        set { this.roseLimit = value; }
    }
}
