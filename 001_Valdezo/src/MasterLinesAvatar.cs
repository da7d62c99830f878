/*
 * Serializable master row that holds only an avatar id.
 */
using System;

[Serializable]
public class MasterLinesAvatar {
    public int Avatar_id;
}
