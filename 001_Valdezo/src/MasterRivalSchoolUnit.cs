using System;

/// <summary>
/// Serializable record pairing a School_id with a Story_unit_id; no methods.
/// </summary>
[Serializable]
public class MasterRivalSchoolUnit {
    public int School_id;
    public int Story_unit_id;
}
