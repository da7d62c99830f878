/*
 * Drives note launching for one play session. It loads the chart as a list of batches, keeps the
 * index of the next batch to fire, and activates pooled note objects when each batch's launch time
 * arrives. Callers run Initialize, then InitializeNoteData and LoadResources, then ExecAwakeEnd,
 * which sizes and builds the pools, before ExecUpdate runs each frame. Subclasses supply the
 * arrival time for the chosen note speed and a pool-size multiplier. Per-button counts of
 * on-screen notes, together with upcoming batches, feed CreateFadeList, which fills the show/hide
 * state for each GirlButton.
 */
using UnityEngine;
using System.Collections.Generic;
using Valdezo.Scene.GameScene.NoteData.NoteBatchInfomationListFactory;

namespace Valdezo.Scene.InGame
{
    public abstract class NoteManagerBase : MonoBehaviour
    {
        /// <summary>
        /// Shared folder for the after-note and mesh prefabs. Normal and long prefabs come from the
        /// play-mode folder in CreateFrontNoteBasePath instead.
        /// </summary>
        private const string PrefabPath = "Prefab/InGame/Note/";

        //-------------------------------------------------------------------
        // フェードイン用時間
        public static readonly float FadeAnimSecond = 1f / 12f;
        /// <summary>
        /// 1/12 s each way, so a full round trip takes 1/6 s (about 0.167 s).
        /// CalculateLookAheadTime adds this to its window.
        /// </summary>
        public static readonly float FadeAnimRoundTripSecond = FadeAnimSecond * 2;

        /// <summary>
        /// Reciprocal of FadeAnimSecond, which works out to 12.
        /// </summary>
        public static readonly float FadeAnimSpeed = 1 / FadeAnimSecond;

        //-------------------------------------------------------------------
        // インゲーム・マネージャ
        protected InGameManagerBase inGameManager_;
        protected MusicManager musicManager_;

        // インゲーム記録
        protected InGameRecord inGameRecord_;

        //-------------------------------------------------------------------
        // 公開プロパティ

        // NoteGroupのインデックス
        public int NoteGroupIndex_ { get; private set; }

        //-------------------------------------------------------------------
        // NOTE情報

        // 次のノーツバッチの BPM
        public float NextNoteBpm_  { get; private set; }

        // 矢が画面に到達するまでの時間
        public float NoteArrivalSecond_ { get; private set; }
        /// <summary>
        /// How far the speed-based arrival time differs from the chart's base arrival time. Batches
        /// launch this many seconds before their start time, or after it when the value is
        /// negative.
        /// </summary>
        public float NoteAdjustSecond_ { get; private set; }

        // ノーツバッチ情報
        public List<NoteBatchInfomation> NoteBatchInfomationList_ { get; private set; }

        //-------------------------------------------------------------------
        // Note インスタンス群
        public NoteNormal[] NoteNormalArray_ { get; private set; }
        /// <summary>
        /// The after-note and mesh pools below are created with the same size as this long pool.
        /// </summary>
        public NoteLong[] NoteLongArray_ { get; private set; }
        public NoteAfterNormal[] NoteAfterArray_ { get; private set; }
        public NoteMesh[] NoteMeshArray_ { get; private set; }

        public HeartLancher HeartLancher_ { get; private set; }

        // 画面表示中の音符数
        private List<int> activeNoteNumList_ = null;

        /// <summary>
        /// Front-note pools indexed by (int)NoteType. Entry 0 is the normal pool and entry 1 the
        /// long pool, in the order CreateNoteInstance adds them.
        /// </summary>
        private List<NoteFlontBase[]> flontNoteList_ = null;

        //-------------------------------------------------------------------
        // リソース
        // ロングノーツ用テクスチャ
        private Texture longNoteTexture = null;
        // NOTE用スプライトアトラス
        private Dictionary<string, Sprite> noteSpriteDic_ = null;

        //-------------------------------------------------------------------

