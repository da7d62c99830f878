/*
 * Loads a stage background from an asset bundle, instantiates its scene object and attaches
 * animation components to parts of it, following a CSV text asset packed in the same bundle.
 * SetModelPath must run first to build the bundle name. LoadStageBGObject is a coroutine that
 * loads the bundle, picks and instantiates the stage object and applies the CSV. When the CSV
 * declared a screen animation, it then chains a BGVJTextureLoader to load textures for that
 * screen. isReady_ is cleared at the start of loading and set again only after every step has
 * finished. The camera properties must be assigned before loading, because billboard rows copy
 * them at that time.
 */
using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;
using Valdezo.Scene.DanceScene;
using Valdezo.Utility;
using Valdezo.Data;
using Valdezo.ModelAssetBundleLoader.AssetBundleLoader;

namespace Valdezo.ModelAssetBundleLoader.InGame
{
    public class BGLoader : Valdezo.ModelAssetBundleLoader.AssetBundleLoader.AbstructAssetBundleLoaderBehavior
    {
        public Camera danceCamera_ { get; set; }

        public Camera specialCamera_ { get; set; }

        public BGVJTextureLoader vjTextureLoder_ { get; private set; }

        public Stage000Director stage000Director_ { get; private set; }

        public string assetName_ { get; private set; }

        public ScreenAnimationBehaviour screenAnimationBehaviour_ { get; private set; }

        /// <summary>
        /// The instantiated stage object; it stays null if the bundle holds no GameObject.
        /// </summary>
        public GameObject resultGameObject_;

        public string stageName_ { get; private set; }

        /// <summary>
        /// Set during loading when the stage is stage_001. In that case SetUVTest turns off
        /// rendering of its objects when the effect-size option is zero or below.
        /// </summary>
        private bool isStage001_ = false;

        /// <summary>
        /// Cleared only when LoadAllAssets returns null; GetError reports that as Other.
        /// </summary>
        private bool isLoadSuccess_ = true;

        /// <summary>
        /// Builds the bundle path and the expected root object name. For "stage_003" at ADVANCED or
        /// above, assetName_ becomes BGFoldName + "/stage_003_ex" and stageName_ becomes
        /// "stage_003_ex". Below ADVANCED, or for stage_000 at any difficulty, no suffix is added.
        /// </summary>
        public void SetModelPath(InGameInfomationContiner.InGameMusicInfomation infomation, Difficulty difficulty)
        {

            assetName_ = AssetBundleURLConst.Instatnce.BGFoldName + "/" + infomation.stageAssetName_;
            stageName_ = infomation.stageAssetName_;
            if (difficulty >= Difficulty.ADVANCED && infomation.stageAssetName_ != "stage_000")
            {
                assetName_ += "_ex";
                stageName_ += "_ex";
            }

        }

        /// <summary>
        /// Returns an empty list when the Stage resource type is not among those to load, so no
        /// bundle is requested.
        /// </summary>
        public override List<string> GetPathList()
        {
            List<string> pathList = new List<string>();
            if (isContainLoadReousrce(LoadResourceType.Stage))
            {
                pathList.Add(assetName_);
            }
            return pathList;
        }

        /// <summary>
        /// An error from the base loader takes precedence; otherwise a failed asset read is
        /// reported as Other.
        /// </summary>
        public override AssetBundleLoadError GetError()
        {
            if (base.GetError() != AssetBundleLoadError.None)
            {
                return base.GetError();
            }

            else if (!isLoadSuccess_)
            {
                return AssetBundleLoadError.Other;

            }
            return AssetBundleLoadError.None;

        }


