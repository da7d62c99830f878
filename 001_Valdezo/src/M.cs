/*
 * A serializable model with two string fields and one int field. It is filled from a dictionary
 * whose byte-array keys are decoded to strings, and each key is passed with its value to
 * SetProperty.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using Valdezo.Utility;

[Serializable]
public class M : BaseModel<M>
{
    [SerializeField]
    private string f;

    [SerializeField]
    private string h;

    [SerializeField]
    private int s;

    /// <summary>
    /// A null dictionary returns at once and leaves every field at its default, so both strings are
    /// null and the int is 0.
    /// </summary>
    public M(Dictionary<object, object> param = null)
    {
        if (param == null)
        {
            return;
        }

        foreach(var item in param)
        {
            string key = ConvertUtility.ConvertByteToStringEncode(item.Key as byte[]);
            this.SetProperty(key, item.Value);
        }
    }

    public string F
    {
        get{ return this.f; }
        set{ this.f = value; }
    }

    public string H
    {
        get{ return this.h; }
        set{ this.h = value; }
    }

    public int S
    {
        get{ return this.s; }
        set{ this.s = value; }
    }
}
