/*
 * Loads per-song bloom settings from a CSV into a singleton that is created on first access.
 * LoadBloomInfomation is a coroutine that requests the CSV for the song ("_ex" suffix for ex
 * stages) and avatar. On failure it retries with avatar 0, then with song "0", each time waiting
 * on flags set by the download callbacks. The text is then parsed: the first row becomes
 * resultInitParam_ and later rows fill resultList_ until the first row that fails. Rows that fail
 * to parse fall back to built-in defaults with bloom turned off.
 */
using Valdezo.Utility;
using System.Collections;
using System.Collections.Generic;
using System;
using System.Globalization;
using UnityEngine;
namespace Valdezo.Effect.CSVLoader
{
    public class BloomInfomation
    {
        private static BloomInfomation instance_;
		/// <summary>
		/// Column positions within a CSV row: red, green, blue tint, then threshold, intensity,
		/// softness, start time, end time and the on/off flag.
		/// </summary>
		private readonly int TintRedIndex_ = 0;
		private readonly int TintGreenIndex_ = 1;
		private readonly int TintBlueIndex_ = 2;
		private readonly int ThreshodldIndex_ = 3;
		private readonly int IntansityIndex_ = 4;
		private readonly int SoftnessIndex_ = 5;
		private readonly int StartTimeIndex_ = 6;
		private readonly int EndTimeIndex_ = 7;
		private readonly int isUseBloomIndex_ = 8;
		public List<BloomParameter> resultList_ { get; private set; }
		public BloomParameter resultInitParam_ { get; private set; }

		public static BloomInfomation Instance_
		{
			get
			{
				if (instance_ == null)
				{
					instance_ = new BloomInfomation();
				}

				return instance_;
			}
		}

		public bool isEndLoadCSV_ { get; private set; }
		public bool isSuccessLoadCSV_ {get;private set;}
		public IEnumerator LoadBloomInfomation(int musicResourceId, int avatarId, bool isExStage)
        {
			// Both flags are reset so that anything polling them sees this load as running.
			isEndLoadCSV_ = false;
			isSuccessLoadCSV_ = false;
			var argString = isExStage ? musicResourceId + "_ex" : musicResourceId.ToString();
			string result = string.Empty;
			//	あたえられたデータでDLし、失敗した場合は一番最初のデータでDLする。それも失敗したらデフォルト
			Singleton<AssetDownloadManager>.Instance.GetCSVFile(x =>
				{
					result = ConvertUtility.ConvertByteToStringEncode(x);
					isEndLoadCSV_ = true;
					isSuccessLoadCSV_ = true;
				},() =>
				{
					isEndLoadCSV_ = true;
					isSuccessLoadCSV_ = false;
				},CSVFormat.BloomInfomation, argString, avatarId);
			// Yields one frame at a time until a callback sets isEndLoadCSV_; if neither callback
			// is invoked, the coroutine never moves on.
			while (!isEndLoadCSV_)
			{
				yield return null;
			}

			if (!isSuccessLoadCSV_)
			{
				// Cleared again before the second request so the wait loop blocks until that
				// request's callback.
				isEndLoadCSV_ = false;
				Singleton<AssetDownloadManager>.Instance.GetCSVFile(x =>
				{
					result = ConvertUtility.ConvertByteToStringEncode(x);
					isEndLoadCSV_ = true;
					isSuccessLoadCSV_ = true;
				},() =>
				{
					isEndLoadCSV_ = true;
					isSuccessLoadCSV_ = false;
				},CSVFormat.BloomInfomation, musicResourceId.ToString(), 0);
				while (!isEndLoadCSV_)
				{
					yield return null;
				}

				if (!isSuccessLoadCSV_)
				{
					isEndLoadCSV_ = false;
					Singleton<AssetDownloadManager>.Instance.GetCSVFile(x =>
					{
						result = ConvertUtility.ConvertByteToStringEncode(x);
						isEndLoadCSV_ = true;
						isSuccessLoadCSV_ = true;
					}, () =>
					{
						isEndLoadCSV_ = true;
						isSuccessLoadCSV_ = false;
					}, CSVFormat.BloomInfomation, "0", 0);
					while (!isEndLoadCSV_)
					{
						yield return null;
					}
				}
			}
			//パースする
			SetParameter(CsvUtility.CsvToList(result));
        }
        //セットする
		private void SetParameter(List<string[]> resultStrings)
        {
			// A new list on each call, so earlier results are replaced rather than appended to.
			resultList_ = new List<BloomParameter>();

			if (resultStrings == null || resultStrings.Count <= 0)
			{
				resultInitParam_ = createInitBloomParameter();
				return;
			}
			var initParamArray = resultStrings[0];
       		// A first row with eight or fewer columns leaves the list empty and uses the defaults.
       		if (initParamArray.Length <= EndTimeIndex_)
			{
				resultInitParam_ = createInitBloomParameter();
				return;
			}
			try
            {
                var initParam = default(BloomParameter);
				// The return value is ignored: a first row that fails to parse still gives
				// resultInitParam_ the defaults through the out value, and the later rows are
				// still read.
				createBloomParamFromStringArray(initParamArray, out initParam);
				resultInitParam_ = initParam;

				for (var i = 1; i < resultStrings.Count; i++)
				{
		            var param = default(BloomParameter);
					var isSuccess = createBloomParamFromStringArray(resultStrings[i], out param);
				
					if (isSuccess)
					{
						resultList_.Add(param);
					}
					else
					{
						// Reading stops at the first bad row: with rows 1 and 2 valid, row 3 bad
						// and row 4 valid, the list holds rows 1 and 2.
						break;
					}
				}
			}
			catch (System.Exception e)
            {
				// Any exception throws away partial results and falls back to an empty list and
				// the default initial parameters.
				resultList_ = new List<BloomParameter>();
				resultInitParam_ = createInitBloomParameter();

				Valdezo.Debug.Log.Error("BloomCSV Parse is failed...");
				Valdezo.Debug.Log.Exception(e);
			}
        }
        //初期値作る
		private BloomParameter createInitBloomParameter()
        {
			// Defaults are a white tint, intensity 2, softness 2, threshold 0.98 and bloom off;
			// the start and end times stay 0 from default().
			var param = default(BloomParameter);
			param.bloomTint_ = Color.white;
			param.intansity_ = 2.0f;
			param.softness_ = 2.0f;
			param.threshodld_ = 0.98f;
			param.isUseBloom_ = false;
			return param;
		}

