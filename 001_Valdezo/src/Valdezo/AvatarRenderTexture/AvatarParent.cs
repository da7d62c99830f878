/*
 * Loads a character made of head, body, shoe and accessory parts, then drives its body, shoe and
 * facial animators. LoadAvatar is the entry point: it runs an optional bundle download, the model
 * loader and a wait for the script setter, and only then assigns the animators and the camera
 * chaser. It ends by running LoadFacial and setting isReady. The animation, facial and chaser
 * methods rely on those fields, and two of them return early until isReady is true. Loader
 * failures all feed isLoadFail_ and errorAction_. The static flags isCheackHash_ and IsSRFacial
 * are shared by every instance.
 */
#define SYSLOG_ERROR

using UnityEngine;
using Valdezo.Utility;
using Valdezo.Data;
using Valdezo.ModelAssetBundleLoader.OutGame;
using Valdezo.ModelAssetBundleLoader.OutGame.OutGameSRMotion;
using AvatarRenderTexture.OverrideAnimatorControllerCreator;
using System.Collections;
using System.Collections.Generic;
using Valdezo.ModelAssetBundleLoader;
using System;
using AvatarIdCharacterModelInfomationData = Valdezo.Data.AvatarIdCharacterModelInfomationData;

namespace Valdezo.AvatarRenderTexture
{
    #region 汎用部分

    public partial class AvatarParent : MonoBehaviour
    {
        #region field

        #region MonoBehaviour系

        #region Public変数

        /// <summary>
        /// Passed to updateAction_ and avatarParentEndMotinoAction_ so listeners can tell which
        /// parent raised the call.
        /// </summary>
        public int parentIndex_ { get; set; }

        /// <summary>
        /// リソースロード終了フラグ
        /// </summary>
        public bool isReady { get; private set; }

        /// <summary>
        /// facial動作フラグ
        /// </summary>
        public bool isActionFacial_ { get; set; }

        /// <summary>
        /// Static, so one switch covers every instance. When true, LoadAvatar sends the model and
        /// facial bundle paths to AssetDownloadManagerForAvatar and waits for its callback before
        /// loading the model.
        /// </summary>
        public static bool isCheackHash_ { get; set; }

        #endregion Public変数

        #region Private変数

        /// <summary>
        /// 生成予定のオブジェクト
        /// </summary>
        public OutGameCharacterModelObjectLoader loader_;

        /// <summary>
        /// nCl~[̈ʒuo^
        /// </summary>
        private CameraChaser chaser_;
        /// <summary>
        /// head̃XL[h[^[超
        /// </summary>
        private SkinnedMeshRenderer[] headSkinnedMeshRenders_;
        /// <summary>
        /// bodỹXL[h[^[超
        /// </summary>
        private SkinnedMeshRenderer[] bodySkinnedMeshRenders_;
        /// <summary>
        /// shoẽXL[h[^[超
        /// </summary>
        private SkinnedMeshRenderer[] shoeSkinnedMeshRenders_;

        /// <summary>
        /// acce̎h[^[
        /// </summary>
        private List<MeshRenderer> acceMeshRenders_;

        /// <summary>
        /// head총OverrideControllerƕێȃC认X
        /// </summary>
        private int headCurrentOverrideControllerIndex_ = 0;
        /// <summary>
        /// bodyOverrideControllerƕێȃC认X
        /// </summary>
        private int bodyCurrentOverrideControllerindex_ = 0;
        /// <summary>
        /// shoeOverrideControllerƕێȃC认X
        /// </summary>
        private int shoeCurrentOverrideControllerIndex_ = 0;

        /// <summary>
        /// Dޒu[h
        /// </summary> 
        private OutGameFacialLoader outGameFacialeLoader_;

        /// <summary>
        /// One loader per costume part, created in LoadFacial only on the SR branch.
        /// SetSRFacialMotionStart chooses among their controllers with 0 for head, 1 for body and 2
        /// for shoe.
        /// </summary>
        private OutGameSRFacialLoader outGameSRFacialHeadLoader_;
        private OutGameSRFacialLoader outGameSRFacialBodyLoader_;
        private OutGameSRFacialLoader outGameSRFacialShoeLoader_;

        /// <summary>
        /// OverridegACeBBhmO
        /// animator.runtimcontroller̋@\399119T1B
        /// </summary>
        private ValdezoStoryOverrideControllerDirector headOverrideControllerDirector_ = new ValdezoStoryOverrideControllerDirector();
        /// <summary>
        /// All three directors get identical input in SetOverrideAnimatorController. PlayCrossFade
        /// drives the body and shoe directors, each with its own current index.
        /// </summary>
        private ValdezoStoryOverrideControllerDirector bodyOverrideControllerDirector_ = new ValdezoStoryOverrideControllerDirector();
        private ValdezoStoryOverrideControllerDirector shoeOverrideControllerDirector_ = new ValdezoStoryOverrideControllerDirector();