        private struct NotePrefab
        {
            /// <summary>
            /// Prefab components loaded by LoadNotePrefabs. A field is null when its prefab failed
            /// to load.
            /// </summary>
            public NoteNormal normal_;
            public NoteLong long_;
            public NoteAfterNormal after_;
            public NoteMesh mesh_;
        }

        //===================================================================
        protected abstract float GetNoteArrivalSecondByNoteSpeed();
        /// <summary>
        /// Multiplier on the base pool sizes of 30 normal and 15 long notes (see
        /// CreateNoteInstance).
        /// </summary>
        protected abstract float CalculateNoteInstancePoolRate();

        //===================================================================
        // 解放
        private void OnDestroy()
        {
            // Drops the texture reference and empties the sprite dictionary, so GetNoteSprite must
            // not be called after destruction.
            ReleaseLongNoteTexture();
            ReleaseNoteSpriteAtlas();
        }

        // ロングノーツテクスチャ解放
        private void ReleaseLongNoteTexture()
        {
            if (longNoteTexture != null)
            {
                longNoteTexture = null;
            }
        }

        // スプライトアトラス解放
        private void ReleaseNoteSpriteAtlas()
        {
            if (noteSpriteDic_ != null)
            {
                noteSpriteDic_.Clear();
                noteSpriteDic_ = null;
            }
        }

        //===================================================================
        // 初期化

        // 初期化
        public void Initialize(InGameManagerBase inGameManager)
        {
            // Must run first: LoadResources reads musicManager_, and InitializeNoteData writes
            // into inGameRecord_.
            inGameManager_ = inGameManager;
            musicManager_ = inGameManager.MusicManager_;
            inGameRecord_ = inGameManager.InGameRecord_;

            InitializeHeartLuncher(inGameManager);
            CreateActiveNoteNumList();
        }

        // ハートランチ初期化
        private void InitializeHeartLuncher(InGameManagerBase inGameManager)
        {
            HeartLancher_ = InGameUtility.FindChild<HeartLancher>("Launcher", transform);
            HeartLancher_.ExecAwakeStart(inGameManager);
        }

        // 画面上の音符数格納用のリスト構築
        private void CreateActiveNoteNumList()
        {
            // One slot for each button-type index. IncreaseActiveNoteNum, DecreaseActiveNoteNum
            // and CreateFateListByActiveNote all index this by (int)ButtonType, so button values
            // and the fade list length must stay below 8.
            int num = 8;
            activeNoteNumList_ = new List<int>(num);

            for (int i = 0; i < num; i++)
            {
                activeNoteNumList_.Add(0);
            }
        }

        //-------------------------------------------------------------------
        // ノーツ情報の初期化

        // ノーツ情報の初期化
        public void InitializeNoteData()
        {
            // Order matters: notes are numbered only after loading, and the count walks the same
            // list.
            NoteBatchInfomationList_ = LoadNoteData();
            SetIndexInNoteData();
            inGameRecord_.maxNoteCount_ = CountNoteDataNum();
        }

        // ノーツ情報の読み込み
        private List<NoteBatchInfomation> LoadNoteData()
        {
            NoteBatchInfomationListFactory factory = NoteBatchInfomationListFactory.Instance_;
            List<NoteBatchInfomation> loadList = factory.CreateNoteBatchInfomationList(GetNoteDataName());
            // Copied into a new list, so adding or removing batches here leaves the factory's list
            // unchanged. The batch objects themselves are shared.
            return new List<NoteBatchInfomation>(loadList);
        }

        private string GetNoteDataName()
        {
            return Valdezo.Game.NoteData.NoteDataFileManager.SelectedString;
        }


        // ノーツ情報にインデックスを設定する
        private void SetIndexInNoteData()
        {
            // Numbering starts at 1 and runs across all batches in list order, skipping null
            // batches. For example, batches of 2 and 3 notes get indices 1 to 5, the values
            // FindNoteInfo searches by.
            int index = 1;

            NoteBatchInfomationList_.ForEach((batch) =>
            {
                if (batch == null || batch.infomationList_ == null)
                {
                    return;
                }
                batch.infomationList_.ForEach((NoteBatchInfomation.NoteInfomation info) =>
                {
                    info.index_ = index;
                    ++index;
                });
            });
        }

