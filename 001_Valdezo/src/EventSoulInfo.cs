using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The soul event the player is in, with what the client remembers of its visits.
/// </summary>
[Serializable]
public class EventSoulInfo : EventInfoBase
{
    [SerializeField] private int visitEventTopCount;
    [SerializeField] private bool isBackMusicSelectToEventTop;

    public EventSoulInfo(Dictionary<object, object> param = null) : base(param)
    {
    }

    /// <summary>
    /// How often the event top was shown.
    /// </summary>
    public int VisitEventTopCount
    {
        get { return visitEventTopCount; }
        set { visitEventTopCount = value; }
    }

    /// <summary>
    /// Whether leaving music select goes back to the event top.
    /// </summary>
    public bool IsBackMusicSelectToEventTop
    {
        get { return isBackMusicSelectToEventTop; }
        set { isBackMusicSelectToEventTop = value; }
    }
}
