/*
 * Plays a music video scene in which a dance stage and a music track run on one internal clock,
 * showing timed lyrics and allowing a pause popup. Start loads the master data, lyrics, stage
 * resources and sound in sequence, then computes which of sound or motion starts first and runs
 * the opening animation before switching to Play. Each frame in Play, Update advances
 * internalSec_, starts sound and motion once their start seconds are reached, updates the lyric
 * label and checks for the end of the track. Pause, the popup's Resume and FinishMusicVideo move
 * the State_ machine between play, pause, popup and end. OnDestroy undoes the shared manager
 * changes Start made.
 */
using DG.Tweening;
using System.Collections.Generic;
using UnityEngine;
using Valdezo.Data;
using TalsaRa;
using Valdezo.Common;
using Valdezo.Game.NoteData;
using Valdezo.Scene.CommonUI;
using Valdezo.Utility;
using Valdezo.ModelAssetBundleLoader.InGame;
using Valdezo.Scene.DanceScene.StageObject;
using Valdezo.Scene.InGame;
using Valdezo.TapEffect;

namespace Valdezo.Scene.MusicVideo {
    /// <summary>
    /// ミュージックビデオシーンのコントローラー
    /// </summary>
    public class MusicVideoController : MonoBehaviour {

        /// <summary>
        /// ミュージックビデオ終了処理モード
        /// </summary>
        public enum FinishMode {
          /// <summary>
          /// The numeric value is sent as PauseFlag in the end request, so Finish goes as 0 and
          /// Retire as 1.
          /// </summary>
          Finish = 0, // 終了
          Retire, // リタイア
        }

        /// <summary>
        /// スクリーンショットステート
        /// </summary>
        public enum ScreenShot {
          None = 0, // なし
          Wait, // 待機中
        }

        /// <summary>
        /// 開始モード
        /// </summary>
        public enum StartMode {
          /// <summary>
          /// Whichever mode is chosen starts at internal second 0, and the other one is delayed by
          /// CalculateStartSecond.
          /// </summary>
          Sound = 0, // サウンド開始
          Motion, // モーション開始
        }

        /// <summary>
        /// コントローラーステート
        /// </summary>
        public enum State {
          /// <summary>
          /// Update only acts in Play, Pause and ScreenShot; in every other state it does nothing
          /// each frame.
          /// </summary>
          None = 0, // なし
          Init, // 初期化中
          Play, // 再生中
          Pause, // 一時停止中
          PopUp, // ポーズポップアップ表示中
          ScreenShot, // 画面キャプチャ中
          End, // 終了処理中
          Finish, // 終了
        }

        /// <summary>
        /// 内部秒数
        /// </summary>
        private float internalSec_ = 0.0f;

        /// <summary>
        /// 内部秒数による処理に使用する同期クラス
        /// </summary>
        private Synchronizer synchronizer_ = new Synchronizer();

        /// <summary>
        /// 歌詞情報リンクリスト
        /// </summary>
        private LinkedList<LyricsList> lyricsLinkedList_ = null;

        /// <summary>
        /// ミュージック再生オブジェクト
        /// </summary>
        [SerializeField]
        private MusicPlayer musicPlayer_ = null;

        /// <summary>
        /// ステージ管理オブジェクト
        /// </summary>
        [SerializeField]
        private StageManager stageManager_ = null;

        /// <summary>
        /// 開始演出コントローラー
        /// </summary>
        [SerializeField]
        private StartAnimController videoStartAnimation_;

        /// <summary>
        /// ポーズポップアップ
        /// </summary>
        [SerializeField]
        private MusicVideoPausePopUp popup_ = null;

        /// <summary>
        /// 黒塗り背景
        /// </summary>
        [SerializeField]
        private UISprite blackFill_ = null;

        /// <summary>
        /// 歌詞ラベル
        /// </summary>
        [SerializeField]
        private UILabel lyricsLabel_ = null;

        /// <summary>
        /// Animatorパラメータ更新用カラー変更アニメーター
        /// </summary>
        [SerializeField]
        private Animator renderTextureColorChangeAnimator_ = null;

