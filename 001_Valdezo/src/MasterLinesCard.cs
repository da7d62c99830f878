/*
 * Serializable row of card lines master data: ids, three text fields, two further ints and an open
 * date.
 */
using System;

[Serializable]
public class MasterLinesCard {
    public int Lines_card_id;
    public int Card_group_id;
    public int Lines_group_id;
    public int Lines_group_idx_id;
    public string Title;
    public string Subtitle;
    public string Hint;
    public int Has_voice;
    public int Book_repeat;
    public DateTime Open_date;
}
