/*
 * Plain serializable record of one avatar's master data columns, fields only.
 */
using System;

[Serializable]
public class MasterAvatar {
    public int Avatar_id;
    public int Character_id;
    public string Name;
    public int Sort;
    public int Level_end;
    public int Like_music_id;
    public float Cheek_ratio;
}
