using System;
using System.Collections.Generic;

/// <summary>
/// An event before its stage is decided.
/// </summary>
[Serializable]
public class EventWarmupInfo : EventInfoBase
{
    /// <summary>
    /// The values of IsDecided.
    /// </summary>
    public enum IsDecidedType
    {
        NotDecided = 0,
        Decided = 1,
        Force = 2,
    }

    public EventWarmupInfo(Dictionary<object, object> param = null) : base(param)
    {
    }
}