        public IEnumerator LoadStageBGObject(InGameInfomationContiner.InGameMusicInfomation infomation)
        {

            // Returns at once, leaving isReady_ untouched, when the Stage resource is not
            // requested.
            if (!isContainLoadReousrce(LoadResourceType.Stage)) yield break;
            isReady_ = false;


            BaseAssetBundleStruct tempAssetBundleStruct = new BaseAssetBundleStruct();
            tempAssetBundleStruct.urlPart_ = assetName_;
            yield return StartCoroutine(baseAssetBundleLoader_.LoadAssetBundle(tempAssetBundleStruct));

            // On a bundle load failure the coroutine ends with isReady_ still false, and the cause
            // is visible through GetError.
            if (baseAssetBundleLoader_.loadError_ != AssetBundleLoadError.None)
            {



                yield break;
            }


            bool isStage000 = infomation.stageAssetName_ == "stage_000";
            // stage_001 is tracked only so that UV test rows can honour the effect-size option.
            isStage001_ = !isStage000 && infomation.stageAssetName_ == "stage_001";



            UnityEngine.Object[] objects = baseAssetBundleLoader_.assetBundleContainer_.AssetBundle.LoadAllAssets();
            if (objects == null)
            {
                isLoadSuccess_ = false;
                Debug.Log.Error("StageGameObject is not Found: " + stageName_);
                yield break;
            }

            // Holds the most recent GameObject that did not match, for use as a fallback.
            GameObject lastGameObject = null;
            // The first GameObject whose name matches is instantiated and the search stops.
            // stage_000 looks for "stage_000_parent"; other stages look for stageName_, which
            // carries "_ex" on higher difficulties.
            foreach (UnityEngine.Object rt in objects)
            {
                GameObject gameObj = rt as GameObject;
                if (gameObj != null)
                {
                    if (isStage000 && gameObj.name == "stage_000_parent")
                    {
                        resultGameObject_ = GameObject.Instantiate(gameObj);
                        break;
                    }
                    else if (!isStage000 && gameObj.name == stageName_)
                    {
                        resultGameObject_ = GameObject.Instantiate(gameObj);
                        break;
                    }
                    else
                    {
                        lastGameObject = gameObj;
                    }
                }
            }

            // If no name matched, the last GameObject seen in asset order is used and a warning is
            // logged.
            if (resultGameObject_ == null && lastGameObject != null)
            {
                Debug.Log.Warning("StageObject is not Found: " + stageName_);

                resultGameObject_ = GameObject.Instantiate(lastGameObject);

            }


            foreach (UnityEngine.Object rt in objects)
            {
                TextAsset gameObj = rt as TextAsset;
                if (gameObj != null)
                {
                    // IndexOf with start 0 and count 6 looks only at the first six characters, so
                    // this matches names that begin with "stage_". Only the first such text asset
                    // is applied.
                    if (gameObj.name.IndexOf("stage_", 0, 6) != -1)
                    {
                        SetScript(gameObj, resultGameObject_);
                        break;
                    }
                }
            }

            if (isStage000)
            {
                stage000Director_ = resultGameObject_.AddComponent<Stage000Director>();

            }


            // screenAnimationBehaviour_ is set only by a "-1" row in the CSV, so the VJ bundle is
            // loaded only for stages that declare a screen.
            if (screenAnimationBehaviour_ != null)
            {

                // The VJ loader component is added once and reused on later loads.
                if (vjTextureLoder_ == null)
                {
                    vjTextureLoder_ = gameObject.AddComponent<BGVJTextureLoader>();

                }
                vjTextureLoder_.Initialize(errorAction_);
                // The difficulty here comes from DataManager's prepare data, not from the argument
                // that was passed to SetModelPath.
                vjTextureLoder_.SetModelPath(infomation, DifficultyConverter.ConvertDifficultyFromInt(DataManager.InGamePrepareData.Difficulty_));
                // Waiting on this coroutine keeps isReady_ false until the screen textures are in
                // place too.
                yield return StartCoroutine(vjTextureLoder_.LoadStageVJObject(screenAnimationBehaviour_));
            }

            isReady_ = true;




        }

        /// <summary>
        /// Each CSV row is one command. Column 0 selects the component to attach, the next columns
        /// hold its settings, and the remaining columns give the names leading to the target
        /// object. Rows with an empty first column are skipped, and unknown codes are logged and
        /// ignored. A row with too few columns or non-numeric settings throws from the indexer or
        /// from Parse.
        /// </summary>
        private void SetScript(TextAsset textAsset, GameObject target)
        {

            Transform targetTransform = target.transform;


            List<string[]> csvData = CsvUtility.CsvToList(textAsset.text);

            foreach (string[] columnList in csvData)
            {
                if (string.IsNullOrEmpty(columnList[0])) continue;
                if (columnList[0] == "1")
                {
                    float interval = float.Parse(columnList[1]);
                    SetUVTest(interval, columnList, targetTransform);
                }

                else
                    if (columnList[0] == "2")
                    {
                        float speedX = float.Parse(columnList[1]);
                        float speedY = float.Parse(columnList[2]);

                        int useMaterialIndex = int.Parse(columnList[3]);
                        SetUVTest2(useMaterialIndex, speedX, speedY, columnList, targetTransform);
                    }
                    else
                        if (columnList[0] == "3")
                        {
                            float interval = float.Parse(columnList[1]);
                            float step = float.Parse(columnList[2]);
                            SetUVTest3(interval, step, columnList, targetTransform);
                        }
                        else
                            if (columnList[0] == "-1")
                            {

                                SetScreenAnimationBehaviour(columnList, targetTransform);
                            }
                            else
                                if (columnList[0] == "4")
                                {

                                    SetCameraBillboard(columnList, targetTransform);
                                }

                                else
                                    if (columnList[0] == "5")
                                    {
                                        float interval = float.Parse(columnList[1]);
                                        float Xstep = float.Parse(columnList[2]);
                                        float Ystep = float.Parse(columnList[3]);

                                        SetUVRollMaluti01(interval, Xstep, Ystep, columnList, targetTransform);
                                    }
                                    else
                                        if (columnList[0] == "6")
                                        {
                                            float iterval2 = float.Parse(columnList[1]);
                                            float Xstep = float.Parse(columnList[2]);
                                            float Ystep = float.Parse(columnList[3]);

                                            bool isMainTex = columnList[4] == "1";
                                            bool isAlphaTex = columnList[5] == "1";
                                            SetUVRollMaluti02(iterval2, Xstep, Ystep, isMainTex, isAlphaTex, columnList, targetTransform);
                                        }

                                        else if (columnList[0] == "7")
                                        {
                                            SetLook_Ground(columnList, targetTransform);
                                        }
                                        else
                                        {
                                            Debug.Log.Error("undefine Script for BG: " + columnList[0]);
                                        }
            }

        }



