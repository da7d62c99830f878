/*
 * Serializable record of eleven int fields, with display and clear settings each split into a type
 * and three numbered parameters.
 */
using System;

[Serializable]
public class MasterMissionParameter {
    public int Id;
    public int Mission_id;
    public int Mission_category;
    public int Display_type;
    public int Display_param1;
    public int Display_param2;
    public int Display_param3;
    public int Clear_type;
    public int Clear_param1;
    public int Clear_param2;
    public int Clear_param3;
}