        // ノーツ情報の数を取得する
        private int CountNoteDataNum()
        {
            // Walks exactly the notes that SetIndexInNoteData numbers, so the count equals the
            // last index assigned (5 in that example).
            int count = 0;

            NoteBatchInfomationList_.ForEach((batch) =>
            {
                if (batch == null || batch.infomationList_ == null)
                {
                    return;
                }
                batch.infomationList_.ForEach((NoteBatchInfomation.NoteInfomation info) =>
                {
                    ++count;
                });
            });

            return count;
        }

        //-------------------------------------------------------------------
        // リソースの読み込み

        // リソースの読み込み
        public void LoadResources()
        {
            LoadSpriteAtlas();
            LoadLongNoteTexture();
        }

        // スプライトアトラスの読み込み
        private void LoadSpriteAtlas()
        {
            // The atlas path ends with a suffix derived from the music's category, so each
            // category loads its own note sprites.
            string initial = InGameUtility.GetAttrInitialName(musicManager_.MasterMusic_.Category);
            Sprite[] sprites = Resources.LoadAll<Sprite>("Images/InGame/Atlas_note" + initial);

            if (sprites == null)
            {
                Valdezo.Debug.Log.Error("error");
                return;
            }

            noteSpriteDic_ = new Dictionary<string, Sprite>();
            foreach (Sprite sprite in sprites)
            {
                // Keyed by sprite name for GetNoteSprite. Dictionary.Add throws on a repeated key,
                // so sprite names in the atlas must be unique.
                noteSpriteDic_.Add(sprite.name, sprite);
            }
        }

        // ロングノーツ用メッシュのテクスチャ読み込み
        private void LoadLongNoteTexture()
        {
            string initial = InGameUtility.GetAttrInitialName(musicManager_.MasterMusic_.Category);
            // Uses the same category suffix as the sprite atlas.
            Texture texture = Resources.Load("Images/InGame/tex_LongNote" + initial) as Texture;

            if (texture == null)
            {
                Valdezo.Debug.Log.Error("error");
                return;
            }

            longNoteTexture = texture;
        }


        // オブジェクトのプール数設定
        private void CreateNoteInstance()
        {
            // Pool sizes are the base sizes times the rate, rounded up, then clamped by
            // NoteUtility. A rate of 1.5 gives 45 normal and 23 long (from 22.5) before clamping.
            float poolRate = CalculateNoteInstancePoolRate();

            // オブジェクトのプール数
            int normalPoolNum = Mathf.CeilToInt(30f * poolRate);
            normalPoolNum = NoteUtility.ClampNormalNotePool(normalPoolNum);
            int longPoolNum = Mathf.CeilToInt(15f * poolRate);
            longPoolNum = NoteUtility.ClampLongNotePool(longPoolNum);

            // 生成
            NotePrefab notePrefab = LoadNotePrefabs();
            NoteNormalArray_ = notePrefab.normal_.CreateInstances(transform, normalPoolNum);
            NoteLongArray_ = notePrefab.long_.CreateInstances(transform, longPoolNum);
            // The after-note and mesh pools reuse the long pool size.
            NoteAfterArray_ = notePrefab.after_.CreateInstances(transform, longPoolNum);
            NoteMeshArray_ = notePrefab.mesh_.CreateInstances(transform, longPoolNum);

            // Each pooled instance gets the in-game manager before any note is activated on it.
            foreach (NoteNormal normal in NoteNormalArray_)
            {
                normal.Initialize(inGameManager_);
            }

            foreach (NoteLong m in NoteLongArray_)
            {
                m.Initialize(inGameManager_);
            }

            foreach (NoteAfterNormal m in NoteAfterArray_)
            {
                m.Initialize(inGameManager_);
            }

            foreach (NoteMesh m in NoteMeshArray_)
            {
                m.Initialize(inGameManager_);
            }

            // Only the normal and long pools go into flontNoteList_. Only these two are advanced
            // in MoveActiveNote, searched on taps, filled by NoteActivate and deactivated by
            // DeactivateAllFrontNote.
            flontNoteList_ = new List<NoteFlontBase[]>();
            flontNoteList_.Add(NoteNormalArray_);
            flontNoteList_.Add(NoteLongArray_);
        }

