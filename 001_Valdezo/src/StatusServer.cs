using System;
using System.Collections.Generic;
using Valdezo.Utility;

/// <summary>
/// The server status (the status file, then the values the API response headers update):
/// maintenance, app versions and the data update times of the downloads.
/// </summary>
public class StatusServer
{
	/// <summary> Data update time of each download kind: master, music, misc, story. </summary>
	public List<int> D = new List<int>();
	/// <summary> Effect level the server allows (quake and story motions from 1). </summary>
	public int Y;
	/// <summary> Latest Android app version. </summary>
	public string VA;
	/// <summary> Latest iOS app version. </summary>
	public string VI;
	/// <summary> App version under review. </summary>
	public string AA;
	/// <summary> 1 while in maintenance. </summary>
	public int S;
	/// <summary> Maintenance title. </summary>
	public string T;
	/// <summary> Maintenance message. </summary>
	public string B;

	/// <summary>
	/// Reads the unpacked status map (string keys as bytes); null leaves every value unset.
	/// </summary>
	public StatusServer(Dictionary<object, object> data)
	{
		if (data == null)
		{
			return;
		}
		foreach (var item in data)
		{
			string key = item.Key as string ?? ConvertUtility.ConvertByteToStringEncode(item.Key as byte[]);
			switch (key)
			{
				case "D":
					var list = item.Value as object[];
					if (list != null)
					{
						foreach (object value in list)
						{
							D.Add(Convert.ToInt32(value));
						}
					}
					break;
				case "Y": Y = Convert.ToInt32(item.Value); break;
				case "S": S = Convert.ToInt32(item.Value); break;
				case "VA": VA = text(item.Value); break;
				case "VI": VI = text(item.Value); break;
				case "AA": AA = text(item.Value); break;
				case "T": T = text(item.Value); break;
				case "B": B = text(item.Value); break;
			}
		}
	}

	public StatusServer(StatusServer source)
	{
		D = new List<int>(source.D ?? new List<int>());
		Y = source.Y;
		VA = source.VA;
		VI = source.VI;
		AA = source.AA;
		S = source.S;
		T = source.T;
		B = source.B;
	}

	private static string text(object value)
	{
		return value as string ?? ConvertUtility.ConvertByteToStringEncode(value as byte[]);
	}
}
