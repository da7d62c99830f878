/*
 * Loads one avatar's in-game facial assets: a base head bundle, a full facial set through a child
 * OutGameFacialLoader component, and up to three end-of-game animator controllers (game over,
 * clear, full combo), each through its own BaseAssetBundleLoader. Initialize must run first
 * because it creates the child component and the four loaders that every later method uses.
 * LoadStageFacial fetches a per-avatar CSV into currentInGameEndInfomationList_, and
 * GetCurrentInGameEndInfomation picks entries from it by hard-coded index or by type. Those
 * entries name both the bundle path and the controller asset inside it. Any failure clears
 * isSuccess_, and LoadStageFacial reports it once at the end through errorAction_.
 */
namespace Valdezo.ModelAssetBundleLoader.InGame.InGameFacialLoader
{
    /// <summary>
    /// Runs as a MonoBehaviour, since it uses gameObject, StartCoroutine and a Unity destroy hook
    /// from the base class.
    /// </summary>
    public class StageFacialLoader : Valdezo.ModelAssetBundleLoader.AssetBundleLoader.AbstructAssetBundleLoaderBehavior
    {
        /// <summary>
        /// Child component added to this GameObject by Initialize; it supplies the facial-all
        /// bundle URL and the stage facial controller.
        /// </summary>
        private Valdezo.ModelAssetBundleLoader.OutGame.OutGameFacialLoader facialAllLoader_;
        /// <summary>
        /// Holds the base head bundle only while LoadStageFacial runs; its container is unloaded
        /// again before that coroutine ends.
        /// </summary>
        private Valdezo.ModelAssetBundleLoader.AssetBundleLoader.BaseAssetBundleLoader headModelAssetBundleLoader_;
        /// <summary>
        /// Despite the name, this loader serves only the full-combo controller, in
        /// LoadGameFullComboFacialController.
        /// </summary>
        private Valdezo.ModelAssetBundleLoader.AssetBundleLoader.BaseAssetBundleLoader gameEndControllerLoader_;
        private Valdezo.ModelAssetBundleLoader.AssetBundleLoader.BaseAssetBundleLoader gameEndClearControllerLoader_;
        private Valdezo.ModelAssetBundleLoader.AssetBundleLoader.BaseAssetBundleLoader gameEndGameOverControllerLoader_;
        private string gameEndClearFacialAssetBundleUrl_;
        private string gameEndFullComboFacialAssetBundleUrl_;
        private string gameEndGameOverFacialAssetBudleUrl_;
        private string baseFacialModelAssetBundleUrl_;
        private string facialAllModelAssetBundleUrl_;
        /// <summary>
        /// Starts empty and is filled once from the CSV in LoadStageFacial; the URL setters and
        /// controller loaders read it by index, so they need it filled first.
        /// </summary>
        private System.Collections.Generic.List<Valdezo.ModelAssetBundleLoader.InGame.GameEndInfomation.InGameEndInfomation> currentInGameEndInfomationList_ = new System.Collections.Generic.List<Valdezo.ModelAssetBundleLoader.InGame.GameEndInfomation.InGameEndInfomation>();
        /// <summary>
        /// SetUrlPath and each Load...Controller coroutine overwrite these three with entries
        /// picked from currentInGameEndInfomationList_.
        /// </summary>
        public Valdezo.ModelAssetBundleLoader.InGame.GameEndInfomation.InGameEndInfomation gameEndClearInfomation_ { get; private set; }
        public Valdezo.ModelAssetBundleLoader.InGame.GameEndInfomation.InGameEndInfomation gameEndFullComboInfomation_ { get; private set; }
        public Valdezo.ModelAssetBundleLoader.InGame.GameEndInfomation.InGameEndInfomation gameEndGameOverInfomation_ { get; private set; }
        /// <summary>
        /// Copied from the avatar data only after LoadStageFacial has finished loading, so both
        /// stay null until that point.
        /// </summary>
        public string waitFacialStateName_ { get; private set; }
        public string clearFacialStateName_ { get; private set; }
        /// <summary>
        /// Null until Initialize has created the child loader; after that it passes through
        /// whatever controller that loader holds.
        /// </summary>
        public UnityEngine.RuntimeAnimatorController GetStageFacialController
        {
            get
            {
                if (this.facialAllLoader_ != null)
                {
                    return this.facialAllLoader_.resultFacialController_;
                }

                return null;
            }
        }
        public UnityEngine.RuntimeAnimatorController gameOverFacialAnimatorController_ { get; private set; }
        public UnityEngine.RuntimeAnimatorController gameClearFacialAnimatorController_ { get; private set; }
        public UnityEngine.RuntimeAnimatorController gameFullComboClearAnimatorContorller_ { get; private set; }
        /// <summary>
        /// Set to true only by Initialize and cleared by any CSV, bundle or asset failure, so one
        /// failure stays recorded until the next Initialize.
        /// </summary>
        public bool isSuccess_ { get; private set; }
        /// <summary>
        /// Coroutine with no yield before its end, so all the work happens on the first MoveNext;
        /// Initialize must have run, because SetFacialAllModelAssetBundleUrl calls into
        /// facialAllLoader_.
        /// </summary>
        public System.Collections.IEnumerator SetUrlPath(Valdezo.Data.AvatarIdCharacterModelInfomationData.AvatarIdCharacterModelInfomation avatarIdInfomation)
        {
            // The three PlayVoiceDirector results are replaced by the end-game setters below,
            // which look up the same fields again from currentInGameEndInfomationList_.
            this.gameEndClearInfomation_ = Valdezo.Scene.InGame.Sound.PlayVoiceDirector.Instatnce.GetClearGameEndInfomation();
            this.gameEndFullComboInfomation_ = Valdezo.Scene.InGame.Sound.PlayVoiceDirector.Instatnce.GetFullComboGameEndInfomation();
            this.gameEndGameOverInfomation_ = Valdezo.Scene.InGame.Sound.PlayVoiceDirector.Instatnce.GetGameOverGameEndInfomation();
            // The three end-game setters read currentInGameEndInfomationList_ by index, so this
            // needs LoadStageFacial to have filled the list first.
            this.SetBaseFacialModelAssetBundleUrl(avatarIdInfomation);
            this.SetFacialAllModelAssetBundleUrl(avatarIdInfomation);
            this.SetGameEndClearFacialAssetBundleUrl(avatarIdInfomation);
            this.SetGameEndFullComboFacialAssetBundleUrl(avatarIdInfomation);
            this.SetGameEndGameOverFacialAssetBundleUrl(avatarIdInfomation);
            yield break;
        }