        private NotePrefab LoadNotePrefabs()
        {
            NotePrefab prefab;

            // Front prefabs depend on the play mode, while the after-note and mesh prefabs come
            // from the shared folder.
            prefab.normal_ = LoadNormalNotePrefab();
            prefab.long_ = LoadLongNotePrefab();
            prefab.after_ = LoadAfterNotePrefabPath();
            prefab.mesh_ = LoadNoteMeshPrefabPath();

            return prefab;
        }

        private NoteNormal LoadNormalNotePrefab()
        {
            string path = CreateFrontNoteBasePath() + "NoteNormal";
            GameObject prefab = Resources.Load(path) as GameObject;

            if (prefab == null)
            {
                Valdezo.Debug.Log.Error("error");
                return null;
            }

            return prefab.GetComponent<NoteNormal>();
        }

        private NoteLong LoadLongNotePrefab()
        {
            string path = CreateFrontNoteBasePath() + "NoteLong";
            GameObject prefab = Resources.Load(path) as GameObject;

            if (prefab == null)
            {
                Valdezo.Debug.Log.Error("error");
                return null;
            }

            return prefab.GetComponent<NoteLong>();
        }

        private string CreateFrontNoteBasePath()
        {
            // NormalPlay, AutoPlay and TestPlay each have their own folder. Any other type logs an
            // error and returns an empty string, which leaves a path of just the prefab name.
            GameType playGameType = Valdezo.Data.DataManager.InGamePrepareData.GameType_;
            switch (playGameType)
            {
                case GameType.NormalPlay:
                    return "Prefab/InGame/Note/Normal/";
                case GameType.AutoPlay:
                    return "Prefab/InGame/Note/Auto/";
                case GameType.TestPlay:
                    return "Prefab/InGame/Note/Test/";
                default:
                    Valdezo.Debug.Log.Error("error : " + playGameType);
                    return string.Empty;
            }
        }

        private NoteAfterNormal LoadAfterNotePrefabPath()
        {
            string path = PrefabPath + "NoteAfterNormal";
            GameObject prefab = Resources.Load(path) as GameObject;

            if (prefab == null)
            {
                Valdezo.Debug.Log.Error("error");
                return null;
            }
            return prefab.GetComponent<NoteAfterNormal>();
        }

        private NoteMesh LoadNoteMeshPrefabPath()
        {
            string path = PrefabPath + "NoteMesh";
            GameObject prefab = Resources.Load(path) as GameObject;

            if (prefab == null)
            {
                Valdezo.Debug.Log.Error("error");
                return null;
            }

            return prefab.GetComponent<NoteMesh>();
        }

        //-------------------------------------------------------------------
        // 再生処理
        public void ExecAwakeEnd()
        {
            // Needs the chart from InitializeNoteData for the first BPM and the launcher from
            // Initialize. Counts are zeroed before the pools are built last.
            NoteArrivalSecond_ = CalculateNoteArrivalSecond();
            NoteAdjustSecond_ = GetNoteAdjustSecondByNoteSpeed();

            UpdateNextNoteBPM();
            HeartLancher_.ExecuteStart();
            ResetActiveNoteNum();
            CreateNoteInstance();
        }

        protected float GetBaseArrivalSecond()
        {
            // The base arrival time comes from the same factory that built the chart.
            return NoteBatchInfomationListFactory.Instance_.GetArrivalSecond();
        }

        // 矢が画面に到達するまでの時間を計算する
        private float CalculateNoteArrivalSecond()
        {
            // Base plus (speed-based minus base) equals the subclass's speed-based arrival time.
            // With base 2.0 and speed 2.5, the adjust is 0.5 and the arrival is 2.5.
            float baseSec = GetBaseArrivalSecond();
            float speedSec = GetNoteAdjustSecondByNoteSpeed();
            return baseSec + speedSec;
        }

