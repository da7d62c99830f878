/*
 * Loads the depth-of-field animator controllers used in game: one named by the song for the normal
 * camera and one fixed controller for the special camera, each from its own asset bundle.
 * SetUrlPath works out both bundle paths, Initialize prepares a second loader for the special
 * bundle, and LoadDofController runs the two loads one after the other, normal first, and stores
 * the results in the two controller properties. GetPathList and LoadDofController both do nothing
 * unless the DofController resource type was requested and Utility.GetUsedPostEffect returns a
 * value above zero. OnDestoryMonobehaviour drops the results and releases the special loader's
 * bundle.
 */
using UnityEngine;
using System.Collections.Generic;
using System;
using System.Collections;
using Valdezo.Utility;

namespace Valdezo
{
    namespace ModelAssetBundleLoader
    {
        namespace InGame
        {
            namespace InGameCameraLoader
            {
                /// <summary>
                /// ゲーム起動時のDofModelアセットバンドルをロードするクラス.
                /// </summary>
                public class InGameDofControllerLoader : Valdezo.ModelAssetBundleLoader.AssetBundleLoader.AbstructAssetBundleLoaderBehavior
                {
                    /// <summary>
                    /// Bundle path for the song's own controller; it is empty when the song names
                    /// none, and the normal load is then skipped.
                    /// </summary>
                    private string targetNormalCameraUrl_;
                    /// <summary>
                    /// Bundle path for the special camera controller, which SetUrlPath sets to the
                    /// same fixed name for every song.
                    /// </summary>
                    private string targetSpecialCameraUrl_;


                    //　そのほかのカメラのdofcontroller
                    private ModelAssetBundleLoader.AssetBundleLoader.BaseAssetBundleLoader specialCameraDofControllerLoader_;

                    /// <summary>
                    /// Prefix joined to asset names to form bundle paths; the asset name looked up
                    /// inside a bundle is used without it.
                    /// </summary>
                    private readonly string DofControllerDirectory_ = "DofAnimationClip/";



                    /// <summary>
                    /// Dofのきっかり情報を読み込むコンストラクタ
                    /// </summary>
                    public InGameDofControllerLoader ()
                    {
                    }



                    /// <summary>
                    /// 通常カメラの結果.
                    /// </summary>
                    /// <value>The result controller.</value>
                    public RuntimeAnimatorController normalCameraResultController_
                    {
                        get;
                        private set;
                    }

                    /// <summary>
                    /// スペシャルカメラの結果
                    /// </summary>
                    /// <value>The result controller.</value>
                    public RuntimeAnimatorController specialCameraResultController_
                    {
                        get;
                        private set;
                    }

                    /// <summary>
                    /// 読み込んだパスのリストを返す.
                    /// </summary>
                    /// <returns></returns>
                    public override System.Collections.Generic.List<string> GetPathList()
                    {
                        // Returns an empty list, not null, when there is nothing to load, so
                        // callers can iterate without checks.
                        var pathList = new List<string> ();

                        // These are the same two checks LoadDofController makes, so the paths
                        // reported here match the bundles that coroutine requests.
                        if (isContainLoadReousrce (LoadResourceType.DofController)) {

                            //ポストエフェクトありならDOFコントローラーのパスを追加

                            if (Utility.Utility.GetUsedPostEffect () > 0) {

                                // Empty paths are left out; before SetUrlPath runs both fields are
                                // null and the list stays empty.
                                if (!string.IsNullOrEmpty (targetNormalCameraUrl_)) {

                                    pathList.Add (targetNormalCameraUrl_);
                                }

                                if (!string.IsNullOrEmpty (targetSpecialCameraUrl_)) {
                                    pathList.Add (targetSpecialCameraUrl_);
								
                                }
							

                            }
						

                        }
					
                        return pathList;

                    }

                    /// <summary>
                    /// Dofコントローラーを読み込むための前準備
                    /// シーン遷移時に行われるイベント
                    /// </summary>
                    public override void Initialize (Action<string , AssetBundleLoadError> errorAction , List<LoadResourceType> loadResourceTypeList)
                    {
                        // Base initialization runs first, and the special loader below is then
                        // built with the same errorAction.
                        base.Initialize (errorAction , loadResourceTypeList);

                        // A loader from an earlier scene still holds its bundle; it is unloaded
                        // and reset before being replaced so that bundle does not stay loaded.
                        if (specialCameraDofControllerLoader_ != null) {
                            specialCameraDofControllerLoader_.UnloadAssetBundleContiner ();
                            specialCameraDofControllerLoader_.Initialize ();
                            specialCameraDofControllerLoader_ = null;
                        }

                        //スペシャルカメラのDofControllerをロードするクラスを作る
                        specialCameraDofControllerLoader_ = new Valdezo.ModelAssetBundleLoader.AssetBundleLoader.BaseAssetBundleLoader (errorAction);

                    }

                    /// <summary>
                    /// ゲームオブジェクト破棄時に呼ばれるコールバック
                    /// </summary>
                    public override void OnDestoryMonobehaviour ()
                    {

                        // The results are cleared before the special loader is released, because
                        // the special controller was loaded from the bundle that is unloaded
                        // below.
                        normalCameraResultController_ = null;
                        specialCameraResultController_ = null;

                        if (specialCameraDofControllerLoader_ != null) {
                            specialCameraDofControllerLoader_.UnloadAssetBundleContiner ();
                            specialCameraDofControllerLoader_.Initialize ();
                            specialCameraDofControllerLoader_ = null;
                        }

                        //ベースクラスのデストラクタを呼ぶ
                        base.OnDestoryMonobehaviour ();

                    }