        /// <summary>
        /// Builds the bundle list in a fixed order: clear, full combo, game over, base head, facial
        /// all. An end-game URL is added only if it is non-empty and its LoadResourceType was
        /// requested, while the head and facial-all URLs need only be non-empty. URLs are not
        /// deduplicated, so two end-game types that share a motionAssetName_ appear twice.
        /// </summary>
        public override System.Collections.Generic.List<string> GetPathList()
        {
            System.Collections.Generic.List<string> value = new System.Collections.Generic.List<string>();
            // All URL fields stay null until SetUrlPath runs, so calling this earlier returns an
            // empty list.
            if (string.IsNullOrEmpty(this.gameEndClearFacialAssetBundleUrl_) != true
             && this.isContainLoadReousrce(LoadResourceType.NormalClearMotion) == true)
            {
                value.Add(this.gameEndClearFacialAssetBundleUrl_);
            }

            if (string.IsNullOrEmpty(this.gameEndFullComboFacialAssetBundleUrl_) != true
             && this.isContainLoadReousrce(LoadResourceType.FullComboClearMotion) == true)
            {
                value.Add(this.gameEndFullComboFacialAssetBundleUrl_);
            }

            if (string.IsNullOrEmpty(this.gameEndGameOverFacialAssetBudleUrl_) != true
             && this.isContainLoadReousrce(LoadResourceType.GameOverMotion) == true)
            {
                value.Add(this.gameEndGameOverFacialAssetBudleUrl_);
            }

            // The base head and facial-all URLs are not filtered by loadResourceTypeList.
            if (string.IsNullOrEmpty(this.baseFacialModelAssetBundleUrl_) != true)
            {
                value.Add(this.baseFacialModelAssetBundleUrl_);
            }

            if (string.IsNullOrEmpty(this.facialAllModelAssetBundleUrl_) != true)
            {
                value.Add(this.facialAllModelAssetBundleUrl_);
            }

            return value;
        }

        /// <summary>
        /// Uses the same bundle name that LoadBaseHeadObjectModel loads, so the path list and the
        /// actual load agree.
        /// </summary>
        private void SetBaseFacialModelAssetBundleUrl(Valdezo.Data.AvatarIdCharacterModelInfomationData.AvatarIdCharacterModelInfomation avatarIdInfomation)
        {
            this.baseFacialModelAssetBundleUrl_ = AssetBundleURLConst.Instatnce.GetNormalHeadAssetBundleName(avatarIdInfomation);
            return;
        }

        /// <summary>
        /// The facial-all URL comes from the child loader's own SetUrlPath, so the child's naming
        /// rule governs it, not GetFacialAllAssetBundleNameString.
        /// </summary>
        private void SetFacialAllModelAssetBundleUrl(Valdezo.Data.AvatarIdCharacterModelInfomationData.AvatarIdCharacterModelInfomation avatarIdInfomation)
        {
            // Throws NullReferenceException if Initialize has not yet created facialAllLoader_.
            this.facialAllLoader_.SetUrlPath(avatarIdInfomation);
            this.facialAllModelAssetBundleUrl_ = this.facialAllLoader_.assetBundleUrl_;
            return;
        }

