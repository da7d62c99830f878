/*
 * Serializable record of two int fields and two string fields, Name and Detail.
 */
using System;

[Serializable]
public class MasterRivalSchool {
    public int School_id;
    public int Display_status;
    public string Name;
    public string Detail;
}