        /// <summary>
        /// 񓯊[h̃Rb[`̊Ǘp
        /// </summary>
        private Coroutine loadModelCoroutine_;

        /// <summary>
        /// Built once in Awake. LoadAvatar hands it to the script setter for both the normal and
        /// the costume-skill end event, so both reach EndMotion.
        /// </summary>
        private Action endMotionAction_;
        /// <summary>
        /// Receives parentIndex_ whenever the model reports a motion end.
        /// </summary>
        public Action<int> avatarParentEndMotinoAction_;

        /// <summary>
        /// FIFO queue: SetNextMotion appends to it in list order.
        /// </summary>
        private Queue<int> nextMotionList_ = new Queue<int>();

        #endregion

        #endregion

        #region standard library系

        #region Public変数

        /// <summary>
        /// If no utility was assigned beforehand, Awake adds one to this GameObject.
        /// </summary>
        public AvatarParentUtility avatarParentUtility_;

        #endregion

        #endregion

        #region general系

        #region Public変数

        /// <summary>
        /// m[hNeBuAv^[侔ǂ4
        /// </summary>
        public Animator bodyAnimator_ { private set;get; }

        /// <summary>
        /// m[hNeBuAv^[侔ǂ4
        /// </summary>
        public Animator shoeAnimator_ { private set;get; }

        /// <summary>
        /// m[hNeBuAv^[侔ǂ4
        /// </summary>
        public Animator facialAnimator_ { private set;get; }

        /// <summary>
        /// ImЂ̖C0PB
        /// </summary>
        public BodyHeightType avatarHeightType_ { get; private set; }

        /// <summary>
        /// Static and shared by all instances. While true, Update advances timeProgress and feeds
        /// it to the facial animator. LoadFacial resets it to false when it takes the SR branch, so
        /// after that timeProgress stops advancing until something sets the flag again.
        /// </summary>
        public static bool IsSRFacial { get; set; }

        /// <summary>
        /// Seconds accumulated in Update while IsSRFacial is true. It is reset to 0 at the end of
        /// SR loading and in SetSRFacialMotionStart, and written to the facial animator's
        /// "TimeProgress" float.
        /// </summary>
        public float timeProgress { get; set; }
        #endregion Public変数

        #region Private変数

        /// <summary>
        /// Set to true by InitializeOnCarryOver.
        /// </summary>
        public bool IsCarrayOver;

        #endregion Private変数

        #endregion general系

        #region uitility系

        #region Public変数

        /// <summary>
        /// Called every frame with parentIndex_, but only while isActionFacial_ is true.
        /// </summary>
        public Action<int> updateAction_;
        /// <summary>
        /// Called every LateUpdate with the constant 0, not with parentIndex_.
        /// </summary>
        public Action<int> lateUpdateAction_;
        /// <summary>
        /// Every loader's failure callback forwards here with a message and an error kind, and
        /// LoadAvatar's own failure paths call it too. OnDestroy clears it.
        /// </summary>
        public Action<string, AssetBundleLoadError> errorAction_ { get; set; }
        /// <summary>
        /// Only ever assigned true in this class; nothing here sets it back to false, so once set
        /// it stays set across later loads.
        /// </summary>
        public bool isLoadFail_ { get; private set; }

        #endregion

        #endregion

        #endregion

        #region method

        #region MonoBehaviour系統

        /// <summary>
        /// isActionFacial_ starts true, so updateAction_ runs from the first frame.
        /// </summary>
        private void Awake()
        {
            isActionFacial_ = true;
            endMotionAction_ = new Action(this.EndMotion);
            if (avatarParentUtility_ == null)
            {
                avatarParentUtility_ = gameObject.AddComponent<AvatarParentUtility>();
            }
        }

        /// <summary>
        /// Stopping the stored coroutine keeps the model loader from continuing after destruction.
        /// Clearing errorAction_ stops later failures from reaching listeners.
        /// </summary>
        private void OnDestroy()
        {
            if (loadModelCoroutine_ != null)
            {
                StopCoroutine(loadModelCoroutine_);
                loadModelCoroutine_ = null;
            }
            errorAction_ = null;
        }

        /// <summary>
        /// Forwards the model's motion-end event together with this parent's index.
        /// </summary>
        private void EndMotion()
        {
            if(avatarParentEndMotinoAction_!=null)
            {
                avatarParentEndMotinoAction_(parentIndex_);
            }
        }