        /// <summary>
        /// The path is "DanceFacial/" + GetAssetBundleNameString + "/" + motionAssetName_. For
        /// avatarId 5 with asset name "abc" and motion "m1" this gives "DanceFacial/005_abc/m1",
        /// which matches the urlPart LoadGameClearFacialController builds.
        /// </summary>
        private void SetGameEndClearFacialAssetBundleUrl(Valdezo.Data.AvatarIdCharacterModelInfomationData.AvatarIdCharacterModelInfomation avatarIdInfomation)
        {
            this.gameEndClearInfomation_ = this.GetCurrentInGameEndInfomation(avatarIdInfomation, Valdezo.ModelAssetBundleLoader.InGame.GameEndInfomation.GameEndInfomationType.Clear, this.currentInGameEndInfomationList_);
            string assetBundleNameString = this.GetAssetBundleNameString(avatarIdInfomation);
            this.gameEndClearFacialAssetBundleUrl_ = "DanceFacial/" + assetBundleNameString + "/" + this.gameEndClearInfomation_.motionAssetName_;
            return;
        }

        /// <summary>
        /// Same pattern as the clear URL, using the FullComboCleaer entry; it must stay in step
        /// with LoadGameFullComboFacialController's urlPart.
        /// </summary>
        private void SetGameEndFullComboFacialAssetBundleUrl(Valdezo.Data.AvatarIdCharacterModelInfomationData.AvatarIdCharacterModelInfomation avatarIdInfomation)
        {
            this.gameEndFullComboInfomation_ = this.GetCurrentInGameEndInfomation(avatarIdInfomation, Valdezo.ModelAssetBundleLoader.InGame.GameEndInfomation.GameEndInfomationType.FullComboCleaer, this.currentInGameEndInfomationList_);
            string assetBundleNameString = this.GetAssetBundleNameString(avatarIdInfomation);
            this.gameEndFullComboFacialAssetBundleUrl_ = "DanceFacial/" + assetBundleNameString + "/" + this.gameEndFullComboInfomation_.motionAssetName_;
            return;
        }

        /// <summary>
        /// Same pattern using the GameOver entry; it must stay in step with
        /// LoadGameOverFacialController's urlPart.
        /// </summary>
        private void SetGameEndGameOverFacialAssetBundleUrl(Valdezo.Data.AvatarIdCharacterModelInfomationData.AvatarIdCharacterModelInfomation avatarIdInfomation)
        {
            this.gameEndGameOverInfomation_ = this.GetCurrentInGameEndInfomation(avatarIdInfomation, Valdezo.ModelAssetBundleLoader.InGame.GameEndInfomation.GameEndInfomationType.GameOver, this.currentInGameEndInfomationList_);
            string assetBundleNameString = this.GetAssetBundleNameString(avatarIdInfomation);
            this.gameEndGameOverFacialAssetBudleUrl_ = "DanceFacial/" + assetBundleNameString + "/" + this.gameEndGameOverInfomation_.motionAssetName_;
            return;
        }

        /// <summary>
        /// Resets this loader for a new load. isSuccess_ goes back to true, the child facial loader
        /// is added once and re-initialized with the same arguments, and each of the four bundle
        /// loaders is either created or has its container unloaded before being initialized again.
        /// This can be called repeatedly on the same object.
        /// </summary>
        public override void Initialize(System.Action<string, Valdezo.Utility.AssetBundleLoadError> errorAction, System.Collections.Generic.List<LoadResourceType> loadResourceTypeList = null)
        {
            // Set before anything else, so a failure from an earlier load no longer counts.
            this.isSuccess_ = true;
            base.Initialize(errorAction, loadResourceTypeList);
            // AddComponent runs only the first time; later calls reuse the same component instead
            // of stacking duplicates on the GameObject.
            if (this.facialAllLoader_ == null)
            {
                this.facialAllLoader_ = base.gameObject.AddComponent<Valdezo.ModelAssetBundleLoader.OutGame.OutGameFacialLoader>();
            }

            this.facialAllLoader_.Initialize(errorAction, loadResourceTypeList);
            // A loader that already exists keeps the errorAction it was built with; only a newly
            // created loader gets the one passed in here.
            if (this.headModelAssetBundleLoader_ == null)
            {
                this.headModelAssetBundleLoader_ = new Valdezo.ModelAssetBundleLoader.AssetBundleLoader.BaseAssetBundleLoader(errorAction);
            }
            else
            {
                // Unloads whatever the previous load left in this loader before Initialize
                // prepares it again.
                this.headModelAssetBundleLoader_.UnloadAssetBundleContiner();
            }

            this.headModelAssetBundleLoader_.Initialize();
            if (this.gameEndControllerLoader_ == null)
            {
                this.gameEndControllerLoader_ = new Valdezo.ModelAssetBundleLoader.AssetBundleLoader.BaseAssetBundleLoader(errorAction);
            }
            else
            {
                this.gameEndControllerLoader_.UnloadAssetBundleContiner();
            }

            this.gameEndControllerLoader_.Initialize();
            if (this.gameEndClearControllerLoader_ == null)
            {
                this.gameEndClearControllerLoader_ = new Valdezo.ModelAssetBundleLoader.AssetBundleLoader.BaseAssetBundleLoader(errorAction);
            }
            else
            {
                this.gameEndClearControllerLoader_.UnloadAssetBundleContiner();
            }

            this.gameEndClearControllerLoader_.Initialize();
            if (this.gameEndGameOverControllerLoader_ == null)
            {
                this.gameEndGameOverControllerLoader_ = new Valdezo.ModelAssetBundleLoader.AssetBundleLoader.BaseAssetBundleLoader(errorAction);
            }
            else
            {
                this.gameEndGameOverControllerLoader_.UnloadAssetBundleContiner();
            }

            this.gameEndGameOverControllerLoader_.Initialize();
            return;
        }

