/*
 * Keeps one AvatarParent object per avatar id under this manager, remembers which head, body and
 * shoe costume each one was built with, and gathers the asset bundle URL parts that must be
 * downloaded before a model is built. The download coroutines first run
 * GetAssetBundleUrlPathForScript, which clears and refills assetBundleUrlList_. It adds costume,
 * accessory and facial entries through LoadTupleAssetBundleUrlPath, then extra entries through
 * SetTypeStructValue. The finished list goes to AssetDownloadManager, and the coroutine waits for
 * its callback. LoadModelObject then reuses a matching avatar or creates a new AvatarParent child.
 * Because every URL build clears the same list, one build must finish and be read before the next
 * starts.
 */
using System.Collections;
using System.Collections.Generic;
using System.Text;
using Valdezo.Data.AvatarIdCharacterModelInfomationData;
using Valdezo.Data.CostumeModelInfomation;
using Valdezo.Debug;
using Valdezo.ModelAssetBundleLoader.OutGame;
using Valdezo.ModelAssetBundleLoader.OutGame.OutGameCameraObjectLoader;
using Valdezo.ModelAssetBundleLoader.OutGame.OutGameSRMotion;
using Valdezo.Parts;
using Valdezo.Utility;
using SmartBeat;
using UnityEngine;

namespace Valdezo.AvatarRenderTexture
{
    /// <summary>
    /// objectDictionary_, from the base class, and avatarLoadedInfomationDictionary_ are kept in
    /// step here, both keyed by the tuple's masterAvatarId_ exactly as the caller passed it.
    /// </summary>
    public class AvatarParentManager : BaseAvatarObjectManager<AvatarParent>
    {
        public static bool isCheackHash_
        {
            get;
            set;
        }

        /// <summary>
        /// Handed to each AvatarParent when it is created; the parent keeps the delegate it got
        /// then, so assigning a new value here later does not reach avatars that already exist.
        /// </summary>
        public System.Action<int> avatarParentManagerEndMotionActino_ = null;

        /// <summary>
        /// Maps the caller's masterAvatarId_ to the whole tuple it was loaded with;
        /// SearchExistSameAvatar compares against it and ReleaseAvatarObject removes from it.
        /// </summary>
        private Dictionary<int, LoadModelIdTuple> avatarLoadedInfomationDictionary_
            = new Dictionary<int, LoadModelIdTuple>();

        /// <summary>
        /// Stays null until the first GetAssetBundleUrlPathForScript call, and is cleared and
        /// rebuilt by every later call.
        /// </summary>
        public List<string> assetBundleUrlList_
        {
            get;
            private set;
        }

        /// <summary>
        /// Returns false both when the dictionary is null and when it is empty.
        /// </summary>
        public bool IsAnyAvatarExist()
        {
            if (this.objectDictionary_ == null ||
                this.objectDictionary_.Count <= 0)
            {
                return false;
            }

            return true;
        }

        /// <summary>
        /// Returns the id when head, body and shoe costume ids all match the stored tuple. When the
        /// id is known but any costume differs, it releases that avatar and its record and returns
        /// -1, so the caller can build it again. Example: stored (5, head 10, body 20, shoe 30),
        /// request (5, 10, 21, 30) → body differs → avatar 5 released → -1. An id that was never
        /// loaded also gives -1.
        /// </summary>
        public int SearchExistSameAvatar(LoadModelIdTuple idTuple)
        {
            if (avatarLoadedInfomationDictionary_.ContainsKey(idTuple.masterAvatarId_))
            {
                var shooseInfo = avatarLoadedInfomationDictionary_[idTuple.masterAvatarId_];
                var isHeadCostumeSame = shooseInfo.headCostumeMasterId_ == idTuple.headCostumeMasterId_;
                var isBodyCostumeSame = shooseInfo.bodyCostumeMasterId_ == idTuple.bodyCostumeMasterId_;
                var isShoeCostumeSame = shooseInfo.shoeCostumeMasterId_ == idTuple.shoeCostumeMasterId_;
                if (isHeadCostumeSame &&
                    isBodyCostumeSame &&
                    isShoeCostumeSame)
                {
                    return shooseInfo.masterAvatarId_;
                }
                else
                {
                    ReleaseAvatarObject(shooseInfo.masterAvatarId_);
                    return -1;
                }
            }

            return -1;
        }

