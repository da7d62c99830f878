using System;

/// <summary>
/// Serializable record pairing an int Tournament_id with a string Tournament_name.
/// </summary>
[Serializable]
public class MasterTournament {
    public int Tournament_id;
    public string Tournament_name;
}