        private void EndCostumeSkillMotion()
        {
            EndMotion();  
        }

        /// <summary>
        /// Resets both eye group transforms to identity and sets the eye bones to fixed Euler
        /// rotations that mirror each other in Y (+157.2693 on the left, -157.2693 on the right).
        /// It needs loader_ and its script setter from LoadAvatar.
        /// </summary>
        public void InitializeEyeRotation()
        {
            loader_.scriptSetter_.eyeGP_LTransform_.localRotation = Quaternion.identity;
            loader_.scriptSetter_.eyeGP_RTransform_.localRotation = Quaternion.identity;
            loader_.scriptSetter_.eyeLTransform_.localRotation = Quaternion.Euler(-90, 157.2693f, 0);
            loader_.scriptSetter_.eyeRTransform_.localRotation = Quaternion.Euler(-90, -157.2693f, 0);
        }

        /// <summary>
        /// Readies an already loaded model for reuse: it turns the per-frame facial callback back
        /// on, reinitializes the utility and resets the eyes.
        /// </summary>
        public void InitializeOnCarryOver()
        {
            IsCarrayOver = true;
            isActionFacial_ = true;
            avatarParentUtility_.Initialize();
            InitializeEyeRotation();
        }

        /// <summary>
        /// Appends without clearing. Example: a queue of [3] plus the list [5,7] gives [3,5,7].
        /// </summary>
        public void SetNextMotion(List<int> list)
        {
            for(int index =0;index<list.Count;index++)
            {
                nextMotionList_.Enqueue(list[index]);
            }
        }

        private void Update()
        {
            if (updateAction_ != null && isActionFacial_)
            {
                updateAction_(parentIndex_);
            }

            if (IsSRFacial)
            {
                timeProgress += Time.deltaTime;

                // facialAnimator_ is assigned only late in LoadAvatar, and its controller may
                // still be empty, so both are checked before the parameter is written.
                if(facialAnimator_!=null && facialAnimator_.runtimeAnimatorController!=null)
                {
                    facialAnimator_.SetFloat("TimeProgress", timeProgress);
                }
            }
        }

        private void LateUpdate()
        {
            if (lateUpdateAction_ != null)
            {
                lateUpdateAction_(0);
            }
        }

        /// <summary>
        /// łЂ̗LŶݒ肷
        /// </summary>
        public void SetRendererEnableVlaue(bool value)
        {
            // The helper skips null arrays, so this works before loading. The accessory list is
            // null until LoadAvatar creates it.
            SetRendererEnableValue(value, headSkinnedMeshRenders_);
            SetRendererEnableValue(value, bodySkinnedMeshRenders_);
            SetRendererEnableValue(value, shoeSkinnedMeshRenders_);
            if (acceMeshRenders_ != null)
            {
                foreach (var mesh in acceMeshRenders_)
                {
                    mesh.enabled = value;
                }
            }
        }

        /// <summary>
        /// A SkinnedMeshRenderer[] can be passed here through array covariance. Unity's overloaded
        /// != treats destroyed renderers as null, so those are skipped too.
        /// </summary>
        private void SetRendererEnableValue(bool value, Renderer[] renderers)
        {
            if (renderers == null)
            {
                return;
            }

            var length = renderers.Length;
            for (int index = 0; index < length; index++)
            {
                if (renderers[index] != null)
                {
                    renderers[index].enabled = value;
                }
            }
        }

        /// <summary>
        /// Returns the array itself, not a copy. It is null before LoadAvatar collects it.
        /// </summary>
        public SkinnedMeshRenderer[] GetHeadSkinnedMeshRenderer()
        {
            return headSkinnedMeshRenders_;
        }
        #endregion

        /// <summary>
        /// g@m[hf[^擾
        /// </summary>
        /// obt@XgɂăA_uC[h՛t@C                            
        /// <returns></returns>
        private string[] getPathArray(List<string> pathList)
        {
            // Turns each bundle path into "asb/" + version + "/" + path + extension. Example:
            // "x/y" becomes "asb/{version}/x/y{extension}", using the values from
            // AssetBundleURLConst.
            var count = pathList.Count;
            var resultArray = new string[count];

            for (int index = 0; index < count; index++)
            {
                resultArray[index] = "asb/" + AssetBundleURLConst.Instatnce.AssetBundleVersion + "/" + pathList[index] + AssetBundleURLConst.Instatnce.AssetBundleExtension;
            }
            return resultArray;
        }

