using Valdezo.Utility;
using System;
using System.Collections.Generic;

/// <summary>
/// ミッション進捗情報
/// </summary>
[Serializable]
public class MissionProgressInfo : BaseModel<MissionProgressInfo>
{
    /// <summary>
    /// ミッションID
    /// </summary>
    [UnityEngine.SerializeField]
    private int missionId;

    /// <summary>
    /// 進捗
    /// </summary>
    [UnityEngine.SerializeField]
    private int progress;
    
    /// <summary>
    /// 最大進捗
    /// </summary>
    [UnityEngine.SerializeField]
    private int maxProgress;

    /// <summary>
    /// コンストラクタ
    /// </summary>
    /// <param name="param">パース対象のデータ</param>
    public MissionProgressInfo(Dictionary<object, object> param = null)
    {
        // A null map gives mission id zero with zero progress and zero maximum.
        if (param == null)
            return;

        // Every server key goes straight to SetProperty with its raw value.
        foreach (var item in param)
        {
            //パラメータ名取得
            string key = ConvertUtility.ConvertByteToStringEncode(item.Key as byte[]);
            //値格納
            SetProperty(key, item.Value);
        }
    }

    /// <summary>
    /// ミッション
    /// </summary>
    public int MissionId
    {
        get { return missionId; }
        set { missionId = value; }
    }

    /// <summary>
    /// 進捗
    /// </summary>
    public int Progress
    {
        // Progress is not clamped to MaxProgress here.
        get { return progress; }
        set { progress = value; }
    }
    
    /// <summary>
    /// 最大進捗
    /// </summary>
    public int MaxProgress
    {
        get { return maxProgress; }
        set { maxProgress = value; }
    }
}
