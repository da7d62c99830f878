/*
 * Loads the gacha camera asset bundles and camera objects through the avatar render-texture
 * manager, then lets callers switch between or release those cameras. SetupGachaCamera is a
 * coroutine, so isGachaCamera_ turns true only after both of its yielded loads have run.
 * ChangeGachaCamera and CleanupGachaCamera do nothing while the current display is TheaterTop.
 */
using Valdezo.AvatarRenderTexture;
using Valdezo.ModelAssetBundleLoader.OutGame;
using Valdezo.Scene;
using Valdezo.Utility;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using OutGameCameraObjectLoader = Valdezo.ModelAssetBundleLoader.OutGame.OutGameCameraObjectLoader;

namespace Valdezo.EventScript
{
      // anim以外で使用しているカメラ
      public class ScriptCamera : Singleton<ScriptCamera>
      {
            // [3D_GACHA]ガチャ用カメラの読み込みが完了しているか
            public bool isGachaCamera_ { get; private set; } = false;


            public override void OnInitialize()
            {
                  // Keeps the singleton across scene loads, so isGachaCamera_ and the loaded
                  // cameras outlive the scene that started setup.
                  DontDestroyOnLoad(this);
            }

            public override void OnFinalize()
            {

            }

            #region 演出用カメラ

            /// <summary>
            /// Must be run with StartCoroutine, because its inner loads are started on this
            /// component and waited on in turn: bundles first, then camera objects.
            /// </summary>
            public IEnumerator SetupGachaCamera(bool isNotCheackUpdate)
            {
                  // The flag is set only after the camera objects have loaded, so it stays false
                  // while loading runs and when the id 4 lookup fails.
                  isGachaCamera_ = false;

                  List<OutGameCameraObjectLoader.OutGameCameraInfomation> infomations = new List<OutGameCameraObjectLoader.OutGameCameraInfomation>();
                  // Receives the id 4 entry and is passed separately from the list of the other
                  // three.
                  OutGameCameraObjectLoader.OutGameCameraInfomation outGameCameraInfomation = new OutGameCameraObjectLoader.OutGameCameraInfomation();


                  OutGameCameraObjectLoader.OutGameCameraInfomation information = new OutGameCameraObjectLoader.OutGameCameraInfomation();
                  // Id 4 gates the whole setup; if it is not found, nothing is downloaded and the
                  // method ends with the flag still false.
                  bool getRet = OutGameCameraObjectLoader.OutGameCameraInfomationContiner.Instance.GetOutGameCameraInfomation(4, out information);
                  if (getRet)
                  {
                        outGameCameraInfomation = information;

                        // Ids 1, 2 and 3 are added in that order, so list positions 0 to 2 hold
                        // ids 1 to 3.
                        getRet = OutGameCameraObjectLoader.OutGameCameraInfomationContiner.Instance.GetOutGameCameraInfomation(1, out information);
                        infomations.Add(information);

                        getRet = OutGameCameraObjectLoader.OutGameCameraInfomationContiner.Instance.GetOutGameCameraInfomation(2, out information);
                        infomations.Add(information);

                        getRet = OutGameCameraObjectLoader.OutGameCameraInfomationContiner.Instance.GetOutGameCameraInfomation(3, out information);
                        infomations.Add(information);

                        LoadModelIdTuple loadModelIdTuple = new LoadModelIdTuple();

                        var downloadTypeList = new ModelAssetBundleTypeStruct[4];
                        // Each id from 1 to 4 goes to slot id minus 1, so id 1 fills slot 0 and id
                        // 4 fills slot 3, filling the four-slot array.
                        for (int i = 1; i <= 4; i++)
                        {
                              ModelAssetBundleTypeStruct typeStruct = new ModelAssetBundleTypeStruct();
                              typeStruct.type_ = ModelAssetBundleType.GachaCamera;
                              typeStruct.id_ = i;
                              downloadTypeList[i - 1] = typeStruct;
                        }
                        // アセットバンドル読み込み
                        yield return StartCoroutine(AvatarRenderTextureManager.Instance.avatarParentManager_.DownLoadAssetBundleResource(DownloadShow.Full, loadModelIdTuple, isNotCheackUpdate, downloadTypeList));

                        // カメラの読み込み
                        yield return StartCoroutine(AvatarRenderTextureManager.Instance.avatarCameraManger_.LoadCameraObjects(infomations, outGameCameraInfomation));

                        isGachaCamera_ = true;
                  }
            }

            public void CleanupGachaCamera()
            {
                  // On TheaterTop this returns early, leaving the flag and the loaded cameras as
                  // they were.
                  if( GameManager.Instance_.CurrentDisplay_ == GameManager.Displays.TheaterTop )
                  {
                        return;
                  }

                  isGachaCamera_ = false;
                  // The flag is cleared before the release, so it already reads false once the
                  // release starts.
                  AvatarRenderTextureManager.Instance.avatarCameraManger_.ReleaseAvatarObject(-1);
            }

            #endregion


            #region 通常カメラ

            /**
             * @brief 対象のカメラ情報に変更する
             * @param[in] index
             * */
            public void ChangeGachaCamera(int index, BodyHeightType bodyHeightType)
            {
                  // Same TheaterTop guard as cleanup; there the camera is not swapped.
                  if( GameManager.Instance_.CurrentDisplay_ == GameManager.Displays.TheaterTop )
                  {
                        return;
                  }

                  // カメラの入れ替え
                  AvatarRenderTextureManager.Instance.avatarCameraManger_.ChangeCamera(index, bodyHeightType);
            }

            #endregion
      }
}
