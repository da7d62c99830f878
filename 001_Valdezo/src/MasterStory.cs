/*
 * Serializable record of seven int fields and two string fields; Story_number is held as a string,
 * not an int.
 */
using System;

[Serializable]
public class MasterStory {
    public int Story_id;
    public int Player_level;
    public int Tournament_id;
    public string Story_number;
    public string Story_name;
    public int Script_id;
    public int Represent_character_id;
    public int Coming_soon;
    public int Gift_message_template_id;
}
