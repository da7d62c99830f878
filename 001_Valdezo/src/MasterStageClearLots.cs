/*
 * Serializable record of nine int fields, ending with Type, Id, Count and Ratio; no methods.
 */
using System;

[Serializable]
public class MasterStageClearLots {
    public int Music_id;
    public int Difficulty;
    public int Day_of_week;
    public int Score_rank;
    public int Group_id;
    public int Type;
    public int Id;
    public int Count;
    public int Ratio;
}