        /// <summary>
        /// Unloads the child loader's container and all four bundle loaders' containers, skipping
        /// any that Initialize never created.
        /// </summary>
        public override void OnDestoryMonobehaviour()
        {
            // The base cleanup runs before the containers owned here are unloaded.
            base.OnDestoryMonobehaviour();
            if (this.facialAllLoader_ != null)
            {
                this.facialAllLoader_.UnloadAssetBundleContiner();
            }

            if (this.headModelAssetBundleLoader_ != null)
            {
                this.headModelAssetBundleLoader_.UnloadAssetBundleContiner();
            }

            if (this.gameEndGameOverControllerLoader_ != null)
            {
                this.gameEndGameOverControllerLoader_.UnloadAssetBundleContiner();
            }

            if (this.gameEndClearControllerLoader_ != null)
            {
                this.gameEndClearControllerLoader_.UnloadAssetBundleContiner();
            }

            if (this.gameEndControllerLoader_ != null)
            {
                this.gameEndControllerLoader_.UnloadAssetBundleContiner();
            }

            return;
        }

        /// <summary>
        /// Runs the whole load. It fills the CSV list if it is empty, loads the head bundle, then
        /// the facial-all set, then the three end-game controllers, unloads the head container,
        /// copies the state names and reports a failure once. Each step waits for the one before it
        /// through nested StartCoroutine calls.
        /// </summary>
        public System.Collections.IEnumerator LoadStageFacial(Valdezo.Data.AvatarIdCharacterModelInfomationData.AvatarIdCharacterModelInfomation avatarIdModelInfomation)
        {
            // The list is fetched only while empty. Once filled it is reused by later calls,
            // whichever avatar is passed in.
            if (0 >= this.currentInGameEndInfomationList_.Count)
            {
                bool isCSVLoadEnd = false;
                // The CSV is requested by the avatar id padded to three digits: id 7 becomes
                // "007", and 123 stays "123".
                Singleton<AssetDownloadManager>.Instance.GetCSVFile((System.Action<byte[]>)((x) =>
                    {
                        // Turns the bytes into text, splits it into rows of fields, and builds the
                        // InGameEndInfomation list from those rows.
                        string s = Valdezo.Utility.ConvertUtility.ConvertByteToStringEncode(x);
                        System.Collections.Generic.List<string[]> infomation = CsvUtility.CsvToList(s);
                        this.currentInGameEndInfomationList_ = Valdezo.ModelAssetBundleLoader.InGame.GameEndInfomation.InGameEndInfomation.GetAllGameEndInfomationTypeList(infomation);
                        isCSVLoadEnd = true;
                        return;
                    }), (System.Action)(() =>
                    {
                        // On a failed download the list stays empty, so the controller loads below
                        // are skipped and isSuccess_ reports the failure.
                        this.isSuccess_ = false;
                        isCSVLoadEnd = true;
                        return;
                    }), Valdezo.Utility.CSVFormat.InGameEndInfomation, avatarIdModelInfomation.avatarId_.ToString("000"), 0);
                // Polls once per frame until either callback sets the flag; if neither callback
                // ever runs, this loop never ends.
                while (isCSVLoadEnd == false)
                {
                    yield return null;
                }
            }

            // Runs even when the CSV failed, because the head and facial-all loads do not depend
            // on the list.
            yield return this.StartCoroutine(this.LoadBaseHeadObjectModel(avatarIdModelInfomation));
            yield return this.StartCoroutine(this.facialAllLoader_.LoadOutGameFacial(avatarIdModelInfomation));
            // Guards the controller loads, which index into the list; an empty list would make
            // GetCurrentInGameEndInfomation throw.
            if (0 < this.currentInGameEndInfomationList_.Count)
            {
                yield return this.StartCoroutine(this.LoadGameOverFacialController(avatarIdModelInfomation));
                yield return this.StartCoroutine(this.LoadGameClearFacialController(avatarIdModelInfomation));
                yield return this.StartCoroutine(this.LoadGameFullComboFacialController(avatarIdModelInfomation));
            }
            // The head bundle's assets were already loaded by LoadAllAssets, so its container is
            // unloaded here rather than kept until destroy.
            this.headModelAssetBundleLoader_.UnloadAssetBundleContiner();
            // This resolves to the private overload taking the avatar data, not the override that
            // resets the loaders.
            this.Initialize(avatarIdModelInfomation);
            // Gathers every failure from the steps above into a single error callback; it is
            // skipped when no errorAction_ is set.
            if (this.isSuccess_ == false && this.errorAction_ != null)
            {
                this.errorAction_("loadFail Special Facial", Valdezo.Utility.AssetBundleLoadError.Other);
            }

            yield break;
        }
        /// <summary>
        /// Copies the wait and clear facial state names from the avatar data; this runs only after
        /// all loads in LoadStageFacial have finished.
        /// </summary>
        private void Initialize(Valdezo.Data.AvatarIdCharacterModelInfomationData.AvatarIdCharacterModelInfomation avatarIdModelInfomation)
        {
            this.waitFacialStateName_ = avatarIdModelInfomation.waitFacialName_;
            this.clearFacialStateName_ = avatarIdModelInfomation.clearFacialName_;
            return;
        }