        /// <summary>
        /// An id with no record gives a tuple whose ids are all -1 instead of throwing, so callers
        /// must test for -1.
        /// </summary>
        public LoadModelIdTuple GetLoadedObjectInfomation(int index)
        {
            if (avatarLoadedInfomationDictionary_.ContainsKey(index))
            {
                return avatarLoadedInfomationDictionary_[index];
            }

            Log.Debug("not loaded avatarId");
            LoadModelIdTuple returnTuple = default(LoadModelIdTuple);
            returnTuple.headCostumeMasterId_ = -1;
            returnTuple.bodyCostumeMasterId_ = -1;
            returnTuple.shoeCostumeMasterId_ = -1;
            returnTuple.masterAvatarId_ = -1;
            return returnTuple;
        }

        /// <summary>
        /// Clears runtimeAnimatorController on the body and shoe animators of every loaded avatar,
        /// skipping null animators.
        /// </summary>
        public void InitializeAnimatorController()
        {
            foreach (var item in this.objectDictionary_)
            {
                if (item.Value.bodyAnimator_ != null)
                {
                    item.Value.bodyAnimator_.runtimeAnimatorController = null;
                }
                if (item.Value.shoeAnimator_ != null)
                {
                    item.Value.shoeAnimator_.runtimeAnimatorController = null;
                }
            }
        }

        /// <summary>
        /// 受け取った情報を元に、ジェネレイト＋服の適用をする。
        /// </summary>
        public IEnumerator LoadModelObject(Vector3 position, LoadModelIdTuple idTuple, System.Action<string,AssetBundleLoadError> errorAction)
        {
            // A costume mismatch releases the old avatar inside SearchExistSameAvatar, which frees
            // the id for the Add calls below; if the old entry stayed, Dictionary.Add would throw
            // on the duplicate key.
            int parentIndex = this.SearchExistSameAvatar(idTuple);
            if (parentIndex >= 0)
            {
                objectDictionary_[parentIndex].transform.localPosition = position;
                Log.Warning("Same Avatar is Loaded");
                var target = objectDictionary_[parentIndex];
                target.errorAction_ = errorAction;
                // Only the facial is reloaded on this path; the model and costumes already present
                // are kept, and just the position and error callback are updated.
                yield return StartCoroutine(target.LoadFacial(idTuple));
                yield break;
            }
            else
            {
                avatarLoadedInfomationDictionary_.Add(idTuple.masterAvatarId_, idTuple);
            }
            // Used only for the GameObject name, as the record count after the Add minus one.
            // Lookup always goes through objectDictionary_, so names need not be unique: loading
            // ids 3 and 7 gives avatarParent0 and avatarParent1; releasing 3 and loading 9 gives
            // avatarParent1 again.
            int loadedCount = this.avatarLoadedInfomationDictionary_.Count - 1;
            AvatarParent avatarParentScript = null;
            var parent = new GameObject("avatarParent" + loadedCount);
            avatarParentScript = parent.AddComponent<AvatarParent>();
            avatarParentScript.parentIndex_ = idTuple.masterAvatarId_;
            avatarParentScript.avatarParentEndMotinoAction_ = avatarParentManagerEndMotionActino_;
            avatarParentScript.errorAction_ = errorAction;
            objectDictionary_.Add(idTuple.masterAvatarId_, avatarParentScript);
            // worldPositionStays is false, so the localPosition set below is measured from the
            // manager, and the child takes the manager's layer.
            parent.transform.SetParent(this.gameObject.transform, false);
            parent.layer = this.gameObject.layer;
            avatarParentScript.transform.localPosition = position;

            // Both dictionaries were already keyed by the id as passed; only the tuple handed to
            // LoadAvatar carries the reduced id from GetMasterAvatarIdFromIdTuple.
            int masterAvatarId = this.GetMasterAvatarIdFromIdTuple(idTuple);
            idTuple.masterAvatarId_ = masterAvatarId;
            yield return StartCoroutine(avatarParentScript.LoadAvatar(idTuple));
        }

