using System.Collections;
using System.Collections.Generic;
using UnityEngine;

using Valdezo.Common;
using Valdezo.Data;
using Valdezo.Debug;
using Valdezo.Game.NoteData;
using Valdezo.ModelAssetBundleLoader.InGame;
using Valdezo.TapEffect;
using Valdezo.Utility;
using Valdezo.Scene.CommonUI;
using Valdezo.Scene.DanceScene.StageObject;
using Valdezo.Scene.InGame.Sound;


namespace Valdezo.Scene.InGame
{
    /// <summary>
    /// Holds the state shared by one play session; GameStateCurrent_ changes only through
    /// ChangeGameState, so its current and previous values always move together.
    /// </summary>
    public abstract class InGameManagerBase : MonoBehaviour
    {
#region MemberVariables

        /// <summary> ゲーム開始からの経過時間 </summary>
        protected float internalSec_ = 0.0f;


        /// <summary>スクリーン描画領域の大きさ </summary>
        protected Vector2 screenSize_;

        /// <summary>NGUIスクリーン描画領域の大きさ </summary>
        protected Vector2 nguiScreenSize_ = Vector2.zero;


        /// <summary>体感値調整クラス </summary>
        protected Synchronizer synchronizer_ = null;


        /// <summary> 1フレーム分の更新データ </summary>
        protected List<OneFrameData> oneFrameDataList_ = null;

        /// <summary> 1フレーム分の更新データ (演出用(ノート取得に関わらずボタンを押せば表示)) </summary>
        protected List<ButtonType> directionList_ = null;


        /// <summary> ゲーム開始時演出CSV </summary>
        protected StartAnimController gameStartMainAnim_ = null;
        /// <summary> 正常クリア演出CSV </summary>
        protected ClearAnimController gameNormalClearAnim_ = null;
        /// <summary> フルコンボクリア演出CSV </summary>
        protected ClearAnimController gameFullComboClearAnim_ = null;
        /// <summary> ランクSSクリア演出CSV </summary>
        protected ClearAnimController gameRankSSClearAnim_ = null;
        /// <summary> フルコンボ+フル演出クリア演出CSV </summary>
        protected ClearAnimController gameFullComboAndMirrorClearAnim_ = null;
        /// <summary> ゲームオーバ演出CSV </summary>
        protected GameOverAnimController gameOverAnim_ = null;

        /// <summary> カーテン用パネル </summary>
        protected UIPanel curtain_ = null;

        /// <summary> 画面フィル用の色変更クラス </summary>
        protected DanceScene.DanceSceneRenderTextureColorChanger changer_ = null;

        /// <summary> インゲーム通知用ネイティブプラグイン </summary>
        private AndroidJavaObject ingameNotifyPlugin_ = null;


        /// <summary> GameCamera Inspectorアタッチ必須 </summary>
        public Camera GameCamera_ { get; protected set; }
        /// <summary> UICamera Inspectorアタッチ必須 </summary>
        public Camera UICamera_ { get; protected set; }
        /// <summary>スコア複製管理クラス</summary>
        public ScoreDuplication ScoreDeplication_ { get; protected set; }
        /// <summary>コンボ複製管理クラス</summary>
        public ComboDuplication ComboDeplication_ { get; protected set; }
        /// <summary> ボタン管理クラス </summary>
        public ButtonManagerBase ButtonManager_ { get; protected set; }
        /// <summary> ディレクション管理クラス </summary>
        public DirectionManager DirectionManager_ { get; protected set; }
        /// <summary> フィーバー管理クラス </summary>
        public FeverManager FeverManager_ { get; protected set; }
        /// <summary>UI管理クラス</summary>
        public InGamePlayDisplay UIManager_ { get; protected set; }

        /// <summary> 入力管理クラス </summary>
        public InputManager InputManager_ { get; protected set; }
        /// <summary> 音楽管理クラス </summary>
        public MusicManager MusicManager_ { get; protected set; }
        /// <summary> ノート管理クラス </summary>
        public NoteManagerBase NoteManager_ { get; protected set; }
        /// <summary>ステージ管理クラス</summary>
        public StageManager StageManager_ { get; protected set; }

        /// <summary>インゲームダイアログ</summary>
        public InGameDialog Dialog_ { get; protected set; }

        /// <summary>ゲームオーバ演出クラス</summary>
        public GameOverAnimController GameOverAnim_ { get { return this.gameOverAnim_; } }

        /// <summary> Atlasリソースの格納 </summary>
        /// <remarks> Elements : SpriteName, Sprite </remarks>
        public Dictionary<string, Sprite> SpriteAtlasDic_ { get; protected set; }


        /// <summary>体感値調整する場合の開始モード</summary>
        public StartMode StartMode_ { get; private set; }


        /// <summary>ゲーム状態</summary>
        public GameState GameStateCurrent_ { get; private set; }

        /// <summary>以前のゲーム状態</summary>
        public GameState GameStateAgo_ { get; private set; }



        public Vector3 NoteStartPos_ { get; set; }


        /// <summary>インゲーム記録管理クラス</summary>
        public InGameRecord InGameRecord_ { get; protected set; }

        /// <summary>リプレイログクラス</summary>
        public GhostData ReplayLog_ { get; protected set; }


        /// <summary> フィル画面用Animator </summary>
        public Animator FillScreenAnimator_ { get; protected set; }




        /// <summary>ゲーム開始フラグ</summary>
        public bool IsGameStart_ { get; protected set; }



        /// <summary>モーション開始時間</summary>
        public float MotionStartTime_ { get; protected set; }

        /// <summary>ノート開始時間</summary>
        public float NoteStartTime_ { get; protected set; }

        /// <summary>音楽開始時間</summary>
        public float SoundStartTime_ { get; protected set; }

        /// <summary> モーション開始によってサウンドスタートする待ち時間 </summary>
        public float SoundWaitSecByMotion_ { get; protected set; }


        /// <summary>インゲームスコアクラス</summary>
        public InGameScoreLogicData InGameScoreLogicData_ { get; protected set; }


        /// <summary> 前回のスコアを越えた場合の演出 フルゲージからスタートするかどうか</summary>
        public bool IsMirrorBallBonus_ { get; set; }

        /// <summary> ステージ演出の実行をできるかどうか </summary>
        public bool IsStagePerformance_
        {
            // True only when this is not a test play, a StageManager_ exists, and the user's
            // performance option equals 1; most motion steps below check this before touching the
            // stage.
            get
            {
                // テストプレイ起動の場合はダンス演出なし
                if (DataManager.InGamePrepareData.InGameType_ == InGameType.TestPlay)
                    return false;
                // Because of this check, clearing StageManager_ in OnFailedLoad3DResources also
                // turns stage performance off for the rest of the session.
                if (this.StageManager_ == null)
                    return false;

                return DataManager.UserPreference.OptionPerformanceFlag == 1;
            }
        }

