using System;

/// <summary>
/// Serializable record of four int fields: Story_id, Type, Id and Count.
/// </summary>
[Serializable]
public class MasterStoryReward {
    public int Story_id;
    public int Type;
    public int Id;
    public int Count;
}
