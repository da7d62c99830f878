/*
 * Loads the in-game camera for a song: the camera object, its Animator and the animator controller
 * that drives its motion. SetUrlPath chooses bundle paths by dance type, and Initialize sets up a
 * second loader for step songs, whose controller is in a bundle separate from the camera object.
 * LoadCameraObject first fills the shared InGameCameraMoveList for the song, then takes either the
 * step path through LoadStepCamera or the dance path, where the object and the controller come
 * from one bundle. Results are published through the three result properties, and isReady_ marks a
 * completed load. Every failure is reported through errorAction_ when it is set, and most are also
 * logged.
 */
using UnityEngine;
using System.Collections.Generic;
using System;
using Valdezo.Utility;
using System.Collections;

namespace Valdezo
{
    namespace ModelAssetBundleLoader
    {
        namespace InGame
        {
            namespace InGameCameraLoader
            {
                /// <summary>
                /// ゲーム起動時のカメラのアセットバンドルをロードするクラス.
                /// </summary>
                public class InGameMainCameraMotionLoader : Valdezo.ModelAssetBundleLoader.AssetBundleLoader.AbstructAssetBundleLoaderBehavior
                {


                    /// <summary>
                    /// Second loader, used only for the step camera's controller bundle, so that
                    /// bundle can load while the base loader still holds the camera object's
                    /// bundle.
                    /// </summary>
                    private ModelAssetBundleLoader.AssetBundleLoader.BaseAssetBundleLoader stepControllerLoader_;

                    /// <summary>
                    /// Path of the bundle holding the camera object; for dance songs the same
                    /// bundle also holds the controller.
                    /// </summary>
                    private string mainCameraObjUrl_;
                    /// <summary>
                    /// Set only on the step branch of SetUrlPath and left empty otherwise, which
                    /// keeps it out of GetPathList.
                    /// </summary>
                    private string stepCameraControllerUrl_;

                    //!<StepCameraGameObjectを接地させる時のゲームスタート時のPosition
                    readonly Vector3 StepCameraPosition = new Vector3 (0.0f , 1.02f , 3.08f);

                    //!<StepCameraGameObjectを接地させる時のゲームスタート時の回転量
                    readonly Quaternion StepCameraQuarternion = Quaternion.identity;


                    /// <summary>
                    /// 実際に今回のゲームで使うカメラオブジェクト
                    /// </summary>
                    public GameObject resultGameObject_ {
                        get;
                        private set;
                    }

                    /// <summary>
                    /// 実際に今回のゲームで使うカメラのAnimator
                    /// </summary>
                    public Animator resultAnimator_ {
                        get;
                        private set;
                    }

                    /// <summary>
                    /// 今回の曲で使うカメラの動きを記入したファイルのAnimatorController
                    /// </summary>
                    public RuntimeAnimatorController resultAnimatorController_ {
                        get;
                        private set;
                    }



                    /// <summary>
                    /// 読み込んだパスのリストを返す.
                    /// </summary>
                    /// <returns></returns>
                    public override System.Collections.Generic.List<string> GetPathList ()
                    {
                        // Paths are reported only when DanceMotion was requested, which is the
                        // same check that gates LoadCameraObject.
                        List<string> result = new List<string> ();
                        if (isContainLoadReousrce (LoadResourceType.DanceMotion)) {
                            result.Add (mainCameraObjUrl_);

                            if (!string.IsNullOrEmpty (stepCameraControllerUrl_)) {
                                result.Add (stepCameraControllerUrl_);
                            }


                        }

                        return result;

                    }




                    /// <summary>
                    /// ゲームオブジェクト破棄時に呼ばれるコールバック
                    /// </summary>
                    public override void OnDestoryMonobehaviour ()
                    {

                        if (stepControllerLoader_ != null) {
                            stepControllerLoader_.UnloadAssetBundleContiner ();
                            stepControllerLoader_.Initialize ();
                            stepControllerLoader_ = null;
                        }

                        //ベースクラスのデストラクタを呼ぶ
                        base.OnDestoryMonobehaviour ();

                    }

