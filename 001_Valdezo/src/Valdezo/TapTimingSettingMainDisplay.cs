/*
 * Runs the tap timing measurement. After a delay and a short grow-in of the label, Update advances
 * a clock through 21 scripted beats at BPM 90. It plays hit sounds on each beat and countdown
 * voices 0.1 seconds ahead. For each of five judged taps, it records the time between the player's
 * tap near the note and that tap's judge beat. Sounds go through an Android Java sound pool
 * created in OnAwake, filled with five WAV files and released in OnDestroy. When the script ends,
 * the collected list goes to the scene manager and the display slides to the selecter display. The
 * close button pauses the clock and pending coroutines while a popup offers to resume or to leave.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using Valdezo.Const;
using Valdezo.Data;
using Valdezo.Scene.CommonUI;
using Valdezo.Utility;
using UnityEngine;

namespace Valdezo
{
    namespace Scene
    {
        namespace TapTimingSettingScene
        {
            /// <summary>
            /// タップ精度設定 Main画面
            /// </summary>
            public class TapTimingSettingMainDisplay : TapTimingDisplayBase
            {
                //========================== 変数宣言 ==========================
                protected override GameManager.Displays Displays_
                {//状態遷移本体の呼び出し( DisplayBase.Displaysを上書き)
                    get { return GameManager.Displays.TapTimingSettingMain; }
                }

                /// 閉じるボタン
                [SerializeField]
                private ButtonObject closeButton_;

                /// ノーツの基準位置( ara単位 : iPad 768 , 1024 || iPhone 480 , 320)
                [SerializeField]
                private GameObject noteCenterObject_ = null;

                /// ウィジットExpラベル
                [SerializeField]
                private UIWidget expLabelWidget_ = null;

                /// タップした際のエフェクト
                [SerializeField]
                private Animator tapEffectAnimater_ = null;

                /// <summary>
                /// Update advances only in Run, and only while isBlockUpdate_ is false.
                /// </summary>
                private TapTimingState state_ = TapTimingState.Wait; // 状態
                /// <summary>
                /// Seconds accumulated from Time.deltaTime. It stops while the cancel popup is
                /// open, so the whole beat schedule pauses with it.
                /// </summary>
                private float currentTime_ = 0f; // 現在の経過時間
                /// <summary>
                /// One-based. After beat n fires this becomes n + 1, so in
                /// GetTapDiffTimeFromJudgeBeat the index nextBeatCount - 2 is the last fired beat.
                /// </summary>
                private int nextBeatCount_ = 1;  // 次のBeatカウントを格納
                private int voiceProcessNextBeatCount_ = 1;  // ビート音を処理する用のBeatカウントを格納
                /// <summary>
                /// The tap number already recorded. Further taps in the same window are ignored, so
                /// each tap number adds at most one timing.
                /// </summary>
                private int currentTapNo_ = 0;  // 現在押したノートNo
                /// <summary>
                /// Set while the cancel popup is open, to freeze Update.
                /// </summary>
                private bool isBlockUpdate_ = false; // 現在の更新をブロックするフラグ

                /// <summary>
                /// Initialize replaces this list instead of clearing it, so the list handed to the
                /// scene manager at the end keeps its values.
                /// </summary>
                public List<float> tapTimingList_ = new List<float>(); // タップタイミングのリスト

                /// <summary>
                /// Kept so OnCloseButton can stop these enumerators and the popup can later restart
                /// the same objects, continuing them instead of creating new ones.
                /// </summary>
                private IEnumerator startTapTimingCoroutine_ = null; // 開始コルーチン
                private IEnumerator endTapTimingCoroutine_ = null; // 終了コルーチン
                /// <summary>
                /// Screen position of the note centre, computed once in OnAwake; taps are measured
                /// against it in pixels.
                /// </summary>
                Vector3 noteCenterScreenPosition_ = Vector3.zero;

                /// <summary>
                /// Maps each SE type to the id returned by the pool's loadWavFile. None has no
                /// entry.
                /// </summary>
                private Dictionary<TapTimingSeType, int> soundDic_ = new Dictionary<TapTimingSeType, int>(); // android SE用

                //------------------ 可変する変数宣言 ------------------
                private readonly float StartDelayTime = 1f;  // スタート時の遅延時間
                private readonly float EndDelayTime = 1f;  // エンド時の遅延時間

                /// <summary>
                /// Target scale for the label grow-in. The alpha rises together with the scale, so
                /// the label also ends fully opaque.
                /// </summary>
                private readonly float StartExpLabelScale = 1f;  // 最初の経験値ラベルのスケール値
                private readonly float StartExpLabelAnimationTime = 0.2f;  // 最初の経験値ラベルアニメーションの時間
                /// <summary>
                /// Voices trigger this many seconds before the beat they belong to.
                /// </summary>
                private readonly float DelayTimeBeatPlayVoice = 0.1f;  //判定時間に対するビート音の再生用遅延時間 
                /// <summary>
                /// Maximum screen-pixel distance from the note centre at which a tap counts.
                /// </summary>
                private readonly float noteTapDistance = 200f; //　ノートをタップできる距離
                //----------------------------------------------------------------

                //------------------ ムーブ関連の処理 ------------------
                private readonly BeatNoteObject[] noteArray =
                    new BeatNoteObject[]{

                        //------  (BPM90)1小節目  ------//
                        new BeatNoteObject(0,0,TapTimingSeType.Three),
                        new BeatNoteObject(0,0,TapTimingSeType.Two),
                        new BeatNoteObject(0,1,TapTimingSeType.One),
                        new BeatNoteObject(1,1,TapTimingSeType.PerfectTap),
                        //------------------------------//

                        //------  (BPM90)2小節目  ------//
                        new BeatNoteObject(0,1,TapTimingSeType.Three),
                        new BeatNoteObject(0,0,TapTimingSeType.Two),
                        new BeatNoteObject(0,2,TapTimingSeType.One),
                        new BeatNoteObject(2,2,TapTimingSeType.PerfectTap),
                        //------------------------------//

                        //------  (BPM90)3小節目  ------//
                        new BeatNoteObject(0,2,TapTimingSeType.Three),
                        new BeatNoteObject(0,0,TapTimingSeType.Two),
                        new BeatNoteObject(0,3,TapTimingSeType.One),
                        new BeatNoteObject(3,3,TapTimingSeType.PerfectTap),
                        //------------------------------//

                        //------  (BPM90)4小節目  ------//
                        new BeatNoteObject(0,3,TapTimingSeType.Three),
                        new BeatNoteObject(0,0,TapTimingSeType.Two),
                        new BeatNoteObject(0,4,TapTimingSeType.One),
                        new BeatNoteObject(4,4,TapTimingSeType.PerfectTap),
                        //------------------------------//

                        //------  (BPM90)5小節目  ------//
                        new BeatNoteObject(0,4,TapTimingSeType.Three),
                        new BeatNoteObject(0,0,TapTimingSeType.Two),
                        new BeatNoteObject(0,5,TapTimingSeType.One),
                        new BeatNoteObject(5,5,TapTimingSeType.PerfectTap),
                        //------------------------------//

                        //------  (BPM90)終了  ------//
                        new BeatNoteObject(-1,5,TapTimingSeType.None),
                        //------------------------------//
                    };

                //------------------ ノート用の構造体 ------------------
                private struct BeatNoteObject
                {
                    // ノートの種類
                    public int NoteType_;
                    //　叩くノートの番号
                    public int TapNo_;
                    // SEタイプ
                    public TapTimingSeType SeType_;

                    /// <summary>
                    /// NoteType_ n marks the judge beat of tap n, and TapNo_ n marks the beats
                    /// during which tap n is taken. In noteArray, tap n's judge beat sits at index
                    /// 4n - 1, and TapNo_ n covers that entry plus the one before and after it. Tap
                    /// 1 is therefore accepted from beat 3 firing until beat 6 fires, and is judged
                    /// against beat 4. The last entry, NoteType_ -1, only marks the end.
                    /// </summary>
                    public BeatNoteObject(int noteType, int tapNo, TapTimingSeType seType = TapTimingSeType.None)
                    {
                        NoteType_ = noteType;
                        TapNo_ = tapNo;
                        SeType_ = seType;
                    }
                }

                /// <summary>
                /// Android Java sound pool wrapper. Every beat sound in this display is played
                /// through it.
                /// </summary>
                ValdezoAndroidJavaObject soundPool_;
                /// <summary>
                /// Hash returned for the pool's play method, passed to Call_Void with each sound
                /// id.
                /// </summary>
                int playerHashCode_;
                float seVolume_;
                float bgmVolume_;
                /// <summary>
                /// These two fields are never assigned, so both stay 0 and InitExpLabel hides the
                /// label at zero scale until the grow-in.
                /// </summary>
                float InitExpLabelScale;
                float InitExpLabelAlpha;
                //========================== メソッド宣言 ==========================
                public override IEnumerator OnActivateStart()
                {
                    // Resets the label before StartTapTimingCoroutine grows it in.
                    InitExpLabel();

                    // ユーザー設定にてシーンを開いたかどうかを判定
                    if(!DataManager.UserPreference.IsHasSeenSettingTapTimig)
                    {
                        DataManager.UserPreference.IsHasSeenSettingTapTimig = true;
                        UserPreferenceUtility.Save(DataManager.UserPreference);
                    }

                    // Opens the shared tap sound session, which OnDeactivateComplete closes; the
                    // beat sounds here are played through the sound pool.
                    InitInGamePlayTap();
                    yield break;
                }

                /// <summary>
                /// 本Displayがアクティベートされた時（遷移直後に呼ばれる）
                /// </summary>
                public override IEnumerator OnActivateComplete()
                {
                    // Runs the one-second delay and the 0.2-second label grow-in, after which
                    // Update starts counting beats.
                    this.StartTapTiming(StartDelayTime,StartExpLabelAnimationTime);
                    yield break;
                }

                /// <summary>
                /// 本Displayがディアクティベートされる前に呼ばれる
                /// </summary>
                public override IEnumerator OnDeactivateStart()
                {
                    yield break;
                }

                /// <summary>
                /// 本Displayがディアクティベートされた時（遷移元に移る直前に呼ばれる）
                /// </summary>
                public override IEnumerator OnDeactivateComplete()
                {
                    // Stops coroutines and resets the counters before closing the sound session.
                    // Only when leaving toward the display that opened the settings are its
                    // background and BGM restored and awaited.
                    Initialize();
                    EndInGamePlayTap();

                    if (CheckTransitionSetAgoDisplay())
                    {
                        yield return StartCoroutine(SetBeforeDisplay());
                    }
                    yield break;
                }

                protected override void OnAwake()
                {
                    base.OnAwake();
                    EventDelegate.Set(this.closeButton_.Button_.onClick, this.OnCloseButton);
                    Initialize();
                    // Computed once, so the tap area stays where the note centre was on screen at
                    // awake time.
                    noteCenterScreenPosition_ = NGUITools.FindCameraForLayer(this.gameObject.layer).WorldToScreenPoint(noteCenterObject_.transform.position);
                    Debug.Log.Debug("----------SoundPool Create-----------");
                    // Only the SE volume is used, to initialize the pool.
                    MainSoundManager.Instance_.GetSoundDefaultVolume(out bgmVolume_, out seVolume_);
                    soundPool_ = new ValdezoAndroidJavaObject("jp.co.peltalin.valdezo.ValdezoSoundPool");
                    // Looks up the play method once; each sound then plays through Call_Void with
                    // this hash.
                    playerHashCode_ = soundPool_.LoadMethod_Void_Int("play");
                    soundPool_.Call("initialize", seVolume_);

                    // All five WAV files are loaded from this folder under the persistent data
                    // path. A load result of -1 is skipped when playing.
                    string path = FileUtility.GetPersistentDataPath() + "/ast/Android/tap/";

                    // SE登録
                    soundDic_.Add(TapTimingSeType.One, soundPool_.Call<int>("loadWavFile", path + "se_143_tap_setting_1.wav"));
                    soundDic_.Add(TapTimingSeType.Two, soundPool_.Call<int>("loadWavFile", path + "se_142_tap_setting_2.wav"));
                    soundDic_.Add(TapTimingSeType.Three, soundPool_.Call<int>("loadWavFile", path + "se_141_tap_setting_3.wav"));
                    soundDic_.Add(TapTimingSeType.PerfectTap, soundPool_.Call<int>("loadWavFile", path + "hit_perfect.wav"));
                    soundDic_.Add(TapTimingSeType.NormalTap, soundPool_.Call<int>("loadWavFile", path + "hit_bad.wav"));
                }

                private void OnDestroy()
                {
                    Debug.Log.Debug("----------SoundPool Release-----------");
                    // Releases the Java pool, then disposes of the wrapper.
                    ReleaseSoundPool();
                }

                /// <summary>
                /// 初期化
                /// </summary>
                private void Initialize()
                {
                    // Stops the pending start and end coroutines and forgets them, so a later
                    // resume from the cancel popup cannot restart them.
                    if (startTapTimingCoroutine_ != null)
                    {
                        StopCoroutine(startTapTimingCoroutine_);
                        startTapTimingCoroutine_ = null;
                    }

                    if (endTapTimingCoroutine_ != null)
                    {
                        StopCoroutine(endTapTimingCoroutine_);
                        endTapTimingCoroutine_ = null;
                    }

                    // Back to beat 1 with the clock at zero and no tap recorded.
                    state_ = TapTimingState.Wait;
                    nextBeatCount_ = 1;
                    voiceProcessNextBeatCount_ = 1;
                    currentTime_ = 0f;
                    currentTapNo_ = 0;
                    isBlockUpdate_ = false;
                    tapTimingList_ = new List<float>();
                }

                /// <summary>
                /// ExpLabelの初期化
                /// </summary>
                void InitExpLabel()
                {
                    expLabelWidget_.cachedTransform.localScale = new Vector3(InitExpLabelScale, InitExpLabelScale, InitExpLabelScale);
                    expLabelWidget_.alpha = InitExpLabelAlpha;
                }

                /// <summary>
                /// タップタイミング開始
                /// </summary>
                /// <param name="delay">遅延秒数.</param>
                private void StartTapTiming(float delay,float expLabelAnimeTime)
                {
                    // Stores the enumerator in the same expression that starts it, so
                    // OnCloseButton can pause and resume it.
                    StartCoroutine(
                        startTapTimingCoroutine_ = StartTapTimingCoroutine(delay, expLabelAnimeTime)
                    );
                }

                /// <summary>
                /// タップタイミングのコルーチン開始
                /// </summary>
                /// <returns> The start timing.</returns>
                /// <param name="delay">Delay.</param>
                public IEnumerator StartTapTimingCoroutine(float delay,float labelAnimationTime)
                {
                    yield return new WaitForSeconds(delay);

                    Vector3 updateLocalScale = new Vector3(0f, 0f, 0f);
                    float ScaleNum = 0f;
                    // Each frame adds deltaTime / labelAnimationTime of the full scale. With 0.2
                    // seconds at about 60 frames per second, that is about 0.083 per frame, so
                    // roughly 12 frames. The last step can leave the scale slightly above 1.
                    while (ScaleNum < StartExpLabelScale)
                    {
                        ScaleNum += (Time.deltaTime / labelAnimationTime) * StartExpLabelScale;
                        updateLocalScale.x = ScaleNum;
                        updateLocalScale.y = ScaleNum;
                        updateLocalScale.z = ScaleNum;
                        expLabelWidget_.cachedTransform.localScale = updateLocalScale;
                        expLabelWidget_.alpha = ScaleNum;
                        yield return null;
                    }
                    // Update starts counting beats only once the label has fully grown in.
                    state_ = TapTimingState.Run;
                }

                /// <summary>
                /// タップタイミング終了
                /// </summary>
                /// <param name="delay">遅延秒数.</param>
                private void EndTapTiming(float delay)
                {
                    StartCoroutine(
                        endTapTimingCoroutine_ = EndTapTimingCoroutine(delay)
                    );
                }

                /// <summary>
                /// タップタイミングのコルーチン開始
                /// </summary>
                /// <returns> The start timing.</returns>
                /// <param name="delay">Delay.</param>
                public IEnumerator EndTapTimingCoroutine(float delay)
                {
                    // Wait is set at once so Update stays idle while the delay runs.
                    state_ = TapTimingState.Wait;
                    yield return new WaitForSeconds(delay);
                    // Hands over the list object itself; Initialize later swaps in a new list
                    // rather than clearing this one.
                    SceneManager_.tapTimingTimeList_ = tapTimingList_;
                    // The popup type is written through the scene manager into
                    // DataManager.SettingsBetweenDisplaysData, where it outlives this display.
                    SceneManager_.TapTimingScenePopupType_ = TapTimingScenePopupType.SettingResultPopup;
                    TransitionDestination = GameManager.Displays.TapTimingSettingSelecter;
                    GameManager.Instance_.SlideTransitionDisplay(TransitionDestination);
                }

                void OnCloseButton()
                {
                    MainSoundManager.Instance_.PlaySE(SeConst.PopupOpen);
                    // Stops without clearing the references, so the popup's first callback can
                    // restart the same enumerators.
                    if (this.startTapTimingCoroutine_ != null)
                    {
                        this.StopCoroutine(startTapTimingCoroutine_);
                    }

                    if (this.endTapTimingCoroutine_ != null)
                    {
                        this.StopCoroutine(endTapTimingCoroutine_);
                    }

                    // Freezes Update, and with it the clock, while the popup is open.
                    isBlockUpdate_ = true;
                    SceneManager_.TapTimingSettingCancelPopup_.OpenDialog(
                        ()=>{
                            // The first callback resumes: it clears the block and restarts
                            // whichever coroutines are stored.
                            isBlockUpdate_ = false;
                            if (this.startTapTimingCoroutine_ != null)
                                this.StartCoroutine(startTapTimingCoroutine_);

                            if (this.endTapTimingCoroutine_ != null) 
                                this.StartCoroutine(endTapTimingCoroutine_);
                            
                        },

                        ()=>{
                        
                            //確認ポップアップが出てきてキャンセルを押したら
                            //指定の画面に遷移
                            TransitionDestination = DataManager.SettingsBetweenDisplaysData.AgoOpenSettingsDisplay_;
                            // The second callback leaves toward the display that opened the
                            // settings. Storing that destination first makes OnDeactivateComplete
                            // restore its background and BGM.
                            GameManager.Instance_.FadeTransitionDisplay(TransitionDestination, Color.black, false, null);
                        });

                    return;
                }

                private void Update()
                {
                    // ゲームの状態によって処理を実行
                    if (state_ != TapTimingState.Run || isBlockUpdate_)
                        return;
                    
                    // Unlike the demo, the clock advances before the end check.
                    currentTime_ += Time.deltaTime;

                    // ゲームの終了処理
                    if (noteArray.Length < nextBeatCount_)
                    {
                        // After beat 21, the end marker, has fired, nextBeatCount_ is 22.
                        // Switching to Wait makes this branch run only once.
                        state_ = TapTimingState.Wait;
                        EndTapTiming(EndDelayTime);
                        return;
                    }

                    /// ゲームに置けるBPMの時間と現在のゲーム内の時間との比較確認( アニメーション処理)
                    CheckCurrentBpmBeat(
                        currentTime_,ref nextBeatCount_,
                        ()=>{
                            // Countdown-type beats play the normal hit and the judge beat plays
                            // the perfect hit. The end marker's None has no entry in soundDic_ and
                            // stays silent.
                            TapTimingSeType seType = noteArray[nextBeatCount_ - 1].SeType_;
                            if (seType == TapTimingSeType.One || 
                                seType == TapTimingSeType.Two || 
                                seType == TapTimingSeType.Three)
                            {
                                seType = TapTimingSeType.NormalTap;
                            }
                            PlayTapTimingSe(seType);
                        }
                    );

                    /// ユーザーのタップ処理
                    if (Input.GetMouseButtonDown(0) && IsTapNoteRange(Input.mousePosition))
                    {
                        // Only a press that starts this frame within noteTapDistance pixels
                        // counts. It is judged after this frame's beat has fired, against the
                        // updated count.
                        GetTapDiffTimeFromJudgeBeat(currentTime_, nextBeatCount_,
                            (outputDiffTime) => {
                                // The effect and the recording happen only when a timing was
                                // produced.
                                Debug.Log.Debug("=========Time========= : " + outputDiffTime);
                                tapEffectAnimater_.Play("Setting_button_tap_OK");
                                tapTimingList_.Add(outputDiffTime);
                                
                            }
                        );
                    }

                    /// ゲームに置けるBPMの時間と現在のゲーム内の時間との比較確認 ( ビート音再生用処理 )
                    CheckCurrentBpmBeat(
                        currentTime_ + DelayTimeBeatPlayVoice,ref voiceProcessNextBeatCount_ ,
                        ()=>{

                            // The voice pass plays only the countdown types, 0.1 seconds before
                            // their beat; judge beats and the end marker are skipped.
                            TapTimingSeType seType = noteArray[voiceProcessNextBeatCount_ - 1].SeType_;
                            if (seType == TapTimingSeType.PerfectTap || seType == TapTimingSeType.None)
                                return;
                            
                            PlayTapTimingSe(seType);
                        }
                    );
                }

                /// <summary>
                /// ミリ秒を秒に変換
                /// </summary>
                /// <returns></returns>
                private float ConvertMilliSecIntoSec(uint milliSec)
                {
                    // For example, 250 ms gives 0.25 seconds.
                    Debug.Log.Debug("遅延秒数(Sec) : " + ((float)milliSec * 0.001f));
                    return (float)milliSec * 0.001f;
                }
                /// <summary>
                /// 判定拍に対しての差分時間の取得
                /// </summary>
                /// <param name="totalTime">現在のゲームの総合時間</param>
                /// <param name="nextBeatCount">次のBeatカウント</param>
                /// <returns></returns>
                private void GetTapDiffTimeFromJudgeBeat(
                    float totalTime, int nextBeatCount, Action<float> result
                )
                {
                    // Proceeds only if Utility.Utility.SearchByOrder accepts index nextBeatCount -
                    // 2, the last fired beat.
                    if (Utility.Utility.SearchByOrder(noteArray, nextBeatCount - 2))
                    {
                        // Beats outside any tap window have TapNo_ 0, and a tap number already
                        // recorded is not recorded again.
                        if (noteArray[nextBeatCount - 2].TapNo_ == 0 || noteArray[nextBeatCount - 2].TapNo_ == currentTapNo_)
                            return;
                        currentTapNo_ = noteArray[nextBeatCount - 2].TapNo_;
                        int no = 0;

                        // Finds the judge beat: the first entry whose NoteType_ equals the tap
                        // number, turned into a one-based beat by i + 1.
                        for (int i = 0; i < noteArray.Length; i++)
                        {

                            if (noteArray[i].NoteType_ == currentTapNo_)
                            {
                                no = i + 1;
                                break;
                            }
                        }
                        if (no == 0)
                            return;

                        // Negative means the tap came before the judge beat. A tap after beat 3
                        // fired (index 2, TapNo_ 1) finds NoteType_ 1 at index 3, so no is 4 and
                        // the result is totalTime minus the beat 4 time. A tap after beat 5 fired
                        // gives a positive value against the same beat.
                        float tapTimingMillis = totalTime - GetTimeFromBpmAndBeat(no, BPM);
                        result(tapTimingMillis);
                    }
                }

                /// <summary>
                /// タップタイミングのSEを再生
                /// </summary>
                /// <param name="seType">SEタイプ</param>
                protected void PlayTapTimingSe(TapTimingSeType seType)
                {
                    //タップタイミング専用の非同期で遅延なく鳴らすプラグイン
                    //ONLY ANDROID
                    PlayTapTimingSeAndroidOnly(seType);
                    // Every beat sound goes straight to the sound pool path.
                    return;
                }

                /// <summary>
                /// ノートのタップ反応範囲内にいるかどうかを判定
                /// </summary>
                /// <param name="tapPosition">タップ位置</param>
                /// <returns>タップ位置がノートのタップ反応範囲内かどうか</returns>
                private bool IsTapNoteRange(Vector3 tapPosition)
                {
                    // For example, with the centre at (500, 400), a tap at (620, 560) is exactly
                    // 200 pixels away and still counts.
                    if (Vector3.Distance(noteCenterScreenPosition_, tapPosition) <= noteTapDistance)
                    {
                        return true;
                    }
                    return false;
                }
                /// <summary>
                /// ANDROID ONLY iOSは動作しないファインド済み
                /// </summary>
                /// <param name="resultType">Result type.</param>
                private void PlayTapTimingSeAndroidOnly(TapTimingSeType resultType)
                {
                    Debug.Log.Debug("PlayTapTimingSeAndroidOnly Call! (SeType=" + resultType + ")");
                    // Types without an entry, such as None, and sounds whose load returned -1 are
                    // skipped without a sound.
                    if (soundDic_.ContainsKey(resultType) == false) {
                        return;
                    }

                    int id = soundDic_[resultType];

                    if (id == -1) {
                        return;
                    }

                    // Plays the sound id through the play method looked up in OnAwake.
                    soundPool_.Call_Void(playerHashCode_, id);
                }

                /// <summary>
                /// SoundPool Release
                /// </summary>
                public void ReleaseSoundPool()
                {
                    // The pool is released before the wrapper is disposed, since the call needs
                    // the wrapper.
                    soundPool_.Call("release");
                    soundPool_.Dispose();
                }
            }
        }
    }
}