        /// <summary> 共通スピナー </summary>
        protected Spinner Spinner_
        {
            // Comes from the shared CommonUIManager, which ExecStart deactivates once loading is
            // done, so the spinner only matters during the start sequence.
            get { return CommonUIManager.Instance_.Spinner_; }
        }



#endregion // MemberVariables







#region MemberFuncForOverria

        /// <summary>各コンポーネントの検索・取得 Derived : FindComponent() => FindComponent()</summary>
        protected virtual void FindComponent()
        {

        }

        /// <summary>個別の初期化処理・入力管理クラスFindで使う Derived : DerivedAwake() => Awake()</summary>
        protected virtual void DerivedAwake()
        {

        }


        /// <summary>
        /// 個別読み込みが必要になる前の初期化処理 Derived : OnAwakeStart() => ExecAwake()
        /// </summary>
        protected virtual void OnAwakeStart()
        {

        }

        /// <summary>個別の更新処理 Derived : OnExecUpdate() => ExecUpdate()</summary>
        /// <param name="deltaTime">直前のフレームから経過した時間</param>
        protected virtual void OnExecUpdate(float deltaTime)
        {

        }





        /// <summary>データ初期化処理(リソース読み込み前) Derived : InitData() => ExecStart()</summary>
        protected virtual void InitData()
        {

        }

        /// <summary>リソースロード処理 Derived : LoadResource() => ExecStart()</summary>
        protected virtual IEnumerator LoadResource()
        {
            // The default yields nothing, but ExecStart still waits on this through
            // StartCoroutine, so an override may run across several frames before InitResource is
            // called.
            yield break;
        }

        /// <summary>リソース初期化処理(プレハブのInstantiateとか,...) Derived : InitResource() => ExecStart()</summary>
        protected virtual void InitResource()
        {

        }

        /// <summary>各フレームの個別終了処理 Derived : OnAwakeEnd() => ExecStart()</summary>
        protected virtual IEnumerator OnAwakeEnd()
        {
            yield break;
        }





        /// <summary>個別の1フレームあたりのデータを初期化し現在の情報に入れ替えを行う Derived : ReflectOneFrameData() => ExecUpdate()</summary>
        protected virtual OneFrameTotalData ReflectOneFrameData()
        {
            // UpdatePlayState calls this after sorting oneFrameDataList_ by button type, then adds
            // the result's score and power to InGameRecord_ and passes it to
            // ReflectOneFrameUIView.
            return OneFrameTotalData.Init;
        }


        /// <summary>個別のゲーム終了処理 Derived : OnGameEnd() => TransitionGameEndState()</summary>
        public virtual IEnumerator OnGameEnd(StageResult stageResult)
        {
            yield break;
        }


        /// <summary>個別の演出監督の処理 Derived : OnOPDirecter() => ExecStart()</summary>
        protected virtual IEnumerator OnOPDirecter()
        {
            yield break;
        }


        /// <summary>個別のゲームクリア処理 Derived : OnGameClear() => ExecUpdate()</summary>
        protected virtual void OnGameClear()
        {

        }

        /// <summary>個別のゲームオーバ処理 Derived : OnGameOver() => ExecUpdate()</summary>
        protected virtual void OnGameOver()
        {

        }

        /// <summary>ゲーム破棄用処理 Derived : Destructor() => ExecUpdate()</summary>
        protected virtual void OnDestructor()
        {

        }

        /// <summary>個別のゲームオーバ条件を満たしているかどうか</summary>
        protected abstract bool IsGameOver();

        /// <summary>個別のゲームクリア条件を満たしているかどうか</summary>
        protected abstract bool IsGameClear();

#endregion // MemberFuncForOverride









#region MemberFuncFromUnity

        /// <summary>
        /// Unity calls this on pause and on resume; only a pause during one of the four playing
        /// states is acted on, by calling ExecTouchBegan on the Pause button with a zero position.
        /// </summary>
        void OnApplicationPause(bool pauseStatus)
        {
            // Resuming (false) is ignored; the game stays in whatever state the pause button left
            // it in.
            if (pauseStatus == false)
            {
                return;
            }

            bool isPlayingState = false;

            // プレイ中以外のステートは通知しない
            switch (this.GameStateCurrent_)
            {
                case GameState.PlayingNone:
                case GameState.PlayingMotion:
                case GameState.PlayingSound:
                case GameState.PlayingSoundMotion:
                    isPlayingState = true;
                    break;
            }

            if (isPlayingState == false)
            {
                return;
            }

            // Fetches the Pause button from ButtonManager_; if there is none, the pause request is
            // dropped.
            ButtonBase buttonHideMirrorBall = this.ButtonManager_.GetButton(ButtonType.Pause);

            if (buttonHideMirrorBall == null)
            {
                return;
            }

            buttonHideMirrorBall.ExecTouchBegan(Vector2.zero);
        }
#endregion // MemberFuncFromUnity







#region MemberFuncFromObjC

        /// <summary>
        /// インゲームでのポーズ画面を開く通知
        /// ネイティブからのコールバック
        /// </summary>
        public void NativeReceiveMessage_InGamePause()
        {
            // Native code calls this by name; routing it through OnApplicationPause(true) applies
            // the same playing-state filter as an app pause.
            OnApplicationPause(true);
        }
#endregion // MemberFuncFromObjC









#region MemeberFunc

        /// <summary>
        /// グローバルクラス破棄
        /// </summary>
        public void Destructor()
        {
            // 共通サウンド
            MainSoundManager.Instance_.ClearPlayingStatus();
            // Stops in-game music and every sound effect before the shared data and scene objects
            // are reset, so nothing keeps playing into the next scene.
            MainSoundManager.Instance_.EndOfInGameSound();
            MainSoundManager.Instance_.StopAllSE();

            // インゲームで使用したデータの破棄
            DataManager.InGamePrepareData.Initialize();


            // タップエフェクトペーストを有効にする
            TapEffectLayerManager.Instance.Enable();
            // メイン背景を有効にする
            CommonUIManager.Instance_.BackgroundCamera_.enabled = true;
            // Turns back on the shared background camera and background that ExecStart turned off,
            // and clears the background's ID.
            CommonUIManager.Instance_.Background_.Activate();
            CommonUIManager.Instance_.Background_.ClearTheID();


            // AssetBundleの破棄
            // NOTE : リザルト演出のインゲーム背景でAssetBundleがインゲーム用のまま残り続けるので、明示的に破棄する
            TextureCacher.AseetBundleAllClear();


            // 楽曲管理の破棄
            MusicManager_.ReleaseSoundPool();


            // NotifyPluginの破棄
            if (this.ingameNotifyPlugin_ != null)
            {
                // The plugin is finalized before its Java reference is disposed, and the field is
                // then set to null, so a repeated Destructor call skips this block.
                this.ingameNotifyPlugin_.Call("finalizeIngameNotify");
                
                this.ingameNotifyPlugin_.Dispose();
                this.ingameNotifyPlugin_ = null;
            }

            // The atlas dictionary is emptied and set to null; any code that reads SpriteAtlasDic_
            // after this point gets null.
            if (this.SpriteAtlasDic_ != null)
            {
                this.SpriteAtlasDic_.Clear();
                this.SpriteAtlasDic_ = null;
            }

            NoteDataFileManager.SelectedString = null;

            // The subclass cleanup hook runs last, after the shared sound, background, asset
            // bundles and plugin have been released.
            OnDestructor();
        }


