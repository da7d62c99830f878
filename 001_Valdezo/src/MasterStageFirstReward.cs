/*
 * Serializable record of seven int fields with no methods or checks.
 */
using System;

[Serializable]
public class MasterStageFirstReward {
    public int Music_id;
    public int Difficulty;
    public int Target;
    public int Rank;
    public int Type;
    public int Id;
    public int Count;
}
