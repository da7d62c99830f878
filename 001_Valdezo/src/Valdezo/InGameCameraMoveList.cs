/*
 * Holds one shared table of camera switch points read from a CSV, where each row gives an end time
 * and the index of the camera to follow. LoadCameraMoveList is a coroutine that clears the table,
 * requests the CSV through AssetDownloadManager, waits one frame at a time for either callback,
 * then parses the rows into the list. FindIndex and GetAt then let callers find the entry for a
 * playback time and read it. Every caller reaches the same list through Instance, so each load
 * replaces what the previous song stored.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using Valdezo.Utility;
using Valdezo.ModelAssetBundleLoader.InGame;

namespace Valdezo
{
    namespace ModelAssetBundleLoader
    {
        namespace InGame
        {
            namespace InGameCameraLoader
            {
                /// <summary>
                /// 各曲のカメラの移動のタイミングを提供するクラス
                /// </summary>
                public class InGameCameraMoveList
                {
                    /// <summary>
                    /// カメラの移動のタイミングを保存する構造体
                    /// </summary>
                    public struct InGameCameraMoveStruct : System.IComparable<InGameCameraMoveStruct>
                    {
                        //!<　タイミング
                        public float endTime_;

                        //!<　何番目のカメラを参照するか
                        public int parentIndex_;

                        //!<　比較関数
                        public int CompareTo(InGameCameraMoveStruct other)
                        {
                            // Ordering uses only endTime_, so the BinarySearch in FindIndex
                            // matches on time alone and ignores parentIndex_.
                            return endTime_.CompareTo(other.endTime_);
                        }
                    }

                    /// <summary>
                    /// Created lazily on the first Instance access and then shared by every caller
                    /// for the rest of the run.
                    /// </summary>
                    private static InGameCameraMoveList instance_;

                    /// <summary>
                    /// Filled in CSV row order by LoadCameraMoveList and never sorted afterwards,
                    /// so the file decides the order FindIndex searches.
                    /// </summary>
                    private List<InGameCameraMoveStruct> resultList_ = new List<InGameCameraMoveStruct>();

                    public static InGameCameraMoveList Instance {
                        get {
                            if (instance_ == null) {
                                instance_ = new InGameCameraMoveList ();
                            }
                            return instance_;
                        }
                    }

                    public string cameraName_ {
                        get;
                        set;
                    }//!<　カメラの名前


                    /// <summary>[i]の構造体を取得する</summary>
                    /// <returns>指定した構造体</returns>
                    /// <param name="index">参照したい構造体のIndex</param>
                    public InGameCameraMoveStruct GetAt (int index)
                    {
                    
                        // Any index outside 0..Count-1, including the negative values FindIndex
                        // returns on a miss, yields a default struct with endTime_ 0 and
                        // parentIndex_ 0 instead of throwing.
                        if (resultList_.Count > index && index >= 0) {
                            return resultList_ [index];
                        } else {
                            return new InGameCameraMoveStruct ();
                        }
                
                    }

                    /// <summary>指定した時間でリストを二分探索したインデックスを返す</summary>
                    /// <returns>結果のインデックス（一致しない場合は次に大きい要素のインデックスのビット反転値）</returns>
                    /// <param name="currentTime">検索の基準となる時間</param>
                    public int FindIndex (float currentTime)
                    {
                        // Only endTime_ is set because CompareTo reads nothing else.
                        InGameCameraMoveStruct temp = new InGameCameraMoveStruct () {
                            endTime_ = currentTime
                        };


                        // List.BinarySearch needs ascending endTime_ order. With end times 2, 5
                        // and 9: time 5 gives 1, time 6 gives ~2 = -3, time 10 gives ~3 = -4, and
                        // an empty list gives -1.
                        return resultList_.BinarySearch (temp);

                    }

                    /// <summary>指定されたカメラのリストを読み込む</summary>
                    /// <param name="cameraListName">読み込みたい曲の名前</param>
                    public IEnumerator LoadCameraMoveList (string cameraListName)
                    {
                        cameraName_ = cameraListName;
                        // The name is stored before the suffix is added, so "abc" is kept in
                        // cameraName_ while the file requested is "abc_List".
                        cameraListName = cameraListName + "_List";
                        // Clearing first means rows from an earlier song never mix with the new
                        // ones, even when this load fails.
                        resultList_.Clear ();
    
                        string result = string.Empty;
                        // Either callback sets this local flag; the loop below checks it once per
                        // frame.
                        bool isLoadCompleted = false;
                    
                        Singleton<AssetDownloadManager>.Instance.GetCSVFile (
                            x => {
                                result = Valdezo.Utility.ConvertUtility.ConvertByteToStringEncode (x);
                                isLoadCompleted = true;
                            },
                            () => {
                                Valdezo.Debug.Log.Warning ("CameraMoveList Load Faile...");
                                isLoadCompleted = true;
                            },
                            CSVFormat.CameraMoveList,
                            cameraListName);
        
                        // On failure result stays string.Empty, and parsing below runs on that
                        // value.
                        while (!isLoadCompleted) {
                            yield return null;
                        }

                        List<string[]> csvList = CsvUtility.CsvToList (result);
                        int count = csvList.Count;
                        for (int index = 0; index < count; ++index) {

                            string[] tempArray = csvList [index];

                            // Rows with fewer than two columns are skipped with a warning; any
                            // extra columns are ignored.
                            if (tempArray.Length < 2) {
                                Valdezo.Debug.Log.Warning ("CSVList not enough clomun index: " + index);
                                continue;
                            }

                            try {

                                InGameCameraMoveStruct resultStruct = new InGameCameraMoveStruct ();

								resultStruct.endTime_ = float.Parse (tempArray [0]);
								resultStruct.parentIndex_ = int.Parse (tempArray [1]);
				
								resultList_.Add (resultStruct);
				
                            } catch (System.Exception e) {

                                // A row whose time or index fails to parse is logged and left out;
                                // later rows still load.
                                Valdezo.Debug.Log.Exception (e);
                            }
                        }


                
                    }
				}
            }
        }
    }
}
