using System;
using Valdezo.Data;

namespace Valdezo.Utility
{
	/// <summary>
	/// Time conversions: Unix seconds, the server's date strings, and the game's clock in Japan
	/// time (UTC+9), whose day turns over at DAILY_BASE_HOUR.
	/// </summary>
	public static class TimeUtility
	{
		/// <summary> The Unix epoch; the date of a missing or unreadable value. </summary>
		public static readonly DateTime EPOCH_TIME = new DateTime(1970, 1, 1, 0, 0, 0, DateTimeKind.Utc);

		/// <summary> The date of a missing or unreadable end date: open-ended. </summary>
		public static readonly DateTime END_TIME = new DateTime(2037, 12, 31, 23, 59, 59);

		/// <summary> The hour at which the game's day begins (daily resets). </summary>
		public const int DAILY_BASE_HOUR = 3;

		private static readonly TimeSpan JST_OFFSET = new TimeSpan(9, 0, 0);

		#region unix time
		public static DateTime GetUnixTimeToDateTime(long unixTime)
		{
			return EPOCH_TIME.AddSeconds(unixTime).ToLocalTime();
		}

		public static long GetDateTimeToUnixTime(DateTime dateTime)
		{
			return (long)(dateTime.ToUniversalTime() - EPOCH_TIME).TotalSeconds;
		}

		/// <summary> The device clock in Unix seconds. </summary>
		public static long GetLocalUnix()
		{
			return GetDateTimeToUnixTime(DateTime.Now);
		}

		/// <summary> Unix seconds as a date in Japan time. </summary>
		public static DateTime ConvertUnixToJST(long unixTime)
		{
			return EPOCH_TIME.AddSeconds(unixTime).Add(JST_OFFSET);
		}

		public static DateTimeOffset SetUnixTime(this DateTimeOffset dateTime, long unixTime)
		{
			return new DateTimeOffset(EPOCH_TIME.AddSeconds(unixTime)).ToOffset(dateTime.Offset);
		}

		public static long GetUnixTime(this DateTimeOffset dateTime)
		{
			return dateTime.ToUnixTimeSeconds();
		}
		#endregion

		#region strings
		/// <summary>
		/// Reads a server date string ("yyyy-MM-dd HH:mm:ss" and the like); EPOCH_TIME when it
		/// cannot be read.
		/// </summary>
		public static DateTime GetDateTimeFromString(string text)
		{
			DateTime dateTime;
			if (string.IsNullOrEmpty(text) || !DateTime.TryParse(text, System.Globalization.CultureInfo.InvariantCulture, System.Globalization.DateTimeStyles.None, out dateTime))
			{
				return EPOCH_TIME;
			}
			return dateTime;
		}

		public static DateTime GetDateTimeFromFormat(int year, int month, int day, int hour, int minute, int second)
		{
			return new DateTime(year, month, day, hour, minute, second);
		}

		public static string GetFormatStringFromDateTime(DateTime dateTime, string format)
		{
			return dateTime.ToString(format);
		}

		/// <summary> ISO 8601 basic form (no separators), fit for a file name. </summary>
		public static string GetStringToISO8601(DateTime dateTime)
		{
			return dateTime.ToString("yyyyMMdd'T'HHmmss");
		}

		/// <summary> Date and time in a plain readable form, as debug logs print it. </summary>
		public static string ToStringEasy(this DateTime dateTime)
		{
			return dateTime.ToString("yyyy/MM/dd HH:mm:ss");
		}

		/// <summary> An event's period as shown to the player: "start ～ end". </summary>
		public static string CreateEventDurationStr(DateTime startDate, DateTime endDate)
		{
			return startDate.ToString("yyyy/MM/dd HH:mm") + " ～ " + endDate.ToString("yyyy/MM/dd HH:mm");
		}

		public static string CreateEventDurationStr(string startDate, string endDate)
		{
			return CreateEventDurationStr(GetDateTimeFromString(startDate), GetDateTimeFromString(endDate));
		}
		#endregion

		#region game clock
		/// <summary> The offset of the game's time zone (Japan time). </summary>
		public static TimeSpan GetProjectDailyTimeOffset()
		{
			return JST_OFFSET;
		}

		/// <summary> The game's clock (server time once known) in Japan time. </summary>
		public static DateTimeOffset GetValdezoNowDateTimeOffset()
		{
			return new DateTimeOffset(Singleton<DataManager>.Instance.GetGameTime()).ToOffset(JST_OFFSET);
		}

		/// <summary> The game's clock moved back by DAILY_BASE_HOUR: its date is the game's day. </summary>
		public static DateTimeOffset GetValdezoDailyBaseDateTimeOffset()
		{
			return GetValdezoNowDateTimeOffset().ToGetValdezoDailyBaseTimeOffset();
		}

		public static DateTimeOffset ToGetValdezoDailyBaseTimeOffset(this DateTimeOffset dateTime)
		{
			return dateTime.ToOffset(JST_OFFSET).AddHours(-DAILY_BASE_HOUR);
		}

		/// <summary> The date (local time when unspecified) in Japan time. </summary>
		public static DateTimeOffset ToDateTimeOffset(this DateTime dateTime)
		{
			return new DateTimeOffset(dateTime).ToOffset(JST_OFFSET);
		}

		public static bool EqualYMD(this DateTimeOffset dateTime, DateTimeOffset other)
		{
			return dateTime.Year == other.Year && dateTime.Month == other.Month && dateTime.Day == other.Day;
		}

		/// <summary> The date in Japan time. </summary>
		public static DateTimeOffset ToProjectTimeZone(this DateTimeOffset dateTime)
		{
			return dateTime.ToOffset(JST_OFFSET);
		}

		/// <summary> Midnight of the same day, in the same offset. </summary>
		public static DateTimeOffset TruncationTime(this DateTimeOffset dateTime)
		{
			return new DateTimeOffset(dateTime.Date, dateTime.Offset);
		}

		/// <summary> True when other lies at least days days (of 24 hours) before dateTime. </summary>
		public static bool IsOrMoreBeforeDay(this DateTimeOffset dateTime, DateTimeOffset other, int days)
		{
			return (dateTime - other).TotalDays >= days;
		}

		/// <summary> True when other's date, in dateTime's offset, is at least days calendar days before dateTime's. </summary>
		public static bool IsOrMoreBeforeDayNowOffset(this DateTimeOffset dateTime, DateTimeOffset other, int days)
		{
			return (dateTime.Date - other.ToOffset(dateTime.Offset).Date).Days >= days;
		}

		public static bool IsBeginOfMonth(this DateTimeOffset dateTime)
		{
			return dateTime.Day == 1;
		}

		public static bool IsEndOfMonth(this DateTimeOffset dateTime)
		{
			return dateTime.Day == DateTime.DaysInMonth(dateTime.Year, dateTime.Month);
		}
		#endregion
	}
}
