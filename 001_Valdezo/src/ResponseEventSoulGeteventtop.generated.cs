using System;
using System.Collections.Generic;
using UnityEngine;
using Valdezo.Utility;

/// <summary>
/// Event top reply: characters, costumes, stories, both reward lists, point costs, music, the
/// player's rank and the reward-button flag.
/// </summary>
[System.Serializable]
public class ResponseEventSoulGeteventtop : BaseModel<ResponseEventSoulGeteventtop>
{
	//イベント　アクセス時用
	[SerializeField]
	private ValdezoEvent	valdezoEvent;		// ValdezoEvent型
	//***キャラクター取得
	[SerializeField]
	private List<ValdezoEventCharacter>	valdezoEventCharacter;		// List<ValdezoEventCharacter>型
	//キャラクター情報　件数
	[SerializeField]
	private int	valdezoEventCharacterCount;		// int型
	//衣装情報
	[SerializeField]
	private List<ValdezoEventCostume>	valdezoEventCostume;		// List<ValdezoEventCostume>型
	//衣装情報　件数
	[SerializeField]
	private int	valdezoEventCostumeCount;		// int型
	//マイスコア顕著
	[SerializeField]
	private int	valdezoEventMyRank;		// int型
	//シナリオ情報
	[SerializeField]
	private List<ValdezoEventStory>	valdezoEventStory;		// List<ValdezoEventStory>型
	/// <summary>
	/// All-rewards list. It is filled only from the "ValdezoEventRewardAll" key.
	/// </summary>
	[SerializeField]
	private List<ValdezoEventRewardAll>	valdezoEventRewardAll;		// List<ValdezoEventRewardAll>型
	/// <summary>
	/// Sorted reward list. It is filled only from the "ValdezoEventRewardSort" key.
	/// </summary>
	[SerializeField]
	private List<ValdezoEventRewardSort>	valdezoEventRewardSort;		// List<ValdezoEventRewardSort>型
	//LPリスト
	[SerializeField]
	private List<ValdezoEventNeedLpList>	valdezoEventNeedLpList;		// List<ValdezoEventNeedLpList>型
	//楽曲情報
	[SerializeField]
	private List<ValdezoEventMusicList>	valdezoEventMusicList;		// List<ValdezoEventMusicList>型
	//イベント報酬ボタン表示フラグ0:非表示1:表示
	[SerializeField]
	private int	valdezoEventRewardDisplayStatus;		// int型