        /// <summary>インゲームマネージャー Awake時</summary>
        public void ExecAwake()
        {
            // Only valid from the initial None state; a second call logs an error and returns
            // without creating new containers.
            if (GameStateCurrent_ != GameState.None)
            {
                Log.Error("Error");
                return;
            }

            ChangeGameState(GameState.AwakeStart);

            // Must run before the atlas loop below, which adds into SpriteAtlasDic_, and before
            // FindComponent, so subclasses see the containers already created.
            CreateGameManageInstance();


            // コンポーネント関連
            FillScreenAnimator_ = InGameUtility.FindChild<Animator>("FillScreen", transform);
            // Both the Animator and the color changer are taken from the same "FillScreen" child,
            // as two components on one object.
            changer_ = InGameUtility.FindChild<DanceScene.DanceSceneRenderTextureColorChanger>("FillScreen", transform);
            curtain_ = InGameUtility.FindChild<UIPanel>("Curtain(Panel)", transform);

            // The subclass hook runs after the shared children are found, and before the curtain
            // and the atlas are set up.
            FindComponent();


            // The curtain starts fully opaque, so the scene stays covered while ExecStart loads.
            curtain_.alpha = 1.0f;


            // ランダム変数初期化
            UnityEngine.Random.seed = System.Environment.TickCount;


            // 個別のコンポーネントの初期化
            //not async load and wait until completion grobal sprite atlas
            var loadAll = UnityEngine.Resources.LoadAll<Sprite>("Images/InGame/Atlas_14_InGame_Spr_1");
            // Sprites are keyed by name; Dictionary.Add throws on a name that is already present,
            // so each sprite in the atlas needs a distinct name.
            foreach (var atlas in loadAll)
            {
                SpriteAtlasDic_.Add(atlas.name, atlas);
            }

            // The notify plugin is initialized here and finalized in Destructor; the two calls
            // bracket the whole session.
            this.ingameNotifyPlugin_ = new AndroidJavaObject("jp.co.peltalin.valdezo.InGameNotifyPlugin");
            if (this.ingameNotifyPlugin_ == null)
            {
                Log.Error("error");
            }

            this.ingameNotifyPlugin_.Call("initializeIngameNotify");

            // DerivedAwake runs after all shared setup, so overrides can rely on the containers,
            // the found children and the loaded atlas.
            DerivedAwake();


            ChangeGameState(GameState.AwakeEnd);
        }


        /// <summary>グローバルクラスの生成</summary>
        private void CreateGameManageInstance()
        {
            // InGameRecord receives this manager, so the record can reach its fields and managers.
            InGameRecord_ = new InGameRecord(this);
            synchronizer_ = new Synchronizer();
            // 30 and 10 are only the starting capacities; the lists grow if a frame registers more
            // entries.
            oneFrameDataList_ = new List<OneFrameData>(30);
            directionList_ = new List<ButtonType>(10);
            ReplayLog_ = new GhostData();
            SpriteAtlasDic_ = new Dictionary<string, Sprite>();
            // The duplication components are added to this GameObject, so they share its lifetime.
            ScoreDeplication_ = gameObject.AddComponent<ScoreDuplication>();
            ComboDeplication_ = gameObject.AddComponent<ComboDuplication>();
        }



        /// <summary>ゲーム開始 _ スプライト初期化とオープニング演出定義し、再生を行う</summary>
        public IEnumerator ExecStart()
        {
            // Requires AwakeEnd, that is, ExecAwake must have finished; any other state logs an
            // error and ends the coroutine at once.
            if (GameStateCurrent_ != GameState.AwakeEnd)
            {
                Log.Error("Error");
                yield break;
            }

            ChangeGameState(GameState.StartStart);


            // スピナーを有効
            Spinner_.Active();


            // メイン背景を無効にする
            CommonUIManager.Instance_.BackgroundCamera_.enabled = false;
            // Hides the shared background for the duration of play; Destructor turns it back on.
            CommonUIManager.Instance_.Background_.Deactivate();


            // タップエフェクトは動いてると邪魔なので無効にする
            TapEffectLayerManager.Instance.Disable();

            // Stops the shared sounds through MainSoundManager before the subclass hooks begin
            // loading.
            MainSoundManager.Instance_.NotPauseCancelForceStopAll();


            // 画面フィルを終了位置にする
            if (this.changer_ != null)
            {
                // Puts the fill quad in place for GameCamera_ when the FillScreen changer was
                // found; without it, this step is skipped.
                this.changer_.FillQuad(this.GameCamera_);
            }



            // 初期化
            OnAwakeStart();

            // The hooks run in a fixed order: OnAwakeStart, InitData, LoadResource (waited),
            // InitResource, OnAwakeEnd (waited), then the common UI is turned off and OnOPDirecter
            // is waited on.
            InitData();

            yield return StartCoroutine(LoadResource());

            InitResource();

            yield return StartCoroutine(OnAwakeEnd());



            // これ以降Spinnerを使わないので共通UIを無効にする
            CommonUIManager.Instance_.gameObject.SetActive(false);



            // オープニング演出開始
            yield return StartCoroutine(OnOPDirecter());



            // 共通サウンド
            MainSoundManager.Instance_.ClearPlayingStatus();


            // AdjustWaitSec follows this and needs MusicManager_ and NoteManager_ already prepared
            // by the hooks; it must finish before PlayingNone, because ExecUpdate then advances
            // internalSec_ from the value it sets.
            ChangeGameState(GameState.StartEnd);



            // サウンドスタートまでの時間をセット
            AdjustWaitSec();


            // ゲームをスタート
            ChangeGameState(GameState.PlayingNone);
        }

        /// <summary>
        /// サウンドスタートまでの時間の調整
        /// </summary>
        private void AdjustWaitSec()
        {
            // サウンドのレイテンシ取得
            float latencySec = MusicManager_.GetLatencySec();
            // The motion wait is 0 when stage performance is off, so Sound mode is chosen below in
            // that case.
            SoundWaitSecByMotion_ = GetWaitTime(StageManager.music_resource_id_);


            // Chooses which of sound and motion starts at time zero. Example: wait 2.0 s and
            // latency 0.3 s give Motion mode, motion at 0 and sound at 1.7 s; wait 0 and latency
            // 0.3 give Sound mode, sound at 0 and motion at 0.3 s. A difference of exactly 0 takes
            // the Sound branch, with both start times at 0.
            if (SoundWaitSecByMotion_ - latencySec > 0.0f)
            {
                StartMode_ = StartMode.Motion;
                MotionStartTime_ = 0.0f;
                SoundStartTime_ = SoundWaitSecByMotion_ - latencySec;
                internalSec_ = 0.0f;
            }
            else
            {
                StartMode_ = StartMode.Sound;
                SoundStartTime_ = 0.0f;
                MotionStartTime_ = latencySec - SoundWaitSecByMotion_;
                internalSec_ = 0.0f;
            }




            // ノートスタートまでの時間を取得
            NoteStartTime_ = NoteManager_.CalculateFirstNoteStartTime();

            // もし始まる時間がスタンバイ時間なら、経過時間をそこまで巻き戻す
            if (NoteStartTime_ < 0.0f)
            {
                // A negative first-note time starts the clock below zero. For example, at -1.5 s
                // the notes can run for 1.5 s before sound or motion, whose start times are never
                // negative, can begin.
                internalSec_ = NoteStartTime_;
            }
        }