        /// <summary>
        /// 現在実行中のノードオブジェクト
        /// </summary>
        private LinkedListNode<LyricsList> currentNode_ = null;

        /// <summary>
        /// ネイティブプラグイン
        /// </summary>
        private AndroidJavaObject ingameNotifyPlugin_ = null;

        /// <summary>
        /// 開始演出の秒数取得用クリップ：黒塗り解除からチャットバブル背景まで
        /// </summary>
        [SerializeField]
        private AnimationClip sequence2AnimationClip_ = null;

        /// <summary>
        /// UIRoot
        /// </summary>
        [SerializeField]
        private UIRoot uiRoot_ = null;

        /// <summary>
        /// ステート
        /// </summary>
        public MusicVideoController.State State_ { get; private set; }

        /// <summary>
        /// 歌詞情報が存在するか
        /// </summary>
        public bool HasLyrics_ { get; private set; }

        /// <summary>
        /// 開始モード
        /// </summary>
        public StartMode StartMode_ { get; set; }

        /// <summary>
        /// モーションが開始しているかどうか
        /// </summary>
        public bool IsMotionStarted_ { get; private set; }

        /// <summary>
        /// 音楽が開始しているかどうか
        /// </summary>
        public bool IsSoundStarted_ { get; private set; }

        /// <summary>
        /// モーションを開始する秒数
        /// </summary>
        public float MotionStartSecond_ { get; private set; }

        /// <summary>
        /// 音楽を開始する秒数
        /// </summary>
        public float SoundStartSecond_ { get; private set; }

        /// <summary>
        /// マスターミュージック
        /// </summary>
        public MasterMusic MasterMusic_ { get; private set; }

        /// <summary>
        /// マスターミュージックプロフィール
        /// </summary>
        public MasterMusicProfile MasterMusicProfile_ { get; private set; }

        /// <summary>
        /// スクリーンショットステート
        /// </summary>
        public ScreenShot ScreenShot_ { get; private set; }

        /// <summary>
        /// ネイティブからのポーズ通知
        /// </summary>
        public void NativeReceiveMessage_InGamePause()
        {
          // Pause ignores this call unless the state is Play, so a notice during loading, the
          // popup or the end does nothing.
          this.Pause();
        }

        /// <summary>
        /// 破棄
        /// </summary>
        private void OnDestroy()
        {
          // BGM・SE停止
          MainSoundManager.Instance_.ClearPlayingStatus();
          MainSoundManager.Instance_.EndOfInGameSound();

          //
          // シーン特有のデータ片付け
          //

          DataManager.InGamePrepareData.Initialize();
          DataManager.PrepareMusicVideoData.ResetAllData();

          NoteDataFileManager.SelectedString = null;
          // Start replaced this shared static with the video's resource id, and here it is set
          // back to 1.
          StageManager.music_resource_id_ = 1;

          // タップエフェクト
          TapEffectLayerManager.Instance.Enable();

          // 背景カメラ有効化
          CommonUIManager.Instance_.BackgroundCamera_.enabled = true;

          // 背景有効化
          CommonUIManager.Instance_.Background_.Activate();
          CommonUIManager.Instance_.Background_.ClearTheID();

          // ネイティブプラグイン解放
          this.ReleaseNativePlugin();

          // テクスチャキャッシャークリア
          TextureCacher.AseetBundleAllClear();
        }

        /// <summary>
        /// アプリケーション一時停止
        /// </summary>
        private void OnApplicationPause(bool isForground)
        {
          // Pause is called for both values of the flag, and Pause itself ignores the call unless
          // the state is Play.
          Pause();
        }

        /// <summary>
        /// 起動時処理
        /// </summary>
        private void Awake()
        {
          // Awake runs before Start, so the screen stays covered in black during loading until
          // PlayOPAnimation fades the overlay.
          this.blackFill_.color = Color.black;
          this.blackFill_.gameObject.SetActive(true);
        }

