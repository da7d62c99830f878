/*
 * Builds a ScriptableSoundDictionary that maps cue names to cue-sheet indexes and indexes to
 * cue-sheet names, in one of two ways behind IScriptableSoundDictionaryBuilder.
 * ScriptableObjectSSDictionaryBuilder loads it synchronously from an asset bundle at filePath.
 * CSVSSDictionaryBuilder requests two CSV files from AssetDownloadManager and parses them. Either
 * way, callers read ResultSSDictionary once IsLoadCompleted is true or endAction has run.
 */
using Valdezo.Utility;
using isotope;
using SoundDictionary;
using System;
using System.Collections.Generic;
using UnityEngine;
using Valdezo.Debug;

namespace SoundDictionary
{
	/// <summary>
	/// The whole load, including the endAction call, happens inside one
	/// CreateScripatableSoundDictionary call.
	/// </summary>
	public class ScriptableObjectSSDictionaryBuilder : IScriptableSoundDictionaryBuilder
    {
		private ScriptableSoundDictionary resultSSDictionary_;
		private bool isLoadCompleted_;

		public ScriptableObjectSSDictionaryBuilder()
        {
			resultSSDictionary_ =ScriptableObject.CreateInstance<ScriptableSoundDictionary>();
		}

        public ScriptableSoundDictionary ResultSSDictionary
        {
            get { return resultSSDictionary_; }
        }

        public bool IsLoadCompleted
        {
            get { return isLoadCompleted_; }
        }

        public void CreateScripatableSoundDictionary(string filePath, Action endAction)
        {
			AssetBundleContainer assetBundle = AssetBundleManager.Instance.LoadFromFile(filePath);
			ScriptableSoundDictionary result =
				assetBundle.GetAsset<ScriptableSoundDictionary>("ScriptableSoundDictionary");

			// The entries are copied into new dictionaries before the asset's own dictionaries are
			// cleared. Clearing first would leave the copies empty.
			resultSSDictionary_.CueNameCueSheetIndexDic =
				new Dictionary<string, int>(result.CueNameCueSheetIndexDic);
			resultSSDictionary_.CueSheetDic = new Dictionary<int, string>(result.CueSheetDic);
			result.CueSheetDic.Clear();
			result.CueNameCueSheetIndexDic.Clear();

			// The bundle is unloaded only after copying.
			AssetBundleManager.Instance.UnloadBundle(assetBundle);
			isLoadCompleted_ = true;

			if (endAction != null)
            {
				endAction.Invoke();
            }
		}
    }
}

//CSV
namespace SoundDictionary
{
	public class CSVSSDictionaryBuilder : IScriptableSoundDictionaryBuilder
	{
		private ScriptableSoundDictionary resultSSDictionary_;
		private bool isCueDicLoadCompleted_;
		private bool isCueSheetDicLoadCompleted_;

		public CSVSSDictionaryBuilder()
		{
			resultSSDictionary_ = ScriptableObject.CreateInstance<ScriptableSoundDictionary>();
		}

		public ScriptableSoundDictionary ResultSSDictionary
		{
			get { return resultSSDictionary_; }
		}

		public bool IsLoadCompleted
		{
			// True only after both requests have called back, whether they succeeded or failed.
			get { return isCueDicLoadCompleted_ && isCueSheetDicLoadCompleted_; }
		}

