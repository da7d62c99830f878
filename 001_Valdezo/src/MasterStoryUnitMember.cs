using System;

/// <summary>
/// Serializable record of four int fields; Unit_leader is an int, not a bool.
/// </summary>
[Serializable]
public class MasterStoryUnitMember {
    public int Story_unit_id;
    public int Character_id;
    public int Display_order;
    public int Unit_leader;
}
