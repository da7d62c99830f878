/*
 * Serializable record of five int fields, Player_level first; it has no methods.
 */
using System;

[Serializable]
public class MasterPlayerLevel {
    public int Player_level;
    public int Exp_max;
    public int Lp_max;
    public int Friend_max;
    public int Avatar_max;
}
