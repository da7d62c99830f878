/*
 * Holds one music of the day, copied from a server map whose byte-array keys are turned into
 * strings and handed with their values to SetProperty from BaseModel.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using Valdezo.Utility;

/// <summary>
/// A music of the day.
/// </summary>
[Serializable]
public class DailyMusicInfo : BaseModel<DailyMusicInfo>
{
    #region Variable
    [SerializeField]
    private int dailyId;
    [SerializeField]
    private int musicId;
    [SerializeField]
    private int difficulty;
    #endregion Variable

    public DailyMusicInfo(Dictionary<object, object> param = null)
    {
        // With a null map DailyId, MusicId and Difficulty all stay 0.
        if (param == null) return;
        foreach (var pair in param)
        {
            var key = ConvertUtility.ConvertByteToStringEncode(pair.Key as byte[]);
            // Keys the map lacks leave their field unchanged.
            SetProperty(key, pair.Value);
        }
    }

    public int DailyId
    {
        set { dailyId = value; }
        get { return dailyId; }
    }
    public int MusicId
    {
        set { musicId = value; }
        get { return musicId; }
    }
    public int Difficulty
    {
        set { difficulty = value; }
        get { return difficulty; }
    }
}
