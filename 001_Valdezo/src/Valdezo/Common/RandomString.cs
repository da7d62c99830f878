/*
 * Builds random strings of kana from a fixed base string, optionally mixing in newlines. The base
 * string is created lazily and shared by all calls.
 */
using UnityEngine;

namespace Valdezo.Common
{
	public class RandomString
	{
		static string randomBaseString;

		public RandomString ()
		{
		}

		static string RandomBaseString
		{
			get
			{
				if (randomBaseString == null)
				{
					randomBaseString = "あいうえおかきくけこさしすせそたちつてとなにぬねのはひふへほまみむめもやゆよらりるれろわん";
				}
				return randomBaseString;
			}
		}

		public static string GetRandomString (int minLength, int maxLength, bool enableNewLineCode = false)
		{
			// The +1 is needed because the int Random.Range excludes its upper bound, so lengths
			// run from minLength to maxLength inclusive.
			return GetRandomString (Random.Range (minLength, maxLength + 1), enableNewLineCode);
		}

		public static string GetRandomString (int length, bool enableNewLineCode = false)
		{
			var randomString = string.Empty;
			// A length of zero or less returns an empty string.
			for (var i = 0; i < length; i++)
			{
				// Each position becomes a newline with chance 1 in (base length + 1).
				if (enableNewLineCode && Random.Range(0, RandomBaseString.Length + 1) == 0)
				{
					randomString += "\n";
				}
				else
				{
					// Reading the field directly is fine here: RandomBaseString, on the left of
					// this expression, is evaluated first and has already filled it.
					randomString += RandomBaseString.Substring (Random.Range (0, randomBaseString.Length), 1);
				}
			}
			return randomString;
		}
	}
}