        private float GetNoteAdjustSecondByNoteSpeed()
        {
            return GetNoteArrivalSecondByNoteSpeed() - GetBaseArrivalSecond();
        }

        // 最初の音が鳴る
        public float CalculateFirstNoteStartTime()
        {
            // The first batch is indexed directly, so the chart must hold at least one batch. The
            // result is that batch's launch time: a start of 3.0 with an adjust of 0.5 gives 2.5.
            var batch = NoteBatchInfomationList_[0];
            if (batch == null)
            {
                Valdezo.Debug.Log.Error("error");
                return 0f;
            }
            float batchStartTime = batch.GetFloatStartTime();
            return batchStartTime - NoteAdjustSecond_;
        }

        public void ExecUpdate( float deltaTime )
        {
            // Each frame refreshes the BPM, advances notes already in flight, launches any batches
            // now due, then updates the launcher.
            UpdateNextNoteBPM();
            MoveActiveNote(deltaTime);
            LaunchNote();
            HeartLancher_.ExecuteUpdate(deltaTime);
        }

        // NEXT NOTE BPMの更新
        private void UpdateNextNoteBPM()
        {
            var nextBatch = GetNextNoteInfomation();
            if (nextBatch == null)
            {
                return;
            }

            List<NoteBatchInfomation.NoteInfomation> infoList = nextBatch.infomationList_;
            if (infoList == null || infoList.Count <= 0)
            {
                return;
            }

            int musicPlayButtonNum = 0;
            // Takes the BPM of the batch's first note. When no batch or note remains, the previous
            // value is kept.
            NextNoteBpm_ = infoList[musicPlayButtonNum].GetFloatBpm();
        }

        // 移動中の音符をの更新
        private void MoveActiveNote(float deltaTime)
        {
            for (int groupIndex = 0; groupIndex < flontNoteList_.Count; ++groupIndex)
            {
                for (int index = 0; index < flontNoteList_[groupIndex].Length; ++index)
                {
                    // IsInitialize() returning true marks an idle pooled instance, so only busy
                    // instances are advanced.
                    if (!flontNoteList_[groupIndex][index].IsInitialize())
                    {
                        flontNoteList_[groupIndex][index].ExecuteUpdate(deltaTime);
                    }
                }
            }
        }

        // 音符を消す
        public void ExecHide()
        {
            HeartLancher_.ChangeSpriteEnabled(false);
        }

        // 音符を表示する
        public void ExecShow()
        {
            HeartLancher_.ChangeSpriteEnabled(true);
        }

        // 音符（Item）を打ち出す
        private void LaunchNote()
        {
            if (IsAlreadyLaunchLastNoteGroup())
            {
                return;
            }

            var nextNoteBatch = GetNextNoteInfomation();
            if (nextNoteBatch == null)
            {
                return;
            }

            float batchStartTime = nextNoteBatch.GetFloatStartTime();
            // A batch launches NoteAdjustSecond_ before its start time. A start of 10.0 with an
            // adjust of 0.5 launches once in-game time reaches 9.5.
            float noteActivateTime = batchStartTime - NoteAdjustSecond_;
            float motionSec = inGameManager_.GetInGameSec();
            if (noteActivateTime <= motionSec)
            {
                var noteInfoList = nextNoteBatch.infomationList_;

                // NOTEの初期化数の計算
                int noteInfoCount = 0;
                // Notes flagged isResult_ are left out of this count and are also not launched.
                for (int i = 0; i < noteInfoList.Count; i++)
                {
                    var noteInfo = noteInfoList[i];
                    if (noteInfo.isResult_)
                    {
                        continue;
                    }
                    noteInfoCount++;
                }

                for (int i = 0; i < noteInfoList.Count; i++)
                {
                    var noteInfo = noteInfoList[i];
                    if (noteInfo.isResult_)
                    {
                        continue;
                    }

                    // How late the launch is: 0.02 when in-game time reads 9.52 against 9.5. The
                    // value is passed to Activate.
                    float errorTime = motionSec - noteActivateTime;
                    // A batch with two or more launchable notes marks each of them as
                    // synchronized.
                    bool isSynchronized = noteInfoCount >= 2;
                    NoteActivate(noteInfo, errorTime, isSynchronized);
                }

                //発射済みデータに
                NoteGroupIndex_++;

                // The recursive call launches every further batch already due in the same frame.
                // It stops at the first batch not yet due or at the end of the list. The index
                // advances even when a note found no free instance or was not a Girl button.
                LaunchNote();
            }
        }