        /// <summary>
        /// -1 means release everything, so all records are cleared; any other value removes only
        /// that id's record. The base implementation is called in both cases.
        /// </summary>
        public override void ReleaseAvatarObject(int index = -1)
        {
            if (index != -1)
            {
                avatarLoadedInfomationDictionary_.Remove(index);
            }
            else
            {
                avatarLoadedInfomationDictionary_.Clear();
            }
            base.ReleaseAvatarObject(index);
        }

        //Load 処理の前に実行するもの
        public IEnumerator DownLoadAssetBundleResource(DownloadShow downLoadShow, LoadModelIdTuple tupleValue, bool isNotCheackUpdate, params ModelAssetBundleTypeStruct[] typeStructValues)
        {

            // The URL list must be fully built before it is read, so the build coroutine is
            // awaited first. An empty list ends the coroutine without any download.
            yield return StartCoroutine(this.GetAssetBundleUrlPathForScript(tupleValue, typeStructValues));

            string[] param = this.assetBundleUrlList_.ToArray();
            if (param == null ||
                param.Length <= 0)
            {
                yield break;
            }

            bool isDownLoadCompleted = false;
            // The completion callback only sets a local flag; the loop below yields once per frame
            // until the flag is set, so this coroutine ends after the download does.
            AssetDownloadManager.Instance.Download(() => { isDownLoadCompleted = true; }, downLoadShow, DownloadType.Asset, false, null, param);
            while (!isDownLoadCompleted)
            {
                yield return null;
            }
        }

        /// <summary>
        /// Several tuples at once; typeStructValues is matched to tupleValues by index, and each
        /// inner list holds the extra bundle types for that tuple.
        /// </summary>
        public IEnumerator DownLoadAssetBundleResource(DownloadShow downLoadShow, List<LoadModelIdTuple> tupleValues, bool isNotCheackUpdate, List<List<ModelAssetBundleTypeStruct>> typeStructValues)
        {
            yield return StartCoroutine(this.GetAssetBundleUrlPathForScript(tupleValues, typeStructValues));

            string[] param = this.assetBundleUrlList_.ToArray();
            if (param == null ||
                param.Length <= 0)
            {
                yield break;
            }

            bool isDownLoadCompleted = false;
            AssetDownloadManager.Instance.Download(() => { isDownLoadCompleted = true; }, downLoadShow, DownloadType.Asset, false, null, param);
            while (!isDownLoadCompleted)
            {
                yield return null;
            }
        }

        /// <summary>
        /// Same flow as the list overload of DownLoadAssetBundleResource. An empty URL list is
        /// reported to SmartBeat as extra data under FailedToDownloadGhostCostume, and endAction is
        /// not called; otherwise endAction runs once the download callback has fired.
        /// </summary>
        public IEnumerator DownLoadGhostAvatarCostume(DownloadShow downLoadShow, List<LoadModelIdTuple> tupleValues, bool isNotCheackUpdate, List<List<ModelAssetBundleTypeStruct>> typeStructValues, System.Action endAction = null)
        {
            yield return StartCoroutine(this.GetAssetBundleUrlPathForScript(tupleValues, typeStructValues));

            string[] param = this.assetBundleUrlList_.ToArray();
            if (param == null ||
                param.Length <= 0)
            {
                StringBuilder downloadAssetFileNameList = new StringBuilder();
                for (var i = 0; i < assetBundleUrlList_.Count; i++)
                {
                    downloadAssetFileNameList.Append("downloadAssetFileNameList[");
                    downloadAssetFileNameList.Append(i.ToString());
                    downloadAssetFileNameList.Append("] : ");
                    downloadAssetFileNameList.Append(assetBundleUrlList_[i]);
                    downloadAssetFileNameList.Append("  /  ");
                }

                SmartBeat.SmartBeat.addExtraData("FailedToDownloadGhostCostume", downloadAssetFileNameList.ToString());
                yield break;
            }

            bool isDownLoadCompleted = false;
            AssetDownloadManager.Instance.Download(() => { isDownLoadCompleted = true; }, downLoadShow, DownloadType.Asset, false, null, param);
            while (!isDownLoadCompleted)
            {
                yield return null;
            }
            if (endAction != null)
            {
                endAction();
            }
        }

