/*
 * Serializable record of three int fields, including Display_order; no methods.
 */
using System;

[Serializable]
public class MasterStoryInCharacter {
    public int Story_id;
    public int Character_id;
    public int Display_order;
}