        // NOTE の起動
        private void NoteActivate(NoteBatchInfomation.NoteInfomation noteInfo, float errorTime, bool isSynchronized)
        {
            if (noteInfo == null || ! CanLaunchNote( noteInfo.buttonType_ ) )
            {
                return;
            }

            // fireNoteType_ picks the pool: 0 for normal, 1 for long. The first idle instance
            // takes the note; if every instance is busy, this note is not launched.
            NoteFlontBase[] noteArray = flontNoteList_[(int)(noteInfo.fireNoteType_)];
            if (noteArray == null)
            {
                return;
            }
            for (int i = 0; i < noteArray.Length; ++i)
            {
                if (noteArray[i].IsInitialize())
                {
                    noteArray[i].Activate(noteInfo, errorTime, isSynchronized);
                    return;
                }
            }
        }

        /// <summary>
        /// Only buttons in the Girl category get launched notes or a Show state from upcoming
        /// batches.
        /// </summary>
        private bool CanLaunchNote( ButtonType buttonType )
        {
            ButtonCategory buttonCategory = ButtonManagerBase.GetButtonCategory(buttonType);
            return buttonCategory == ButtonCategory.Girl;
        }

        // タップが終了した時間の、音符の target_Øtime との差が小さい、音符を取得する
        public NoteFlontBase GetMoveEndTimeNearestZeroNote(ButtonType buttonType)
        {
            // Among busy normal and long notes on this button, returns the one with the smallest
            // |ArrivalSecond_ - GetMoveTapSecond()|. The first match seeds the search, ties keep
            // the earlier note, and null means no note is in flight on that button.
            NoteFlontBase targetButton = null;

            for (int groupIndex = 0; groupIndex < flontNoteList_.Count; ++groupIndex)
            {
                for (int index = 0; index < flontNoteList_[groupIndex].Length; ++index)
                {
                    if (flontNoteList_[groupIndex][index].IsInitialize())
                    {
                        continue;
                    }

                    if (flontNoteList_[groupIndex][index].TargetButton_.ButtonType_ != buttonType)
                    {
                        continue;
                    }

                    // Uses UnityEngine.Object's bool conversion, which is true while nothing has
                    // been chosen yet.
                    if (!targetButton)
                    {
                        targetButton = flontNoteList_[groupIndex][index];
                        continue;
                    }

                    float arriveTime = flontNoteList_[groupIndex][index].ArrivalSecond_;
                    float tapTime = flontNoteList_[groupIndex][index].GetMoveTapSecond();
                    float subtractTime = Mathf.Abs(arriveTime - tapTime);

                    float nearestArriveTime = targetButton.ArrivalSecond_;
                    float nearestTapTime = targetButton.GetMoveTapSecond();
                    float nearestSubtractTime = Mathf.Abs(nearestArriveTime - nearestTapTime);

                    if (nearestSubtractTime > subtractTime)
                    {
                        targetButton = flontNoteList_[groupIndex][index];
                    }
                }
            }

            return targetButton;
        }

        // NoteMeshの空きチェック
        public NoteMesh GetInitializeNoteMesh()
        {
            // Returns the first idle mesh, or null when all are in use.
            for (int i = 0; i < NoteMeshArray_.Length; ++i)
            {
                if (NoteMeshArray_[i].IsInitialize())
                {
                    return NoteMeshArray_[i];
                }
            }
            return null;
        }