        /// <summary>
        /// 開始処理
        /// </summary>
        private System.Collections.IEnumerator Start()
        {
          // ステートを更新
          this.State_ = State.Init;

          // ロード中画面開始
          CommonUIManager.Instance_.Spinner_.Active();

          // 背景カメラ無効化
          CommonUIManager.Instance_.BackgroundCamera_.enabled = false;

          // 背景無効化
          CommonUIManager.Instance_.Background_.Deactivate();

          // タップエフェクト
          TapEffectLayerManager.Instance.Disable();

          // スコアで鳴った音が止まらないように
          MainSoundManager.Instance_.NotPauseCancelForceStopAll();

          // ネイティブプラグインセットアップ
          this.SetUpNativePlugin();

          // 稼働に必要なデータ準備
          this.FindMasterData();
          // FindMasterData must run before everything below: the resource id, the start-second
          // calculation and the popup all read MasterMusic_ or MasterMusicProfile_.
          this.CreateLyrics();

          // ミュージックビデオは専用のモーションが格納されたバンドルを参照する
          StageManager.music_resource_id_ = this.MasterMusic_.Music_recouce_id;

          // リソース情報
          this.stageManager_.Initialize(this.renderTextureColorChangeAnimator_);

          // リソース読み込み
          yield return this.StartCoroutine(this.stageManager_.LoadInGameResources(2, ModelAssetBundleLoader.LoadResourceTypeConst.GetMVModeResourceTypeList()));

          // ミュージックプレイセットアップ
          yield return this.StartCoroutine(this.musicPlayer_.Initialize(this.GetMainSoundCueName()));

          // ミュージック・モーション開始位置を特定
          this.CalculateStartSecond();

          // ポップアップセットアップ
          yield return this.StartCoroutine(this.popup_.Initialize(this));

          // ガベージコレクション
          System.GC.Collect();
          // Yields every frame until the unload of unused assets finishes, so the video starts
          // only after the memory from loading is released.
          AsyncOperation sync = Resources.UnloadUnusedAssets();
          while (!sync.isDone) {
            yield return null;
          }

          // ロード中画面終了
          CommonUIManager.Instance_.Spinner_.Deactive();

          // Hides the common UI for the duration of the video, and FinishMusicVideo activates it
          // again before the end request.
          CommonUIManager.Instance_.gameObject.SetActive(false);

          // Overwrites the joined lyric text and black colour that CreateLyrics set, so the label
          // starts empty and is filled frame by frame in ExecutePlayState.
          this.lyricsLabel_.text = string.Empty;
          this.lyricsLabel_.color = Color.white;


          // State_ stays Init until the opening animation ends, so until then Update does nothing
          // and Pause ignores taps and pause notices.
          yield return this.StartCoroutine(this.PlayOPAnimation());

          // ステートを更新
          this.State_ = State.Play;
        }

        /// <summary>
        /// 稼働
        /// </summary>
        private void Update()
        {
          // PopUp, End and Finish have no branch, so time stops advancing and taps are ignored
          // while the popup is open or the video is ending.
          switch (this.State_) {
            case State.Play:
              this.ExecutePlayState();
              break;
            case State.Pause:
              this.ExecutePauseState();
              break;
            case State.ScreenShot:
              this.ExecuteScreenShotState();
              break;
          }
        }

        /// <summary>
        /// ネイティブプラグインセットアップ
        /// </summary>
        private void SetUpNativePlugin()
        {
          // Created in Start and released in OnDestroy through ReleaseNativePlugin.
          this.ingameNotifyPlugin_ = new AndroidJavaObject("jp.co.peltalin.valdezo.InGameNotifyPlugin");
          this.ingameNotifyPlugin_?.Call("initializeIngameNotify");
        }

        /// <summary>
        /// ネイティブプラグイン解放
        /// </summary>
        private void ReleaseNativePlugin()
        {
          // The null-conditional calls make a second release, after the field is cleared, do
          // nothing.
          this.ingameNotifyPlugin_?.Call("finalizeIngameNotify");
          this.ingameNotifyPlugin_?.Dispose();
          this.ingameNotifyPlugin_ = null;
        }