        /// <summary>
        /// A null list counts as present, and so does an empty one. Otherwise it checks each file
        /// under the persistent data path, "/ast/", the device string and the same
        /// "asb/&lt;version&gt;" layout, and returns false at the first file missing.
        /// </summary>
        private bool isFileExist(List<string> pathList)
        {
            if (pathList == null)
            {
                return true;
            }

            var count = pathList.Count;

            for (int index = 0; index < count; index++)
            {
                var path = FileUtility.GetPersistentDataPath() + "/ast/" + AssetBundleURLConst.Instatnce.GetAssetBundleDeviceStr() + "/" + "asb/" + AssetBundleURLConst.Instatnce.AssetBundleVersion + "/" + pathList[index] + AssetBundleURLConst.Instatnce.AssetBundleExtension;

                if (!FileUtility.IsFileExists(path))
                {
                    return false;
                }
            }
            return true;
        }

        /// <summary>
        /// AxD[h1PRB
        /// </summary>
        /// <param name="idTuple"></param>
        /// <returns></returns>
        public IEnumerator LoadAvatar(LoadModelIdTuple idTuple)
        {
            // Cleared first so the animation calls guarded by isReady are ignored during a reload.
            isReady = false;
            // A non-positive id is only logged; loading continues with it.
            var isNotNull = idTuple.masterAvatarId_ > 0;
            if (!isNotNull)
            {
                Dbg.Error("CostumeStatus or MasterAvatar is NULL");
            }

            var go = gameObject;

            // The loader is created once per GameObject and reused on later loads. Its failure
            // callback marks the load failed and forwards the error.
            if (loader_ == null)
            {
                if (go != null)
                {
                    loader_ = go.AddComponent<OutGameCharacterModelObjectLoader>();
                    loader_.Initialize(
                        (arg1, arg2) =>
                        {
                            isLoadFail_ = true;
                            if (errorAction_ != null)
                            {
                                errorAction_(arg1, arg2);
                            }
                        }
                    );
                }
                else
                {
                    Dbg.Error("AvatarParent GameObject is NULL");
                    isLoadFail_ = true;
                    if (errorAction_ != null)
                    {
                        errorAction_("AvatarParent GameObject is NULL", AssetBundleLoadError.Other);
                    }
                    yield break;
                }
            }

            // Reused across loads. Initialize runs again on each call and registers the failure
            // callback anew.
            if (outGameFacialeLoader_ == null)
            {
                outGameFacialeLoader_ = go.AddComponent<OutGameFacialLoader>();
            }
            
            outGameFacialeLoader_.Initialize(
                (arg1, arg2) =>
                {
                    isLoadFail_ = true;
                    if (errorAction_ != null)
                    {
                        errorAction_(arg1, arg2);
                    }
                }
            );

            // SetModelLoadPathList must finish before the height type is read and before
            // GetPathList is used below.
            var avatarInfomation = AvatarIdCharacterModelInfomationData.AvatarModelInfomations.Instance.GetCharacterModelInfomation(idTuple.masterAvatarId_);
            yield return StartCoroutine(loader_.SetModelLoadPathList(idTuple, avatarInfomation));
            avatarHeightType_ = avatarInfomation.bodyHeightType_;
            outGameFacialeLoader_.SetUrlPath(avatarInfomation);

            bool isCheackEnd = false;

            // Model and facial paths are downloaded together. The completion callback flips
            // isCheackEnd, which the loop below polls once per frame.
            if (isCheackHash_)
            {
                var pathList = loader_.GetPathList();
                pathList.AddRange(outGameFacialeLoader_.GetPathList());
                Singleton<AssetDownloadManagerForAvatar>.Instance.Download(()=> { isCheackEnd = true; }, DownloadShow.None, DownloadType.Asset, true, getPathArray(pathList));
            }
            else
            {
                isCheackEnd = true;
            }

            while (!isCheackEnd)
            {
                yield return null;
            }

            // The handle is kept so OnDestroy can stop this coroutine mid-load.
            loadModelCoroutine_ = StartCoroutine(loader_.LoadModelObject(idTuple, go));

            // Waits one frame at a time until the loader is ready or this object is gone.
            while ((go != null) && (!loader_.isReady_))
            {
                yield return null;
            }

            // This path reports the idTuple in the message and returns without setting isReady or
            // isLoadFail_.
            if (!loader_.isSuccess_)
            {
                if (errorAction_ != null)
                {
                    errorAction_("modelLoadError: " + idTuple, AssetBundleLoadError.Other);
                }
                yield break;
            }

            // Covers the object being destroyed during the wait. The coroutine is stopped and the
            // load is reported as failed, with isReady set.
            if (go == null)
            {
                if (loadModelCoroutine_ != null)
                {
                    StopCoroutine(loadModelCoroutine_);
                    loadModelCoroutine_ = null;
                    isReady = true;
                    isLoadFail_ = true;
                    if (errorAction_ != null)
                    {
                        errorAction_("AvatarParent GameObject is NULL", AssetBundleLoadError.Other);
                    }
                    yield break;
                }
            }

            loadModelCoroutine_ = null;

            // All three core parts are required; accessories may be absent.
            if (loader_.headObject_ == null || loader_.bodyObject_ == null || loader_.shoseObject_ == null)
            {
                Dbg.Error("ModelLoadError");
                isReady = true;
                isLoadFail_ = true;
                if (errorAction_ != null)
                {
                    errorAction_("AvatarParent GameObject is NULL", AssetBundleLoadError.Other);
                }
                yield break;
            }

            // GetComponentsInChildren without includeInactive skips renderers under inactive
            // objects.
            headSkinnedMeshRenders_ = loader_.headObject_.GetComponentsInChildren<SkinnedMeshRenderer>();
            bodySkinnedMeshRenders_ = loader_.bodyObject_.GetComponentsInChildren<SkinnedMeshRenderer>();
            shoeSkinnedMeshRenders_ = loader_.shoseObject_.GetComponentsInChildren<SkinnedMeshRenderer>();

            // Rebuilt on each load as one flat list of every MeshRenderer under each accessory.
            acceMeshRenders_ = new List<MeshRenderer>();

            var acceListCount = loader_.acceList_.Count;

            for(var index=0;index<acceListCount;index++)
            {
                var mRenderers =loader_.acceList_[index].GetComponentsInChildren<MeshRenderer>();
                if(mRenderers != null)
                {
                    var meshRendererCount = mRenderers.Length;
                    for(var meshRenderIndex=0;meshRenderIndex<meshRendererCount;meshRenderIndex++)
                    {
                        acceMeshRenders_.Add(mRenderers[meshRenderIndex]);
                    }
                }
            }
            // Hides every collected renderer. Nothing in LoadAvatar turns them back on; a caller
            // must pass true later.
            SetRendererEnableVlaue(false);
          
            // The script setter fills in asynchronously, and the chaser, animators and end-event
            // hooks below all come from it.
            while (!loader_.scriptSetter_.IsReady)
            {
                yield return null;
            }

            // InitializeChaser and IsChaseTarget work on this component, so they depend on the
            // load getting this far.
            chaser_ = loader_.scriptSetter_.headObject_.AddComponent<CameraChaser>();
            facialAnimator_ = loader_.scriptSetter_.headCharacterModelInfoSetter_.facialAnimator_;
            bodyAnimator_ = loader_.scriptSetter_.bodyInfoSetter_.targetAnimator_;
            shoeAnimator_ = loader_.scriptSetter_.shoeInfoSetter_.targetAnimator_;

            loader_.scriptSetter_.endMotionAction_ = endMotionAction_;
            loader_.scriptSetter_.endCostumeSkillMotionAction_ = endMotionAction_;

            // Facial loading finishes before isReady, so a ready avatar has its facial controllers
            // loaded.
            yield return StartCoroutine(LoadFacial(idTuple));

            isReady = true;
        }

