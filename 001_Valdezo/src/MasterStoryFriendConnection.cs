/*
 * Serializable record of three int ids followed by two string fields; no methods.
 */
using System;

[Serializable]
public class MasterStoryFriendConnection {
    public int Story_friend_connection_id;
    public int Host_character_id;
    public int Guest_character_id;
    public string Connection_name;
    public string Connection_detail;
}