        /// <summary>
        /// メイン音のキュー名取得
        /// </summary>
        private string GetMainSoundCueName()
        {
          int musicId = DataManager.InGamePrepareData.MusicId_;
          int difficulty = DataManager.InGamePrepareData.Difficulty_;
          string path = MusicScoreUtility.GetMusicScoreFilePath(musicId, difficulty);
          // An empty or null score path throws here, which stops the Start coroutine before any
          // sound is set up.
          if (string.IsNullOrEmpty(path)) throw new System.NullReferenceException();

          // バッチファイル作成
          Valdezo.Scene.GameScene.NoteData.NoteBatchInfomationListFactory.NoteBatchInfomationListFactory.Instance_.CreateNoteBatchInfomationList(path);
          // The batch list must be built from the score file first, because the main BGM name is
          // read from it and used as the cue for musicPlayer_.
          return Valdezo.Scene.GameScene.NoteData.NoteBatchInfomationListFactory.NoteBatchInfomationListFactory.Instance_.GetMainBgmName();
        }
        /// <summary>
        /// 歌詞情報生成
        /// </summary>
        private void CreateLyrics()
        {
          // 歌詞情報の取得
          List<LyricsList> lyricsInfo = DataManager.ResponseMusicVideoStart.LyricsList;

          // With no lyrics, lyricsLinkedList_ stays null and GetCurrentLyricsRecursive returns an
          // empty string on every call.
          if (lyricsInfo == null || lyricsInfo.Count <= 0) {
            this.HasLyrics_ = false;
            return;
          }
          this.HasLyrics_ = true;

          // 歌詞情報の連結リスト生成
          this.lyricsLinkedList_ = this.CreateLylicsLinkedList();
          if (this.lyricsLinkedList_ != null) {
            // Lyric lookup starts from the node with the earliest start time and only moves
            // forward from here.
            this.currentNode_ = this.lyricsLinkedList_.First;
          }

          this.lyricsLabel_.color = Color.black;

          System.Text.StringBuilder builder = new System.Text.StringBuilder();
          foreach (LyricsList lyrics in this.lyricsLinkedList_)
          {
            builder.Append(lyrics.Lyrics);
          }

          this.lyricsLabel_.text = builder.ToString();

          // 歌詞情報破棄
          DataManager.ResponseMusicVideoStart.LyricsList.Clear();
          // The linked list holds its own references to the entries, so clearing and dropping the
          // response list leaves lyricsLinkedList_ intact.
          DataManager.ResponseMusicVideoStart.LyricsList = null;
        }

        /// <summary>
        /// APIリクエスト送信：ミュージックビデオ終了
        /// </summary>
        private System.Collections.IEnumerator CallMusicVideoEnd(FinishMode mode)
        {
          // プレデータ
          InGamePrepareData data = DataManager.InGamePrepareData;

          // リクエスト内容を作成
          RequestMusicVideoEnd req = new RequestMusicVideoEnd();
          req.MusicId = data.MusicId_;
          req.Difficulty = data.Difficulty_;
          req.PlayType = (int)data.PlayType_;
          req.PlayId = InGameUtility.GetRequestPlayId(data);
          req.PlayerAvatarId = data.PlayerAvatarId_;
          req.HeadPlayerCostumeId = data.DeckInfo_.HeadPlayerCostumeId;
          req.BodyPlayerCostumeId = data.DeckInfo_.BodyPlayerCostumeId;
          req.FootPlayerCostumeId = data.DeckInfo_.FootPlayerCostumeId;
          // Finish is sent as 0 and Retire as 1.
          req.PauseFlag = (int)mode;

          // API呼び出し
          DataManager.ResponseMusicVideoEnd = null;
          // The response is set to null before the call, so the loop below waits for this call's
          // own response; it yields each frame until the client reports done and a response is
          // stored.
          ApiManager.Instance.MusicVideoEnd(req, null);

          // APIが返答するまで待機
          while (!Network.ValdezoHttpClientManager.Instance.IsDone || DataManager.ResponseMusicVideoEnd == null) {
            yield return null;
          }
        }