        /// <summary>ゲーム更新</summary>
        public void ExecUpdate()
        {
            // ゲーム更新
            float deltaTime = Time.deltaTime;

            // The state picks the per-frame work; any state not listed does nothing here except
            // the OnExecUpdate call at the end.
            switch (GameStateCurrent_)
            {
                // オープニング演出開始
                case GameState.OPFirstAnimStart:
                    UpdateOPStartAnimation();
                    break;
                case GameState.PlayingNone:
                case GameState.PlayingMotion:
                case GameState.PlayingSound:
                case GameState.PlayingSoundMotion:
                    // Only the play states replace deltaTime, with the synchronized value; every
                    // other state passes the plain Time.deltaTime to OnExecUpdate.
                    deltaTime = UpdatePlayState();
                    break;
                case GameState.ClearMotionStart:
                    UpdateClearMotionStartState();
                    break;
                case GameState.GameOverMotionFirstStart:
                case GameState.GameOverMotionLastStart:
                    UpdateGameOverMotionState();
                    break;
                case GameState.PauseSound:
                case GameState.PauseSoundMotion:
                // 曲の終わりを迎えたがゲームオーバになっていなかったモード
                case GameState.GameOverMotionLastEnd:
                    // In pause and in these end states only input is polled, so internalSec_, the
                    // notes and the motion stay frozen.
                    InputManager_.ExecInput();
                    break;
            }


            // オプション更新
            OnExecUpdate(deltaTime);
        }

        /// <summary>
        /// Runs one play frame: sync the clock, start sound and motion when due, clear last frame's
        /// results, process input and the managers, merge the frame's results into the record and
        /// the UI, pick a cut-in, and check for clear or game over.
        /// </summary>
        private float UpdatePlayState()
        {
            //--------------------------
            // 音楽数値の同期処理
            //--------------------------
            float deltaTime = GetCRISyncDeltaTime();
            // A negative value means the audio has not yet reported any played samples; the frame
            // returns 0, so the clock, input and notes all wait for playback.
            if (deltaTime < 0.0f)
            {
                return 0.0f;
            }

            //--------------------------
            // 経過時間の更新
            //--------------------------
            UpdateInternalSec(deltaTime);

            // 音楽開始判定
            StartSound();

            // モーション開始判定
            StartMotion();

            // モーション同期処理
            UpdateStageManager(deltaTime, true);



            //--------------------------
            // ノートディレクションクリア
            //--------------------------
            oneFrameDataList_.Clear();
            // Both lists are emptied before input and the manager updates, which fill them through
            // RegisterOneFrameGameData and RegisterOneFrameDirectionData during this frame.
            directionList_.Clear();



            //--------------------------
            // 入力処理 + 各クラスの更新処理 + 画面描画
            //--------------------------
            InputManager_.ExecInput();

            // 入力確認を通さない？処理
            if (CanThroughInputInspection() == false)
            {
                // Outside the play states, and with nothing registered this frame, the note,
                // button, fever and UI updates and the end check are all skipped.
                return deltaTime;
            }


            // ノート
            NoteManager_.ExecUpdate(deltaTime);
            // ボタン
            ButtonManager_.ExecUpdate(deltaTime);
            // フィーバー
            FeverManager_.ExecUpdate(deltaTime);
            // ゲームプレイ表示
            UIManager_.ExecUpdate(deltaTime);



            // サウンドの演出
            MusicManager_.AdjustMainSoundVolume(deltaTime);


            // フレーム内にComboの加減算を行いUIに通知
            {
                // ソート(演出の優先度)
                oneFrameDataList_.Sort((OneFrameData d0, OneFrameData d1) =>
                {
                    // Subtracting the enum values sorts entries by ascending numeric button type,
                    // so lower values come first when the results are merged.
                    return d0.buttonType_ - d1.buttonType_;
                });

                // Score and power are applied once per frame from the merged total, not per
                // registered entry.
                OneFrameTotalData combineData = ReflectOneFrameData();


                // ロジックに反映
                InGameRecord_.AddScore(combineData.addScore_);
                InGameRecord_.AddIPower(combineData.addPower_);


                // UIに反映
                ReflectOneFrameUIView(combineData);
            }


            // ノート演出 + 連続演出返上時にディレクション演出を返却
            ButtonType cutInType = GetExecDirectionButtonType();
            // A cut-in starts only if GetExecDirectionButtonType found an entry that is not
            // already directing.
            if (cutInType != ButtonType.None)
            {
                DirectionManager_.ExecStartTextCutInAnimation(cutInType);
            }

            // 最終判定
            TransitionGameEndState();

            return deltaTime;
        }

        /// <summary>
        /// 最初のターンだけCRI数値のズレを補完する
        /// </summary>
        /// <returns>synchronize_ == NotSyncで処理終了時経過時間編集が必要</returns>
        float GetCRISyncDeltaTime()
        {
            // Once syncing is complete, the plain frame delta is used.
            if (synchronizer_.IsSyncComplete())
            {
                return Time.deltaTime;
            }

            // -1 is the sentinel UpdatePlayState treats as "skip this frame", returned while the
            // music is not yet playing or has no samples played.
            if (MusicManager_.GetPlayingStatus() != CriAtomSource.Status.Playing ||
                MusicManager_.GetInGameNumPlayedSamplesTime() <= 0)
            {
                return -1.0f;
            }

            // CalculateLatency returns milliseconds, hence the factor 0.001; this value replaces
            // the frame delta, so on this frame internalSec_ advances by the measured latency.
            float latencySec = (float)synchronizer_.CalculateLatency((int)MusicManager_.GetInGameNumPlayedSamplesTime()) * 0.001f;


            // モーションが同期物の場合
            if (synchronizer_.IsSyncMotion())
            {
                // When the motion was marked for syncing, it is moved to the motion time this
                // corrected clock will reach.
                RestartMotion(GetMotionSec(internalSec_ + latencySec));
            }


            // The synchronizer is reset after its one correction has been applied.
            synchronizer_.Initialize();
            return latencySec;
        }


