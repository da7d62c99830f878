/*
 * Serializable record of nine int fields; Target and Rank replace the Score_rank and Group_id of
 * MasterStageClearLots.
 */
using System;

[Serializable]
public class MasterStageTargetLots {
    public int Music_id;
    public int Difficulty;
    public int Day_of_week;
    public int Target;
    public int Rank;
    public int Type;
    public int Id;
    public int Count;
    public int Ratio;
}