        /// <summary>
        /// Three cases. Outside SR mode with no cached controller, it loads one and assigns it.
        /// Outside SR mode with a cached controller, it reassigns that one. In SR mode it clears
        /// the flag and loads a controller per costume part, without assigning any;
        /// SetSRFacialMotionStart does that. facialAnimator_ must already be set.
        /// </summary>
        public IEnumerator LoadFacial(LoadModelIdTuple idTuple)
        {
            var go = gameObject;

            if (outGameFacialeLoader_ == null)
            {
                outGameFacialeLoader_ = go.AddComponent<OutGameFacialLoader>();
            }

            outGameFacialeLoader_.Initialize(
                (arg1, arg2) =>
                {
                    isLoadFail_ = true;
                    if (errorAction_ != null)
                    {
                        errorAction_(arg1, arg2);
                    }
                }
            );

            if (IsSRFacial == false && outGameFacialeLoader_.resultFacialController_ == null)
            {
                yield return StartCoroutine(outGameFacialeLoader_.LoadOutGameFacial(AvatarIdCharacterModelInfomationData.AvatarModelInfomations.Instance.GetCharacterModelInfomation(idTuple.masterAvatarId_)));
                var facialController = outGameFacialeLoader_.resultFacialController_;
                facialAnimator_.runtimeAnimatorController = facialController;
            }
            else if (IsSRFacial == false)
            {
                var facialController = outGameFacialeLoader_.resultFacialController_;
                facialAnimator_.runtimeAnimatorController = facialController;
            }

            if (IsSRFacial)
            {
                // Clearing the static flag here affects every instance, and it also ends the
                // timeProgress updates in Update.
                IsSRFacial = false;

                if (outGameSRFacialHeadLoader_ == null)
                {
                    outGameSRFacialHeadLoader_ = go.AddComponent<OutGameSRFacialLoader>();
                }

                outGameSRFacialHeadLoader_.Initialize(
                (arg1, arg2) =>
                {
                    isLoadFail_ = true;
                    if (errorAction_ != null)
                    {
                        errorAction_(arg1, arg2);
                    }
                }
                );

                if (outGameSRFacialBodyLoader_ == null)
                {
                    outGameSRFacialBodyLoader_ = go.AddComponent<OutGameSRFacialLoader>();
                }

                outGameSRFacialBodyLoader_.Initialize(
                   (arg1, arg2) =>
                   {
                       isLoadFail_ = true;
                       if (errorAction_ != null)
                       {
                           errorAction_(arg1, arg2);
                       }
                   }
                );

                if (outGameSRFacialShoeLoader_ == null)
                {
                    outGameSRFacialShoeLoader_ = go.AddComponent<OutGameSRFacialLoader>();
                }

                outGameSRFacialShoeLoader_.Initialize(
                (arg1, arg2) =>
                {
                    isLoadFail_ = true;
                    if (errorAction_ != null)
                    {
                        errorAction_(arg1, arg2);
                    }
                }
                );

                // The part loaders run one after another, each with its own costume id and the
                // same model information.
                yield return StartCoroutine(outGameSRFacialHeadLoader_.LoadSRFacial(idTuple.headCostumeMasterId_, AvatarIdCharacterModelInfomationData.AvatarModelInfomations.Instance.GetCharacterModelInfomation(idTuple.masterAvatarId_)));
                yield return StartCoroutine(outGameSRFacialBodyLoader_.LoadSRFacial(idTuple.bodyCostumeMasterId_, AvatarIdCharacterModelInfomationData.AvatarModelInfomations.Instance.GetCharacterModelInfomation(idTuple.masterAvatarId_)));
                yield return StartCoroutine(outGameSRFacialShoeLoader_.LoadSRFacial(idTuple.shoeCostumeMasterId_, AvatarIdCharacterModelInfomationData.AvatarModelInfomations.Instance.GetCharacterModelInfomation(idTuple.masterAvatarId_)));
            
                timeProgress = 0;
            }
        }