        /// <summary>
        /// 指定された音楽数値・モーション数値に合わせるように設定する
        /// </summary>
        /// <param name="soundMillSec">音楽数値</param>
        /// <param name="isSyncMotion">モーションが音楽に合わせてスタートするかどうか</param>
        public void SyncWithCRI(int soundMillSec, bool isSyncMotion)
        {
            // Public way to arm the same synchronizer that StartSound arms when the music begins.
            synchronizer_.Sync(soundMillSec, isSyncMotion);
        }
        /// <summary>
        /// CRI音楽数値に対して調整中かどうか
        /// </summary>
        public bool IsCRISynchronizing()
        {
            return !(synchronizer_.IsSyncComplete());
        }



        /// <summary> モーションアニメーション、パラメータをリセットする </summary>
        public void RestartMotion()
        {
            // Restarts the motion at the time the current internalSec_ maps to.
            RestartMotion(GetMotionSec());
        }
        private void RestartMotion(float motionSec)
        {
            // The fill animator's speed is reset to 1 even when there is no stage, or the motion
            // has not started.
            FillScreenAnimator_.speed = 1.0f;

            if (StageManager_ == null)
            {
                return;
            }

            // The stage animator is resumed only when stage performance is on and the motion has
            // already begun.
            if (IsStagePerformance_ == false || IsAlreadyStartMotion() == false)
            {
                return;
            }

            StageManager_.ResumeAnimator(motionSec, false);
        }



        /// <summary>内部時間更新</summary>
        void UpdateInternalSec(float deltaTime)
        {
            // Outside the four play states the clock stays still, so a pause or end state freezes
            // every time derived from internalSec_.
            if (IsGameStateCurrentPlay())
            {
                internalSec_ += deltaTime;
            }
        }

        /// <summary> 楽曲スタート後の処理 </summary>
        public bool IsAlreadyStartSound()
        {
            // True once the music has started, whether or not the motion has.
            switch (GameStateCurrent_)
            {
                case GameState.PlayingSound:
                case GameState.PlayingSoundMotion:
                    return true;
                default: return false;
            }
        }

        /// <summary> モーション開始後の処理 </summary>
        public bool IsAlreadyStartMotion()
        {
            switch (GameStateCurrent_)
            {
                case GameState.PlayingMotion: return true;
                case GameState.PlayingSoundMotion: return true;
                default: return false;
            }
        }


        /// <summary>音楽開始判定・開始</summary>
        void StartSound()
        {
            if (IsAlreadyStartSound())
            {
                return;
            }


            // The music waits until the clock reaches SoundStartTime_; with a negative first-note
            // time this can take several seconds of play.
            if (internalSec_ < SoundStartTime_)
            {
                return;
            }


            // The start offset is how far the clock has overshot the start time, e.g. in Motion
            // mode internalSec_ 1.72 with SoundStartTime_ 1.70 plays from 20 ms.
            int millisec = GetSoundMilliSec();


            // 楽曲スタート
            MusicManager_.PlayMusic(millisec, false);
            // IsGameStart_ becomes true only when the music starts, not when the motion starts.
            IsGameStart_ = true;


            switch (GameStateCurrent_)
            {
                // スタートは同時だったのでSoundで判別する必要がなくなった
                case GameState.PlayingNone:
                    // From PlayingNone the music started first, so the sync is armed without
                    // motion.
                    ChangeGameState(GameState.PlayingSound);
                    synchronizer_.Sync(millisec, false);
                    break;

                // モーションが先に開始した
                case GameState.PlayingMotion:
                    ChangeGameState(GameState.PlayingSoundMotion);

                    // 体感調整 : モーションで調整中の場合は強制的にモーション停止
                    // NOTE : モーション開始予定時間が0.0fのときはモーションが同期物なので合わせて強制的にモーション停止
                    if (IsStagePerformance_)
                    {
                        // The motion already started before the music, so it is stopped here; the
                        // sync armed below restarts it at the corrected time in
                        // GetCRISyncDeltaTime.
                        StageManager_.Stop();
                    }

                    // 体感調整
                    synchronizer_.Sync(millisec, IsStagePerformance_);
                    break;
            }
        }


        /// <summary>モーション開始判定・開始</summary>
        void StartMotion()
        {
            if (IsAlreadyStartMotion())
            {
                return;
            }


            // The motion waits until the clock reaches MotionStartTime_; in Motion mode this is 0,
            // so it starts on the first frame at or past zero.
            if (internalSec_ < MotionStartTime_)
            {
                return;
            }

            // The dance only plays with stage performance on, but the state below changes either
            // way, so the clock logic does not depend on a stage.
            if (IsStagePerformance_ && this.StageManager_ != null)
            {
                // 踊り開始
                StageManager_.PlayDanceAnimation();
            }

            // PlayingNone becomes PlayingMotion and PlayingSound becomes PlayingSoundMotion; other
            // states are left as they are.
            switch (GameStateCurrent_)
            {
                case GameState.PlayingNone:
                    ChangeGameState(GameState.PlayingMotion);
                    break;
                case GameState.PlayingSound:
                    ChangeGameState(GameState.PlayingSoundMotion);
                    break;
            }
        }


        /// <summary>モーション更新</summary>
        void UpdateStageManager(float deltaTime, bool isDoComboCount = false)
        {
            // モーション以外が先に始まった場合は何もしない
            if (IsAlreadyStartMotion() == false &&
                GameStateCurrent_ != GameState.ClearMotionStart)
            {
                // Motion updates run only once the motion has started, or during ClearMotionStart,
                // when the stage keeps animating after the clear.
                return;
            }

            if (IsStagePerformance_ && this.StageManager_ != null)
            {
                StageManager_.ExecuteAnimatorParameterUpdate(deltaTime);


                // Only UpdatePlayState passes true, so the stage receives the current combo only
                // during play, not in the clear or game-over updates.
                if (isDoComboCount)
                {
                    StageManager_.SetComboCount(InGameRecord_.currentCombo_);
                }
            }
        }


        /// <summary>オープニング開始演出更新</summary>
        void UpdateOPStartAnimation()
        {
            if (IsStagePerformance_ && this.StageManager_ != null)
            {
                // During the opening only the start-camera parameters are advanced, using the
                // plain frame delta.
                StageManager_.ExecuteAnimatiorParameterUpdateOnlyOnStartCamera(Time.deltaTime);
            }
        }


        /// <summary>ゲームクリア_ 更新入力判定、モーション更新</summary>
        void UpdateClearMotionStartState()
        {
            // During the clear motion, input is still polled and the stage keeps animating with
            // the plain frame delta.
            InputManager_.ExecInput();

            UpdateStageManager(Time.deltaTime);
        }


        /// <summary>ゲームオーバー_ モーション更新</summary>
        void UpdateGameOverMotionState()
        {
            UpdateStageManager(Time.deltaTime);
        }


        /// <summary>ゲーム終了判定</summary>
        void TransitionGameEndState()
        {
            // Checked every play frame, with clear first, so a frame meeting both conditions
            // counts as a clear; both branches stop the in-game sound before the subclass hook
            // runs.
            if (IsGameClear())
            {
                MainSoundManager.Instance_.InGameStop();
                OnGameClear();
            }
            else if (IsGameOver())
            {
                MainSoundManager.Instance_.InGameStop();
                OnGameOver();
            }
        }