                    /// <summary>各インゲーム情報の中からカメラ用のファイル名を読み込む
                    /// ゲーム起動時に呼ばれる
                    /// </summary>
                    /// <param name="infomation">Infomation.</param>
                    /// <param name="avatarInfomation">Avatar infomation.</param>
                    public void SetUrlPath (InGameInfomationContiner.InGameMusicInfomation infomation , Data.AvatarIdCharacterModelInfomationData.AvatarIdCharacterModelInfomation avatarInfomation)
                    {
                        // Both paths are reset first so values from a previous song never carry
                        // over.
                        mainCameraObjUrl_ = string.Empty;
                        stepCameraControllerUrl_ = string.Empty;
					
                        // Any dance type other than Dance takes the step branch here.
                        if (infomation.danceType_ == DanceType.Dance) {
						
                            // For example, assetName_ "abc" gives "Camera/InGame/Dance/abc_Camera"
                            // followed by the camera type prefix for the avatar.
                            mainCameraObjUrl_ = "Camera/InGame/Dance/" + infomation.assetName_ + "_Camera" + AssetBundlePathUtility.GetCameraTypePreffix (avatarInfomation , AssetBundleCameraType.Other);

                        } else {
						
						
                            // Step songs name the object bundle directly by cameraObjectName_, and
                            // their controller gets a separate path; for assetName_ "abc" that is
                            // "Camera/InGame/Step/step_abc_Camera_Controller" plus the prefix.
                            mainCameraObjUrl_ = "Camera/InGame/Step/" + infomation.cameraObjectName_;
                            stepCameraControllerUrl_ = "Camera/InGame/Step/step_" + infomation.assetName_ + "_Camera_Controller" + AssetBundlePathUtility.GetCameraTypePreffix (avatarInfomation , AssetBundleCameraType.Other);


                        }

                    }

                    /// <summary>
                    /// loadResourceTypeList may be omitted, and it is then passed to the base as
                    /// null.
                    /// </summary>
                    public override void Initialize (Action<string , AssetBundleLoadError> errorAction , List<LoadResourceType> loadResourceTypeList = null)
                    {

                        //ベースクラスのイニシャライズを読んで
                        base.Initialize (errorAction , loadResourceTypeList);


                        // Any previous step controller bundle is unloaded before the loader is
                        // replaced, so it does not stay in memory.
                        if (stepControllerLoader_ != null) {

                            stepControllerLoader_.UnloadAssetBundleContiner ();
                        }
                        stepControllerLoader_ = new Valdezo.ModelAssetBundleLoader.AssetBundleLoader.BaseAssetBundleLoader (errorAction);

                    }