        /// <summary>
        /// Example: avatarId 5 and avatarAssetName_ "abc" give "005_abc_facial_all". The "000"
        /// format pads to at least three digits and never truncates.
        /// </summary>
        protected string GetFacialAllAssetBundleNameString(Valdezo.Data.AvatarIdCharacterModelInfomationData.AvatarIdCharacterModelInfomation avatarIdInfomation)
        {
            return avatarIdInfomation.avatarId_.ToString("000") + "_" + avatarIdInfomation.avatarAssetName_ + "_facial_all";
        }

        /// <summary>
        /// Shared by the URL setters and the controller loaders to build the middle folder of
        /// "DanceFacial/&lt;id&gt;_&lt;name&gt;/&lt;motion&gt;", for example "005_abc".
        /// </summary>
        protected string GetAssetBundleNameString(Valdezo.Data.AvatarIdCharacterModelInfomationData.AvatarIdCharacterModelInfomation avatarIdInfomation)
        {
            return avatarIdInfomation.avatarId_.ToString("000") + "_" + avatarIdInfomation.avatarAssetName_;
        }

        /// <summary>
        /// Loads the normal head bundle under the same name SetBaseFacialModelAssetBundleUrl
        /// records, then loads every asset in it.
        /// </summary>
        private System.Collections.IEnumerator LoadBaseHeadObjectModel(Valdezo.Data.AvatarIdCharacterModelInfomationData.AvatarIdCharacterModelInfomation avatarIdInfomation)
        {
            string assetName = AssetBundleURLConst.Instatnce.GetNormalHeadAssetBundleName(avatarIdInfomation);
            var tempAssetBundleStruct = new BaseAssetBundleStruct();
            string url = assetName;
            tempAssetBundleStruct.urlPart_ = url;
            // Any load error only clears isSuccess_; the coroutine goes on, and LoadStageFacial
            // continues with the next step.
            yield return this.StartCoroutine(this.headModelAssetBundleLoader_.LoadAssetBundle(tempAssetBundleStruct, false));
            if (this.headModelAssetBundleLoader_.loadError_ != Valdezo.Utility.AssetBundleLoadError.None)
            {
                this.isSuccess_ = false;
            }
            else
            {
                // Reached only when loadError_ is None, so assetBundleContainer_ is expected to
                // hold a loaded bundle here.
                this.headModelAssetBundleLoader_.assetBundleContainer_.AssetBundle.LoadAllAssets();
            }

            yield break;
        }

