/*
 * Serializable record of seven int fields and one string field, Category; no methods.
 */
using System;

[Serializable]
public class MasterNormalSkill {
    public int Normal_skill_id;
    public int Skill_level;
    public string Category;
    public int Type_id;
    public int Type_value;
    public int Term_id;
    public int Term_value;
    public int Rate;
}