                    /// <summary>
                    /// ステップカメラオブジェクトを読み込む
                    /// </summary>
                    /// <returns>The step camera.</returns>
                    /// <param name="info">Info.</param>
                    private IEnumerator LoadStepCamera (InGameInfomationContiner.InGameMusicInfomation info ,
                        Data.AvatarIdCharacterModelInfomationData.AvatarIdCharacterModelInfomation avatarInfomation)
                    {

                        // Step path, first stage: the camera object bundle is loaded with the base
                        // loader.
                        BaseAssetBundleStruct tempStruct = new BaseAssetBundleStruct () {
                            urlPart_ = mainCameraObjUrl_
                        };


                        yield return StartCoroutine (baseAssetBundleLoader_.LoadAssetBundle (tempStruct , false));

                        //エラーだったら
                        if (baseAssetBundleLoader_.loadError_ != 0) {
                            Valdezo.Debug.Log.Error ("CameraObjectLoad Error: " + mainCameraObjUrl_);
                            if (null != errorAction_) {
                                errorAction_ ("CameraObjectLoad Error: " + mainCameraObjUrl_,
                                    AssetBundleLoadError.Other);
                            }
                            yield break;
                        }
					
                        // The object inside the bundle is named "step_Camera" plus the avatar's
                        // prefix, not after cameraObjectName_.
                        string heightPrefixs = Utility.AssetBundlePathUtility.GetCameraTypePreffix (
                                                   avatarInfomation , AssetBundleCameraType.Other
                                               );
					
                        GameObject tempGO = baseAssetBundleLoader_.assetBundleContainer_.GetAsset<GameObject> (
                                                "step_Camera" + heightPrefixs);
					
                        if (tempGO == null) {
                            if (null != errorAction_) {
                                errorAction_ ("CameraObjectLoad Error: " + mainCameraObjUrl_,
                                    AssetBundleLoadError.Other);
                            }
                            Valdezo.Debug.Log.Error ("CameraObjectLoad Error: " + mainCameraObjUrl_);
                            yield break;
                        }
					
                        // Instantiated from the bundle asset so the scene gets its own copy.
                        resultGameObject_ = GameObject.Instantiate<GameObject> (tempGO);

                        resultAnimator_ = resultGameObject_.GetComponent<Animator> ();

                        // An Animator is added when the step camera prefab lacks one, so
                        // resultAnimator_ is never null past this point on this path.
                        if (resultAnimator_ == null) {
                            resultAnimator_ = resultGameObject_.AddComponent<Animator> ();
                        }

                        // The same struct is reused with only its path changed; the controller
                        // bundle goes through stepControllerLoader_, so the object bundle stays
                        // loaded in the base loader.
                        tempStruct.urlPart_ = stepCameraControllerUrl_;
                        yield return StartCoroutine (stepControllerLoader_.LoadAssetBundle (tempStruct , false));

                        //エラーだったら
                        if (stepControllerLoader_.loadError_ != 0) {
                            Valdezo.Debug.Log.Error ("StepController LoadError: " + stepCameraControllerUrl_);
                            if (null != errorAction_) {
                                errorAction_ ("StepController LoadError: " + stepCameraControllerUrl_ ,
                                    AssetBundleLoadError.Other);
                            }
                            yield break;
                        }

                        // The controller is only stored here and not attached to resultAnimator_.
                        // Its name repeats the format SetUrlPath uses for the bundle path, so the
                        // two must change together.
                        resultAnimatorController_ = stepControllerLoader_.assetBundleContainer_.GetAsset<RuntimeAnimatorController> (
                                                         "step_" + info.assetName_ + "_Camera_Controller" + AssetBundlePathUtility.GetCameraTypePreffix (avatarInfomation , AssetBundleCameraType.Other));

                        // Reached only when both bundles loaded and the camera object was found.
                        isReady_ = true;
					
                    }


