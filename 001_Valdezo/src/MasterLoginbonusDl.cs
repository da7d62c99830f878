/*
 * Serializable record of thirteen int fields and four string fields, arranged as matching Left_
 * and Right_ groups of card, x and y adjustment, speech and voice file; it has no methods.
 */
using System;

[Serializable]
public class MasterLoginbonusDl {
    public int Loginbonus_id;
    public int Download_id;
    public int Day;
    public int Left_card_master;
    public int Left_adjust_x;
    public int Left_adjust_y;
    public string Left_speech;
    public string Left_voice_file;
    public int Right_card_master;
    public int Right_adjust_x;
    public int Right_adjust_y;
    public string Right_speech;
    public string Right_voice_file;
    public int Type;
    public int Id;
    public int Count;
    public int Gift_message_template_id;
}