        // NoteAfterBaseの空きチェック
        public NoteAfterBase GetInitializeNoteAfter()
        {
            // Returns the first idle after-note, or null when all are in use.
            for (int i = 0; i < NoteAfterArray_.Length; ++i)
            {
                if (NoteAfterArray_[i].IsInitialize())
                {
                    return NoteAfterArray_[i];
                }
            }
            return null;
        }

        //-------------------------------------------------------------------
        // 通知処理
        public void CreateFadeList( List<GirlButton.FadeState> fadeStateList )
        {
            // Order matters: every button is reset to Hide first, so the later steps can only
            // switch entries to Show.
            InitializeFadeList(fadeStateList);
            CreateFadeListBySecond(fadeStateList);
            CreateFateListByActiveNote(fadeStateList);
        }

        private void InitializeFadeList(List<GirlButton.FadeState> fadeStateList)
        {
            for (int i = 0; i < fadeStateList.Count; ++i)
            {
                fadeStateList[i] = GirlButton.FadeState.Hide;
            }
        }

        private void CreateFadeListBySecond(List<GirlButton.FadeState> fadeStateList)
        {
            if (IsAlreadyLaunchLastNoteGroup())
            {
                return;
            }

            // The window ends at now + arrival time + fade round trip. With now at 10.0 and an
            // arrival of 2.5, it ends at about 12.667.
            float lookAheadTime = CalculateLookAheadTime();

            // 始まっているが、終わっていないNoteの取得
            for (int noteGroupIndex = NoteGroupIndex_; noteGroupIndex < NoteBatchInfomationList_.Count; ++noteGroupIndex)
            {
                for (int noteInfoIndex = 0; noteInfoIndex < NoteBatchInfomationList_[noteGroupIndex].infomationList_.Count; ++noteInfoIndex)
                {
                    // Scanning stops at the first batch whose end time lies past the window, so
                    // batches after it are not checked.
                    float finishTime = NoteBatchInfomationList_[noteGroupIndex].endTime_;
                    if (lookAheadTime < finishTime)
                    {
                        return;
                    }

                    if (NoteBatchInfomationList_[noteGroupIndex].infomationList_[noteInfoIndex].isResult_)
                    {
                        continue;
                    }

                    ButtonType type = NoteBatchInfomationList_[noteGroupIndex].infomationList_[noteInfoIndex].buttonType_;

                    ButtonCategory buttonCategory = ButtonManagerBase.GetButtonCategory(type);
                    if (buttonCategory != ButtonCategory.Girl)
                    {
                        continue;
                    }
                    // The fade list is indexed by (int)ButtonType, the same as activeNoteNumList_.
                    fadeStateList[(int)type] = GirlButton.FadeState.Show;
                }
            }
        }

        private float CalculateLookAheadTime()
        {
            // 現在時間 + 矢が画面に到達するまでの時間 + フェード往復時間
            return inGameManager_.GetInGameSec() + NoteArrivalSecond_  + FadeAnimRoundTripSecond;
        }

        private void CreateFateListByActiveNote(List<GirlButton.FadeState> fadeStateList)
        {
            // 画面上にある音符を取得
            for (int i = 0; i < fadeStateList.Count; ++i)
            {
                if (fadeStateList[i] == GirlButton.FadeState.Show)
                {
                    continue;
                }

                // Any button with at least one note counted on screen is shown, even if no
                // upcoming batch needs it.
                if (activeNoteNumList_[i] <= 0)
                {
                    continue;
                }

                fadeStateList[i] = GirlButton.FadeState.Show;
            }
        }

        private bool IsAlreadyLaunchLastNoteGroup()
        {
            // A missing chart counts as finished, so launching, look-ahead and
            // GetNextNoteInfomation do nothing.
            if ( NoteBatchInfomationList_ == null)
            {
                Valdezo.Debug.Log.Error("error");
                return true;
            }
            // True once NoteGroupIndex_ has moved past the last batch.
            return NoteBatchInfomationList_.Count <= NoteGroupIndex_;
        }