        /// <summary>
        /// 開始時のアニメーションを再生する
        /// </summary>
        private System.Collections.IEnumerator PlayOPAnimation()
        {
          // 開始演出
          yield return this.StartCoroutine(this.videoStartAnimation_.Initialize(this.MasterMusic_.Music_recouce_id, this.MasterMusicProfile_));
          // Fades the black overlay from its current alpha, 1 after Awake, down to 0 over one
          // second.
          yield return DOTween.To(() => { return this.blackFill_.alpha; }, (float x) => { this.blackFill_.alpha = x; }, 0.0f, 1.0f).WaitForCompletion();

          // 黒塗りアウト
          this.blackFill_.gameObject.SetActive(false);

          // プレビューモーション
          this.stageManager_.PlayStagePreviewMotion();

          // 開始演出開始
          bool isEndSequence1 = false;
          // The callback only sets a flag, and the loop polls it once per frame until the first
          // sequence reports completion.
          this.videoStartAnimation_.PlaySequence1(() => { isEndSequence1 = true; });
          while (isEndSequence1 == false) {
            yield return null;
          }

          // チャットバブルあたりまで待つ
          yield return new WaitForSeconds(this.sequence2AnimationClip_.length);

          // フェードイン
          this.blackFill_.gameObject.SetActive(true);
          // Brings the overlay back to alpha 1 over one second, so the start animation is
          // destroyed and the preview stopped while the screen is black.
          yield return DOTween.To(() => { return this.blackFill_.alpha; }, (float x) => { this.blackFill_.alpha = x; }, 1.0f, 1.0f).WaitForCompletion();

          // 演出オブジェクトを破棄
          Destroy(this.videoStartAnimation_.gameObject);

          // プレビューモーション終了
          this.stageManager_.StopPreview();

          // フェードアウト
          yield return DOTween.To(() => { return this.blackFill_.alpha; }, (float x) => { this.blackFill_.alpha = x; }, 0.0f, 1.0f).WaitForCompletion();
          // After this final fade the overlay is inactive, and Start then sets the state to Play.
          this.blackFill_.gameObject.SetActive(false);
        }

        /// <summary>
        /// 稼働ステート時処理
        /// </summary>
        private void ExecutePlayState()
        {
          // デルタタイム取得
          float deltaTime = this.GetDeltaTime();

          // 内部秒数を進める
          this.internalSec_ += deltaTime;

          // Both run every frame, but each acts only once, on the first frame internalSec_ reaches
          // its start second.
          this.StartSound();
          this.StartMotion();

          // Animator parameters are only advanced once the dance motion has started.
          if (this.IsMotionStarted_) {
            this.stageManager_.ExecuteAnimatorParameterUpdate(deltaTime);
          }

          

          // The preference is read every frame, so a change made with the popup's lyric button
          // shows as soon as play resumes.
          if (this.HasLyrics_ && DataManager.UserPreference.IsShowLyrics) {
            this.lyricsLabel_.text =  this.GetCurrentLyricsRecursive();
          } else {
            this.lyricsLabel_.text = string.Empty;
          }

          // Any tap or click during play pauses sound and motion.
          if (Input.GetMouseButtonDown(0)) {
            Pause();
          }

          // FinishMusicVideo sets the state to End at once, so this check runs on only one frame
          // and the finish coroutine starts once.
          if (this.musicPlayer_.TotalSec_ <= this.GetSoundSecond()) {
            this.StartCoroutine(this.FinishMusicVideo(FinishMode.Finish));
          }
        }

        /// <summary>
        /// デルタタイム取得
        /// 外部からの停止要因による同期ズレに注意
        /// </summary>
        private float GetDeltaTime()
        {
          // 同期が完了しているなら直接依存
          if (this.synchronizer_.IsSyncComplete()) {
            // Once the synchronizer reports completion, internal time follows the normal frame
            // time.
            return Time.deltaTime;
          }

          // 再生していないなら直接依存
          if (this.musicPlayer_.IsPlaying() == false) {
            // While sync is pending and the music is not yet playing, internal time does not
            // advance.
            return 0.0f;
          }

          // 遅延時間取得
          float delay = this.synchronizer_.CalculateLatency((int)this.musicPlayer_.GetNumPlayedSamplesTime()) * 0.001f;

          // モーションの同期即時処理
          if (this.synchronizer_.IsSyncMotion()) {
            // The motion is moved to the current motion second plus the measured delay, so it
            // lines up with the sound when the clock jumps.
            this.stageManager_.ResumeAnimator(this.GetMotionSecond() + delay, false);
          }

          // 同期初期化
          this.synchronizer_.Initialize();
          // The measured delay, converted from milliseconds to seconds, becomes this frame's
          // delta; a latency of 120 ms advances internalSec_ by 0.12 instead of the frame time.
          return delay;
        }

