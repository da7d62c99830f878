using System;

/// <summary>
/// Dates stay the server strings, as in ValdezoEvent.
/// </summary>
[Serializable]
public class MasterEvent {
    public int Id;
    public string Start_date;
    public string End_date;
    public int Reward_girl_id;
    public string Top_file_name;
}