        /// <summary>
        /// Costume, accessory and facial entries for the tuple come first, and the entries for
        /// typeStructValues are appended after them. The character model info is looked up with the
        /// reduced id.
        /// </summary>
        public IEnumerator GetAssetBundleUrlPathForScript(LoadModelIdTuple tupleValue, params ModelAssetBundleTypeStruct[] typeStructValues)
        {
            if (this.assetBundleUrlList_ == null)
            {
                this.assetBundleUrlList_ = new List<string>();
            }

            this.assetBundleUrlList_.Clear();

            CostumeModelInfomationLoader costumeInfoLoader = new CostumeModelInfomationLoader();
            AvatarIdCharacterModelInfomation avatarModelInfomation
                = AvatarModelInfomations.Instance.GetCharacterModelInfomation(this.GetMasterAvatarIdFromIdTuple(tupleValue));

            yield return StartCoroutine(this.LoadTupleAssetBundleUrlPath(tupleValue, costumeInfoLoader, avatarModelInfomation));
            this.SetTypeStructValue(tupleValue, typeStructValues);
        }

        /// <summary>
        /// For each tuple the id is reduced before its URLs are collected. With fewer type lists
        /// than tuples, the extra tuples still get their costume URLs, but an error is logged and
        /// their type entries are skipped. Example: 3 tuples and 2 type lists → index 2 logs "too
        /// few: 2 index: 2".
        /// </summary>
        public IEnumerator GetAssetBundleUrlPathForScript(List<LoadModelIdTuple> tupleValues, List<List<ModelAssetBundleTypeStruct>> typeStructValues)
        {
            if (this.assetBundleUrlList_ == null)
            {
                this.assetBundleUrlList_ = new List<string>();
            }

            this.assetBundleUrlList_.Clear();

            CostumeModelInfomationLoader costumeInfoLoader = new CostumeModelInfomationLoader();

            int typeStructCount = typeStructValues.Count;
            int tupleCount = tupleValues.Count;
            for (int index = 0; index < tupleCount; index++)
            {
                LoadModelIdTuple targetTuple = tupleValues[index];
                int masterAvatarId = this.GetMasterAvatarIdFromIdTuple(targetTuple);
                // Because the reduced id is passed on, the guard at the top of
                // LoadTupleAssetBundleUrlPath sees the reduced value; for example, 3000 reduces to
                // 0 and adds nothing.
                targetTuple.masterAvatarId_ = masterAvatarId;
                AvatarIdCharacterModelInfomation avatarModelInfomation
                    = AvatarModelInfomations.Instance.GetCharacterModelInfomation(targetTuple.masterAvatarId_);

                yield return StartCoroutine(this.LoadTupleAssetBundleUrlPath(targetTuple, costumeInfoLoader, avatarModelInfomation));

                if (typeStructCount <= index)
                {
                    Log.Error("ModelAssetBundleTypeStruct List too few: " + typeStructCount + " index: " + index);
                    continue;
                }
                this.SetTypeStructValue(targetTuple, typeStructValues[index]);
            }
        }