        /// <summary>
        /// Loads the game-over controller when GameOverMotion was requested. The entry's
        /// motionAssetName_ is used twice, once as the last path segment of the bundle and once as
        /// the asset name inside it.
        /// </summary>
        private System.Collections.IEnumerator LoadGameOverFacialController(Valdezo.Data.AvatarIdCharacterModelInfomationData.AvatarIdCharacterModelInfomation avatarIdInfomation)
        {
            // If the type was not requested, gameOverFacialAnimatorController_ keeps whatever
            // value it had before.
            if (this.isContainLoadReousrce(LoadResourceType.GameOverMotion) != true)
            {
                yield break;
            }

            // Needs a filled list; LoadStageFacial calls this only when the list is non-empty.
            this.gameEndGameOverInfomation_ = this.GetCurrentInGameEndInfomation(avatarIdInfomation, Valdezo.ModelAssetBundleLoader.InGame.GameEndInfomation.GameEndInfomationType.GameOver, this.currentInGameEndInfomationList_);
            string avatarSpecificStr = this.GetAssetBundleNameString(avatarIdInfomation);
            string urlPart = "DanceFacial/" + avatarSpecificStr + "/" + this.gameEndGameOverInfomation_.motionAssetName_;
            var tempAssetBundleStruct = new BaseAssetBundleStruct();
            tempAssetBundleStruct.urlPart_ = urlPart;
            // Runs on its own loader, so this bundle stays loaded separately from the clear and
            // full-combo bundles until Initialize or destroy unloads it.
            yield return this.StartCoroutine(this.gameEndGameOverControllerLoader_.LoadAssetBundle(tempAssetBundleStruct, false));
            if (this.gameEndGameOverControllerLoader_.loadError_ != Valdezo.Utility.AssetBundleLoadError.None)
            {
                this.isSuccess_ = false;
            }
            else
            {
                string assetName = this.gameEndGameOverInfomation_.motionAssetName_;
                // A loaded bundle without a controller of this name gives null, which is logged
                // and counted as a failure below.
                this.gameOverFacialAnimatorController_ = this.gameEndGameOverControllerLoader_.assetBundleContainer_.GetAsset<UnityEngine.RuntimeAnimatorController>(assetName);
                if (this.gameOverFacialAnimatorController_ == null)
                {
                    Valdezo.Debug.Log.Error("Fail: gameOverFacialAnimatorController_: " + assetName);
                    this.isSuccess_ = false;
                }
            }

            yield break;
        }

        /// <summary>
        /// Same steps as the game-over loader, for the FullComboCleaer entry, using
        /// gameEndControllerLoader_ and storing into gameFullComboClearAnimatorContorller_.
        /// </summary>
        private System.Collections.IEnumerator LoadGameFullComboFacialController(Valdezo.Data.AvatarIdCharacterModelInfomationData.AvatarIdCharacterModelInfomation avatarIdInfomation)
        {
            if (this.isContainLoadReousrce(LoadResourceType.FullComboClearMotion) != true)
            {
                yield break;
            }

            this.gameEndFullComboInfomation_ = this.GetCurrentInGameEndInfomation(avatarIdInfomation, Valdezo.ModelAssetBundleLoader.InGame.GameEndInfomation.GameEndInfomationType.FullComboCleaer, this.currentInGameEndInfomationList_);
            string avatarSpecificStr = this.GetAssetBundleNameString(avatarIdInfomation);
            string urlPart = "DanceFacial/" + avatarSpecificStr + "/" + this.gameEndFullComboInfomation_.motionAssetName_;
            var tempAssetBundleStruct = new BaseAssetBundleStruct();
            tempAssetBundleStruct.urlPart_ = urlPart;
            // This loader is the one the field list names gameEndControllerLoader_, not a loader
            // named for full combo.
            yield return this.StartCoroutine(this.gameEndControllerLoader_.LoadAssetBundle(tempAssetBundleStruct, false));
            if (this.gameEndControllerLoader_.loadError_ != Valdezo.Utility.AssetBundleLoadError.None)
            {
                this.isSuccess_ = false;
            }
            else
            {
                string assetName = this.gameEndFullComboInfomation_.motionAssetName_;
                this.gameFullComboClearAnimatorContorller_ = this.gameEndControllerLoader_.assetBundleContainer_.GetAsset<UnityEngine.RuntimeAnimatorController>(assetName);
                if (this.gameFullComboClearAnimatorContorller_ == null)
                {
                    Valdezo.Debug.Log.Error("Fail: gameFullComboClearAnimatorContorller_: " + assetName);
                    this.isSuccess_ = false;
                }
            }

            yield break;
        }

        /// <summary>
        /// Loads the clear controller from its own bundle. When the asset is missing from a loaded
        /// bundle, this logs and clears isSuccess_.
        /// </summary>
        private System.Collections.IEnumerator LoadGameClearFacialController(Valdezo.Data.AvatarIdCharacterModelInfomationData.AvatarIdCharacterModelInfomation avatarIdInfomation)
        {
            // Skipped unless NormalClearMotion was requested, leaving
            // gameClearFacialAnimatorController_ unchanged.
            if (this.isContainLoadReousrce(LoadResourceType.NormalClearMotion) != true)
            {
                yield break;
            }

            this.gameEndClearInfomation_ = this.GetCurrentInGameEndInfomation(avatarIdInfomation, Valdezo.ModelAssetBundleLoader.InGame.GameEndInfomation.GameEndInfomationType.Clear, this.currentInGameEndInfomationList_);
            string avatarSpecificStr = this.GetAssetBundleNameString(avatarIdInfomation);
            string urlPart = "DanceFacial/" + avatarSpecificStr + "/" + this.gameEndClearInfomation_.motionAssetName_;
            var tempAssetBundleStruct = new BaseAssetBundleStruct();
            tempAssetBundleStruct.urlPart_ = urlPart;
            // The urlPart built above has to match what SetGameEndClearFacialAssetBundleUrl puts
            // in the path list.
            yield return this.StartCoroutine(this.gameEndClearControllerLoader_.LoadAssetBundle(tempAssetBundleStruct, false));
            if (this.gameEndClearControllerLoader_.loadError_ != Valdezo.Utility.AssetBundleLoadError.None)
            {
                this.isSuccess_ = false;
            }
            else
            {
                string assetName = this.gameEndClearInfomation_.motionAssetName_;
                // The asset name is the same motionAssetName_ that ends the bundle path.
                this.gameClearFacialAnimatorController_ = this.gameEndClearControllerLoader_.assetBundleContainer_.GetAsset<UnityEngine.RuntimeAnimatorController>(assetName);
                if (this.gameClearFacialAnimatorController_ == null)
                {
                    Valdezo.Debug.Log.Error("Fail: GameClearFacialController: " + assetName);
                    this.isSuccess_ = false;
                }
            }

            yield break;
        }

