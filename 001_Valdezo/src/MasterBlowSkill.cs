using System;

/// <summary>
/// A blow (costume) skill per level; Category is held as a string, like MasterNormalSkill.
/// </summary>
[Serializable]
public class MasterBlowSkill {
    public int Blow_skill_id;
    public int Skill_level;
    public string Category;
    public int Type_id;
    public int Type_value;
    public int Term_id;
    public int Term_value;
    public int End_id;
    public int End_value;
}
