using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The player's results for one music and difficulty: the same row the soul event sends, plus the
/// stage flags.
/// </summary>
[Serializable]
public class StageInfo : ValdezoEventPlayerStageInfo
{
    /// <summary>
    /// The value the count fields hold once a stage has reached them.
    /// </summary>
    public enum Flag
    {
        False = 0,
        True = 1,
    }

    [SerializeField]
    private int replayPermit;

    public StageInfo(Dictionary<object, object> param = null) : base(param)
    {
    }

    public int ReplayPermit
    {
        set { replayPermit = value; }
        get { return replayPermit; }
    }
}
