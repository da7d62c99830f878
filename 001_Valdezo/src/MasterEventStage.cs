using System;

/// <summary>
/// An event's stage: the columns of a normal stage plus the event it belongs to.
/// </summary>
[Serializable]
public class MasterEventStage : MasterStage {
    public int Event_id;
}