        /// <summary>
        /// Appends one kind of bundle URL per entry, chosen by type_. Types other than the three
        /// handled here add nothing. Reducing the id again leaves an already reduced id unchanged.
        /// </summary>
        private void SetTypeStructValue(LoadModelIdTuple tupleValue, List<ModelAssetBundleTypeStruct> typeStructValues)
        {
            int masterAvatarId = this.GetMasterAvatarIdFromIdTuple(tupleValue);
            tupleValue.masterAvatarId_ = masterAvatarId;

            int typeStructCount = typeStructValues.Count;
            for (int typeStructIndex = 0; typeStructIndex < typeStructCount; typeStructIndex++)
            {
                if (typeStructValues[typeStructIndex].type_ == ModelAssetBundleType.StroyMotion)
                {
                    string assetBundleUrl = this.GetStoryMotionAssetBundleUrl(typeStructValues[typeStructIndex].id_);
                    if (!string.IsNullOrEmpty(assetBundleUrl))
                    {
                        assetBundleUrl = AssetBundleURLConst.Instatnce.GetAssetBundleUrlPart(assetBundleUrl);
                        assetBundleUrlList_.Add(assetBundleUrl);
                    }
                }
                else if (typeStructValues[typeStructIndex].type_ == ModelAssetBundleType.GachaCamera)
                {
                    string assetBundleUrl = this.GetGachaCameraAssetBundleUrl
                        (typeStructValues[typeStructIndex].id_);
                    if (!string.IsNullOrEmpty(assetBundleUrl))
                    {
                        // A gacha camera adds three entries in this order: name + "_low", the
                        // plain name, and name + "_high". For example "cam" gives "cam_low",
                        // "cam", "cam_high", and each one goes through GetAssetBundleUrlPart.
                        for (int i = 0; i <= 2; i++)
                        {
                            string temp = assetBundleUrl;
                            if (i == 0)
                            {
                                temp += "_low";
                            }
                            else if (i == 2)
                            {
                                temp += "_high";
                            }

                            temp = AssetBundleURLConst.Instatnce.GetAssetBundleUrlPart(temp);
                            assetBundleUrlList_.Add(temp);
                        }


                    }
                }
                else if (typeStructValues[typeStructIndex].type_ == ModelAssetBundleType.AvatarSRMotionFacial)
                {
                    // A reduced id of 0, for example from 1000 or 2000, skips the SR facial entry;
                    // the entry's id_ is passed in as the costume master id.
                    if (tupleValue.masterAvatarId_ != 0)
                    {
                        string assetBundleUrl
                            = this.GetAvatarSRFacial(tupleValue.masterAvatarId_, typeStructValues[typeStructIndex].id_);
                        if (!string.IsNullOrEmpty(assetBundleUrl))
                        {
                            assetBundleUrl = AssetBundleURLConst.Instatnce.GetAssetBundleUrlPart(assetBundleUrl);
                            assetBundleUrlList_.Add(assetBundleUrl);
                        }
                    }
                }
            }
        }


