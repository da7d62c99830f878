/*
 * Serializable record of two int fields followed by four string fields, with no methods.
 */
using System;

[Serializable]
public class MasterLoginbonusAttendChara {
    public int Attend_chara_id;
    public int Character_id;
    public string Bonus1_speech;
    public string Bonus1_voice_file;
    public string Bonus2_speech;
    public string Bonus2_voice_file;
}
