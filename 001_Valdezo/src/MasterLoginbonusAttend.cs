/*
 * Serializable record of seven public int fields with no behavior; instances only carry values.
 */
using System;

[Serializable]
public class MasterLoginbonusAttend {
    public int Loginbonus_id;
    public int Loginbonus_attend_id;
    public int Day;
    public int Type;
    public int Id;
    public int Count;
    public int Gift_message_template_id;
}