        /// <summary>
        /// 0 selects the head, 1 the body and 2 the shoe controller. Any other index keeps the
        /// current controller but still resets timeProgress. Example: index 1 assigns the body
        /// controller, and the next Update writes TimeProgress from 0 upward.
        /// </summary>
        public void SetSRFacialMotionStart(int index)
        {
            if (index == 0)
            {             
                facialAnimator_.runtimeAnimatorController = outGameSRFacialHeadLoader_.resultFacialController_;
            }

            if (index == 1)
            {
                facialAnimator_.runtimeAnimatorController = outGameSRFacialBodyLoader_.resultFacialController_;
            }

            if(index==2)
            {
                facialAnimator_.runtimeAnimatorController = outGameSRFacialShoeLoader_.resultFacialController_;
            }

            timeProgress = 0;
        }

        #endregion
    }

    #endregion

    #region アニメーション系

    /// <summary>
    /// [VO}BẮνfpugp
    /// </summary>
    public partial class AvatarParent : MonoBehaviour
    {
        /// <summary>
        /// Be[V~ctOverrideControllerpӂ作
        /// </summary>
        /// <param name="overrideAnimationClipList">Override_lobhdAjRXgz</param>
        /// <param name="originalAnimatorController">IW犔원ꍇAcŊϗegACocLgz</param>
        /// <param name="originalClipList">origianlAjRX[J̎nŖgP</param>

        public void SetOverrideAnimatorController(
            List<AnimationClip> overrideAnimationClipList,
            RuntimeAnimatorController originalAnimatorController,
            List<AnimationClip> originalClipList)
        {
            // Each director builds its own controllers from the same original controller and clip
            // lists.
            headOverrideControllerDirector_.CreateOverrideController(
                originalAnimatorController,
                overrideAnimationClipList,
                originalClipList);

            bodyOverrideControllerDirector_.CreateOverrideController(
                originalAnimatorController,
                overrideAnimationClipList,
                originalClipList);

            shoeOverrideControllerDirector_.CreateOverrideController(
                originalAnimatorController,
                overrideAnimationClipList,
                originalClipList);

            // Only the head director's first result is applied, to both the body and the shoe
            // animator. If it produced none, the animators keep their controllers.
            if (headOverrideControllerDirector_.resultOverrideControllerList_.Count > 0)
            {
                bodyAnimator_.runtimeAnimatorController =
                    headOverrideControllerDirector_.resultOverrideControllerList_[0];
                shoeAnimator_.runtimeAnimatorController =
                    headOverrideControllerDirector_.resultOverrideControllerList_[0];
            }

        }