        /// <summary>1フレームあたりの更新可能データをオブジェクトに反映</summary>
        /// <param name="data">インゲーム管理クラスから受け取るべき更新途中のデータ</param>
        /// <remarks>ノーツ演出にノートデータを渡す</remarks>
        void ReflectOneFrameUIView(OneFrameTotalData data)
        {
            // Each UI part gets its own slice of the merged total; the combo view also receives
            // the frame's sorted entries.
            UIManager_.Combo_.ExecUpdate(data.inBestResult_, data.addCombo_, oneFrameDataList_);
            UIManager_.Result_.Show(data.outBestResult_);
            UIManager_.Score_.UpdateView(data.addScore_, data.isBlueText_, data.isMirrorBonus_);
            UIManager_.IPower_.UpdateView(data.addPower_, data.isProtect_);
        }


        /// <summary>スタートまでの待ち時間取得</summary>
        /// <param name="musicId">動かす楽曲ID</param>
        /// <returns>モーション開始から楽曲スタートまでの待ち時間</returns>
        protected float GetWaitTime(int musicId)
        {
            // Returns 0 when stage performance is off; otherwise the song's waitFrame_ is turned
            // into seconds at 30 frames per second, e.g. 45 frames gives 1.5 s.
            if (IsStagePerformance_ == false)
            {
                return 0.0f;
            }


            // 30fps
            return InGameInfomationContiner.Instance.GetMusicInfomation(musicId).waitFrame_ / 30.0f;
        }


        /// <summary>一時フレームあたりのデータのセット</summary>
        public void RegisterOneFrameGameData(OneFrameData data)
        {
            // Each entry is kept for the frame merge, and its score counts down the score-based
            // terms of card skills and blows right away.
            oneFrameDataList_.Add(data);

            ButtonManager_.DecreaseRemainTermValue(CardSkillTermType.Score, data.addScore_);
            ButtonManager_.DecreaseRemainTermValue(BlowTermType.Score, data.addScore_);

            // A positive combo counts as a success and a negative one as a break; 0 changes
            // neither.
            if (data.addCombo_ > 0)
            {
                ExecComboSuccess(data.addCombo_, data.inResult_);
            }
            else if (data.addCombo_ < 0)
            {
                ExecComboFailed(data.addCombo_);
            }
        }

        /// <summary>インゲーム記録用コンボ成功時の処理</summary>
        protected void ExecComboSuccess(int addCombo, NoteResultType resultType)
        {
            // Ignores anything that is not a positive combo, matching the sign split in
            // RegisterOneFrameGameData.
            if (addCombo <= 0)
                return;

            ButtonManager_.DecreaseRemainTermValue(CardSkillTermType.Combo, addCombo);
            ButtonManager_.DecreaseRemainTermValue(BlowTermType.Combo, addCombo);

            //パーフェクトもしくはパーフェクトキープの場合
            if (resultType >= NoteResultType.Perfect)
            {
                // Relies on the enum order: Perfect and every result type after it also count down
                // the perfect-based terms.
                ButtonManager_.DecreaseRemainTermValue(CardSkillTermType.Perfect, addCombo);
                ButtonManager_.DecreaseRemainTermValue(BlowTermType.Perfect, addCombo);
            }

            // ミラーボタンを出す
            ButtonManager_.GetMirrorBallButton().ExecShow(addCombo);
        }

        /// <summary>インゲーム記録用コンボ失敗時の処理</summary>
        protected void ExecComboFailed(int addCombo)
        {
            // Ignores anything that is not a negative combo.
            if (addCombo >= 0) return;

            //コンボ失敗時の音声を取得
            if (InGameRecord_.currentCombo_ >= 10)
            {
                // The fail voice plays only when the combo held in InGameRecord_ at this moment is
                // 10 or more, and only if a sound is returned.
                SoundObject sound = PlayVoiceDirector.Instatnce.GetComboFailVoiceName();
                if (sound != null)
                {
                    MainSoundManager.Instance_.PlayVoiceInGame(sound.cue_name, sound.cue_sheet_index);
                }
            }

            // fever状態を解除
            if (FeverManager_.currentPatternId_ < 8)
            {
                // Only fever pattern ids below 8 are ended on a combo break.
                FeverManager_.EndAnimation();
            }

            // ミラーボタン情報を初期化
            ButtonManager_.GetMirrorBallButton().ExecHide(true);
        }

        /// <summary>一時フレームあたりの演出判定データのセット</summary>
        public void RegisterOneFrameDirectionData(ButtonType buttonType)
        {
            directionList_.Add(buttonType);
        }

        /// <summary>フレーム終了時に演出可能なディレクションを返す</summary>
        /// <returns>優先順位が高いボタン情報 演出不可 or 演出中なら None</returns>
        public ButtonType GetExecDirectionButtonType()
        {
            // ディレクション演出情報が登録されていない
            if (directionList_.Count <= 0)
            {
                return ButtonType.None;
            }


            // -9999 serves both as "nothing chosen yet" and as the value GetCutInPriority returns
            // for a button that is already directing.
            ButtonType cutInInfo = ButtonType.None;
            int priority = -9999;


            for (int i = 0; i < directionList_.Count; i++)
            {
                int directionPriority = ButtonManager_.GetCutInPriority(directionList_[i]);


                // ディレクション中
                if (directionPriority == -9999)
                {
                    // Entries already directing are skipped, so they never win.
                    continue;
                }


                // The highest priority wins and ties keep the earlier entry. Example: priorities
                // [3, -9999, 5] select the third entry.
                if (priority == -9999 || priority < directionPriority)
                {
                    priority = directionPriority;
                    cutInInfo = directionList_[i];
                }
            }


            // Returns None when every registered entry was skipped.
            return cutInInfo;
        }

        /// <summary>入力判定を通過できるかどうか</summary>
        bool CanThroughInputInspection()
        {
            // プレイ中以外は処理しない
            // フィーバー中は流石に判定をする必要がある
            if (IsGameStateCurrentPlay() == false &&
                oneFrameDataList_.Count <= 0 &&
                directionList_.Count <= 0)
            {
                // Outside play, work goes ahead only when something was registered this frame.
                return false;
            }


            return true;
        }


#region Get_RemoveCountMethod

        /// <remarks>Internal視点のスタートの実モーション時間 ms </remarks>
        public int GetMotionMilliSec()
        {
            return GetMotionMilliSec(internalSec_);
        }
        /// <remarks>Internal視点のスタートの実モーション時間 ms </remarks>
        int GetMotionMilliSec(float internalSec)
        {
            // Seconds become rounded milliseconds, e.g. 1.2346 s gives 1235.
            return Mathf.RoundToInt(GetMotionSec(internalSec) * 1000.0f);
        }


