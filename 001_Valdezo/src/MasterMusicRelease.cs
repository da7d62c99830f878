/*
 * Serializable record pairing a Music_id with a Player_level value; no methods.
 */
using System;

[Serializable]
public class MasterMusicRelease {
    public int Music_id;
    public int Player_level;
}