	/// <summary>
	/// Each nested list key has its own branch that wraps elements into its typed model. The ints
	/// and any other keys take the raw branch.
	/// </summary>
	public ResponseEventSoulGeteventtop( Dictionary<object, object> param = null )
	{
		// A null reply leaves every list null and every int, including the display flag, at zero.
		if( param == null )
		{
			return;
		}
		
		foreach ( var elem in param )
		{
			// The dictionary keys are bytes. Decoding them first lets the branch chain match
			// property names exactly.
			string	key = ConvertUtility.ConvertByteToStringEncode( elem.Key as byte[] );
			if( key == "ValdezoEvent" )	//ValdezoEvent
			{
				ValdezoEvent	data = new ValdezoEvent( elem.Value as Dictionary<object, object> );
				SetProperty( key, data );
			}
			else if( key == "ValdezoEventCharacter" )	//List<ValdezoEventCharacter>
			{
				// Character entries are kept in reply order. ValdezoEventCharacterCount is set
				// separately and is never checked against this list.
				List<ValdezoEventCharacter>	data	= new List<ValdezoEventCharacter>();
				foreach( object child in elem.Value as object[] )
				{
					data.Add( new ValdezoEventCharacter( child as Dictionary<object, object> ) );
				}
				SetProperty( key, data );
			}
			else if( key == "ValdezoEventCostume" )	//List<ValdezoEventCostume>
			{
				// Costume entries are kept in reply order. ValdezoEventCostumeCount is set
				// independently of this list.
				List<ValdezoEventCostume>	data	= new List<ValdezoEventCostume>();
				foreach( object child in elem.Value as object[] )
				{
					data.Add( new ValdezoEventCostume( child as Dictionary<object, object> ) );
				}
				SetProperty( key, data );
			}
			else if( key == "ValdezoEventStory" )	//List<ValdezoEventStory>
			{
				// One story model per array element. An empty array gives an empty list.
				List<ValdezoEventStory>	data	= new List<ValdezoEventStory>();
				foreach( object child in elem.Value as object[] )
				{
					data.Add( new ValdezoEventStory( child as Dictionary<object, object> ) );
				}
				SetProperty( key, data );
			}
			else if( key == "ValdezoEventRewardAll" )	//List<ValdezoEventRewardAll>
			{
				// Both reward lists are built the same way, element by element, in reply order.
				List<ValdezoEventRewardAll>	data	= new List<ValdezoEventRewardAll>();
				foreach( object child in elem.Value as object[] )
				{
					data.Add( new ValdezoEventRewardAll( child as Dictionary<object, object> ) );
				}
				SetProperty( key, data );
			}
			else if( key == "ValdezoEventRewardSort" )	//List<ValdezoEventRewardSort>
			{
				List<ValdezoEventRewardSort>	data	= new List<ValdezoEventRewardSort>();
				foreach( object child in elem.Value as object[] )
				{
					data.Add( new ValdezoEventRewardSort( child as Dictionary<object, object> ) );
				}
				SetProperty( key, data );
			}
			else if( key == "ValdezoEventNeedLpList" )	//List<ValdezoEventNeedLpList>
			{
				// Point cost entries, one per array element, kept in reply order.
				List<ValdezoEventNeedLpList>	data	= new List<ValdezoEventNeedLpList>();
				foreach( object child in elem.Value as object[] )
				{
					data.Add( new ValdezoEventNeedLpList( child as Dictionary<object, object> ) );
				}
				SetProperty( key, data );
			}
			else if( key == "ValdezoEventMusicList" )	//List<ValdezoEventMusicList>
			{
				// Music entries, one per array element, kept in reply order.
				List<ValdezoEventMusicList>	data	= new List<ValdezoEventMusicList>();
				foreach( object child in elem.Value as object[] )
				{
					data.Add( new ValdezoEventMusicList( child as Dictionary<object, object> ) );
				}
				SetProperty( key, data );
			}
			else
			{
				// ValdezoEventMyRank, the two counts and ValdezoEventRewardDisplayStatus arrive here as
				// raw values. A new list key must get its own branch above, or it will be stored
				// unwrapped.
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

	//***キャラクター取得
	public List<ValdezoEventCharacter> ValdezoEventCharacter
	{
		set { this.valdezoEventCharacter = value; }
		get { return this.valdezoEventCharacter; }
	}

	//キャラクター情報　件数
	public int ValdezoEventCharacterCount
	{
		set { this.valdezoEventCharacterCount = value; }
		get { return this.valdezoEventCharacterCount; }
	}

	//衣装情報
	public List<ValdezoEventCostume> ValdezoEventCostume
	{
		set { this.valdezoEventCostume = value; }
		get { return this.valdezoEventCostume; }
	}

	//衣装情報　件数
	public int ValdezoEventCostumeCount
	{
		set { this.valdezoEventCostumeCount = value; }
		get { return this.valdezoEventCostumeCount; }
	}

	//マイスコア顕著
	public int ValdezoEventMyRank
	{
		set { this.valdezoEventMyRank = value; }
		get { return this.valdezoEventMyRank; }
	}

	//シナリオ情報
	public List<ValdezoEventStory> ValdezoEventStory
	{
		set { this.valdezoEventStory = value; }
		get { return this.valdezoEventStory; }
	}

	/// <summary>
	/// Holds the entries built from "ValdezoEventRewardAll".
	/// </summary>
	public List<ValdezoEventRewardAll> ValdezoEventRewardAll
	{
		set { this.valdezoEventRewardAll = value; }
		get { return this.valdezoEventRewardAll; }
	}

	/// <summary>
	/// Holds the entries built from "ValdezoEventRewardSort".
	/// </summary>
	public List<ValdezoEventRewardSort> ValdezoEventRewardSort
	{
		set { this.valdezoEventRewardSort = value; }
		get { return this.valdezoEventRewardSort; }
	}

	//LPリスト
	public List<ValdezoEventNeedLpList> ValdezoEventNeedLpList
	{
		set { this.valdezoEventNeedLpList = value; }
		get { return this.valdezoEventNeedLpList; }
	}

	//楽曲情報
	public List<ValdezoEventMusicList> ValdezoEventMusicList
	{
		set { this.valdezoEventMusicList = value; }
		get { return this.valdezoEventMusicList; }
	}

	//イベント報酬ボタン表示フラグ0:非表示1:表示
	public int ValdezoEventRewardDisplayStatus
	{
		set { this.valdezoEventRewardDisplayStatus = value; }
		get { return this.valdezoEventRewardDisplayStatus; }
	}

}