		//セットする
		private bool createBloomParamFromStringArray(string[] targetArray, out BloomParameter result)
		{
            try
            {
                result = default(BloomParameter);
				
				// A row needs at least nine columns, up to the flag index 8; shorter or null rows
				// give the defaults and false.
				if (targetArray == null || targetArray.Length <= isUseBloomIndex_)
				{
					result = createInitBloomParameter();
					return false;
				}

                var tintColor = Color.white;
                // float.Parse follows the invariant culture's number format.
                tintColor.r = float.Parse(targetArray[TintRedIndex_], CultureInfo.InvariantCulture);
                tintColor.g = float.Parse(targetArray[TintGreenIndex_], CultureInfo.InvariantCulture);
                tintColor.b = float.Parse(targetArray[TintBlueIndex_], CultureInfo.InvariantCulture);
                result.bloomTint_ = tintColor;
                result.threshodld_ = float.Parse(targetArray[ThreshodldIndex_], CultureInfo.InvariantCulture);
                result.intansity_ = float.Parse(targetArray[IntansityIndex_], CultureInfo.InvariantCulture);
                result.softness_ = float.Parse(targetArray[SoftnessIndex_], CultureInfo.InvariantCulture);
                result.startTime_ = float.Parse(targetArray[StartTimeIndex_], CultureInfo.InvariantCulture);
                result.endTime_ = float.Parse(targetArray[EndTimeIndex_], CultureInfo.InvariantCulture);
                // bool.Parse accepts "true" or "false" in any letter case; anything else throws
                // and is caught below.
                result.isUseBloom_ = bool.Parse(targetArray[isUseBloomIndex_]);
            }
            catch (Exception)
            {
				// Any parse failure makes the row count as bad: the defaults are returned with
				// false.
				result = createInitBloomParameter();
				result.isUseBloom_ = false;

				return false;
            }

			return true;
		}
    }
}
