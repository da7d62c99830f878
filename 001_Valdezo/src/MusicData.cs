/*
 * Builds a model from a decoded dictionary whose keys are byte arrays. Each key becomes a property
 * name, and each key and value go to the base class's SetProperty. Object-array values are first
 * rebuilt as lists of DlHash, one per element. The three list properties are plain accessors over
 * Unity-serialized fields.
 */
using System;
using System.Collections.Generic;
using Valdezo.Utility;

[Serializable]
public class MusicData : BaseModel<MusicData>
{
	/// <summary>
	/// A null argument returns at once, which leaves all three lists null.
	/// </summary>
	public MusicData(Dictionary<object, object> param = null)
	{
		if (param == null)
		{
			return;
		}
		foreach (KeyValuePair<object, object> keyValuePair in param)
		{
			string key = ConvertUtility.ConvertByteToStringEncode(keyValuePair.Key as byte[]);
			// Only a value whose runtime type is exactly object[] takes this branch; any other
			// value, including other array types, goes to SetProperty unchanged.
			if (keyValuePair.Value.GetType() == typeof(object[]))
			{
				List<DlHash> list = new List<DlHash>();
				object[] array = keyValuePair.Value as object[];
				foreach (object obj in array)
				{
					list.Add(new DlHash(obj as Dictionary<object, object>));
				}
				base.SetProperty(key, list);
			}
			else
			{
				base.SetProperty(key, keyValuePair.Value);
			}
		}
	}

	public List<DlHash> IphoneList
	{
		get
		{
			return this.iphoneList;
		}
		set
		{
			this.iphoneList = value;
		}
	}

	public List<DlHash> AndroidList
	{
		get
		{
			return this.androidList;
		}
		set
		{
			this.androidList = value;
		}
	}

	public List<DlHash> ScoreList
	{
		get
		{
			return this.scoreList;
		}
		set
		{
			this.scoreList = value;
		}
	}

	[UnityEngine.SerializeField]
	private List<DlHash> iphoneList;

	[UnityEngine.SerializeField]
	private List<DlHash> androidList;

	[UnityEngine.SerializeField]
	private List<DlHash> scoreList;
}
