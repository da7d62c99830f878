/*
 * Serializable record of seven int fields and four string fields; with no methods, code that uses
 * it reads and sets the fields directly.
 */
using System;

[Serializable]
public class MasterLoginbonusBeginner {
    public int Loginbonus_id;
    public int Day;
    public int Type;
    public int Id;
    public int Count;
    public int Gift_message_template_id;
    public int Character_id;
    public string About_speech;
    public string About_voice_file;
    public string From_speech;
    public string From_voice_file;
}
