/*
 * Turns rows of an end-of-game CSV into InGameEndInfomation values: a result type, a voice name, a
 * motion asset name and a voice start time. CreateInGameEndInfomation parses one row,
 * GetAllGameEndInfomationTypeList applies it to every row and skips the bad ones, and
 * GetGameEndInfomatoinType maps the numeric code in column 0 to a GameEndInfomationType.
 */
using UnityEngine;
using System.Collections.Generic;

namespace Valdezo
{
	namespace ModelAssetBundleLoader
	{

		namespace InGame
		{

			namespace GameEndInfomation
			{


				/// <summary>
				/// ゲーム終了時の情報を保持する構造体
				/// </summary>
				public struct InGameEndInfomation
				{

					//!<　ゲーム終了時のボイス名
					public string voiceString_;

					//!<　ゲーム終了時のモーション名
					public string motionAssetName_;

					//!<　ゲーム終了時のボイス開始時間
					public float voiceStartTime_;

					//!<　ゲーム終了時の情報タイプ
					public GameEndInfomationType gameEndType_;


					/// <summary>ゲーム終了時の情報を作成する</summary>
					/// <returns>作成した構造体</returns>
					/// <param name="csvStrings">CSVファイルの一行分の文字列</param>
					public static InGameEndInfomation CreateInGameEndInfomation (string[] csvStrings)
					{

						//構造体を作成
						InGameEndInfomation tempStruct = new InGameEndInfomation ();

						//エラーチェック
						if (csvStrings == null || csvStrings.Length < 4) {
							Valdezo.Debug.Log.Error ("InGameEndInfomationCSV is null or Columns is not enough");
							// A row with too few columns gives a default struct, with null
							// strings, a time of 0 and the enum's default value, rather than an
							// exception.
							return tempStruct;
						}

						//構造体を取得
						try {

							// A parse failure here is logged by the catch below and then
							// passed on to the caller.
							tempStruct.gameEndType_ = GetGameEndInfomatoinType (int.Parse (csvStrings [0]));
							tempStruct.voiceString_ = csvStrings [1];
							tempStruct.motionAssetName_ = csvStrings [2];

							//CSV内の時間は30fpsだからオリジナルの形に戻す
							int intVoiceStartTime = int.Parse (csvStrings [3]);
							// The time is stored in frames at 30 per second and becomes seconds
							// here; for example, 45 becomes 1.5, and the float divisor keeps the
							// fraction.
							tempStruct.voiceStartTime_ = intVoiceStartTime / 30f;
						} catch (System.Exception e) {

							Valdezo.Debug.Log.Exception (e);
							throw;
						}
					
						return tempStruct;
					}


					public static List<InGameEndInfomation> GetAllGameEndInfomationTypeList (List<string[]> originalList)
					{
						// A null or empty input returns null rather than an empty list.
						if (originalList == null || originalList.Count <= 0) {
							Valdezo.Debug.Log.Error ("OriginalList is NULL");
							return null;
						}
						int indexCount = originalList.Count;
						var resultList = new List<InGameEndInfomation> ();
						for (int i = 0; i < indexCount; i++) {
							// This repeats the column check in CreateInGameEndInfomation, so short
							// rows are skipped here instead of being added as default entries.
							if (originalList [i] == null || originalList [i].Length < 4) {
								Valdezo.Debug.Log.Error ("InGameEndInfomationCSV is null or Columns is not enough");
								continue;
							}

							try {
								resultList.Add (CreateInGameEndInfomation (originalList [i]));
							} catch (System.Exception e) {
								// A row that fails to parse is logged a second time here and left
								// out; later rows still load.
								Valdezo.Debug.Log.Exception (e);
							}

						}
						return resultList;
					}


					/// <summary>ゲーム終了時の情報タイプを取得する</summary>
					/// <returns>GameEndInfomationType.パラメーター参照</returns>
					/// <param name="value">１〜８までの数値</param>
					public static GameEndInfomationType GetGameEndInfomatoinType (int value)
					{

						switch (value) {
						case 1:
							return GameEndInfomationType.Clear;

						case 2:
							return GameEndInfomationType.ClearSerif;

						case 3:
							return GameEndInfomationType.FullComboCleaer;

						case 4:
							return GameEndInfomationType.FullComboEasyClear;

						case 5:
							return GameEndInfomationType.FullComboHardClear;

						case 6:
							return GameEndInfomationType.FullComboExpertClear;

						case 7:
							return GameEndInfomationType.GameOver;
						case 8:
							return GameEndInfomationType.GameOverSerif;
						default:
							break;
						}
						// Codes outside 1 to 8 are logged and fall back to Clear instead of
						// throwing, so an unknown code still yields an entry.
						Valdezo.Debug.Log.Error ("Unknown GameEndInfomationType: " + value);
						return GameEndInfomationType.Clear;
					}

				}
			}
		}
	}
}
