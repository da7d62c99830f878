/*
 * Serializable row pairing a card id and start date with three counts.
 */
using System;

[Serializable]
public class MasterCardEvolveItemTerms {
    public int Card_id;
    public DateTime Start_date;
    public int Item_r_count;
    public int Item_sr_count;
    public int Item_ssr_count;
}