        /// <remarks> Internal視点のスタートの実モーション時間 s</remarks>
        public float GetMotionSec()
        {
            return GetMotionSec(internalSec_);
        }
        /// <remarks> Internal視点のスタートの実モーション時間 s</remarks>
        float GetMotionSec(float internalSec)
        {
            float motionSec = 0.0f;

            // The start mode decides which start time the motion is measured from.
            switch (StartMode_)
            {
                // Sound視点
                case StartMode.Sound:
                    motionSec = GetMotionSec_Sound(internalSec);
                    break;

                case StartMode.Motion:
                    motionSec = GetMotionSec_Motion(internalSec);
                    break;
            }


            // Each continue moves the motion back 3 seconds, clamped at 0; e.g. 10 s with 2
            // continues gives 4 s.
            motionSec -= 3.0f * (float)InGameRecord_.continueCount_;
            if (motionSec < 0.0f)
            {
                return 0.0f;
            }


            return motionSec;
        }


        /// <remarks>Sound視点のMotionの正味秒数 s</remarks>
        float GetMotionSec_Sound(float internalSec)
        {
            if (StartMode_ != StartMode.Sound)
            {
                return 0.0f;
            }


            // In Sound mode the motion starts at MotionStartTime_, e.g. internal 1.0 s with a
            // motion start of 0.3 s gives 0.7 s.
            float sec = internalSec - MotionStartTime_;
            if (sec < 0.0f)
            {
                return 0.0f;
            }


            return sec;
        }
        /// <remarks>Motion視点のMotionの正味秒数 s</remarks>
        float GetMotionSec_Motion(float internalSec)
        {
            if (StartMode_ != StartMode.Motion)
            {
                return 0.0f;
            }


            // In Motion mode the motion starts at 0, so the clock itself is the motion time, with
            // negative values clamped to 0.
            if (internalSec < 0.0f)
            {
                return 0.0f;
            }
            else
            {
                return internalSec;
            }
        }


        /// <remarks>Internal視点のスタートの実サウンド時間 ms </remarks>
        public int GetSoundMilliSec()
        {
            return GetSoundMillSec(internalSec_);
        }
        /// <remarks>Internal視点のスタートの実サウンド時間 ms </remarks>
        int GetSoundMillSec(float internalSec)
        {
            // Same rounding to milliseconds as the motion version; StartSound uses this for the
            // music start offset.
            return Mathf.RoundToInt(GetSoundSec(internalSec) * 1000.0f);
        }


        /// <remarks> Internal視点のスタートの実サウンドタイム s</remarks>
        public float GetSoundSec()
        {
            return GetSoundSec(internalSec_);
        }
        /// <remarks> Internal視点のスタートの実サウンドタイム s</remarks>
        float GetSoundSec(float internalSec)
        {
            float soundSec = 0.0f;


            switch (StartMode_)
            {
                // Sound視点
                case StartMode.Sound:
                    soundSec = GetSoundSec_Sound(internalSec);
                    break;

                case StartMode.Motion:
                    soundSec = GetSoundSec_Motion(internalSec);
                    break;
            }


            // Continues shift the sound back 3 seconds each, clamped at 0, just like the motion
            // time.
            soundSec -= 3.0f * (float)InGameRecord_.continueCount_;
            if (soundSec < 0.0f)
            {
                return 0.0f;
            }


            return soundSec;
        }
        /// <remarks>Sound視点のSoundの正味秒数 s</remarks>
        float GetSoundSec_Sound(float internalSec)
        {
            if (StartMode_ != StartMode.Sound)
            {
                return 0.0f;
            }


            // In Sound mode the music starts at 0, so the clock is the sound time, with negative
            // values clamped to 0.
            if (internalSec < 0.0f)
            {
                return 0.0f;
            }
            else
            {
                return internalSec;
            }
        }

        /// <remarks>Motion視点のSoundの正味秒数 s</remarks>
        float GetSoundSec_Motion(float internalSec)
        {
            if (StartMode_ != StartMode.Motion)
            {
                return 0.0f;
            }


            // In Motion mode the music starts at SoundStartTime_, e.g. internal 2.0 s with a sound
            // start of 1.7 s gives 0.3 s.
            float sec = internalSec - SoundStartTime_;
            if (sec < 0.0f)
            {
                return 0.0f;
            }


            return sec;
        }

#endregion




        // インゲーム Completeまでの経過時間(スタート待機時間除く)
        public float GetInGameSec()
        {
            float internalSec = 0.0f;


            // Measures play time from the end of the start wait rather than from the clock's zero.
            switch (StartMode_)
            {
                // Sound視点
                case StartMode.Sound:
                    internalSec = GetInGameSec_Sound();
                    break;

                case StartMode.Motion:
                    internalSec = GetInGameSec_Motion();
                    break;
            }


            // Continues subtract 3 seconds each, but unlike the sound and motion times there is no
            // clamp, so the result can be negative.
            internalSec -= 3.0f * (float)InGameRecord_.continueCount_;
            return internalSec;
        }

#region Get_InGameTimeSec

        // MotionからInGame
        float GetInGameSec_Motion()
        {
            // Subtracts the full motion wait, e.g. a 2.0 s wait gives 0 at internal 2.0 s.
            return internalSec_ - SoundWaitSecByMotion_;
        }
        // SoundからInGame
        float GetInGameSec_Sound()
        {
            // Subtracts the audio latency, re-read from MusicManager_ on each call.
            return internalSec_ - MusicManager_.GetLatencySec();
        }
#endregion




        public void ChangeGameState(GameState targetState)
        {
            // Finish is final: once reached, every later state change is ignored.
            if (this.GameStateCurrent_ == GameState.Finish)
                return;


            // The previous state is recorded even when the target equals the current state.
            GameStateAgo_ = GameStateCurrent_;

            GameStateCurrent_ = targetState;
        }




        /// <summary>Unityワールド座標のスクリーンサイズを取得</summary>
        public Vector2 GetScreenSize ()
        {
            // Computed once and cached; a zero value means "not computed yet".
            if (screenSize_.Equals(Vector2.zero))
            {
                Rect    pixelRect   = GameCamera_.pixelRect;
                Vector3 screenEnd   = new Vector3 (pixelRect.width, GameCamera_.pixelRect.height, 0.0f);
                // Maps the top-right pixel corner of GameCamera_ to world space.
                Vector3 worldCoodinate = GameCamera_.ScreenToWorldPoint(screenEnd);

                // When the world x is smaller than y, zero is returned without caching, so the
                // next call tries again.
                if (worldCoodinate.x < worldCoodinate.y)
                {
                    //ゲームカメラがPerspective（透視投影）になってたら帰る
                    return Vector2.zero;
                }


                // The Vector3 is assigned to a Vector2, so only x and y are kept.
                screenSize_ = GameCamera_.ScreenToWorldPoint (screenEnd);
            }


            return screenSize_;
        }

