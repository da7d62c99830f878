using System;

/// <summary>
/// Serializable record of twenty-nine int fields and no methods. After Music_id, Difficulty,
/// Difficulty_level and Need_lp come groups suffixed by grade: score targets and gal score rewards
/// run through c, b, a, s and ss, while combo, clear and mirror targets stop at s. Reward_exp,
/// Reward_gal and Mirror_combo_count complete the row.
/// </summary>
[Serializable]
public class MasterStage {
    public int Music_id;
    public int Difficulty;
    public int Difficulty_level;
    public int Need_lp;
    public int Score_target_c;
    public int Score_target_b;
    public int Score_target_a;
    public int Score_target_s;
    public int Score_target_ss;
    public int Combo_target_c;
    public int Combo_target_b;
    public int Combo_target_a;
    public int Combo_target_s;
    public int Clear_target_c;
    public int Clear_target_b;
    public int Clear_target_a;
    public int Clear_target_s;
    public int Mirror_target_c;
    public int Mirror_target_b;
    public int Mirror_target_a;
    public int Mirror_target_s;
    public int Reward_exp;
    public int Reward_gal;
    public int Reward_gal_score_c;
    public int Reward_gal_score_b;
    public int Reward_gal_score_a;
    public int Reward_gal_score_s;
    public int Reward_gal_score_ss;
    public int Mirror_combo_count;
}