                    /// <summary>
                    /// カメラ用のオブジェクトを読み込む
                    /// </summary>
                    /// <param name="info">Info.</param>
                    public IEnumerator LoadCameraObject (InGameInfomationContiner.InGameMusicInfomation info , Data.AvatarIdCharacterModelInfomationData.AvatarIdCharacterModelInfomation avatarInfomation)
                    {

                        // Without the DanceMotion type nothing is loaded and isReady_ is left
                        // untouched.
                        if (!isContainLoadReousrce (LoadResourceType.DanceMotion)) {
                            yield break;
                        }
                        // isReady_ is set true only at the end of the dance and step paths; the
                        // early exits leave it false.
                        isReady_ = false;
                        //InGameCameraMoveListにカメラの移動情報を格納する
                        yield return StartCoroutine (InGameCameraMoveList.Instance.LoadCameraMoveList (info.assetName_));


                        // The move list is loaded before this check, so it is filled even for
                        // songs with no camera object. On this branch isReady_ stays false and the
                        // missing object is reported through errorAction_ without a log entry.
                        if (string.IsNullOrEmpty (info.cameraObjectName_)) {
                            //カメラオブジェクト名が無い場合はゲームオブジェクトだけ生成しておく

                            resultGameObject_ = new GameObject ("StepCameraParent");

                            //!<StepCameraGameObjectを接地させる時のゲームスタート時のPosition
                            resultGameObject_.transform.localPosition = StepCameraPosition;

                            //!<StepCameraGameObjectを接地させる時のゲームスタート時の回転量
                            resultGameObject_.transform.localRotation = StepCameraQuarternion;

                            if (null != errorAction_) {
                                errorAction_ ("StepCameraParent Error: " + mainCameraObjUrl_ ,
                                    AssetBundleLoadError.Other);
                            }
						
                            // resultAnimator_ and resultAnimatorController_ are not set on this
                            // exit.
                            yield break;
                        }



                        //ステップカメラは一項目はカメラオブジェクト
                        if (info.danceType_ == DanceType.Step) {

                            // LoadStepCamera sets isReady_ itself on success, so this path ends
                            // right after it.
                            yield return StartCoroutine (LoadStepCamera (info , avatarInfomation));

                            yield break;
                        }


                        // Dance path: the camera object and the controller both come from the
                        // single bundle at mainCameraObjUrl_.
                        BaseAssetBundleStruct tempAssetBundleStruct = new BaseAssetBundleStruct () {
                            urlPart_ = mainCameraObjUrl_
                        };


                        yield return StartCoroutine (baseAssetBundleLoader_.LoadAssetBundle (tempAssetBundleStruct , false));

                        //エラーだったら
                        if (baseAssetBundleLoader_.loadError_ != 0) {
                            // This failure is reported through errorAction_ without a log entry.
                            if (null != errorAction_) {
                                errorAction_ ("DanceCamera LoadError: " + mainCameraObjUrl_ ,
                                    AssetBundleLoadError.Other);
                            }
                            yield break;
                        }

                        // For example, cameraObjectName_ "cam" and the avatar's prefix P give the
                        // asset name "cam" followed by P.
                        GameObject go = baseAssetBundleLoader_.assetBundleContainer_.GetAsset<GameObject> (
                            info.cameraObjectName_ + AssetBundlePathUtility.GetCameraTypePreffix (avatarInfomation , AssetBundleCameraType.Other)
                        );

                        if (go == null) {
                            Valdezo.Debug.Log.Error ("CameraObject is null");
                            if (null != errorAction_) {
                                errorAction_ ("CameraObject is null" ,
                                    AssetBundleLoadError.Other);
                            }
                                
                            yield break;
                        }

                        //GameObject.InstantiateしたのをreultGameObjectに入れる
                        resultGameObject_ = UnityEngine.GameObject.Instantiate (go) as GameObject;

                        // On this path the Animator comes only from the prefab; none is added.
                        resultAnimator_ = resultGameObject_.GetComponent<Animator> ();

				
                        resultAnimatorController_ = baseAssetBundleLoader_.assetBundleContainer_.GetAsset<RuntimeAnimatorController> (
                            info.assetName_ + "_Camera_Controller" + AssetBundlePathUtility.GetCameraTypePreffix (avatarInfomation , AssetBundleCameraType.Other));

                        // A missing controller is reported but loading goes on; the null is still
                        // assigned below and isReady_ still becomes true.
                        if (resultAnimatorController_ == null) {
                            Valdezo.Debug.Log.Error ("camera AnimatorController is null");
                            if (null != errorAction_) {
                                errorAction_ ("camera AnimatorController is null" ,
                                    AssetBundleLoadError.Other);
                            }
                        }

                        // The dance path attaches the controller itself, while LoadStepCamera only
                        // stores it in resultAnimatorController_.
                        resultAnimator_.runtimeAnimatorController = resultAnimatorController_;

                        isReady_ = true;
                    }




                }




            }
        }
    }
}
