/*
 * Groups four lists of download-hash entries. The dictionary constructor parses every key's value
 * as an array of nested dictionaries, each becoming a DlHash, and stores the list through
 * SetProperty under the decoded key name. The copy constructor builds new lists that hold the same
 * DlHash instances. Each getter creates an empty list on first read, so the properties never
 * return null.
 */
using System;
using System.Collections.Generic;
using Valdezo.Debug;
using Valdezo.Network.MasterData;
using Valdezo.Utility;

[Serializable]
public class DownloadData : BaseModel<DownloadData>
{
	[UnityEngine.SerializeField] private List<DlHash> iphoneList;
	[UnityEngine.SerializeField] private List<DlHash> androidList;
	[UnityEngine.SerializeField] private List<DlHash> scoreList;
	[UnityEngine.SerializeField] private List<DlHash> scriptList;

	public DownloadData(Dictionary<object, object> param = null)
    {
        if (param == null)
        {
            return;
        }
        //-----------------------------------------------------------
        foreach (KeyValuePair<object, object> pair in param)
        {
            // Every key gets the same treatment, whatever its name, so each value must be an
            // object array of DlHash dictionaries.
            string key = ConvertUtility.ConvertByteToStringEncode(pair.Key as byte[]);
            List<DlHash> newList = new List<DlHash>();
            foreach(object item in pair.Value as object[])
            {
                newList.Add(new DlHash(item as Dictionary<object, object>));   
            }
            SetProperty(key, newList);
        }
        //-----------------------------------------------------------
    }

    public DownloadData(DownloadData copy)
    {
        if (copy == null)
        {
            return;
        }

		// Don't do deep copy, since I want to share the reference for Download.
		iphoneList  = new List<DlHash>(copy.IphoneList);
		// Adding or removing items here leaves the source's lists unchanged, but changes made to a
		// shared DlHash entry are seen through both objects.
		androidList = new List<DlHash>(copy.AndroidList);
		scoreList   = new List<DlHash>(copy.ScoreList);
		scriptList  = new List<DlHash>(copy.ScriptList);		
    }

    public List<DlHash> IphoneList
    {
        get
        {
            // The list is created lazily, so callers can add to it without checking for null.
            if (iphoneList == null)
            {
                iphoneList = new List<DlHash>();
            }
            return iphoneList;
        }
        set
        {
            iphoneList = value;
        }
    }
    public List<DlHash> AndroidList
    {
        get
        {
            if (androidList == null)
            {
                androidList = new List<DlHash>();
            }
            return androidList;
        }
        set
        {
            androidList = value;
        }
    }
    public List<DlHash> ScoreList
    {
        get
        {
            if (scoreList == null)
            {
                scoreList = new List<DlHash>();
            }
            return scoreList;
        }
        set
        {
            scoreList = value;
        }
    }
    public List<DlHash> ScriptList
    {
        get
        {
            if (scriptList == null)
            {
                scriptList = new List<DlHash>();
            }
            return scriptList;
        }
        set
        {
            scriptList = value;
        }
    }
}