        /// <summary>
        /// 音楽を開始する
        /// </summary>
        private void StartSound()
        {
          if (this.IsSoundStarted_ || this.internalSec_ < this.SoundStartSecond_) {
            return;
          }
          this.IsSoundStarted_ = true;

          // The position is truncated to whole milliseconds here, while ResumePlaying rounds it.
          int milliSec = (int)this.GetSoundMilliSecond();
          this.musicPlayer_.PlayMusic(milliSec, false);
          // The synchronizer is told the start position and whether motion is already running,
          // which GetDeltaTime uses on later frames.
          this.synchronizer_.Sync(milliSec, this.IsMotionStarted_);
        }

        /// <summary>
        /// モーションを開始する
        /// </summary>
        private void StartMotion()
        {
          if (this.IsMotionStarted_ || this.internalSec_ < this.MotionStartSecond_) {
            return;
          }
          this.IsMotionStarted_ = true;
          this.stageManager_.PlayDanceAnimation();
        }

        /// <summary>
        /// 現在の歌詞情報を探します(再帰)
        /// </summary>
        private string GetCurrentLyricsRecursive()
        {
          // Returns empty when there are no lyrics or when every node has already been passed.
          if (this.lyricsLinkedList_ == null || this.lyricsLinkedList_.Count <= 0 || this.currentNode_ == null) {
            return string.Empty;
          }

          LyricsList lyricsInfo = this.currentNode_.Value;
          if (lyricsInfo == null) {
            return string.Empty;
          }

          // ノード情報取得終了時点がが現在時点を過ぎているかどうか
          if (lyricsInfo.EndTime <= this.GetSoundMilliSecond()) {
            // When the current lyric has ended, the node advances and the lookup repeats, so
            // several expired lyrics are skipped in one call; past the last node, currentNode_
            // becomes null.
            this.currentNode_ = this.currentNode_.Next;
            return this.GetCurrentLyricsRecursive();

          // 再生時点でなければ空文字を返す
          } else if (lyricsInfo.StartTime <= this.GetSoundMilliSecond()) {
            // For a node spanning 3500 to 5000 ms, a sound time of 3200 gives an empty string,
            // 3600 gives this lyric, and 5000 moves on to the next node.
            return lyricsInfo.Lyrics;
          }
          return string.Empty;
        }

        /// <summary>
        /// マスター情報検索
        /// </summary>
        private void FindMasterData()
        {
          int musicId = DataManager.InGamePrepareData.MusicId_;
          // Both lookups use the music id taken from the prepared in-game data.
          this.MasterMusic_ = FindData.GetMasterMusic(musicId);
          this.MasterMusicProfile_ = FindData.GetMasterMusicProfile(musicId);
        }

        /// <summary>
        /// 歌詞情報連結リスト生成
        /// </summary>
        private LinkedList<LyricsList> CreateLylicsLinkedList()
        {
          List<LyricsList> lyricsInfo = DataManager.ResponseMusicVideoStart.LyricsList;
          // The response list is sorted in place by ascending StartTime before the linked list is
          // built from it.
          lyricsInfo.Sort((x , y) => { return x.StartTime - y.StartTime; });
          return new LinkedList<LyricsList>(lyricsInfo);
        }

        /// <summary>
        /// ミュージック・モーション開始位置を特定
        /// </summary>
        private void CalculateStartSecond()
        {
          // ミュージック遅延秒数
          float soundLatencySec = this.musicPlayer_.LatencySec_;

          // モーションのウェイト秒数
          float motionWaitSec = this.GetSoundWaitSecondByMotion();

          // サウンドウェイト > モーションウェイト → サウンドを優先し、モーションの開始秒数を遅らせる
          // サウンドウェイト < モーションウェイト → モーションを優先し、サウンドの開始秒数を遅らせる
          if (motionWaitSec - soundLatencySec > 0f) {
            // With a latency of 0.2 s and a motion wait of 1.5 s, motion starts at 0 and sound at
            // 1.3 s.
            this.StartMode_ = StartMode.Motion;
            this.MotionStartSecond_ = 0f;
            this.SoundStartSecond_ = motionWaitSec - soundLatencySec;
          } else {
            // With a latency of 0.5 s and a motion wait of 0.3 s, sound starts at 0 and motion at
            // 0.2 s; when the two values are equal, both start at 0 in Sound mode.
            this.StartMode_ = StartMode.Sound;
            this.SoundStartSecond_ = 0f;
            this.MotionStartSecond_ = soundLatencySec - motionWaitSec;
          }
        }

