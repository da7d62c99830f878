using System;
using System.Collections.Generic;
using UnityEngine;
using Valdezo.Utility;

/// <summary>
/// The ghost event the player is in: the challenge, the points held per stage and the rival's
/// replay.
/// </summary>
[Serializable]
public class EventGhostInfo : EventInfoBase
{
    [SerializeField] private int challengeId;
    [SerializeField] private List<int> holdPoints = new List<int>();
    [SerializeField] private GhostData ghostData;

    public EventGhostInfo(Dictionary<object, object> param = null) : base(null)
    {
        if (param == null) return;
        foreach (var pair in param)
        {
            var key = ConvertUtility.ConvertByteToStringEncode(pair.Key as byte[]);
            if (key == "HoldPoints")
            {
                var list = new List<int>();
                foreach (var d in pair.Value as object[])
                {
                    list.Add(Convert.ToInt32(d));
                }
                SetProperty(key, list);
            }
            else
            {
                SetProperty(key, pair.Value);
            }
        }
    }

    public int ChallengeId
    {
        get { return challengeId; }
        set { challengeId = value; }
    }

    public List<int> HoldPoints
    {
        get { return holdPoints; }
        set { holdPoints = value; }
    }

    /// <summary>
    /// The rival's replay, decoded from the data the server sends.
    /// </summary>
    public GhostData GhostData
    {
        get { return ghostData; }
        set { ghostData = value; }
    }
}