        /// <summary>
        /// Code 1 row: column 1 is the interval and columns 2 onward are the path. An existing
        /// UVtest on the target is reused, and only its interval is overwritten.
        /// </summary>
        private void SetUVTest(float interval, string[] columnList, Transform target)
        {
            List<string> childRootName = new List<string>();
            for (int i = 2; i < columnList.Length; i++)
            {
                childRootName.Add(columnList[i]);
            }
            GameObject targetObject = SearchAttachGameObject(childRootName, target);


            UVtest uvTest = targetObject.GetComponent<UVtest>();
            if (uvTest == null)
            {
                uvTest = targetObject.AddComponent<UVtest>();
            }
            if (isStage001_ && DataManager.UserPreference.OptionEffectSize <= 0)
            {
                uvTest.isRender_ = false;
            }
            uvTest.interval = interval;
        }

        /// <summary>
        /// Code 2 row: columns 1 and 2 are the X and Y speeds, column 3 is the material index, and
        /// columns 4 onward are the path.
        /// </summary>
        private void SetUVTest2(int useMaterialIndex, float speedX, float speedY, string[] columnList, Transform target)
        {
            List<string> childRootName = new List<string>();
            for (int i = 4; i < columnList.Length; i++)
            {
                childRootName.Add(columnList[i]);
            }
            GameObject targetObject = SearchAttachGameObject(childRootName, target);


            UVtest2 uvTest2 = targetObject.GetComponent<UVtest2>();
            if (uvTest2 == null)
            {
                uvTest2 = targetObject.AddComponent<UVtest2>();
            }
            uvTest2.speedX = speedX;
            uvTest2.speedY = speedY;
            uvTest2.materialNumber = useMaterialIndex;

        }


        /// <summary>
        /// Code 3 row: columns 1 and 2 are the interval and step, and columns 3 onward are the
        /// path.
        /// </summary>
        private void SetUVTest3(float interval, float step, string[] columnList, Transform target)
        {
            List<string> childRootName = new List<string>();
            for (int i = 3; i < columnList.Length; i++)
            {
                childRootName.Add(columnList[i]);
            }
            GameObject targetObject = SearchAttachGameObject(childRootName, target);
            UVtest3 uvTest3 = targetObject.GetComponent<UVtest3>();
            if (uvTest3 == null)
            {
                uvTest3 = targetObject.AddComponent<UVtest3>();
            }
            uvTest3.interval = interval;
            uvTest3.step = step;
        }

        /// <summary>
        /// Code 4 row: every column after the code is the path. The billboard takes the camera
        /// references held at this moment.
        /// </summary>
        private void SetCameraBillboard(string[] columnList, Transform target)
        {
            List<string> childRootName = new List<string>();
            for (int i = 1; i < columnList.Length; i++)
            {
                childRootName.Add(columnList[i]);
            }
            GameObject targetObject = SearchAttachGameObject(childRootName, target);
            CameraBillboard cameraBillboard = targetObject.GetComponent<CameraBillboard>();
            if (cameraBillboard == null)
            {
                cameraBillboard = targetObject.AddComponent<CameraBillboard>();

            }
            cameraBillboard.danceCamera_ = danceCamera_;
            cameraBillboard.specialCamera_ = specialCamera_;

        }

