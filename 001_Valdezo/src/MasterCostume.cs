/*
 * A serializable row of costume master data: public int fields beside name and series strings,
 * with no logic, so callers own the range and meaning of every value.
 */
using System;

[Serializable]
public class MasterCostume {
    public int Costume_id;
    public string Name;
    public string Series_name;
    public int Type;
    public int Position;
    public int Category;
    public int Rarity;
    public int Avatar_special;
    public int Level_start;
    public int Level_max_start;
    public int Level_step;
    public int Limit_max;
    public int Attack_start;
    public int Attack_end;
    public int Stage_lp_start;
    public int Stage_lp_end;
    public int Material_exp;
    public int Material_blow_levelup_ratio;
    public int Sell_price;
    public int Upgrade_permit;
}
