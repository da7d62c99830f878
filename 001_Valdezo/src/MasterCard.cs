/*
 * A serializable row of card master data: public int fields and one name string, with no logic, so
 * callers own any range or meaning of the values.
 */
using System;

[Serializable]
public class MasterCard {
    public int Card_id;
    public string Name;
    public int Character_id;
    public int Group_id;
    public int Type;
    public int Category;
    public int Rarity;
    public int Evolve_level;
    public int Level_start;
    public int Level_end;
    public int Attack_start;
    public int Attack_end;
    public int Stage_lp_start;
    public int Stage_lp_end;
    public int Friendly_max;
    public int Material_exp;
    public int Sell_price;
    public int Deck_permit;
    public int Support_permit;
    public int Evolve_permit;
    public int Upgrade_permit;
}
