/*
 * Loads the model information for one costume part by requesting a CSV from the download manager
 * singleton, waiting in a coroutine for its callbacks, and parsing the first row.
 * LoadCotumeModelInfo resets the isReady_ and isLoadSuccess_ flags, and the CostumeModelInfo
 * property checks them. Read the property only after the coroutine finishes. If there is no id,
 * the download fails or the text is empty, the property returns a fresh object with empty URL,
 * empty name and an empty accessory list rather than null.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System;
using Valdezo.Utility;

namespace Valdezo.Data.CostumeModelInfomation
{
	/// <summary>
	/// コスチュームモデルの情報を読み込むクラス
	/// </summary>
	public class CostumeModelInfomationLoader
	{
		#region メンバー変数
		/// <summary>
		/// CSVマスターのコスチュームIDの位置
		/// </summary>
		static readonly int MasterCostumeIdColumIndex = 0;

		/// <summary>
		/// CSVマスターのAssetBundleURLの位置
		/// </summary>
		static readonly int AssetBundleUrlColumIndex = 1;

		/// <summary>
		/// CSVマスターのAssetBundle名の位置
		/// </summary>
		static readonly int AssetBundleNameColumIndex = 2;

		/// <summary>
		/// 読んだAssetBundleを格納するクラス
		/// </summary>
		public ModelAssetBundleLoader.AssetBundleLoader.BaseAssetBundleLoader baseAssetBundleLoader_ = null;

		/// <summary>
		/// エラー処理
		/// </summary>
		public Action<string, AssetBundleLoadError> errorAction_ = null;

		/// <summary>
		/// コスチュームのモデルの情報
		/// </summary>
		CostumeModelInfomation costumeModelInfo_ = null;

		/// <summary>
		/// モデル情報の取得・作成に成功したかどうか
		/// </summary>
		bool isLoadSuccess_ = false;

		/// <summary>
		/// なにを読み込むかの情報
		/// </summary>
		CostumePosition loadCostumeType_;

		/// <summary>
		/// コスチュームのモデル情報を取得できているかどうか
		/// </summary>
		public bool isReady_ { get; private set; }
		#endregion

		#region プロパティ
		/// <summary>
		/// 読み込んだコスチュームモデルの情報
		/// </summary>
		public CostumeModelInfomation CostumeModelInfo
		{
			get
			{
				// isReady_ defaults to false, so this also returns null before any load has
				// started.
				if (isReady_ == false)
				{
					return (null);
				}
				
				if (isLoadSuccess_ == false || costumeModelInfo_ == null)
				{
					CostumeModelInfomation info = new CostumeModelInfomation();
					// All three positions set the same empty strings; any other position leaves
					// these fields as the constructor sets them.
					if (loadCostumeType_ == CostumePosition.BODY)
					{
						info.assetBundleUrl_ = string.Empty;
						info.assetBundleName_ = string.Empty;
					}
					else if (loadCostumeType_ == CostumePosition.HEAD)
					{
						info.assetBundleUrl_ = string.Empty;
						info.assetBundleName_ = string.Empty;
					}
					else if (loadCostumeType_ == CostumePosition.LEG)
					{
						info.assetBundleUrl_ = string.Empty;
						info.assetBundleName_ = string.Empty;
					}
					info.accesoryList_ = new List<CostumeAccesoryImfomation>(); 

					return (info);
				}
				else
				{
					return (costumeModelInfo_);
				}
			}
		}
		#endregion

		#region コスチュームのモデルの情報を取得するコルーチン
		/// <summary>
		/// コスチュームバーのモデルの情報を取得するコルーチン
		/// </summary>
		/// <returns>The cotume model info.coroutine</returns>
		public IEnumerator LoadCotumeModelInfo(LoadModelIdTuple tuple ,CostumePosition position)
		{
			// Clearing both flags first makes the property return null until this run finishes;
			// the stored position is used to build the fallback object.
			isLoadSuccess_ = false;
			isReady_ = false;
			this.loadCostumeType_ = position;

			int id = tuple.GetTargetPositionId (position);
			// A negative id means this position has no part, so the load is marked ready but not
			// successful, and the property returns the empty fallback.
			if (id < 0) 
			{
				isReady_ = true;
				yield break;
			}

			string result = string.Empty;
			bool isLoadEnded = false;

			// On success the bytes are decoded into result. On failure only the wait flag is set,
			// so result stays empty and the check below ends the load unsuccessfully.
			Singleton<AssetDownloadManager>.Instance.GetCSVFile((x) =>
			{
				result = ConvertUtility.ConvertByteToStringEncode(x);
				isLoadEnded = true;

			}, () =>
			{
				isLoadEnded = true;	
			}
			, CSVFormat.CostumeCSVs
			, id.ToString()
			, CostumePositionConverter.ConvertCostumePositionToInt(position)
			);

			// Polls once per frame; if neither callback ever runs, the coroutine never finishes
			// and isReady_ stays false.
			while (isLoadEnded == false)
			{
				yield return null;
			}

			if (string.IsNullOrEmpty(result))
			{	
				isReady_ = true;
				yield break;	
			}

			// Only the first CSV row is used. A non-integer id or a row with fewer than three
			// columns throws here, before isReady_ is set.
			this.costumeModelInfo_ = CreateCostumeModelInfomationFromCSVColumn(
					CsvUtility.CsvToList(result)[0]);
			isReady_ = true;
			isLoadSuccess_ = true;
		}

		/// <summary>
		/// 必要なFileのCSVのFileNameを得る
		/// </summary>
		/// <param name="tuple">Tuple.</param>
		/// <param name="position">Position.</param>
		string GetAssetBundleUrlName(LoadModelIdTuple tuple, CostumePosition position)
		{
			// Builds "<id>_<suffix>": for example, id 12 at HEAD gives "12_" followed by
			// HeadSuffix, while other positions give just "12_".
			int id = tuple.GetTargetPositionId(position);
			System.Text.StringBuilder sb = new System.Text.StringBuilder(string.Empty);
			sb.Append(id.ToString());
			sb.Append("_");
			
			if (position == CostumePosition.HEAD)
			{
				sb.Append(AssetBundleURLConst.Instatnce.HeadSuffix);

			}
			else if (position == CostumePosition.BODY)
			{
				sb.Append(AssetBundleURLConst.Instatnce.BodySuffix);
			}
			else if (position == CostumePosition.LEG)
			{
				sb.Append(AssetBundleURLConst.Instatnce.ShoesSuffix);
			}
			return (sb.ToString());
		}

		/// <summary>
		/// コスチュームモデルの情報をつくる
		/// </summary>
		/// <param name="column">該当コスチュームIdの行</param>
		CostumeModelInfomation CreateCostumeModelInfomationFromCSVColumn(string[] column)
		{
			CostumeModelInfomation info = new CostumeModelInfomation();
			info.accesoryList_ = new List<CostumeAccesoryImfomation>(); 
			info.masterCostumeId_ = int.Parse(column[MasterCostumeIdColumIndex]);
			info.assetBundleUrl_ = column[AssetBundleUrlColumIndex];
			info.assetBundleName_ = column[AssetBundleNameColumIndex];

			// Each column after index 2 becomes one accessory with only its URL set; for example,
			// a five-column row yields two accessories.
			for (int count = AssetBundleNameColumIndex + 1; count < column.Length; ++count)
			{
				CostumeAccesoryImfomation accesory = new CostumeAccesoryImfomation();
				accesory.assetBundleUrl_ = column[count];
				info.accesoryList_.Add(accesory);
			}
			return(info);
		}
				
		/// <summary>
		/// コスチュームアクセサリーのモデル情報を作る
		/// </summary>
		/// <returns>The accesory imfomation from csv column.</returns>
		/// <param name="column">Column.</param>
		public CostumeAccesoryImfomation CreateAccesoryImfomationFromCSVColumn(string[] column)
		{
			
			CostumeAccesoryImfomation info = new CostumeAccesoryImfomation();
			// Uses the same first three columns as a costume row, but fills the accessory id
			// instead and builds no accessory list.
			info.accesoryId_ = int.Parse(column[MasterCostumeIdColumIndex]);
			info.assetBundleUrl_ = column[AssetBundleUrlColumIndex];
			info.assetBundleName_ = column[AssetBundleNameColumIndex];
			
			return(info);
		}

		#endregion
	}
}