        /// <summary>
        /// Aj[VSĐݒ肷BȂnID33
        /// </summary>
        /// <param name="animationStateName">ύXi[VΏ</param>
        public void PlayAnimation(string animationStateName)
        {
            if (bodyAnimator_ != null)
            {
                // Plays the state on layer 1 only; the facial animator is left alone.
                bodyAnimator_.Play(animationStateName, 1);
            }

            if (shoeAnimator_ != null)
            {
                shoeAnimator_.Play(animationStateName, 1);
            }

        }

        /// <summary>
        /// Override񂵂AnimationClipResĂΏۂ𔽉f
        /// </summary>
        /// <param name="animationClip"></param>
        /// <param name="animationClipList"></param>
        public void PlayAnimation(AnimationClip animationClip, List<AnimationClip> animationClipList)
        {
            // Ignored until LoadAvatar completes.
            if (!isReady)
            {
                return;
            }

            // The override is built on the animator's current controller, which after an earlier
            // call is itself an override. The state played is named after animationClipList[0], so
            // that list must not be empty.
            AnimatorOverrideController overrideController = CreateOverrideAnimatorController(animationClip, bodyAnimator_.runtimeAnimatorController, animationClipList);
            bodyAnimator_.runtimeAnimatorController = overrideController;
            bodyAnimator_.Play(animationClipList[0].name);

            AnimatorOverrideController overrideController2 = CreateOverrideAnimatorController(animationClip, shoeAnimator_.runtimeAnimatorController, animationClipList);
            shoeAnimator_.runtimeAnimatorController = overrideController2;
            shoeAnimator_.Play(animationClipList[0].name);
        }
        /// <summary>
        /// itl̈Ւu
        /// </summary>
        /// <param name="originalAnimatorController"></param>
        /// <param name="originalClipList"></param>
        /// <param name="animationClip"></param>
        /// <param name="transitionAbsoluteTime"></param>
        /// <param name="layerIndex"></param>
        public void CrossFadeAnimation(
            RuntimeAnimatorController originalAnimatorController,
            List<AnimationClip> originalClipList,
            AnimationClip animationClip,
            float transitionAbsoluteTime,
            int layerIndex = 1)
        {
            if (!isReady)
            {
                Dbg.Error("CrossFadeAnimation is not Ready");
                return;
            }

            // Converts seconds to a fraction of the current layer-0 state's length. Example: 0.2 s
            // over a 2 s state gives 0.1. A near-zero length uses the seconds unchanged. The shoe
            // animator reuses this body-based value.
            var animatorStateInfo = bodyAnimator_.GetCurrentAnimatorStateInfo(0);
            var transitionTime = animatorStateInfo.length > float.Epsilon
                ? transitionAbsoluteTime / animatorStateInfo.length
                : transitionAbsoluteTime;

            // Restores the original controller (compared by instance ID) so the new override wraps
            // the original rather than a previous override.
            if (bodyAnimator_.runtimeAnimatorController.GetInstanceID() != originalAnimatorController.GetInstanceID())
            {
                bodyAnimator_.runtimeAnimatorController = originalAnimatorController;
            }

            var overrideController =
                CreateOverrideAnimatorController(animationClip, bodyAnimator_.runtimeAnimatorController, originalClipList);

            bodyAnimator_.runtimeAnimatorController = overrideController;
            bodyAnimator_.CrossFade(originalClipList[0].name, transitionTime, layerIndex);


            if (shoeAnimator_.runtimeAnimatorController.GetInstanceID() != originalAnimatorController.GetInstanceID())
            {
                shoeAnimator_.runtimeAnimatorController = originalAnimatorController;
            }

            var overrideController2 =
                CreateOverrideAnimatorController(animationClip, shoeAnimator_.runtimeAnimatorController, originalClipList);

            shoeAnimator_.runtimeAnimatorController = overrideController2;
            shoeAnimator_.CrossFade(originalClipList[0].name, transitionTime, layerIndex);
        }