        //-------------------------------------------------------------------
        // リセット処理

        // すべての音符オブジェクトを非アクティブにする
        public void DeactivateAllNote()
        {
            // Clears every busy pooled object and zeroes the per-button counts, so nothing stays
            // shown through CreateFateListByActiveNote.
            DeactivateAllFrontNote();
            DeactivateAllAfterNote();
            DeactivateAllNoteMesh();
            ResetActiveNoteNum();
        }

        private void DeactivateAllFrontNote()
        {
            for (int groupIndex = 0; groupIndex < flontNoteList_.Count; ++groupIndex)
            {
                for (int index = 0; index < flontNoteList_[groupIndex].Length; ++index)
                {
                    if (!flontNoteList_[groupIndex][index].IsInitialize())
                    {
                        flontNoteList_[groupIndex][index].Deactivate(false);
                    }
                }
            }
        }

        private void DeactivateAllAfterNote()
        {
            for (int i = 0; i < NoteAfterArray_.Length; ++i)
            {
                if (!NoteAfterArray_[i].IsInitialize())
                {
                    NoteAfterArray_[i].Deactivate();
                }
            }
        }

        private void DeactivateAllNoteMesh()
        {
            for (int i = 0; i < NoteMeshArray_.Length; ++i)
            {
                if (!NoteMeshArray_[i].IsInitialize())
                {
                    NoteMeshArray_[i].Deactivate();
                }
            }
        }

        /// <summary>
        /// Counts are kept per button. Each increase needs a matching DecreaseActiveNoteNum, or
        /// CreateFadeList keeps that button shown.
        /// </summary>
        public void IncreaseActiveNoteNum( ButtonType targetButtonType )
        {
            ++activeNoteNumList_[(int)targetButtonType];
        }

        public void DecreaseActiveNoteNum( ButtonType targetButtonType )
        {
            --activeNoteNumList_[(int)targetButtonType];
        }

        private void ResetActiveNoteNum()
        {
            for (int i = 0; i < activeNoteNumList_.Count; ++i)
            {
                activeNoteNumList_[i] = 0;
            }
        }

        // ノーツグループインデックスの初期化
        public void RefreshNoteGroupIndex()
        {
            int index = 0;
            float motionSecond = inGameManager_.GetMotionSec();

            for (; index < NoteBatchInfomationList_.Count; ++index)
            {
                float startTime = NoteBatchInfomationList_[index].GetFloatStartTime();
                if (motionSecond > startTime)
                {
                    break;
                }

                if (index == 0 && motionSecond <= startTime)
                {
                    break;
                }
            }

            NoteGroupIndex_ = index;
        }

        // 次に発火する音符インフォメーションの取得
        public NoteBatchInfomation GetNextNoteInfomation()
        {
            if (IsAlreadyLaunchLastNoteGroup())
            {
                return null;
            }
            // The batch that fires next, or null after the last one.
            return NoteBatchInfomationList_[NoteGroupIndex_];
        }

        //---------------------------------------------------
        // ゲーム管理者が利用するメソッド

        public Texture GetLongNoteMeshTexture()
        {
            return longNoteTexture;
        }

        public Sprite GetNoteSprite(string key)
        {
            Sprite value = null;
            // Returns null for an unknown key. LoadResources must have built the dictionary first.
            noteSpriteDic_.TryGetValue(key, out value);
            return value;
        }

        // NoteGroup配下の音符情報の検索
        public NoteBatchInfomation.NoteInfomation FindNoteInfo(int index)
        {
            // A linear search by the 1-based index from SetIndexInNoteData. Returns null when no
            // note has that index.
            foreach (NoteBatchInfomation noteBatchInfomation in NoteBatchInfomationList_)
            {
                if (noteBatchInfomation == null)
                {
                    continue;
                }
                foreach (NoteBatchInfomation.NoteInfomation noteInfomation in noteBatchInfomation.infomationList_)
                {
                    if (noteInfomation.index_ == index)
                    {
                        return noteInfomation;
                    }
                }
            }

            return null;
        }
    }
}