        /// <summary>
        /// Same logic as the list overload above, taking an array; a change to one should be made
        /// to the other as well.
        /// </summary>
        private void SetTypeStructValue(LoadModelIdTuple tupleValue, params ModelAssetBundleTypeStruct[] typeStructValues)
        {
            int masterAvatarId = this.GetMasterAvatarIdFromIdTuple(tupleValue);
            tupleValue.masterAvatarId_ = masterAvatarId;

            int typeStructCount = typeStructValues.Length;
            for (int typeStructIndex = 0; typeStructIndex < typeStructCount; typeStructIndex++)
            {
                if (typeStructValues[typeStructIndex].type_ == ModelAssetBundleType.StroyMotion)
                {
                    string assetBundleUrl = this.GetStoryMotionAssetBundleUrl(typeStructValues[typeStructIndex].id_);
                    if (!string.IsNullOrEmpty(assetBundleUrl))
                    {
                        assetBundleUrl = AssetBundleURLConst.Instatnce.GetAssetBundleUrlPart(assetBundleUrl);
                        assetBundleUrlList_.Add(assetBundleUrl);
                    }
                }
                else if (typeStructValues[typeStructIndex].type_ == ModelAssetBundleType.GachaCamera)
                {
                    string assetBundleUrl = this.GetGachaCameraAssetBundleUrl(typeStructValues[typeStructIndex].id_);
                    if (!string.IsNullOrEmpty(assetBundleUrl))
                    {
                        for (int i = 0; i <= 2; i++)
                        {
                            string temp = assetBundleUrl;
                            if (i == 0)
                            {
                                temp += "_low";
                            }
                            else if (i == 2)
                            {
                                temp += "_high";
                            }

                            temp = AssetBundleURLConst.Instatnce.GetAssetBundleUrlPart(temp);
                            assetBundleUrlList_.Add(temp);
                        }


                    }
                }
                else if (typeStructValues[typeStructIndex].type_ == ModelAssetBundleType.AvatarSRMotionFacial)
                {
                    if (tupleValue.masterAvatarId_ != 0)
                    {
                        string assetBundleUrl
                            = this.GetAvatarSRFacial(tupleValue.masterAvatarId_, typeStructValues[typeStructIndex].id_);
                        if (!string.IsNullOrEmpty(assetBundleUrl))
                        {
                            assetBundleUrl = AssetBundleURLConst.Instatnce.GetAssetBundleUrlPart(assetBundleUrl);
                            assetBundleUrlList_.Add(assetBundleUrl);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Reuses one CostumeModelInfomationLoader for HEAD, BODY and LEG in that order. Each load
        /// replaces CostumeModelInfo, so each part's model URL and accessory URLs are read before
        /// the next load starts. Ids of 0 or below add nothing. Empty paths are skipped, and every
        /// other path is converted with GetAssetBundleUrlPart before it is added.
        /// </summary>
        private IEnumerator LoadTupleAssetBundleUrlPath(
            LoadModelIdTuple tupleValue,
            CostumeModelInfomationLoader costumeInfoLoader,
            AvatarIdCharacterModelInfomation avatarModelInfomation)
        {
            if (tupleValue.masterAvatarId_ <= 0)
            {
                yield break;
            }

            int masterAvatarId = this.GetMasterAvatarIdFromIdTuple(tupleValue);
            tupleValue.masterAvatarId_ = masterAvatarId;

            // The accessory step runs on the same loader after each costume load and before
            // accesoryList_ is read for that position.
            yield return StartCoroutine(costumeInfoLoader.LoadCotumeModelInfo(tupleValue, CostumePosition.HEAD));
            yield return StartCoroutine
                (AssetBundlePathUtility.GetAccessoryMaodelPathsInCostumeInfomationLoader(costumeInfoLoader));
            // The head path is built from the character model info together with the head
            // costume's URL.
            string headUrl = AssetBundlePathUtility.GetHeadModelPath(avatarModelInfomation
                                                    , costumeInfoLoader.CostumeModelInfo.assetBundleUrl_);
            if (!string.IsNullOrEmpty(headUrl))
            {
                headUrl = AssetBundleURLConst.Instatnce.GetAssetBundleUrlPart(headUrl);
                assetBundleUrlList_.Add(headUrl);
            }


            int accesoryListCount = costumeInfoLoader.CostumeModelInfo.accesoryList_.Count;
            for (int index = 0; index < accesoryListCount; index++)
            {
                string temp = costumeInfoLoader.CostumeModelInfo.accesoryList_[index].assetBundleUrl_;
                if (!string.IsNullOrEmpty(temp))
                {
                    assetBundleUrlList_.Add(AssetBundleURLConst.Instatnce.GetAssetBundleUrlPart(temp));
                }
            }

            // From here on, CostumeModelInfo holds the body costume and no longer the head
            // costume.
            yield return StartCoroutine(costumeInfoLoader.LoadCotumeModelInfo(tupleValue, CostumePosition.BODY));
            yield return StartCoroutine(AssetBundlePathUtility.GetAccessoryMaodelPathsInCostumeInfomationLoader(costumeInfoLoader));
            string tempBodyPath = costumeInfoLoader.CostumeModelInfo.assetBundleUrl_;

            string bodyUrl = AssetBundlePathUtility.GetBodyModelPath(avatarModelInfomation, tempBodyPath);
            if (!string.IsNullOrEmpty(bodyUrl))
            {
                bodyUrl = AssetBundleURLConst.Instatnce.GetAssetBundleUrlPart(bodyUrl);
                assetBundleUrlList_.Add(bodyUrl);
            }

            accesoryListCount = costumeInfoLoader.CostumeModelInfo.accesoryList_.Count;
            for (int index = 0; index < accesoryListCount; index++)
            {
                string temp = costumeInfoLoader.CostumeModelInfo.accesoryList_[index].assetBundleUrl_;
                if (!string.IsNullOrEmpty(temp))
                {
                    temp = AssetBundleURLConst.Instatnce.GetAssetBundleUrlPart(temp);
                    assetBundleUrlList_.Add(temp);
                }
            }

            // The LEG position supplies the shoe model and its accessories.
            yield return StartCoroutine(costumeInfoLoader.LoadCotumeModelInfo(tupleValue, CostumePosition.LEG));
            yield return StartCoroutine(AssetBundlePathUtility.GetAccessoryMaodelPathsInCostumeInfomationLoader(costumeInfoLoader));
            string tempShoesyPath = costumeInfoLoader.CostumeModelInfo.assetBundleUrl_;
            string shoeUrl = AssetBundlePathUtility.GetShoeModelPath(avatarModelInfomation, tempShoesyPath);
            if (!string.IsNullOrEmpty(shoeUrl))
            {
                shoeUrl = AssetBundleURLConst.Instatnce.GetAssetBundleUrlPart(shoeUrl);
                assetBundleUrlList_.Add(shoeUrl);
            }
            accesoryListCount = costumeInfoLoader.CostumeModelInfo.accesoryList_.Count;
            for (int index = 0; index < accesoryListCount; index++)
            {
                string temp = costumeInfoLoader.CostumeModelInfo.accesoryList_[index].assetBundleUrl_;
                if (!string.IsNullOrEmpty(temp))
                {
                    temp = AssetBundleURLConst.Instatnce.GetAssetBundleUrlPart(temp);
                    assetBundleUrlList_.Add(temp);
                }
            }


            // The facial entry comes last and uses the id reduced above.
            string facialUrl = GetAvatarStoryFacial(tupleValue.masterAvatarId_);
            if (!string.IsNullOrEmpty(facialUrl))
            {
                facialUrl = AssetBundleURLConst.Instatnce.GetAssetBundleUrlPart(facialUrl);
                assetBundleUrlList_.Add(facialUrl);
            }
        }

        /// <summary>
        /// マスター番号を取得する
        /// </summary>
        private int GetMasterAvatarIdFromIdTuple(LoadModelIdTuple target)
        {
            // Keeps only the last three decimal digits for ids of 1000 or more, by subtracting
            // whole thousands: 12345 / 1000 = 12, 12 * 1000 = 12000, and 12345 - 12000 = 345. Ids
            // below 1000, including negatives such as -1, are returned unchanged.
            if (target.masterAvatarId_ < 1000)
            {
                return target.masterAvatarId_;
            }
            else
            {
                var temp = (target.masterAvatarId_ / 1000);
                temp = temp * 1000;
                return target.masterAvatarId_ - temp;
            }
        }

        /// <summary>
        /// Returns urlPart_ of the story motion bundle entry stored under this index.
        /// </summary>
        private string GetStoryMotionAssetBundleUrl(int storyMotionIndex)
        {
            return ModelAssetBundleLoader.AssetBundleLoader.StoryMotion.StoryMotionContiner
                .Instance.GetAssetBundleStruct(storyMotionIndex).urlPart_;
        }

        /// <summary>
        /// Fills the camera info through the out parameter and returns its urlAssetName_.
        /// </summary>
        private string GetGachaCameraAssetBundleUrl(int gachaCameraIndex)
        {
            OutGameCameraInfomation gachaCameraInfo;
            OutGameCameraInfomationContiner.Instance.GetOutGameCameraInfomation(gachaCameraIndex, out gachaCameraInfo);
            return gachaCameraInfo.urlAssetName_;
        }

        /// <summary>
        /// The SR facial string is built from the character model info for avatarId together with
        /// the given id.
        /// </summary>
        private string GetAvatarSRFacial(int avatarId, int costumeMasterId)
        {
            AvatarIdCharacterModelInfomation faceInfo = AvatarModelInfomations.Instance.GetCharacterModelInfomation(avatarId);
            return OutGameSRFacialLoader.GetAssetBundleUrlParString(costumeMasterId, faceInfo);
        }

        /// <summary>
        /// The story facial name depends only on the character model info for the avatar id.
        /// </summary>
        private string GetAvatarStoryFacial(int avatarId)
        {
            AvatarIdCharacterModelInfomation faceInfo = AvatarModelInfomations.Instance.GetCharacterModelInfomation(avatarId);
            return OutGameFacialLoader.GetAssetString(faceInfo);
        }
    }
}