        /// <summary>
        /// Code 5 row: the interval, X step and Y step are in columns 1 to 3, and the path starts
        /// at column 4. The settings are written only when the component is newly added, so an
        /// existing UVRollMulti01 keeps its own values.
        /// </summary>
        private void SetUVRollMaluti01(float interval, float xStep, float yStep, string[] columnList, Transform target)
        {
            List<string> childRootName = new List<string>();
            for (int i = 4; i < columnList.Length; i++)
            {
                childRootName.Add(columnList[i]);
            }
            GameObject targetObject = SearchAttachGameObject(childRootName, target);

            UVRollMulti01 uVRollMulti01 = targetObject.GetComponent<UVRollMulti01>();
            if (uVRollMulti01 == null)
            {
                uVRollMulti01 = targetObject.AddComponent<UVRollMulti01>();
                uVRollMulti01.interval = interval;
                uVRollMulti01.Xstep = xStep;
                uVRollMulti01.Ystep = yStep;
            }

        }

        /// <summary>
        /// Code 6 row: columns 1 to 3 are as for code 5, and columns 4 and 5 are true only when
        /// they read "1". The path starts at column 6. As with code 5, the settings apply only to a
        /// newly added component.
        /// </summary>
        private void SetUVRollMaluti02(float interval, float xStep, float yStep, bool isMainTex, bool isAlphaTex, string[] columnList, Transform target)
        {

            List<string> childRootName = new List<string>();
            for (int i = 6; i < columnList.Length; i++)
            {
                childRootName.Add(columnList[i]);

            }
            GameObject targetObject = SearchAttachGameObject(childRootName, target);

            UVRollMulti02 uVRollMulti02 = targetObject.GetComponent<UVRollMulti02>();
            if (uVRollMulti02 == null)
            {
                uVRollMulti02 = targetObject.AddComponent<UVRollMulti02>();
                uVRollMulti02.interval = interval;
                uVRollMulti02.Xstep = xStep;
                uVRollMulti02.Ystep = yStep;
                uVRollMulti02._MainTex = isMainTex;
                uVRollMulti02._AlphaTex = isAlphaTex;
            }

        }

        //地面コンポーネントをつける
        private void SetLook_Ground(string[] columnList, Transform target)
        {
            // Code 7 row: the path starts at column 1, and the component is attached with no
            // settings.
            List<string> childRootName = new List<string>();
            for (int i = 1; i < columnList.Length; i++)
            {
                childRootName.Add(columnList[i]);
            }
            GameObject targetObject = SearchAttachGameObject(childRootName, target);
            Look_Ground Look_ground = targetObject.GetComponent<Look_Ground>();

            if (Look_ground == null)
            {
                Look_ground = targetObject.AddComponent<Look_Ground>();
            }
        }

        /// <summary>
        /// Code -1 row: column 1 is not read and the path starts at column 2. If there are several
        /// such rows, the last one decides screenAnimationBehaviour_.
        /// </summary>
        private void SetScreenAnimationBehaviour(string[] columnList, Transform target)
        {
            List<string> childRootName = new List<string>();
            for (int i = 2; i < columnList.Length; i++)
            {
                childRootName.Add(columnList[i]);

            }
            GameObject targetObject = SearchAttachGameObject(childRootName, target);
            screenAnimationBehaviour_ = targetObject.GetComponent<ScreenAnimationBehaviour>();
            if (screenAnimationBehaviour_ == null)
            {
                screenAnimationBehaviour_ = targetObject.AddComponent<ScreenAnimationBehaviour>();
            }

            MeshRenderer meshRenderer = targetObject.GetComponent<MeshRenderer>();
            if (meshRenderer != null)
            {
                // Renderer.material returns this renderer's own material instance, so animating it
                // leaves other objects that share the original material unchanged.
                screenAnimationBehaviour_.targetMaterial_ = meshRenderer.material;
            }

        }


        #region ParentReference

        /// <summary>
        /// Walks the path one level at a time. Element 0 is never compared, so an empty or
        /// one-element path returns the root passed in. Each later name is matched only against
        /// direct children of the current transform. For example, ["stage_003","floor","lamp"] goes
        /// from the root to its child "floor" and then to that object's child "lamp". When a name
        /// is not found, the walk stays at the current level and tries the next name from there.
        /// </summary>
        private GameObject SearchAttachGameObject(System.Collections.Generic.List<string> parentNameList, Transform target)
        {

            int maxCount = parentNameList.Count;


            if (maxCount == 1)
            {

                return target.gameObject;
            }

            Transform referenceTransform = target;

            for (int i = 1; i < maxCount; i++)
            {

                int count = referenceTransform.childCount;

                for (int j = 0; j < count; j++)
                {
                    Transform tempTransform = referenceTransform.GetChild(j);
                    if (tempTransform.name == parentNameList[i])
                    {
                        referenceTransform = tempTransform;
                        break;


                    }
                }

            }
            return referenceTransform.gameObject;
        }

        #endregion

    }
}