		public void CreateScripatableSoundDictionary(string filePath, Action endAction)
		{
			// Each callback, success or failure, sets its own flag and then checks both flags, so
			// endAction runs from whichever request finishes second. After a failure the matching
			// dictionary is not assigned.
			Singleton<AssetDownloadManager>.Instance.GetCSVFile(
				(x =>
				{
					resultSSDictionary_.CueNameCueSheetIndexDic = createCueDictionary(x);
					isCueDicLoadCompleted_ = true;
					if (IsLoadCompleted)
					{
						if (endAction != null)
						{
							endAction.Invoke();
						}
					}
				}),
				(() =>
				{
					isCueDicLoadCompleted_ = true;
					Log.Error("cueDicCSVFile load fail...");
					if (IsLoadCompleted)
					{
						if (endAction != null)
						{
							endAction.Invoke();
						}
					}
				}), CSVFormat.CueNameDictionary, string.Empty, 0);


			Singleton<AssetDownloadManager>.Instance.GetCSVFile(
				(x =>
				{
					resultSSDictionary_.CueSheetDic = createCueSheetDictionary(x);
					isCueSheetDicLoadCompleted_ = true;
					if (IsLoadCompleted)
					{
						if (endAction != null)
						{
							endAction.Invoke();
						}
					}
				}),
				(() =>
				{
					isCueSheetDicLoadCompleted_ = true;
					Log.Error("cueSheetDicCSVFile load fail...");
					if (IsLoadCompleted)
					{
						if (endAction != null)
						{
							endAction.Invoke();
						}
					}
				}), CSVFormat.CueSheetNameDictionary, string.Empty, 0);
		}

		/// <summary>
		/// Bytes are decoded to text by ConvertUtility and split into rows of fields by CsvUtility,
		/// then the list overload builds the map.
		/// </summary>
		private Dictionary<string, int> createCueDictionary(byte[] cueDicByteValue)
		{
			string stingValue = ConvertUtility.ConvertByteToStringEncode(cueDicByteValue);
			List<string[]> csv = CsvUtility.CsvToList(stingValue);
			return createCueDictionary(csv);
		}

		private Dictionary<int, string> createCueSheetDictionary(byte[] cueSheetDicByteValue)
        {
			string stingValue = ConvertUtility.ConvertByteToStringEncode(cueSheetDicByteValue);
			List<string[]> csv = CsvUtility.CsvToList(stingValue);
			return createCueSheetDictionary(csv);
		}

		private Dictionary<string, int> createCueDictionary(List<string[]> csvList)
		{
			// A null row list yields a null dictionary, which the success callback still stores.
			if (csvList == null)
			{
				return null;
			}
			Dictionary<string, int> dictionary = new Dictionary<string, int>();
			var count = csvList.Count;
			for (int i = 0; i < count; ++i)
			{
				string[] strings = csvList[i];
				// Rows with fewer than two fields are logged with their index and skipped.
				if (strings == null || strings.Length < 2)
				{
					Log.Error("cueDicCSV is Error at: " + i);
					continue;
				}

				try
				{
					// Column 0 is the cue name and column 1 its cue-sheet index: a row {"A", "3"}
					// maps "A" to 3. A bad number or a repeated name throws; the row is logged and
					// skipped, so the first occurrence of a name wins.
					dictionary.Add(strings[0], Int32.Parse(strings[1]));
				}
				catch (Exception e)
				{
					Log.Error("cueDictionaryParseError: " + e.Message);
				}
			}
			return dictionary;
		}

		private Dictionary<int, string> createCueSheetDictionary(List<string[]> csvList)
		{
			if (csvList == null)
			{
				return null;
			}
			Dictionary<int, string> dictionary = new Dictionary<int, string>();
			var count = csvList.Count;
			for (int i = 0; i < count; ++i)
			{
				string[] strings = csvList[i];
				if (strings == null || strings.Length < 2)
				{
					Log.Error("cueSheetDicCSV is Error at: " + i);
					continue;
				}

				try
                {
					// The columns are used the other way round from the cue table: the integer in
					// column 1 becomes the key, so {"SheetA", "3"} maps 3 to "SheetA". A repeated
					// index keeps the first row.
					dictionary.Add(Int32.Parse(strings[1]), strings[0]);
				}
				catch (Exception e)
                {
					Log.Error("cueDictionaryParseError: " + e.Message);
                }
			}
			return dictionary;
		}
	}
}
