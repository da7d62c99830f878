/*
 * Holds one gift entry as plain settable properties, built by one of three constructors: a pending
 * gift with send time and limit, a logged gift with its get time, or a bare type, item and count.
 */
using System;
namespace Valdezo.Scene.Gift
{
	/// <summary>
	/// プレゼントのアイテムを格納する
	/// </summary>
	public class GiftStatus
	{
		/// <summary>
		/// No constructor sets Name_, so it stays null until assigned.
		/// </summary>
		public string Name_;

		public GiftStatus(string playerGiftId, int type, int itemId, int count, DateTime sendTime, int limit, string message)
		{
			PlayerGiftId_ = playerGiftId;
			Type_ = type;
			ItemId_ = itemId;
			Count_ = count;
			SendTime_ = sendTime;
			Limit_ = limit;
			Message = message;
		}

		/// <summary>
		/// SendTime_ stays default(DateTime) and Limit_ stays 0 here.
		/// </summary>
		public GiftStatus(string playerGiftId, int type, int itemId, int count, DateTime getTime, string message)
		{
			PlayerGiftId_ = playerGiftId;
			Type_ = type;
			ItemId_ = itemId;
			Count_ = count;
			GetTime_ = getTime;
			Message = message;
		}

		public GiftStatus(int type, int itemId, int count)
		{
			Type_ = type;
			ItemId_ = itemId;
			Count_ = count;
		}

		public string PlayerGiftId_
		{
			get;
			set;
		}
		
		public int Type_
		{
			get;
			set;
		}

		public int ItemId_
		{
			get;
			set;
		}

		public int Count_
		{
			get;
			set;
		}

		public DateTime SendTime_
		{
			get;
			set;
		}

		public DateTime GetTime_
		{
			get;
			set;
		}

		public int Limit_
		{
			get;
			set;
		}

		public string Message
		{
			get;
			set;
		}
	}
}
