using Valdezo.Utility;
using System;
using System.Collections.Generic;

/// <summary>
/// 必要なソウル
/// </summary>
[Serializable]
public class NeedSoulList : BaseModel<NeedSoulList>
{
    /// <summary>
    /// ボーナスレート
    /// </summary>
    [UnityEngine.SerializeField]
    private int bonusRate;

    /// <summary>
    /// 必要なソウル
    /// </summary>
    [UnityEngine.SerializeField]
    private int needSoul;

    /// <summary>
    /// コンストラクタ
    /// </summary>
    /// <param name="param">パース対象のデータ</param>
    public NeedSoulList(Dictionary<object, object> param = null)
    {
        // A null map leaves the rate and the cost at zero.
        if (param == null)
            return;

        // Keys are decoded and passed to SetProperty along with their raw values.
        foreach (var item in param)
        {
            //パラメータ名取得
            string key = ConvertUtility.ConvertByteToStringEncode(item.Key as byte[]);
            //値格納
            SetProperty(key, item.Value);
        }
    }

    /// <summary>
    /// ボーナスレート
    /// </summary>
    public int BonusRate
    {
        // The units of the rate are not changed here.
        get { return bonusRate; }
        set { bonusRate = value; }
    }

    /// <summary>
    /// 必要なソウル
    /// </summary>
    public int NeedSoul
    {
        get { return needSoul; }
        set { needSoul = value; }
    }
}
