/*
 * Loads a per-music CSV of depth-of-field timings as a coroutine. If the file for the given music
 * resource id fails, it retries once with id "0". The download callbacks set isEndLoadCSV_ and
 * isSuccessLoadCSV_, and the coroutine polls them every frame. The first row then becomes
 * resultInitParam_ and the following rows become resultList_, kept in file order.
 */
using System;
using System.Globalization;
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

namespace Valdezo.Effect.CSVLoader
{
	public class DofInfomation
	{
		private static DofInfomation instance_;
		private readonly int StartTimeIndex_ = 0;
		private readonly int EndTimeIndex_ = 1;
		private readonly int TargetNameIndex_ = 2;

		public List<DofParameter> resultList_ { get; private set; }
		public DofParameter resultInitParam_ { get; private set; }
		public static DofInfomation Instance_
		{
			get
			{
				if (instance_ == null)
				{
					instance_ = new DofInfomation();
				}
				return instance_;
			}
		}

		public bool isEndLoadCSV_ { get; private set; }
		public bool isSuccessLoadCSV_ { get; private set; }
		/// <summary>
		/// Must be driven as a coroutine. resultList_ stays null until parsing at the end has run.
		/// </summary>
		public IEnumerator LoadDofInfomation(int musicResourceId)
		{
			isEndLoadCSV_ = false;
			isSuccessLoadCSV_ = false;
			string resultStr = string.Empty;
			Singleton<AssetDownloadManager>.Instance.GetCSVFile(
				resultByte =>
				{
					resultStr = Valdezo.Utility.ConvertUtility.ConvertByteToStringEncode(resultByte);
					isEndLoadCSV_ = true;
					isSuccessLoadCSV_ = true;
				},
				() =>
				{
					isEndLoadCSV_ = true;
				},
				Valdezo.Utility.CSVFormat.DofInfomation, musicResourceId.ToString());
			
			// Yields one frame per pass until either callback fires. If neither callback ever
			// runs, the coroutine keeps waiting.
			while (!isEndLoadCSV_)
			{
				yield return null;
			}

			if (!isSuccessLoadCSV_)
			{
				// Clears the end flag before the second request so the loop below waits for that
				// request's own callback.
				isEndLoadCSV_ = false;
				Singleton<AssetDownloadManager>.Instance.GetCSVFile(
					resultByte =>
					{
						resultStr = Valdezo.Utility.ConvertUtility.ConvertByteToStringEncode(resultByte);
						isEndLoadCSV_ = true;
						isSuccessLoadCSV_ = true;
					},
					() =>
					{
						isEndLoadCSV_ = true;
					},
					Valdezo.Utility.CSVFormat.DofInfomation, "0");
			
				while (!isEndLoadCSV_)
				{
					yield return null;
				}
			}
			
			// Parsing runs whether or not either download succeeded.
			SetParameter(CsvUtility.CsvToList(resultStr));
		}

		private void SetParameter(List<string[]> resultStrings)
		{
			// Replaced on every parse, so results from an earlier music are dropped.
			resultList_ = new List<DofParameter>();
			if (resultStrings == null || resultStrings.Count <= 0)
			{
				resultInitParam_ = createInitDofParameter();
				return;
			}

			// The first row supplies the initial parameter and is not added to resultList_.
			string[] targetArray = resultStrings[0];
			if (targetArray.Length <= TargetNameIndex_)
			{
				resultInitParam_ = createInitDofParameter();
				return;
			}

			try
			{
				DofParameter initParam;
				createDofParamFromStringArray(targetArray, out initParam);
				resultInitParam_ = initParam;
				
				// Stops at the first null or short row and drops every row after it. A number
				// float.Parse cannot read throws into the catch, which resets both results.
				for (int i=1, max=resultStrings.Count; i<max; i++)
				{
					DofParameter param;
					bool result = createDofParamFromStringArray(resultStrings[i], out param);
					if (result)
					{
						resultList_.Add(param);
					}
					else
					{
						break;
					}
				}
			}
			catch (Exception e)
			{
				resultList_ = new List<DofParameter>();
				resultInitParam_ = createInitDofParameter();
				Valdezo.Debug.Log.Error("DofCSV Parse is failed...");
                Valdezo.Debug.Log.Exception(e);
			}
		}

		/// <summary>
		/// Zero start and end times and an empty name. With that, the window start &lt;= t &lt; end
		/// never matches, and no named target is selected.
		/// </summary>
		private DofParameter createInitDofParameter()
		{
			DofParameter param = new DofParameter();
			param.targetName_ = string.Empty;
			return param;
		}

		private bool createDofParamFromStringArray(string[] targetArray, out DofParameter result)
		{
			result = new DofParameter();
			if (targetArray == null || targetArray.Length <= TargetNameIndex_)
			{
				result = createInitDofParameter();
				return false;
			}
			
			// float.Parse uses the invariant culture's number format and throws on text it cannot
			// read.
			result.startTime_ = float.Parse(targetArray[StartTimeIndex_], CultureInfo.InvariantCulture);
			result.endTime_ = float.Parse(targetArray[EndTimeIndex_], CultureInfo.InvariantCulture);
			result.targetName_ = targetArray[TargetNameIndex_];
			return true;
		}
	}
}
