using Valdezo.Utility;
using System;
using System.Collections.Generic;

/// <summary>
/// 歌詞リストのデータ
/// </summary>
[Serializable]
public class LyricsList : BaseModel<LyricsList>
{
    /// <summary>
    /// 歌詞表示開始時間
    /// </summary>
    [UnityEngine.SerializeField]
    private int startTime;

    /// <summary>
    /// 歌詞表示終了時間
    /// </summary>
    [UnityEngine.SerializeField]
    private int endTime;

    /// <summary>
    /// 歌詞
    /// </summary>
    [UnityEngine.SerializeField]
    private string lyrics;

    /// <summary>
    /// コンストラクタ
    /// </summary>
    /// <param name="param">パース対象のデータ</param>
    public LyricsList(Dictionary<object, object> param = null)
    {
        // A null map gives a line with zero start and end times and null text.
        if (param == null)
            return;

        // Each key is decoded from bytes and handed to SetProperty, so entries depend on server
        // names matching the property names.
        foreach (var item in param)
        {
            //パラメータ名取得
            string key = ConvertUtility.ConvertByteToStringEncode(item.Key as byte[]);
            //値格納
            SetProperty(key, item.Value);
        }
    }

    /// <summary>
    /// 開始時間
    /// </summary>
    public int StartTime
    {
        // No check keeps StartTime at or below EndTime.
        get { return startTime; }
        set { startTime = value; }
    }

    /// <summary>
    /// 終了時間
    /// </summary>
    public int EndTime
    {
        get { return endTime; }
        set { endTime = value; }
    }

    /// <summary>
    /// 歌詞
    /// </summary>
    public string Lyrics
    {
        get { return lyrics; }
        set { lyrics = value; }
    }
}
