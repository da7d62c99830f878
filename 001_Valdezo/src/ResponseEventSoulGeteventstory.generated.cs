/*
 * Reads the event-story response out of a key-value map. It wraps the event entry as a
 * ValdezoEvent and each scenario entry as a ValdezoEventStory before giving them to SetProperty,
 * and unmatched keys pass through raw.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using Valdezo.Utility;

[System.Serializable]
public class ResponseEventSoulGeteventstory : BaseModel<ResponseEventSoulGeteventstory>
{
	//イベント　アクセス時用
	[SerializeField]
	private ValdezoEvent	valdezoEvent;		// ValdezoEvent型
	//シナリオ情報
	[SerializeField]
	private List<ValdezoEventStory>	valdezoEventStory;		// List<ValdezoEventStory>型

	/// <summary>
	/// With a null map no key is read and both fields stay null.
	/// </summary>
	public ResponseEventSoulGeteventstory( Dictionary<object, object> param = null )
	{
		if( param == null )
		{
			return;
		}
		
		foreach ( var elem in param )
		{
			string	key = ConvertUtility.ConvertByteToStringEncode( elem.Key as byte[] );
			if( key == "ValdezoEvent" )	//ValdezoEvent
			{
				ValdezoEvent	data = new ValdezoEvent( elem.Value as Dictionary<object, object> );
				SetProperty( key, data );
			}
			else if( key == "ValdezoEventStory" )	//List<ValdezoEventStory>
			{
				// One ValdezoEventStory is built per array element, in order. An empty array gives an
				// empty list.
				List<ValdezoEventStory>	data	= new List<ValdezoEventStory>();
				// A missing or non-array value here throws as soon as the foreach starts.
				foreach( object child in elem.Value as object[] )
				{
					data.Add( new ValdezoEventStory( child as Dictionary<object, object> ) );
				}
				SetProperty( key, data );
			}
			else
			{
				SetProperty( key, elem.Value );
			}
		}
	}
	//イベント　アクセス時用
	public ValdezoEvent ValdezoEvent
	{
		set { this.valdezoEvent = value; }
		get { return this.valdezoEvent; }
	}

	//シナリオ情報
	public List<ValdezoEventStory> ValdezoEventStory
	{
		// The getter hands out the stored list itself, so edits by the caller change this object.
		set { this.valdezoEventStory = value; }
		get { return this.valdezoEventStory; }
	}

}
