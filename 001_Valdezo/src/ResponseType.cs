/*
 * Defines response models for event ranking, reward ranking, friend and gacha calls, each filled
 * from a decoded message given as a Dictionary<object, object> whose keys are byte arrays. Each
 * constructor returns at once on a null message without calling SetProperty. Otherwise it turns
 * every key into a string with ConvertUtility.ConvertByteToStringEncode and hands that string and
 * a value to SetProperty from BaseModel. Entries carrying nested records are rebuilt into typed
 * objects first: an object[] of dictionaries becomes a typed List, and a single dictionary becomes
 * a ValdezoEvent or PlayerInfo. The public properties are plain read-write wrappers over the
 * Unity-serialized private fields and do no checking.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using Valdezo.Utility;

/// <summary>
/// ResponseEventrankingGeteventfriend.
/// </summary>
[Serializable]
public class ResponseEventrankingGeteventfriend : BaseModel<ResponseEventrankingGeteventfriend>
{
	/// <summary>
	/// イベントID.
	/// </summary>
	[SerializeField]
	private int eventId;
	/// <summary>
	/// ランキング登録総数.
	/// </summary>
	[SerializeField]
	private int totalCount;
	/// <summary>
	/// 自分ランキング順位.
	/// </summary>
	[SerializeField]
	private int myIndex;
	/// <summary>
	/// ランキング取得総数.
	/// </summary>
	[SerializeField]
	private int rankingPlayerCount;
	/// <summary>
	/// Set from the RankingPlayerList entry as a list built fresh in the constructor; nothing here
	/// compares its Count with rankingPlayerCount or totalCount, so the counts and the list can
	/// disagree if the message says so.
	/// </summary>
	[SerializeField]
	private List<RankingPlayerInfo> rankingPlayerList;
	/// <summary>
	/// フレンド詳細情報総数.
	/// </summary>
	[SerializeField]
	private int friendInfoCount;
	/// <summary>
	/// Visits each entry once, in the dictionary's enumeration order. Only RankingPlayerList is
	/// rebuilt; every other key, including one that matches no field, goes to SetProperty with its
	/// raw value. Example: a message with some key k and a RankingPlayerList of two dictionaries
	/// leads to SetProperty(k, raw value) and SetProperty("RankingPlayerList", a two-item list).
	/// </summary>
	public ResponseEventrankingGeteventfriend(Dictionary<object, object> param=null)
	{
		// Because the parameter defaults to null, new ResponseEventrankingGeteventfriend() takes
		// this path and yields an instance without any SetProperty call.
		if(param==null)
		{
			return;
		}
		foreach(KeyValuePair<object, object> kvp in param)
		{
			// The as-cast gives null when a key is not a byte array, so the converter receives
			// null in that case.
			string key = ConvertUtility.ConvertByteToStringEncode (kvp.Key as byte[]);
			// String == is ordinal and case-sensitive, so a decoded key differing only in case
			// takes the else branch and passes the raw object[] instead of a typed list.
			if (key == "RankingPlayerList") {
				List<RankingPlayerInfo> lists = new List<RankingPlayerInfo> ();
				// The value must be an object[]: any other type makes the as-cast give null and
				// the foreach throw NullReferenceException. An empty array gives an empty list,
				// not null.
				foreach (object obj in (kvp.Value as object[])) {
					// List order follows array order; an element that is not a dictionary reaches
					// the RankingPlayerInfo constructor as null.
					lists.Add (new RankingPlayerInfo (obj as Dictionary<object, object>));
				}
				// The typed list, not the raw array, is what SetProperty receives for this key.
				SetProperty (key, lists);
			} else {
				SetProperty (key, kvp.Value);
			}
		}
	}
	/// <summary>
	/// イベントID.
	/// </summary>
	public int EventId
	{
		get
		{
			return eventId;
		}
		set
		{
			eventId = value;
		}
	}
	/// <summary>
	/// ランキング登録総数.
	/// </summary>
	public int TotalCount
	{
		get
		{
			return totalCount;
		}
		set
		{
			totalCount = value;
		}
	}
	/// <summary>
	/// 自分ランキング順位.
	/// </summary>
	public int MyIndex
	{
		get
		{
			return myIndex;
		}
		set
		{
			myIndex = value;
		}
	}
	/// <summary>
	/// ランキング取得総数.
	/// </summary>
	public int RankingPlayerCount
	{
		get
		{
			return rankingPlayerCount;
		}
		set
		{
			rankingPlayerCount = value;
		}
	}
	/// <summary>
	/// Returns the stored reference, so items a caller adds or removes through it are seen by every
	/// other reader of this response.
	/// </summary>
	public List<RankingPlayerInfo> RankingPlayerList
	{
		get
		{
			return rankingPlayerList;
		}
		set
		{
			// Stores the reference as given, with no copy and no null check.
			rankingPlayerList = value;
		}
	}
	/// <summary>
	/// フレンド詳細情報総数.
	/// </summary>
	public int FriendInfoCount
	{
		get
		{
			return friendInfoCount;
		}
		set
		{
			friendInfoCount = value;
		}
	}
}

/// <summary>
/// ResponseEventrankingGeteventpart.
/// </summary>
[Serializable]
public class ResponseEventrankingGeteventpart : BaseModel<ResponseEventrankingGeteventpart>
{
	/// <summary>
	/// イベントID.
	/// </summary>
	[SerializeField]
	private int eventId;
	/// <summary>
	/// ランキング開始位置.
	/// </summary>
	[SerializeField]
	private int indexStart;
	/// <summary>
	/// ランキング取得総数.
	/// </summary>
	[SerializeField]
	private int rankingPlayerCount;
	/// <summary>
	/// Entries keep the order of the incoming array; indexStart and rankingPlayerCount are stored
	/// on their own and are not derived from this list.
	/// </summary>
	[SerializeField]
	private List<RankingPlayerInfo> rankingPlayerList;
	/// <summary>
	/// Decodes the same way as ResponseEventrankingGeteventfriend: only RankingPlayerList is
	/// rebuilt into RankingPlayerInfo objects, and every other key reaches SetProperty unchanged.
	/// </summary>
	public ResponseEventrankingGeteventpart(Dictionary<object, object> param=null)
	{
		if(param==null)
		{
			return;
		}
		foreach(KeyValuePair<object, object> kvp in param)
		{
			string key = ConvertUtility.ConvertByteToStringEncode (kvp.Key as byte[]);
			if (key == "RankingPlayerList") {
				List<RankingPlayerInfo> lists = new List<RankingPlayerInfo> ();
				// A RankingPlayerList value that is not an object[] makes this loop throw
				// NullReferenceException.
				foreach (object obj in (kvp.Value as object[])) {
					lists.Add (new RankingPlayerInfo (obj as Dictionary<object, object>));
				}
				SetProperty (key, lists);
			} else {
				SetProperty (key, kvp.Value);
			}
		}
	}
	/// <summary>
	/// イベントID.
	/// </summary>
	public int EventId
	{
		get
		{
			return eventId;
		}
		set
		{
			eventId = value;
		}
	}
	/// <summary>
	/// ランキング開始位置.
	/// </summary>
	public int IndexStart
	{
		get
		{
			return indexStart;
		}
		set
		{
			indexStart = value;
		}
	}
	/// <summary>
	/// ランキング取得総数.
	/// </summary>
	public int RankingPlayerCount
	{
		get
		{
			return rankingPlayerCount;
		}
		set
		{
			rankingPlayerCount = value;
		}
	}
	/// <summary>
	/// Null until a RankingPlayerList entry is decoded or the setter is called.
	/// </summary>
	public List<RankingPlayerInfo> RankingPlayerList
	{
		get
		{
			return rankingPlayerList;
		}
		set
		{
			rankingPlayerList = value;
		}
	}
}

/// <summary>
/// ResponseEventrankingGeteventrival.
/// </summary>
[Serializable]
public class ResponseEventrankingGeteventrival : BaseModel<ResponseEventrankingGeteventrival>
{
	/// <summary>
	/// イベントID.
	/// </summary>
	[SerializeField]
	private int eventId;
	/// <summary>
	/// ランキング総数.
	/// </summary>
	[SerializeField]
	private int totalCount;
	/// <summary>
	/// 自分ランキング順位.
	/// </summary>
	[SerializeField]
	private int myIndex;
	/// <summary>
	/// ランキング開始位置.
	/// </summary>
	[SerializeField]
	private int indexStart;
	/// <summary>
	/// ランキング取得総数.
	/// </summary>
	[SerializeField]
	private int rankingPlayerCount;
	/// <summary>
	/// One RankingPlayerInfo per array element, in the order received; myIndex and indexStart are
	/// kept separately and are not checked against this list.
	/// </summary>
	[SerializeField]
	private List<RankingPlayerInfo> rankingPlayerList;
	/// <summary>
	/// Same pattern as the other ranking responses: a null message returns at once,
	/// RankingPlayerList becomes a typed list, and all other entries are handed on raw.
	/// </summary>
	public ResponseEventrankingGeteventrival(Dictionary<object, object> param=null)
	{
		if(param==null)
		{
			return;
		}
		foreach(KeyValuePair<object, object> kvp in param)
		{
			string key = ConvertUtility.ConvertByteToStringEncode (kvp.Key as byte[]);
			if (key == "RankingPlayerList") {
				List<RankingPlayerInfo> lists = new List<RankingPlayerInfo> ();
				// Requires an object[] value; an empty array gives an empty list.
				foreach (object obj in (kvp.Value as object[])) {
					lists.Add (new RankingPlayerInfo (obj as Dictionary<object, object>));
				}
				SetProperty (key, lists);
			} else {
				SetProperty (key, kvp.Value);
			}
		}
	}
	/// <summary>
	/// イベントID.
	/// </summary>
	public int EventId
	{
		get
		{
			return eventId;
		}
		set
		{
			eventId = value;
		}
	}
	/// <summary>
	/// ランキング総数.
	/// </summary>
	public int TotalCount
	{
		get
		{
			return totalCount;
		}
		set
		{
			totalCount = value;
		}
	}
	/// <summary>
	/// 自分ランキング順位.
	/// </summary>
	public int MyIndex
	{
		get
		{
			return myIndex;
		}
		set
		{
			myIndex = value;
		}
	}
	/// <summary>
	/// ランキング開始位置.
	/// </summary>
	public int IndexStart
	{
		get
		{
			return indexStart;
		}
		set
		{
			indexStart = value;
		}
	}
	/// <summary>
	/// ランキング取得総数.
	/// </summary>
	public int RankingPlayerCount
	{
		get
		{
			return rankingPlayerCount;
		}
		set
		{
			rankingPlayerCount = value;
		}
	}
	/// <summary>
	/// Hands out the same list instance the constructor built, not a copy.
	/// </summary>
	public List<RankingPlayerInfo> RankingPlayerList
	{
		get
		{
			return rankingPlayerList;
		}
		set
		{
			rankingPlayerList = value;
		}
	}
}

/// <summary>
/// ResponseEventrankingGeteventtop.
/// </summary>
[Serializable]
public class ResponseEventrankingGeteventtop : BaseModel<ResponseEventrankingGeteventtop>
{
	/// <summary>
	/// イベントID.
	/// </summary>
	[SerializeField]
	private int eventId;
	/// <summary>
	/// ランキング総数.
	/// </summary>
	[SerializeField]
	private int totalCount;
	/// <summary>
	/// 自分ランキング順位.
	/// </summary>
	[SerializeField]
	private int myIndex;
	/// <summary>
	/// ランキング開始位置.
	/// </summary>
	[SerializeField]
	private int indexStart;
	/// <summary>
	/// ランキング取得総数.
	/// </summary>
	[SerializeField]
	private int rankingPlayerCount;
	/// <summary>
	/// Filled only from the RankingPlayerList entry; its length need not equal rankingPlayerCount.
	/// </summary>
	[SerializeField]
	private List<RankingPlayerInfo> rankingPlayerList;
	/// <summary>
	/// Same decoding as the other ranking responses; the order in which entries arrive does not
	/// matter because each key is handled on its own.
	/// </summary>
	public ResponseEventrankingGeteventtop(Dictionary<object, object> param=null)
	{
		if(param==null)
		{
			return;
		}
		foreach(KeyValuePair<object, object> kvp in param)
		{
			string key = ConvertUtility.ConvertByteToStringEncode (kvp.Key as byte[]);
			if (key == "RankingPlayerList") {
				List<RankingPlayerInfo> lists = new List<RankingPlayerInfo> ();
				// Each element is cast to a dictionary; a non-dictionary element reaches
				// RankingPlayerInfo as null rather than being skipped, so the list length always
				// equals the array length.
				foreach (object obj in (kvp.Value as object[])) {
					lists.Add (new RankingPlayerInfo (obj as Dictionary<object, object>));
				}
				SetProperty (key, lists);
			} else {
				SetProperty (key, kvp.Value);
			}
		}
	}
	/// <summary>
	/// イベントID.
	/// </summary>
	public int EventId
	{
		get
		{
			return eventId;
		}
		set
		{
			eventId = value;
		}
	}
	/// <summary>
	/// ランキング総数.
	/// </summary>
	public int TotalCount
	{
		get
		{
			return totalCount;
		}
		set
		{
			totalCount = value;
		}
	}
	/// <summary>
	/// 自分ランキング順位.
	/// </summary>
	public int MyIndex
	{
		get
		{
			return myIndex;
		}
		set
		{
			myIndex = value;
		}
	}
	/// <summary>
	/// ランキング開始位置.
	/// </summary>
	public int IndexStart
	{
		get
		{
			return indexStart;
		}
		set
		{
			indexStart = value;
		}
	}
	/// <summary>
	/// ランキング取得総数.
	/// </summary>
	public int RankingPlayerCount
	{
		get
		{
			return rankingPlayerCount;
		}
		set
		{
			rankingPlayerCount = value;
		}
	}
	/// <summary>
	/// No null check or copy on get or set; the caller receives the stored reference.
	/// </summary>
	public List<RankingPlayerInfo> RankingPlayerList
	{
		get
		{
			return rankingPlayerList;
		}
		set
		{
			rankingPlayerList = value;
		}
	}
}

/// <summary>
/// ResponseEventrankingGetrewardrankingall.
/// </summary>
[Serializable]
public class ResponseEventrankingGetrewardrankingall : BaseModel<ResponseEventrankingGetrewardrankingall>
{
	/// <summary>
	/// Stays null unless the message contains "ValdezoEvent".
	/// </summary>
	[SerializeField]
	private ValdezoEvent valdezoEvent;
	/// <summary>
	/// Stays null unless the message contains "ValdezoEventRewardRanking".
	/// </summary>
	[SerializeField]
	private List<ValdezoEventRewardRanking> valdezoEventRewardRanking;
	/// <summary>
	/// Rebuilds two keys: ValdezoEvent from one dictionary and ValdezoEventRewardRanking from an
	/// array of dictionaries. Each entry can match at most one branch, so the order of the
	/// if/else-if tests does not change the result.
	/// </summary>
	public ResponseEventrankingGetrewardrankingall(Dictionary<object, object> param=null)
	{
		if(param==null)
		{
			return;
		}
		foreach(KeyValuePair<object, object> kvp in param)
		{
			string key = ConvertUtility.ConvertByteToStringEncode (kvp.Key as byte[]);
			// The event is rebuilt from a nested dictionary; a value that is not a dictionary
			// reaches ValdezoEvent as null.
			if (key == "ValdezoEvent") {
				ValdezoEvent values = new ValdezoEvent (kvp.Value as Dictionary<object, object>);
				SetProperty (key, values);
			} else if (key == "ValdezoEventRewardRanking") {
				List<ValdezoEventRewardRanking> lists = new List<ValdezoEventRewardRanking> ();
				// The value must be an object[]; otherwise the as-cast gives null and the foreach
				// throws NullReferenceException.
				foreach (object obj in (kvp.Value as object[])) {
					// One ValdezoEventRewardRanking per element, in array order; for example,
					// three element dictionaries give a three-item list.
					lists.Add (new ValdezoEventRewardRanking (obj as Dictionary<object, object>));
				}
				SetProperty (key, lists);
			} else {
				SetProperty (key, kvp.Value);
			}
		}
	}
	/// <summary>
	/// Null until a ValdezoEvent entry is decoded or the setter is called.
	/// </summary>
	public ValdezoEvent ValdezoEvent
	{
		get
		{
			return valdezoEvent;
		}
		set
		{
			valdezoEvent = value;
		}
	}
	/// <summary>
	/// Returns the stored list reference, so changes through it are shared with other readers.
	/// </summary>
	public List<ValdezoEventRewardRanking> ValdezoEventRewardRanking
	{
		get
		{
			return valdezoEventRewardRanking;
		}
		set
		{
			valdezoEventRewardRanking = value;
		}
	}
}

/// <summary>
/// ResponseEventrankingGetrewardrankingindex.
/// </summary>
[Serializable]
public class ResponseEventrankingGetrewardrankingindex : BaseModel<ResponseEventrankingGetrewardrankingindex>
{
	/// <summary>
	/// Rebuilt from a nested dictionary when the message has a ValdezoEvent entry; otherwise it
	/// keeps its default.
	/// </summary>
	[SerializeField]
	private ValdezoEvent valdezoEvent;
	/// <summary>
	/// Built from an array of dictionaries, one ValdezoEventRewardRanking per element.
	/// </summary>
	[SerializeField]
	private List<ValdezoEventRewardRanking> valdezoEventRewardRanking;
	/// <summary>
	/// Same decoding as ResponseEventrankingGetrewardrankingall; only the two named keys are
	/// rebuilt, and anything else reaches SetProperty as received.
	/// </summary>
	public ResponseEventrankingGetrewardrankingindex(Dictionary<object, object> param=null)
	{
		if(param==null)
		{
			return;
		}
		foreach(KeyValuePair<object, object> kvp in param)
		{
			string key = ConvertUtility.ConvertByteToStringEncode (kvp.Key as byte[]);
			if (key == "ValdezoEvent") {
				// A value that is not a dictionary reaches the ValdezoEvent constructor as null.
				ValdezoEvent values = new ValdezoEvent (kvp.Value as Dictionary<object, object>);
				SetProperty (key, values);
			} else if (key == "ValdezoEventRewardRanking") {
				List<ValdezoEventRewardRanking> lists = new List<ValdezoEventRewardRanking> ();
				foreach (object obj in (kvp.Value as object[])) {
					// Elements that are not dictionaries are passed on as null, so the list length
					// matches the array length.
					lists.Add (new ValdezoEventRewardRanking (obj as Dictionary<object, object>));
				}
				SetProperty (key, lists);
			} else {
				SetProperty (key, kvp.Value);
			}
		}
	}
	public ValdezoEvent ValdezoEvent
	{
		get
		{
			return valdezoEvent;
		}
		set
		{
			valdezoEvent = value;
		}
	}
	/// <summary>
	/// The setter stores whatever reference it is given, null included.
	/// </summary>
	public List<ValdezoEventRewardRanking> ValdezoEventRewardRanking
	{
		get
		{
			return valdezoEventRewardRanking;
		}
		set
		{
			valdezoEventRewardRanking = value;
		}
	}
}

/// <summary>
/// ResponseFriendCancelapply.
/// </summary>
[Serializable]
public class ResponseFriendCancelapply : BaseModel<ResponseFriendCancelapply>
{
	/// <summary>
	/// Stays null unless a matching entry is decoded or the setter is called.
	/// </summary>
	[SerializeField]
	private string playerCode;
	/// <summary>
	/// 0=正常に処理された, 1=失敗.
	/// </summary>
	[SerializeField]
	private int result;
	/// <summary>
	/// Has no nested records, so every entry goes to SetProperty with its raw value and no
	/// conversion to int or string happens in this method.
	/// </summary>
	public ResponseFriendCancelapply(Dictionary<object, object> param=null)
	{
		if(param==null)
		{
			return;
		}
		foreach(KeyValuePair<object, object> kvp in param)
		{
			string key = ConvertUtility.ConvertByteToStringEncode (kvp.Key as byte[]);
			// The value keeps whatever runtime type the decoder produced.
			SetProperty (key, kvp.Value);
		}
	}
	/// <summary>
	/// Plain wrapper over playerCode; no trimming or validation on get or set.
	/// </summary>
	public string PlayerCode
	{
		get
		{
			return playerCode;
		}
		set
		{
			playerCode = value;
		}
	}
	/// <summary>
	/// 0=正常に処理された, 1=失敗.
	/// </summary>
	public int Result
	{
		get
		{
			return result;
		}
		set
		{
			result = value;
		}
	}
}

/// <summary>
/// ResponseFriendList.
/// </summary>
[Serializable]
public class ResponseFriendList : BaseModel<ResponseFriendList>
{
	/// <summary>
	/// フレンド詳細情報総数.
	/// </summary>
	[SerializeField]
	private int friendInfoCount;
	/// <summary>
	/// Rebuilt from the FriendInfoList entry; friendInfoCount is stored separately and not compared
	/// with this list's Count.
	/// </summary>
	[SerializeField]
	private List<FriendInfo> friendInfoList;
	/// <summary>
	/// Only FriendInfoList is turned into typed objects; every other entry goes to SetProperty
	/// unchanged.
	/// </summary>
	public ResponseFriendList(Dictionary<object, object> param=null)
	{
		if(param==null)
		{
			return;
		}
		foreach(KeyValuePair<object, object> kvp in param)
		{
			string key = ConvertUtility.ConvertByteToStringEncode (kvp.Key as byte[]);
			if (key == "FriendInfoList") {
				List<FriendInfo> lists = new List<FriendInfo> ();
				// The FriendInfoList value must be an object[]; an empty array gives an empty
				// list.
				foreach (object obj in (kvp.Value as object[])) {
					// A non-dictionary element reaches the FriendInfo constructor as null.
					lists.Add (new FriendInfo (obj as Dictionary<object, object>));
				}
				SetProperty (key, lists);
			} else {
				SetProperty (key, kvp.Value);
			}
		}
	}
	/// <summary>
	/// フレンド詳細情報総数.
	/// </summary>
	public int FriendInfoCount
	{
		get
		{
			return friendInfoCount;
		}
		set
		{
			friendInfoCount = value;
		}
	}
	/// <summary>
	/// Returns the stored reference, not a copy.
	/// </summary>
	public List<FriendInfo> FriendInfoList
	{
		get
		{
			return friendInfoList;
		}
		set
		{
			friendInfoList = value;
		}
	}
}

/// <summary>
/// ResponseFriendRecvapplylist.
/// </summary>
[Serializable]
public class ResponseFriendRecvapplylist : BaseModel<ResponseFriendRecvapplylist>
{
	/// <summary>
	/// フレンド詳細情報総数.
	/// </summary>
	[SerializeField]
	private int guestInfoCount;
	/// <summary>
	/// Filled from whichever entry's value is an object[], not from a key name.
	/// </summary>
	[SerializeField]
	private List<GuestInfo> guestInfoList;
	/// <summary>
	/// Unlike the key-based classes, this one chooses by value type: any entry whose value is
	/// exactly object[] becomes a List&lt;GuestInfo&gt;, whatever its key, and everything else is
	/// passed on raw.
	/// </summary>
	public ResponseFriendRecvapplylist(Dictionary<object, object> param=null)
	{
		if(param==null)
		{
			return;
		}
		foreach(KeyValuePair<object, object> kvp in param)
		{
			string key = ConvertUtility.ConvertByteToStringEncode (kvp.Key as byte[]);
			// GetType() on a null value throws NullReferenceException, so every value must be
			// non-null here. The exact type comparison sends an array of another element type,
			// such as string[], to the else branch.
			if(kvp.Value.GetType()==typeof(object[]))
			{
				List<GuestInfo> lists = new List<GuestInfo> ();
				foreach (object obj in (kvp.Value as object[])) {
					// Each element is cast to a dictionary; anything else reaches GuestInfo as
					// null.
					lists.Add (new GuestInfo (obj as Dictionary<object, object>));
				}
				SetProperty (key, lists);
			}
			else
			{
				SetProperty (key, kvp.Value);
			}
		}
	}
	/// <summary>
	/// フレンド詳細情報総数.
	/// </summary>
	public int GuestInfoCount
	{
		get
		{
			return guestInfoCount;
		}
		set
		{
			guestInfoCount = value;
		}
	}
	/// <summary>
	/// Null until an object[] entry is decoded or the setter is called.
	/// </summary>
	public List<GuestInfo> GuestInfoList
	{
		get
		{
			return guestInfoList;
		}
		set
		{
			guestInfoList = value;
		}
	}
}

/// <summary>
/// ResponseFriendRelease.
/// </summary>
[Serializable]
public class ResponseFriendRelease : BaseModel<ResponseFriendRelease>
{
	[SerializeField]
	private string playerCode;
	/// <summary>
	/// 0=正常に処理された, 1=失敗.
	/// </summary>
	[SerializeField]
	private int result;
	/// <summary>
	/// Flat message: each entry is decoded from its byte-array key and passed raw to SetProperty.
	/// </summary>
	public ResponseFriendRelease(Dictionary<object, object> param=null)
	{
		if(param==null)
		{
			return;
		}
		foreach(KeyValuePair<object, object> kvp in param)
		{
			string key = ConvertUtility.ConvertByteToStringEncode (kvp.Key as byte[]);
			// No key is special-cased here, so a nested value would be handed on unconverted.
			SetProperty (key, kvp.Value);
		}
	}
	public string PlayerCode
	{
		get
		{
			return playerCode;
		}
		set
		{
			playerCode = value;
		}
	}
	/// <summary>
	/// 0=正常に処理された, 1=失敗.
	/// </summary>
	public int Result
	{
		get
		{
			return result;
		}
		set
		{
			result = value;
		}
	}
}

/// <summary>
/// ResponseFriendReplyapply.
/// </summary>
[Serializable]
public class ResponseFriendReplyapply : BaseModel<ResponseFriendReplyapply>
{
	/// <summary>
	/// Stays null unless a matching entry is decoded or set.
	/// </summary>
	[SerializeField]
	private string playerCode;
	/// <summary>
	/// 0=承認, 1=否認.
	/// </summary>
	[SerializeField]
	private int isAccept;
	/// <summary>
	/// 0=正常に処理された, 1=失敗.
	/// </summary>
	[SerializeField]
	private int result;
	/// <summary>
	/// No nested records; a null message leaves every field at its default, and any other message
	/// passes each entry raw to SetProperty.
	/// </summary>
	public ResponseFriendReplyapply(Dictionary<object, object> param=null)
	{
		if(param==null)
		{
			return;
		}
		foreach(KeyValuePair<object, object> kvp in param)
		{
			string key = ConvertUtility.ConvertByteToStringEncode (kvp.Key as byte[]);
			// Called once per entry in enumeration order.
			SetProperty (key, kvp.Value);
		}
	}
	public string PlayerCode
	{
		get
		{
			return playerCode;
		}
		set
		{
			playerCode = value;
		}
	}
	/// <summary>
	/// 0=承認, 1=否認.
	/// </summary>
	public int IsAccept
	{
		get
		{
			return isAccept;
		}
		set
		{
			isAccept = value;
		}
	}
	/// <summary>
	/// 0=正常に処理された, 1=失敗.
	/// </summary>
	public int Result
	{
		get
		{
			return result;
		}
		set
		{
			result = value;
		}
	}
}

/// <summary>
/// ResponseFriendSearchid.
/// </summary>
[Serializable]
public class ResponseFriendSearchid : BaseModel<ResponseFriendSearchid>
{
	[SerializeField]
	private string playerCode;
	/// <summary>
	/// 0=正常に処理された, 1=失敗.
	/// </summary>
	[SerializeField]
	private int result;
	/// <summary>
	/// Same flat decoding as the other single-result friend responses.
	/// </summary>
	public ResponseFriendSearchid(Dictionary<object, object> param=null)
	{
		if(param==null)
		{
			return;
		}
		foreach(KeyValuePair<object, object> kvp in param)
		{
			string key = ConvertUtility.ConvertByteToStringEncode (kvp.Key as byte[]);
			// The raw value is forwarded as received; no conversion happens here.
			SetProperty (key, kvp.Value);
		}
	}
	public string PlayerCode
	{
		get
		{
			return playerCode;
		}
		set
		{
			playerCode = value;
		}
	}
	/// <summary>
	/// 0=正常に処理された, 1=失敗.
	/// </summary>
	public int Result
	{
		get
		{
			return result;
		}
		set
		{
			result = value;
		}
	}
}

/// <summary>
/// ResponseFriendSearchnickname.
/// </summary>
[Serializable]
public class ResponseFriendSearchnickname : BaseModel<ResponseFriendSearchnickname>
{
	/// <summary>
	/// フレンド詳細情報総数.
	/// </summary>
	[SerializeField]
	private int guestInfoCount;
	[SerializeField]
	private List<GuestInfo> guestInfoList;
	/// <summary>
	/// Selects by value type as ResponseFriendRecvapplylist does: any exactly-object[] value
	/// becomes a List&lt;GuestInfo&gt;.
	/// </summary>
	public ResponseFriendSearchnickname(Dictionary<object, object> param=null)
	{
		if(param==null)
		{
			return;
		}
		foreach(KeyValuePair<object, object> kvp in param)
		{
			string key = ConvertUtility.ConvertByteToStringEncode (kvp.Key as byte[]);
			// A null value throws NullReferenceException on GetType(); arrays of other element
			// types take the else branch.
			if(kvp.Value.GetType()==typeof(object[]))
			{
				List<GuestInfo> lists = new List<GuestInfo> ();
				foreach (object obj in (kvp.Value as object[])) {
					// List length always equals array length, because non-dictionary elements are
					// passed on as null rather than skipped.
					lists.Add (new GuestInfo (obj as Dictionary<object, object>));
				}
				SetProperty (key, lists);
			}
			else
			{
				SetProperty (key, kvp.Value);
			}
		}
	}
	/// <summary>
	/// フレンド詳細情報総数.
	/// </summary>
	public int GuestInfoCount
	{
		get
		{
			return guestInfoCount;
		}
		set
		{
			guestInfoCount = value;
		}
	}
	public List<GuestInfo> GuestInfoList
	{
		get
		{
			return guestInfoList;
		}
		set
		{
			guestInfoList = value;
		}
	}
}

/// <summary>
/// ResponseFriendSendapply.
/// </summary>
[Serializable]
public class ResponseFriendSendapply : BaseModel<ResponseFriendSendapply>
{
	[SerializeField]
	private string playerCode;
	/// <summary>
	/// 0=正常に処理された, 1=失敗.
	/// </summary>
	[SerializeField]
	private int result;
	/// <summary>
	/// Flat decoding: each entry's raw value goes to SetProperty under its decoded key.
	/// </summary>
	public ResponseFriendSendapply(Dictionary<object, object> param=null)
	{
		if(param==null)
		{
			return;
		}
		foreach(KeyValuePair<object, object> kvp in param)
		{
			string key = ConvertUtility.ConvertByteToStringEncode (kvp.Key as byte[]);
			SetProperty (key, kvp.Value);
		}
	}
	public string PlayerCode
	{
		get
		{
			return playerCode;
		}
		set
		{
			playerCode = value;
		}
	}
	/// <summary>
	/// 0=正常に処理された, 1=失敗.
	/// </summary>
	public int Result
	{
		get
		{
			return result;
		}
		set
		{
			result = value;
		}
	}
}

/// <summary>
/// ResponseFriendSendapplylist.
/// </summary>
[Serializable]
public class ResponseFriendSendapplylist : BaseModel<ResponseFriendSendapplylist>
{
	/// <summary>
	/// フレンド詳細情報総数.
	/// </summary>
	[SerializeField]
	private int guestInfoCount;
	[SerializeField]
	private List<GuestInfo> guestInfoList;
	/// <summary>
	/// Uses the value-type test, so an object[] under any key is converted to a
	/// List&lt;GuestInfo&gt;.
	/// </summary>
	public ResponseFriendSendapplylist(Dictionary<object, object> param=null)
	{
		if(param==null)
		{
			return;
		}
		foreach(KeyValuePair<object, object> kvp in param)
		{
			string key = ConvertUtility.ConvertByteToStringEncode (kvp.Key as byte[]);
			// Requires a non-null value for GetType(); a null value throws NullReferenceException.
			if(kvp.Value.GetType()==typeof(object[]))
			{
				List<GuestInfo> lists = new List<GuestInfo> ();
				foreach (object obj in (kvp.Value as object[])) {
					lists.Add (new GuestInfo (obj as Dictionary<object, object>));
				}
				SetProperty (key, lists);
			}
			else
			{
				SetProperty (key, kvp.Value);
			}
		}
	}
	/// <summary>
	/// フレンド詳細情報総数.
	/// </summary>
	public int GuestInfoCount
	{
		get
		{
			return guestInfoCount;
		}
		set
		{
			guestInfoCount = value;
		}
	}
	/// <summary>
	/// Returns the stored reference; the setter stores its argument as is.
	/// </summary>
	public List<GuestInfo> GuestInfoList
	{
		get
		{
			return guestInfoList;
		}
		set
		{
			guestInfoList = value;
		}
	}
}

/// <summary>
/// ResponseFriendTop.
/// </summary>
[Serializable]
public class ResponseFriendTop : BaseModel<ResponseFriendTop>
{
	/// <summary>
	/// フレンド詳細情報総数.
	/// </summary>
	[SerializeField]
	private int friendCount;
	/// <summary>
	/// 未確認のフレンド総数.
	/// </summary>
	[SerializeField]
	private int uncheckFriendCount;
	/// <summary>
	/// フレンド申請情報総数.
	/// </summary>
	[SerializeField]
	private int recvFriendApplyCount;
	/// <summary>
	/// 未確認のフレンド申請情報総数.
	/// </summary>
	[SerializeField]
	private int uncheckRecvFriendApplyCount;
	/// <summary>
	/// 申請中のフレンド情報表示用総数.
	/// </summary>
	[SerializeField]
	private int sendFriendApplyCount;
	/// <summary>
	/// フレンドメッセージ総数.
	/// </summary>
	[SerializeField]
	private int friendMessageCount;
	/// <summary>
	/// 未読フレンドメッセージ総数.
	/// </summary>
	[SerializeField]
	private int uncheckFriendMessageCount;
	/// <summary>
	/// フレンドリストに更新要求があるかを返す.
	/// </summary>
	[SerializeField]
	private int isUpdateFriendList;
	/// <summary>
	/// 申請依頼フレンドリストに更新要求があるかを返す.
	/// </summary>
	[SerializeField]
	private int isUpdateRecvFriendApplyList;
	/// <summary>
	/// 申請送信フレンドリストに更新要求があるかを返す.
	/// </summary>
	[SerializeField]
	private int isUpdateSendFriendApplyList;
	/// <summary>
	/// Rebuilt from a nested dictionary under the PlayerInfo key.
	/// </summary>
	[SerializeField]
	private PlayerInfo playerInfo;
	/// <summary>
	/// Only PlayerInfo is rebuilt into an object; the counts and update flags arrive as raw values
	/// through SetProperty.
	/// </summary>
	public ResponseFriendTop(Dictionary<object, object> param=null)
	{
		if(param==null)
		{
			return;
		}
		foreach(KeyValuePair<object, object> kvp in param)
		{
			string key = ConvertUtility.ConvertByteToStringEncode (kvp.Key as byte[]);
			if (key == "PlayerInfo") {
				// A value that is not a dictionary reaches the PlayerInfo constructor as null.
				PlayerInfo values = new PlayerInfo (kvp.Value as Dictionary<object, object>);
				SetProperty (key, values);
			} else {
				SetProperty (key, kvp.Value);
			}
		}
	}
	/// <summary>
	/// フレンド詳細情報総数.
	/// </summary>
	public int FriendCount
	{
		get
		{
			return friendCount;
		}
		set
		{
			friendCount = value;
		}
	}
	/// <summary>
	/// 未確認のフレンド総数.
	/// </summary>
	public int UncheckFriendCount
	{
		get
		{
			return uncheckFriendCount;
		}
		set
		{
			uncheckFriendCount = value;
		}
	}
	/// <summary>
	/// フレンド申請情報総数.
	/// </summary>
	public int RecvFriendApplyCount
	{
		get
		{
			return recvFriendApplyCount;
		}
		set
		{
			recvFriendApplyCount = value;
		}
	}
	/// <summary>
	/// 未確認のフレンド申請情報総数.
	/// </summary>
	public int UncheckRecvFriendApplyCount
	{
		get
		{
			return uncheckRecvFriendApplyCount;
		}
		set
		{
			uncheckRecvFriendApplyCount = value;
		}
	}
	/// <summary>
	/// 申請中のフレンド情報表示用総数.
	/// </summary>
	public int SendFriendApplyCount
	{
		get
		{
			return sendFriendApplyCount;
		}
		set
		{
			sendFriendApplyCount = value;
		}
	}
	/// <summary>
	/// フレンドメッセージ総数.
	/// </summary>
	public int FriendMessageCount
	{
		get
		{
			return friendMessageCount;
		}
		set
		{
			friendMessageCount = value;
		}
	}
	/// <summary>
	/// 未読フレンドメッセージ総数.
	/// </summary>
	public int UncheckFriendMessageCount
	{
		get
		{
			return uncheckFriendMessageCount;
		}
		set
		{
			uncheckFriendMessageCount = value;
		}
	}
	/// <summary>
	/// フレンドリストに更新要求があるかを返す.
	/// </summary>
	public int IsUpdateFriendList
	{
		// Typed int rather than bool; the value is returned exactly as received.
		get
		{
			return isUpdateFriendList;
		}
		set
		{
			isUpdateFriendList = value;
		}
	}
	/// <summary>
	/// 申請依頼フレンドリストに更新要求があるかを返す.
	/// </summary>
	public int IsUpdateRecvFriendApplyList
	{
		get
		{
			return isUpdateRecvFriendApplyList;
		}
		set
		{
			isUpdateRecvFriendApplyList = value;
		}
	}
	/// <summary>
	/// 申請送信フレンドリストに更新要求があるかを返す.
	/// </summary>
	public int IsUpdateSendFriendApplyList
	{
		get
		{
			return isUpdateSendFriendApplyList;
		}
		set
		{
			isUpdateSendFriendApplyList = value;
		}
	}
	/// <summary>
	/// Null until a PlayerInfo entry is decoded or the setter is called.
	/// </summary>
	public PlayerInfo PlayerInfo
	{
		get
		{
			return playerInfo;
		}
		set
		{
			playerInfo = value;
		}
	}
}

/// <summary>
/// ResponseGachaGetstatus.
/// </summary>
[Serializable]
public class ResponseGachaGetstatus : BaseModel<ResponseGachaGetstatus>
{
	/// <summary>
	/// ガチャステータス情報総数.
	/// </summary>
	[SerializeField]
	private int gachaStatusCount;
	/// <summary>
	/// Built from the GachaStatusList entry; gachaStatusCount is stored separately and not checked
	/// against its Count.
	/// </summary>
	[SerializeField]
	private List<GachaStatus> gachaStatusList;
	/// <summary>
	/// 0が返ってきた場合は11連は不可、1が返ってきた場合は11連は可能.
	/// </summary>
	[SerializeField]
	private int gacha11;
	/// <summary>
	/// Built from the TicketInfoList entry, one TicketInfo per array element in order.
	/// </summary>
	[SerializeField]
	private List<TicketInfo> ticketInfoList;
	/// <summary>
	/// Two keys are rebuilt into typed lists and any key matching neither reaches SetProperty raw.
	/// Example: GachaStatusList with two dictionaries and TicketInfoList with one give lists of two
	/// and one.
	/// </summary>
	public ResponseGachaGetstatus(Dictionary<object, object> param=null)
	{
		if(param==null)
		{
			return;
		}
		foreach(KeyValuePair<object, object> kvp in param)
		{
			string key = ConvertUtility.ConvertByteToStringEncode (kvp.Key as byte[]);
			if (key == "GachaStatusList") {
				List<GachaStatus> lists = new List<GachaStatus> ();
				// The GachaStatusList value must be an object[]; otherwise the foreach throws
				// NullReferenceException.
				foreach (object obj in (kvp.Value as object[])) {
					lists.Add (new GachaStatus (obj as Dictionary<object, object>));
				}
				SetProperty (key, lists);
			} else if (key == "TicketInfoList") {
				List<TicketInfo> lists = new List<TicketInfo> ();
				// The TicketInfoList value must be an object[] as well; non-dictionary elements
				// reach TicketInfo as null.
				foreach (object obj in (kvp.Value as object[])) {
					lists.Add (new TicketInfo (obj as Dictionary<object, object>));
				}
				SetProperty (key, lists);
			} else {
				SetProperty (key, kvp.Value);
			}
		}
	}
	/// <summary>
	/// ガチャステータス情報総数.
	/// </summary>
	public int GachaStatusCount
	{
		get
		{
			return gachaStatusCount;
		}
		set
		{
			gachaStatusCount = value;
		}
	}
	public List<GachaStatus> GachaStatusList
	{
		get
		{
			return gachaStatusList;
		}
		set
		{
			gachaStatusList = value;
		}
	}
	/// <summary>
	/// 0が返ってきた場合は11連は不可、1が返ってきた場合は11連は可能.
	/// </summary>
	public int Gacha11
	{
		get
		{
			return gacha11;
		}
		set
		{
			gacha11 = value;
		}
	}
	/// <summary>
	/// Returns the stored reference; the setter does no copy or null check.
	/// </summary>
	public List<TicketInfo> TicketInfoList
	{
		get
		{
			return ticketInfoList;
		}
		set
		{
			ticketInfoList = value;
		}
	}
}
