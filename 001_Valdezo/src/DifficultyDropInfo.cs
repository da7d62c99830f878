/*
 * Builds a drop-chance record from a dictionary whose keys are byte arrays. Each key is decoded to
 * a string and passed with its value to the base class's SetProperty, except "GetChanceList",
 * whose object array is first turned into GetChanceInfo objects.
 */
using System;
using System.Collections.Generic;
using Valdezo.Debug;
using Valdezo.Utility;

[Serializable]
public class DifficultyDropInfo : BaseModel<DifficultyDropInfo>
{
	[UnityEngine.SerializeField] private List<GetChanceInfo> getChanceList;

	public DifficultyDropInfo (Dictionary<object, object> param = null)
	{
		// With no dictionary, nothing is set and GetChanceList stays null.
		if (param == null)
		{
			return;
		}
		//-----------------------------------------------------------
		foreach (KeyValuePair<object, object> pair in param) 
        {
            string key = ConvertUtility.ConvertByteToStringEncode(pair.Key as byte[]);
            if (key == "GetChanceList")
            {
                List<GetChanceInfo> newList = new List<GetChanceInfo>(); 
                foreach(object item in pair.Value as object[])
                {
                    // Each array element is read as a nested dictionary and parsed by
                    // GetChanceInfo's own constructor.
                    newList.Add(new GetChanceInfo(item as Dictionary<object, object>));
                }
                SetProperty(key, newList);
            }
            else
            {
                SetProperty(key, pair.Value);
            }
        }
		//-----------------------------------------------------------
	}

	public List<GetChanceInfo> GetChanceList
	{
		get
		{
			return getChanceList;
		}
		set
		{
			getChanceList = value;
		}
	}
}
