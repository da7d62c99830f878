/*
 * Serializable record linking a Music_id to an Avatar_id; it holds no logic.
 */
using System;

[Serializable]
public class MasterMusicForteAvatar {
    public int Music_id;
    public int Avatar_id;
}
