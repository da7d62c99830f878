using UnityEngine;
using System.Collections.Generic;
using Valdezo.Utility;

namespace Valdezo
{
	namespace ModelAssetBundleLoader
	{
		namespace InGame
		{
			namespace InGameCameraLoader
			{
				public class InGameCameraBiasList
				{
					/// <summary>
					/// InGameCameraに対しての補正値を保存した構造体.
					/// </summary>
					public struct InGameCameraBiasStruct{
						public Vector3 position_;
						public Vector3 eulerAngle_;
						public float fovAdd_;
						public float fovMultiple_;

						/// <summary>
						/// Initializes a new instance of the <see cref="Valdezo.ModelAssetBundleLoader.InGame.InGameCameraLoader.InGameCameraBiasList+InGameCameraBiasStruct"/> struct.
						/// </summary>
						/// <param name="position">Position.</param>
						/// <param name="eulerAngle">Euler angle.</param>
						/// <param name="fovAdd">Fov add.</param>
						/// <param name="fovMultiple">Fov multiple.</param>
						public InGameCameraBiasStruct (Vector3 position,Vector3 eulerAngle,float fovAdd,float fovMultiple){
							this.position_ = position;
							this.eulerAngle_ = eulerAngle;
							this.fovAdd_ = fovAdd;
							this.fovMultiple_ = fovMultiple;
						}
					}

					/// <summary>
					/// Gets the result struct.
					/// </summary>
					/// <value>The result struct.</value>
					public InGameCameraBiasStruct resultStruct_ {
						get;
						private set;
					}
					/// <summary>
					/// 読み込みが成功したか.
					/// </summary>
					/// <value><c>true</c> if this instance is load success; otherwise, <c>false</c>.</value>
					public bool isLoadSuccess_ {
						get;
						private set;
					}
					/// <summary>
					/// Gets a value indicating whether this instance is load completed.
					/// </summary>
					/// <value><c>true</c> if this instance is load completed; otherwise, <c>false</c>.</value>
					public bool isLoadCompleted_ {
						get;
						private set;
					}

					/// <summary>
					/// カメラのバイアス値を読み込み.
					/// </summary>
					/// <param name="cameraListName">Camera list name.</param>
					/// <param name="avatarName">Avatar name.</param>
					public void LoadCameraBias (string cameraListName,string avatarName){
						//バイアスCSVファイル名の取得
						string modelUrl = cameraListName + "_Bias_"+avatarName;

						// The result is reset before the request, so a failed load leaves a zero
						// bias rather than the previous song's.
						this.resultStruct_ = new InGameCameraBiasStruct ();

						string result = string.Empty;
						isLoadCompleted_ = false;

						// The callbacks may run after this method returns; callers poll
						// isLoadCompleted_ and then check isLoadSuccess_.
						Singleton<AssetDownloadManager>.Instance.GetCSVFile (
							x => {
								result = Valdezo.Utility.ConvertUtility.ConvertByteToStringEncode (x);
								createCameraBiasValue (result);
								isLoadCompleted_ = true;					
								// Success means only that the file arrived; rows that failed to
								// parse still leave the zero bias.
								isLoadSuccess_ = true;
							},
							() => {
								Valdezo.Debug.Log.Warning ("CameraBias Load Faile...");
								isLoadCompleted_ = true;
								isLoadSuccess_ = false;
							},
							CSVFormat.CameraBias,
							modelUrl);
					}

					/// <summary>
					/// カメラのバイアス値を作成.
					/// </summary>
					/// <param name="result">Result.</param>
					private void createCameraBiasValue(string result){
						// csv中身	カメラX、Y、Z位置、カメラX、Y、Z回転量
						List<string[]> list = CsvUtility.CsvToList (result);

						// Every valid row overwrites resultStruct_, so only the last well-formed
						// row takes effect.
						for (int i = 0, num = list.Count; i < num; i++) {
							string[] obj = list [i];

							// Each row needs eight columns: position XYZ, euler angles XYZ, the
							// FOV add and the FOV multiplier.
							if(obj.Length < 8)
							{
								Valdezo.Debug.Log.Warning("CSVList not enough clomun index: " + i);
								continue;
							}

							try {
									float temp_X = float.Parse (obj [0]);
									float temp_Y = float.Parse (obj [1]);
									float temp_Z = float.Parse (obj [2]);
									Vector3 temp_position = new Vector3 (temp_X, temp_Y, temp_Z);

									float temp_AngleX = float.Parse (obj [3]);
									float temp_AngleY = float.Parse (obj [4]);
									float temp_AngleZ = float.Parse (obj [5]);
									Vector3 temp_eulerAngle = new Vector3 (temp_AngleX, temp_AngleY, temp_AngleZ);

									float temp_fovadd = float.Parse (obj [6]);
									float temp_fovplus = float.Parse (obj [7]);

									resultStruct_ = new InGameCameraBiasStruct (temp_position, temp_eulerAngle, temp_fovadd, temp_fovplus);

							} catch (System.Exception e) {
								Valdezo.Debug.Log.Exception (e);
							}
						}
					}
				}
			}
		}
	}
}