        /// <summary>
        /// ポーズステート時処理
        /// </summary>
        private void ExecutePauseState()
        {
          // A tap in the paused state opens the popup, and the PopUp state has no Update branch,
          // so further taps are ignored until the popup closes.
          if (Input.GetMouseButtonDown(0))
          {
            this.State_ = State.PopUp;
            this.StartCoroutine(popup_.OpenPopup());
          }
        }

        /// <summary>
        /// スクリーンショットステート時処理
        /// </summary>
        private void ExecuteScreenShotState()
        {
          // The controller stays in ScreenShot until ScreenShot_ returns to None, and then Resume
          // takes the normal path back to Play.
          if (this.ScreenShot_ == MusicVideoController.ScreenShot.None) {
            this.Resume();
          }
        }

        /// <summary>
        /// ミュージックビデオが開始してから経過した秒数取得
        /// </summary>
        public float GetMusicVideoSecond()
        {
          // Clamps to 0 so callers never see a negative elapsed time.
          return this.internalSec_ < 0.0f ? 0.0f : this.internalSec_;
        }

        /// <summary>
        /// サウンドが開始してから経過した秒数取得
        /// </summary>
        public float GetSoundSecond()
        {
          if (this.StartMode_ == MusicVideoController.StartMode.Sound) {
            // In Sound mode SoundStartSecond_ is 0, so the internal clock is the sound time.
            return this.internalSec_;
          }
          float sec = this.internalSec_ - this.SoundStartSecond_;
          // With a sound start of 1.3 s, an internal time of 1.0 gives 0 and 2.0 gives 0.7.
          return sec < 0 ? 0.0f : sec;
        }

        /// <summary>
        /// サウンドが開始してから経過したミリ秒数取得
        /// </summary>
        public float GetSoundMilliSecond()
        {
          return this.GetSoundSecond() * 1000.0f;
        }

        /// <summary>
        /// モーションが開始してから経過した秒数取得
        /// </summary>
        public float GetMotionSecond()
        {
          if (this.StartMode_ == MusicVideoController.StartMode.Motion) {
            // In Motion mode MotionStartSecond_ is 0, so the internal clock is the motion time.
            return this.internalSec_;
          }
          float sec = this.internalSec_ - this.MotionStartSecond_;
          return sec < 0 ? 0.0f : sec;
        }

        /// <summary>
        /// モーションが開始してから経過したミリ秒数取得
        /// </summary>
        public float GetMotionMilliSecond()
        {
          return this.GetMotionSecond() * 1000.0f;
        }

        /// <summary>
        /// モーションのウェイト秒数からサウンドのウェイト秒数を返す
        /// </summary>
        /// <returns></returns>
        private float GetSoundWaitSecondByMotion()
        {
          // インゲーム情報から取得する
          int music_resource_id = this.MasterMusic_.Music_recouce_id;
          InGameInfomationContiner container = InGameInfomationContiner.Instance;
          // Divides the wait frame count by 30, so a wait of 45 gives 1.5 seconds.
          return (float)container.GetMusicInfomation(music_resource_id).waitFrame_ / 30;
        }

        /// <summary>
        /// 一時停止
        /// </summary>
        public void Pause()
        {
          // Only the Play state can be paused; in every other state the call does nothing.
          if (this.State_ != MusicVideoController.State.Play) {
            return;
          }

          this.State_ = State.Pause;

          // Only what has already started is stopped, so a pause before the delayed side starts
          // leaves that side untouched.
          if (this.IsSoundStarted_) {
            // ウェイトつきでミュージックを一時停止
            this.musicPlayer_.PauseMusic(true);
          }

          if (this.IsMotionStarted_) {
            // ダンスムービーを停止
            this.stageManager_.Stop();
          }
        }

