using System;

/// <summary>
/// Param holds the value as text; callers parse it.
/// </summary>
[Serializable]
public class MasterConfig {
    public int Config_id;
    public string Param;
}