        /// <summary>
        /// Picks the InGameEndInfomation for an avatar and end type. Known avatar ids map to fixed
        /// list positions. For any other id, or a type with no match, it returns the first entry
        /// whose gameEndType_ equals the type, and failing that entry 0. Example: avatarId 4 with
        /// FullComboCleaer returns index 9, and avatarId 9 with Clear scans for the first Clear
        /// entry.
        /// </summary>
        private Valdezo.ModelAssetBundleLoader.InGame.GameEndInfomation.InGameEndInfomation GetCurrentInGameEndInfomation(Valdezo.Data.AvatarIdCharacterModelInfomationData.AvatarIdCharacterModelInfomation avatarInfomation, Valdezo.ModelAssetBundleLoader.InGame.GameEndInfomation.GameEndInfomationType type, System.Collections.Generic.List<Valdezo.ModelAssetBundleLoader.InGame.GameEndInfomation.InGameEndInfomation> ingameEndInfomationList)
        {
            int count = ingameEndInfomationList.Count;
            // Logging does not stop the lookup. The fixed positions go up to 15, so a list with 15
            // or fewer entries throws ArgumentOutOfRangeException on the larger indices, and an
            // empty list throws even at the final fallback.
            if (count <= 15)
            {
                Valdezo.Debug.Log.Error("ingameEndInfomationList is Error. avatarId: " + avatarInfomation.avatarId_);
            }

            // The fixed positions are returned without checking that the entry's gameEndType_
            // equals the type requested.
            if (avatarInfomation.avatarId_ == 1)
            {
                if (type == Valdezo.ModelAssetBundleLoader.InGame.GameEndInfomation.GameEndInfomationType.Clear)
                {
                    return ingameEndInfomationList[3];
                }
                else if (type == Valdezo.ModelAssetBundleLoader.InGame.GameEndInfomation.GameEndInfomationType.FullComboCleaer)
                {
                    return ingameEndInfomationList[8];
                }
                else if (type == Valdezo.ModelAssetBundleLoader.InGame.GameEndInfomation.GameEndInfomationType.GameOver)
                {
                    return ingameEndInfomationList[14];
                }
            }
            else if (avatarInfomation.avatarId_ == 2)
            {
                if (type == Valdezo.ModelAssetBundleLoader.InGame.GameEndInfomation.GameEndInfomationType.Clear)
                {
                    return ingameEndInfomationList[1];
                }
                else if (type == Valdezo.ModelAssetBundleLoader.InGame.GameEndInfomation.GameEndInfomationType.FullComboCleaer)
                {
                    return ingameEndInfomationList[11];
                }
                else if (type == Valdezo.ModelAssetBundleLoader.InGame.GameEndInfomation.GameEndInfomationType.GameOver)
                {
                    return ingameEndInfomationList[14];
                }
            }
            else if (avatarInfomation.avatarId_ == 3)
            {
                if (type == Valdezo.ModelAssetBundleLoader.InGame.GameEndInfomation.GameEndInfomationType.Clear)
                {
                    return ingameEndInfomationList[2];
                }
                else if (type == Valdezo.ModelAssetBundleLoader.InGame.GameEndInfomation.GameEndInfomationType.FullComboCleaer)
                {
                    return ingameEndInfomationList[11];
                }
                else if (type == Valdezo.ModelAssetBundleLoader.InGame.GameEndInfomation.GameEndInfomationType.GameOver)
                {
                    return ingameEndInfomationList[14];
                }
            }
            else if (avatarInfomation.avatarId_ == 4)
            {
                if (type == Valdezo.ModelAssetBundleLoader.InGame.GameEndInfomation.GameEndInfomationType.Clear)
                {
                    return ingameEndInfomationList[2];
                }
                else if (type == Valdezo.ModelAssetBundleLoader.InGame.GameEndInfomation.GameEndInfomationType.FullComboCleaer)
                {
                    return ingameEndInfomationList[9];
                }
                else if (type == Valdezo.ModelAssetBundleLoader.InGame.GameEndInfomation.GameEndInfomationType.GameOver)
                {
                    return ingameEndInfomationList[14];
                }
            }
            else if (avatarInfomation.avatarId_ == 5)
            {
                if (type == Valdezo.ModelAssetBundleLoader.InGame.GameEndInfomation.GameEndInfomationType.Clear)
                {
                    return ingameEndInfomationList[2];
                }
                else if (type == Valdezo.ModelAssetBundleLoader.InGame.GameEndInfomation.GameEndInfomationType.FullComboCleaer)
                {
                    return ingameEndInfomationList[5];
                }
                else if (type == Valdezo.ModelAssetBundleLoader.InGame.GameEndInfomation.GameEndInfomationType.GameOver)
                {
                    return ingameEndInfomationList[14];
                }
            }
            else if (avatarInfomation.avatarId_ == 6)
            {
                if (type == Valdezo.ModelAssetBundleLoader.InGame.GameEndInfomation.GameEndInfomationType.Clear)
                {
                    return ingameEndInfomationList[3];
                }
                else if (type == Valdezo.ModelAssetBundleLoader.InGame.GameEndInfomation.GameEndInfomationType.FullComboCleaer)
                {
                    return ingameEndInfomationList[12];
                }
                else if (type == Valdezo.ModelAssetBundleLoader.InGame.GameEndInfomation.GameEndInfomationType.GameOver)
                {
                    return ingameEndInfomationList[14];
                }
            }
            else if (avatarInfomation.avatarId_ == 7)
            {
                if (type == Valdezo.ModelAssetBundleLoader.InGame.GameEndInfomation.GameEndInfomationType.Clear)
                {
                    return ingameEndInfomationList[1];
                }
                else if (type == Valdezo.ModelAssetBundleLoader.InGame.GameEndInfomation.GameEndInfomationType.FullComboCleaer)
                {
                    return ingameEndInfomationList[7];
                }
                else if (type == Valdezo.ModelAssetBundleLoader.InGame.GameEndInfomation.GameEndInfomationType.GameOver)
                {
                    // Ids 7, 12, 13 and 15 use position 15 for GameOver; ids 1 through 6 use
                    // position 14.
                    return ingameEndInfomationList[15];
                }
            }
            else if (avatarInfomation.avatarId_ == 12)
            {
                if (type == Valdezo.ModelAssetBundleLoader.InGame.GameEndInfomation.GameEndInfomationType.Clear)
                {
                    return ingameEndInfomationList[2];
                }
                else if (type == Valdezo.ModelAssetBundleLoader.InGame.GameEndInfomation.GameEndInfomationType.FullComboCleaer)
                {
                    return ingameEndInfomationList[6];
                }
                else if (type == Valdezo.ModelAssetBundleLoader.InGame.GameEndInfomation.GameEndInfomationType.GameOver)
                {
                    return ingameEndInfomationList[15];
                }
            }
            else if (avatarInfomation.avatarId_ == 13)
            {
                if (type == Valdezo.ModelAssetBundleLoader.InGame.GameEndInfomation.GameEndInfomationType.Clear)
                {
                    return ingameEndInfomationList[3];
                }
                else if (type == Valdezo.ModelAssetBundleLoader.InGame.GameEndInfomation.GameEndInfomationType.FullComboCleaer)
                {
                    return ingameEndInfomationList[5];
                }
                else if (type == Valdezo.ModelAssetBundleLoader.InGame.GameEndInfomation.GameEndInfomationType.GameOver)
                {
                    return ingameEndInfomationList[15];
                }
            }
            else if (avatarInfomation.avatarId_ == 15)
            {
                if (type == Valdezo.ModelAssetBundleLoader.InGame.GameEndInfomation.GameEndInfomationType.Clear)
                {
                    return ingameEndInfomationList[2];
                }
                else if (type == Valdezo.ModelAssetBundleLoader.InGame.GameEndInfomation.GameEndInfomationType.FullComboCleaer)
                {
                    return ingameEndInfomationList[8];
                }
                else if (type == Valdezo.ModelAssetBundleLoader.InGame.GameEndInfomation.GameEndInfomationType.GameOver)
                {
                    return ingameEndInfomationList[15];
                }
            }

            // Reached for avatar ids without a fixed mapping; it returns the first match, so
            // duplicate types resolve to the earliest row.
            for (int i = 0; i < count; i++)
            {
                if (ingameEndInfomationList[i].gameEndType_ == type)
                {
                    return ingameEndInfomationList[i];
                }
            }

            // Used when no entry has the requested type, so the caller gets an entry of another
            // type rather than null.
            return ingameEndInfomationList[0];
        }
    }
}