        /// <summary>Unityワールド座標のNGUIスクリーンサイズを取得</summary>
        public Vector2 GetNGUIScreenSize()
        {
            // Computed once from the UI_Root object and cached; a zero value means "not computed
            // yet".
            if (nguiScreenSize_.Equals(Vector2.zero))
            {
                GameObject uiRootBaseObject = GameObject.Find("UI_Root");
                UIRoot     uiroot           = uiRootBaseObject.GetComponent<UIRoot>();
                
                Vector2 screenSize = NGUITools.screenSize;
                
                // The width is scaled to the fixed manual height, e.g. a 1920x1080 screen with
                // manualHeight 720 gives 1280x720.
                float aspectRatioBasedOnHeight = (uiroot.manualHeight / screenSize.y);
                float nguiScreenWidth          = (screenSize.x * aspectRatioBasedOnHeight);
                
                this.nguiScreenSize_ = new Vector2(nguiScreenWidth, uiroot.manualHeight);
            }

            return this.nguiScreenSize_;
        }






        /// <summary>前回のスコアを超えた場合に出る次第点パーセンテージ計算 </summary>
        public int CalcMirrorBallBonusIntRate()
        {
            // The fraction becomes an integer out of 10000 by truncation, e.g. 0.12345 gives 1234,
            // then it is clamped to 0..10000.
            int rate = (int)(CalcMirrorBallBonusPercentage() * 10000);

            return Mathf.Clamp(rate, 0, 10000);
        }


        /// <summary>次第点パーセンテージ計算 </summary>
        public decimal CalcMirrorBallBonusPercentage()
        {
            MirrorBonusNoteInfo noteInfo = this.GetMirrorBonusNoteInfo();
            // A total of zero returns 0 before the division below can happen.
            if (noteInfo.IsOverZeroAllNoteNum() == false)
            {
                return 0.0m;
            }

            // The division is done in decimal, so the ratio avoids float rounding before the
            // scaling in CalcMirrorBallBonusIntRate.
            decimal percentage = (decimal)noteInfo.effectedNoteNum_ / (decimal)noteInfo.allNoteNum_;

            return InGameUtility.Clamp01(percentage);
        }

        /// <summary>フル演出かどうか </summary>
        public bool IsFullMirrorBonus()
        {
            MirrorBonusNoteInfo noteInfo = this.GetMirrorBonusNoteInfo();

            // True when every counted note was affected by the mirror bonus.
            return noteInfo.effectedNoteNum_ == noteInfo.allNoteNum_;
        }

        /// <summary>全判定 + フル演出かどうか </summary>
        public bool IsFullFullComplete()
        {
            // Full combo here means no results counted at Great or below.
            bool isFullCombo = (InGameRecord_.GreatUnderCount_ <= 0);
            bool isFullMirrorBonus = this.IsFullMirrorBonus();


            return isFullCombo && isFullMirrorBonus;
        }



        private MirrorBonusNoteInfo GetMirrorBonusNoteInfo()
        {
            if (this.NoteManager_            == null ||
                this.NoteManager_.NoteBatchInfomationList_ == null)
            {
                Log.Error("Error-GetMirrorBonusNoteInfo");
                return new MirrorBonusNoteInfo();
            }


            // Counts the notes flagged isEffectedMirrorBonus_ across every batch in NoteManager_.
            int noteBatchInfomationList_realNoteNum = 0;
            foreach (var noteBatchInfo in this.NoteManager_.NoteBatchInfomationList_)
            {
                foreach (var note in noteBatchInfo.infomationList_)
                {
                    // シャンパンコールのノートを含まない場合の加算
                    if (note.isEffectedMirrorBonus_)
                    {
                        noteBatchInfomationList_realNoteNum++;
                    }
                }
            }



            if (this.InGameRecord_  == null ||
                this.MusicManager_ == null)
            {
                Log.Error("Error-GetMirrorBonusNoteInfo");
                return new MirrorBonusNoteInfo();
            }

            // The total is the record's max note count minus the stage's mirrorBallCount_, e.g.
            // 500 minus 20 gives 480.
            int maxNoteCount      = this.InGameRecord_.maxNoteCount_;
            int masterStageNoteCount = this.MusicManager_.MasterStage_.mirrorBallCount_;

            // シャンパンコールのノートを含む場合の減算
            int realMaxNoteCount = maxNoteCount - masterStageNoteCount;

            // A total of zero or less logs an error and returns a default-constructed info.
            if (realMaxNoteCount <= 0)
            {
                Log.Error("Error-GetMirrorBonusNoteInfo");
                return new MirrorBonusNoteInfo();
            }


            // Passed as the total first and the affected count second.
            return new MirrorBonusNoteInfo(realMaxNoteCount, noteBatchInfomationList_realNoteNum);
        }



        protected ClearAnimationMode GetClearAnimationMode()
        {
            bool isFullCombo = (this.InGameRecord_.GreatUnderCount_ <= 0);
            bool isRankSS = (this.InGameRecord_.currentScoreRank_ == ScoreRank.SS);
            bool isFullMirrorBonus = this.IsFullMirrorBonus();


            // Chosen in priority order: full combo with full mirror bonus, then rank SS, then full
            // combo, then normal. Example: a full combo at rank SS without the full mirror bonus
            // gives ScoreRankSS.
            if (isFullCombo &&
                isFullMirrorBonus)
            {
                return ClearAnimationMode.FullComboAndMirrorBonus;
            }
            else if (isRankSS)
            {
                return ClearAnimationMode.ScoreRankSS;
            }
            else if (isFullCombo)
            {
                return ClearAnimationMode.FullCombo;
            }
            else
            {
                return ClearAnimationMode.Normal;
            }
        }


        protected ClearAnimController GetClearAnimation(ClearAnimationMode mode)
        {
            // Maps each mode to the matching controller field; an unknown mode logs an error and
            // returns null.
            switch (mode)
            {
                case ClearAnimationMode.Normal:
                    return this.gameNormalClearAnim_;

                case ClearAnimationMode.FullCombo:
                    return this.gameFullComboClearAnim_;

                case ClearAnimationMode.ScoreRankSS:
                    return this.gameRankSSClearAnim_;

                case ClearAnimationMode.FullComboAndMirrorBonus:
                    return this.gameFullComboAndMirrorClearAnim_;

                default:
                    Log.Error("Mode値が登録されていないものです : " + mode);
                    return null;
            }
        }


        protected bool IsGameStateCurrentPlay()
        {
            // These four states are the ones in which the clock runs and play updates happen.
            return (this.GameStateCurrent_ == GameState.PlayingNone ||
                    this.GameStateCurrent_ == GameState.PlayingSound ||
                    this.GameStateCurrent_ == GameState.PlayingMotion ||
                    this.GameStateCurrent_ == GameState.PlayingSoundMotion);
        }


        public void OnFailedLoad3DResources()
        {
            // Clearing StageManager_ makes IsStagePerformance_ false, so the motion steps skip the
            // stage; the static ready flag is then set so code waiting on the stage carries on.
            if (this.StageManager_ != null)
            {
                this.StageManager_ = null;
            }

            // Notify modelset but processed about error
            DanceScene.StageObject.StageManager.isReady_ = true;
        }
#endregion
    }
}
