/*
 * Holds one value of int, float, bool or string together with a type tag set by the constructor,
 * and the parameterless constructor gives type Null. The getters return their field as stored
 * without checking the tag. Reading a type other than the tagged one therefore returns that
 * field's default: 0, 0f, false or null. No constructor sets the Map tag.
 */
using UnityEngine;

public class PluginParam
{
    public PluginParam()
    {
        _type = ParamType.Null;
    }

    public PluginParam(int intValue)
    {
        _intValue = intValue;
        _type = ParamType.Int;
    }

    public PluginParam(float floatValue)
    {
        _floatValue = floatValue;
        _type = ParamType.Float;
    }

    public PluginParam(bool boolValue)
    {
        _boolValue = boolValue;
        _type = ParamType.Bool;
    }

    public PluginParam(string strValue)
    {
        _strValue = strValue;
        _type = ParamType.String;
    }

    public enum ParamType
    {
        Null = 0,
        Int = 1,
        Float = 2,
        Bool = 3,
        String = 4,
        Map = 5,
    }

    public ParamType GetCurrentType()
    {
        return _type;
    }

    public int GetIntValue()
    {
        return _intValue;
    }

    public float GetFloatValue()
    {
        return _floatValue;
    }

    public bool GetBoolValue()
    {
        return _boolValue;
    }

    public string GetStringValue()
    {
        return _strValue;
    }

    private ParamType _type;

    private int _intValue;

    private float _floatValue;

    private bool _boolValue;

    private string _strValue;
}