                    /// <summary>各インゲーム情報の中からDofファイル名を読み込む
                    /// ゲーム起動時に呼ばれる
                    /// </summary>
                    /// <param name="infomation">Infomation.</param>
                    /// <param name="avatarInfomation">Avatar infomation.</param>
                    public void SetUrlPath (InGameInfomationContiner.InGameMusicInfomation infomation , Data.AvatarIdCharacterModelInfomationData.AvatarIdCharacterModelInfomation avatarInfomation)
                    {

                        //ファイル名を読み込む
                        targetNormalCameraUrl_ = !string.IsNullOrEmpty (infomation.dofControllerAssetName_) ? DofControllerDirectory_ + infomation.dofControllerAssetName_ : string.Empty;

                        //スペシャルカメラのDofControllerのパスを設定する
                        targetSpecialCameraUrl_ = DofControllerDirectory_ + "DOF_0_SpecialCamera";

                    }




                    /// <summary>
                    /// インゲーム準備中にDofControllerをロードする関数.
                    /// </summary>
                    /// <returns>The dof value.</returns>
                    /// <param name="info">Info.</param>
                    public System.Collections.IEnumerator LoadDofController (InGameInfomationContiner.InGameMusicInfomation info)
                    {

                        // Without the DofController type in the requested list nothing is loaded,
                        // and both result properties keep their current values.
                        if (!isContainLoadReousrce (LoadResourceType.DofController)) {
                            yield break;
                        }
                        //ポストエフェクト処理を使わない場合
                        if (Valdezo.Utility.Utility.GetUsedPostEffect () <= 0) {
                            //何もしない
                            yield break;
                        }

                        // The special load still runs when the normal one exits early or fails,
                        // because the two use separate loaders and share no error state.
                        yield return StartCoroutine (loadNormalCameraDofController (info));

                        yield return StartCoroutine (loadSpecialCameraDofController (info));

                    }

                    /// <summary>
                    /// 通常カメラの方のDofコントローラーを読み込む
                    /// </summary>
                    /// <returns>The normal camera dof controller.</returns>
                    /// <param name="info">Info.</param>
                    private System.Collections.IEnumerator loadNormalCameraDofController (InGameInfomationContiner.InGameMusicInfomation info)
                    {

                        // Songs with no DOF controller name arrive here with an empty path, and
                        // normalCameraResultController_ is left unchanged.
                        if (string.IsNullOrEmpty (targetNormalCameraUrl_)) {

                            yield break;
                        }


                        BaseAssetBundleStruct tempStruct = new BaseAssetBundleStruct () {
                            urlPart_ = targetNormalCameraUrl_
                        };

                        // Uses the base class's loader; the special controller has its own loader,
                        // so both bundles can stay loaded at the same time.
                        yield return StartCoroutine (baseAssetBundleLoader_.LoadAssetBundle (tempStruct , false));

                        //エラーだったら
                        if (baseAssetBundleLoader_.loadError_ != 0) {
                            // A nonzero loadError_ marks failure; this loader only logs it and
                            // does not call errorAction_.
                            Valdezo.Debug.Log.Error ("DofControllerLoad Error: " + targetNormalCameraUrl_);
                            yield break;
                        }

                        // The asset inside the bundle is looked up by the bare name, without the
                        // directory prefix. For example, a name "x" is loaded from the bundle path
                        // "DofAnimationClip/x" as the asset "x".
                        string controllerName = info.dofControllerAssetName_;

                        normalCameraResultController_ =
                            baseAssetBundleLoader_.assetBundleContainer_.AssetBundle.LoadAsset<RuntimeAnimatorController> (controllerName);

                        // A missing asset is only logged; the property stays null and the
                        // coroutine ends normally.
                        if (normalCameraResultController_ == null) {
                            Valdezo.Debug.Log.Error ("DofControllerLoad Error: " + controllerName);
                        }
                    }


                    /// <summary>
                    /// 特殊カメラの方のDofControllerを読み込む
                    /// </summary>
                    /// <returns>The special camera dof controller.</returns>
                    /// <param name="info">Info.</param>
                    private System.Collections.IEnumerator loadSpecialCameraDofController (
                        InGameInfomationContiner.InGameMusicInfomation info)
                    {

                        // This relies on Initialize having created
                        // specialCameraDofControllerLoader_ first; if it has not run, the loader
                        // below is null.
                        BaseAssetBundleStruct tempStruct = new BaseAssetBundleStruct () {
                            urlPart_ = targetSpecialCameraUrl_
                        };


                        yield return StartCoroutine (specialCameraDofControllerLoader_.LoadAssetBundle (tempStruct , false));

                        //エラーだったら
                        if (specialCameraDofControllerLoader_.loadError_ != 0) {
                            Valdezo.Debug.Log.Error ("DofControllerLoad Error: " + targetSpecialCameraUrl_);
                            yield break;
                        }

                        // This must equal the last part of targetSpecialCameraUrl_, because the
                        // bundle and the controller inside it share this name.
                        string controllerName = "DOF_0_SpecialCamera";

                        specialCameraResultController_ =
                            specialCameraDofControllerLoader_.assetBundleContainer_.AssetBundle.LoadAsset<RuntimeAnimatorController> (controllerName);

                        if (specialCameraResultController_ == null) {
                            Valdezo.Debug.Log.Error ("DofControllerLoad Error: " + controllerName);
                        }


                    }



                }
            }
        }
    }

}
