/*
 * Serializable record of eleven int fields and one string field, Bgm; it declares no methods or
 * validation.
 */
using System;

[Serializable]
public class MasterLoginbonusCp {
    public int Loginbonus_id;
    public int Campaign_id;
    public int Day;
    public int Script_id;
    public int Character_id;
    public int Rare;
    public int Background;
    public string Bgm;
    public int Type;
    public int Id;
    public int Count;
    public int Gift_message_template_id;
}
