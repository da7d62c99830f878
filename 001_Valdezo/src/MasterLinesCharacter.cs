/*
 * Serializable row of character lines data: ids, subtitle, Has_voice and open date.
 */
using System;

[Serializable]
public class MasterLinesCharacter {
    public int Character_id;
    public int Lines_group_id;
    public int Lines_group_idx_id;
    public string Subtitle;
    public int Has_voice;
    public DateTime Open_date;
}