        /// <summary>
        /// 񓯊ړ̌ʋLq
        /// </summary>
        /// <param name="animationClip"></param>
        /// <param name="runtimeController"></param>
        /// <param name="originaiClip"></param>
        /// <returns></returns>
        private AnimatorOverrideController CreateOverrideAnimatorController(AnimationClip animationClip, RuntimeAnimatorController runtimeController, List<AnimationClip> originaiClip)
        {
            // Only originaiClip[0] is replaced, by animationClip. Other entries in the list are
            // ignored.
            var overrideController = new AnimatorOverrideController();
            overrideController.runtimeAnimatorController = runtimeController;
            overrideController.name = animationClip.name + "_OverrideController";

            AnimationClipPair[] anims = new AnimationClipPair[1];
            AnimationClipPair anim = new AnimationClipPair();

            anim.originalClip = originaiClip[0];
            anim.overrideClip = animationClip;

            anims[0] = anim;

            overrideController.clips = anims;

            return overrideController;
        }

        public void PlayCrossFade(int totalTargetMotionIndex, float transitionAbsoluteTime,int layerIndex = 1)
        {
            // The normalization here uses layer 1 of the body animator; CrossFadeAnimation uses
            // layer 0. Example: 0.3 s over a 1.5 s state gives 0.2.
            var animatorStateInfo = bodyAnimator_.GetCurrentAnimatorStateInfo(1);

            var transitionTime = 0.0f;

            if (animatorStateInfo.length > float.Epsilon)
            {
                transitionTime = transitionAbsoluteTime / animatorStateInfo.length;
            }
            else
            {
                transitionTime = transitionAbsoluteTime;
            }
             
            // Each director returns the index it now holds, which is stored for the next call.
            // Body and shoe track their indices separately.
            bodyCurrentOverrideControllerindex_ =
                bodyOverrideControllerDirector_.ExecuteCrossFadeAnimation(
                    totalTargetMotionIndex, 
                    transitionTime, 
                    bodyAnimator_, 
                    bodyCurrentOverrideControllerindex_,
                    layerIndex);


            shoeCurrentOverrideControllerIndex_ =
                shoeOverrideControllerDirector_.ExecuteCrossFadeAnimation(
                    totalTargetMotionIndex, 
                    transitionTime, 
                    shoeAnimator_, 
                    shoeCurrentOverrideControllerIndex_,
                    layerIndex);
        }
    }

    #endregion

    #region NCG[ǗDp during碶

    /// <summary>
    /// NCG[ǗpΏƂĒu
    /// </summary>
    public partial class AvatarParent : MonoBehaviour
    {
        public void InitializeChaser(Transform targetTransform, float maxDeltaDegree)
        {
            // Before LoadAvatar adds the chaser this only logs and returns.
            if (chaser_ == null)
            {
                Dbg.Error("chaser_ is null");
                return;
            }
            chaser_.Initialize(targetTransform, maxDeltaDegree);
        }

        public void IsChaseTarget(bool value)
        {
            // Unlike InitializeChaser, this does not check for a missing chaser.
            chaser_.isCameraChase_ = value;
        }
    }
    #endregion end regionNCG[ǎ

    #region  facial[V
    public partial class AvatarParent : MonoBehaviour
    {

        public void PlayFacialAnimation(string facialName, int layerIndex)
        {
            // No null check, so this needs facialAnimator_ from LoadAvatar.
            facialAnimator_.Play(facialName, layerIndex);
        }

        /// <summary>
        /// itȕێĊL˂Q35
        /// </summary>
        /// <param name="facialName">靀̊faiQpIU江</param>
        /// <param name="layerIndex">P35K0P2#</param>
        /// <param name="transitionTime">faicAȊԝAfeoȈV̈܌rPR99</param>
        public void CrossFadeFacialAnimation(string facialName, int layerIndex, float transitionTime)
        {
            if (facialAnimator_ == null)
            {
                return;
            }

            // Converts seconds into a fraction of the current state on that layer. Example: 0.5 s
            // over a 2 s state gives 0.25. For a zero-length state it uses transitionTime * 0.033,
            // so 10 gives 0.33.
            var transitionAbsTime = 0.0f;

            var AnimatorStateInfo = facialAnimator_.GetCurrentAnimatorStateInfo(layerIndex);
            if (AnimatorStateInfo.length > float.Epsilon)
            {
                transitionAbsTime = transitionTime / AnimatorStateInfo.length;
            }
            else
            {
                transitionAbsTime = transitionTime * 0.033f;
            }

            facialAnimator_.CrossFade(facialName, transitionAbsTime, layerIndex);
        }

        public bool IsPlayFaicialAnimation(int layer = 0)
        {
            // True only while the layer is mid-transition; a state that plays with no transition
            // returns false.
            return facialAnimator_.IsInTransition(layer);
        }
    }
    #endregion
}