        /// <summary>
        /// 復帰
        /// </summary>
        public void Resume()
        {
          if (this.ScreenShot_ == ScreenShot.Wait) {
            this.ResumeScreenShotWait();
          } else {
            this.ResumeScreenShotNone();
          }
        }

        /// <summary>
        /// 復帰: スクリーンショット待機用
        /// </summary>
        private void ResumeScreenShotWait()
        {
          this.State_ = State.ScreenShot;
        }

        /// <summary>
        /// 復帰: ポーズポップアップ表示用
        /// </summary>
        private void ResumeScreenShotNone()
        {
          // If neither sound nor motion has started, only the state changes, and StartSound or
          // StartMotion fire later as internalSec_ grows.
          this.State_ = State.Play;
          if (this.IsSoundStarted_) {
            this.ResumePlaying();
          } else if (this.IsMotionStarted_) {
            this.ResumePlayingMotionOnly();
          }
        }

        /// <summary>
        /// 再生再開
        /// </summary>
        private void ResumePlaying()
        {
          // The music restarts from the current sound position and the synchronizer is reset, so
          // GetDeltaTime measures latency again after the resume.
          int milliSec = Mathf.RoundToInt(this.GetSoundMilliSecond());
          this.musicPlayer_.PlayMusic(milliSec, false);

          this.synchronizer_.Sync(milliSec, this.IsMotionStarted_);
        }

        /// <summary>
        /// Used when motion is running but the delayed sound has not started, so no music is
        /// restarted.
        /// </summary>
        private void   ResumePlayingMotionOnly(){
          // Motionの再生再開
          stageManager_.ResumeAnimator(GetMotionSecond(), false);
        }

        /// <summary>
        /// ミュージックビデオ終了処理
        /// </summary>
        public System.Collections.IEnumerator FinishMusicVideo(FinishMode mode)
        {
          // Setting End first stops ExecutePlayState from running again and makes Pause ignore
          // further calls.
          this.State_ = State.End;

          // フェードアウト
          this.blackFill_.alpha = 0.0f;
          // The alpha is reset to 0 before activation, so the overlay fades from clear to black
          // over one second.
          this.blackFill_.gameObject.SetActive(true);
          yield return DOTween.To(() => { return this.blackFill_.alpha; }, (float x) => { this.blackFill_.alpha = x; }, 1.0f, 1.0f).WaitForCompletion();

          // 結果設定
          // この時点ではawakeで生成したオブジェクトがアクティブ化している（ここでアクティブ化しないとビルドすると結果設定エラーになる）
          CommonUIManager.Instance_.gameObject.SetActive(true);
          
          // API
          yield return StartCoroutine(this.CallMusicVideoEnd(mode));

          // The review trigger is set only for a normal finish when the video was entered from
          // MusicSelectRotate, never for a retire.
          if (mode == FinishMode.Finish) {
            if (DataManager.PrepareMusicVideoData.BeforeDisplay_ == GameManager.Displays.MusicSelectRotate) {
              // ミュージックビデオの終了後はmusic_idが404のレビュートリガーを参照する判定
              Review.ReviewRouteChecker.Instance.MusicTriggerId_ = 404;
            }
          }

          // 遷移
          GameManager.Instance_.FadeTransitionDisplay(DataManager.PrepareMusicVideoData.BeforeDisplay_, Color.black);
          // The state becomes Finish only after the end request has been answered and the
          // transition has been requested.
          this.State_ = State.Finish;

        }

        /// <summary>
        /// UIScreenサイズを取得する
        /// </summary>
        public Vector2 GetUIScreenSize()
        {
          Vector2 size = NGUITools.screenSize;
          float h = this.uiRoot_.manualHeight / size.y;
          float w = size.x * h;
          // Width is scaled by the ratio of the UI root's manual height to the screen height; a
          // 1280 by 720 screen with a manual height of 1080 gives 1920 by 1080.
          return new Vector2(w, this.uiRoot_.manualHeight);
        }
    }
}
