/*
 * Plays a non-interactive demo of the tap timing exercise. After a one-second delay, Update counts
 * elapsed time through an eight-beat pattern at BPM 90. On each beat it lights one of three timing
 * lights or plays the tap animation, while a second counter running 0.1 seconds ahead plays the
 * countdown voices. Once all eight beats have fired, it waits a second and fades to the main
 * timing display; the skip button makes the same transition at once. The demo coroutines are
 * started by name so that Initialize can stop them by name whenever the display is reset.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using Valdezo.Utility;
using Valdezo.Data;

namespace Valdezo
{
    namespace Scene
    {
        namespace TapTimingSettingScene
        {
            /// <summary>
            /// タップ精度設定 デモ画面
            /// </summary>
            public class TapTimingSettingDemoDisplay : TapTimingDisplayBase
            {
                //========================== 変数宣言 ==========================
                protected override GameManager.Displays Displays_
                {//状態遷移本体の呼び出し( DisplayBase.Displaysを上書き)
                    get { return GameManager.Displays.TapTimingSettingDemo; }
                }

                // タイミングライトの可視化用アニメーション
                [SerializeField]
                private Animator timingLight01_ = null;
                [SerializeField]
                private Animator timingLight02_ = null;
                [SerializeField]
                private Animator timingLight03_ = null;
                /// <summary>
                /// Plays the tap OK animation on the fourth beat of each bar.
                /// </summary>
                [SerializeField]
                private Animator timingTap_ = null;

                /// <summary>
                /// Shown only when the user has already seen the tap timing setting; see
                /// OnActivateStart.
                /// </summary>
                [SerializeField]
                private UIButton skipButton_ = null;


                /// <summary>
                /// Seconds accumulated from Time.deltaTime while in Run; the beat thresholds are
                /// compared against it.
                /// </summary>
                private float currentTime_ = 0f;

                private TapTimingState state_ = TapTimingState.Wait; // 状態
                /// <summary>
                /// One-based beat number: beat n reads noteArray_[n - 1], and Update ends the demo
                /// once this passes the array length.
                /// </summary>
                private int nextBeatCount_ = 1;  // 次のBeatカウントを格納
                /// <summary>
                /// Advanced by the voice pass, which looks 0.1 seconds ahead, so it can run ahead
                /// of nextBeatCount_.
                /// </summary>
                private int voicePlayNextBeatCount_ = 1;  // ビート音再生用のBeatカウントを格納

                /// <summary>
                /// Each value picks what happens on its beat. Values 1 to 3 light the matching
                /// timing light with the normal hit sound and voice the countdown three, two, one.
                /// Value 4 plays the tap animation with the perfect hit sound and no voice. Two
                /// bars of four give the demo eight beats.
                /// </summary>
                private readonly int[] noteArray_ = { 1, 2, 3, 4, 1, 2, 3, 4};  // 楽譜の配列
                private readonly float StartDelayTime = 1f;  // スタート時の遅延時間
                private readonly float EndDelayTime = 1f;  // エンド時の遅延時間
                /// <summary>
                /// Added to the current time, this makes each voice trigger 0.1 seconds before its
                /// beat's light and hit sound.
                /// </summary>
                private readonly float DelayTimeBeatPlayVoice = 0.1f;  //判定時間に対するビート音の再生用遅延時間 

                //========================== メソッド宣言 ==========================
                public override IEnumerator OnActivateStart()
                {
                    // The main display sets this flag on its first activation, so first-time users
                    // have to watch the demo to the end.
                    this.skipButton_.gameObject.SetActive(DataManager.UserPreference.IsHasSeenSettingTapTimig);

                    // Shows the demo speech text in the shared marquee; the remaining arguments
                    // set its placement and behaviour.
                    CommonUI.CommonUIManager.Instance_.Marquee_.setMarqueeText(new string[] { Localization.Get("TapTimingSettings_Demo_Speech") }, new Vector4(429.0f, 306.0f, 1060f, 148f), new Vector3(0.75f, 0.2f, 0.8f), 0f, 1060f, CommonUI.Marquee.textType.Text, CommonUI.Marquee.textAline.Center, CommonUI.Marquee.actionType.Non, 1, 10, 34);
                    CommonUI.CommonUIManager.Instance_.Marquee_.fadeInRequest(0.1f);
                    CommonUI.CommonUIManager.Instance_.Marquee_.setActivate(true);

                    // Opens the tap sound session that the hit sounds and voices in Update need;
                    // OnDeactivateComplete closes it.
                    InitInGamePlayTap();
                    yield break;
                }

                /// <summary>
                /// 本Displayがアクティベートされた時（遷移直後に呼ばれる）
                /// </summary>
                public override IEnumerator OnActivateComplete()
                {
                    // デモ再生実行
                    StartCoroutine("StartDemoPlay");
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
                    // Initialize puts the state back to Wait before the sound session is closed,
                    // so Update plays nothing through a closed session.
                    CommonUI.CommonUIManager.Instance_.Marquee_.setActivate(false);
                    Initialize();
                    EndInGamePlayTap();

                    // Only when leaving toward the display that opened the settings are its
                    // background and BGM restored, and deactivation waits for that load.
                    if (CheckTransitionSetAgoDisplay())
                    {
                        yield return StartCoroutine(SetBeforeDisplay());
                    }
                    yield break;
                }

                protected override void OnAwake()
                {
                    base.OnAwake();
                    // Resets the state before the first activation. EventDelegate.Set registers
                    // the skip handler once here, replacing any earlier one.
                    Initialize();
                    EventDelegate.Set(this.skipButton_.onClick, OnSkipButton);
                }

                /// <summary>
                /// デモ演出開始
                /// </summary>
                /// <returns>The demo.</returns>
                private IEnumerator StartDemoPlay()
                {
                    // Update stays idle in Wait until this delay ends and the state switches to
                    // Run.
                    yield return new WaitForSeconds(StartDelayTime);
                    state_ = TapTimingState.Run;
                }

                /// <summary>
                /// デモ演出終了
                /// </summary>
                /// <returns>The demo.</returns>
                private IEnumerator EndDemoPlay()
                {
                    yield return new WaitForSeconds(EndDelayTime);
                    // Stored first so that CheckTransitionSetAgoDisplay sees the real destination
                    // during deactivation.
                    TransitionDestination = GameManager.Displays.TapTimingSettingMain;
                    GameManager.Instance_.FadeTransitionDisplay(TransitionDestination, Color.black, false, null);
                }

                /// <summary>
                /// 初期化
                /// </summary>
                private void Initialize()
                {
                    // StopCoroutine with a string only stops coroutines started with the same
                    // string, which is why both demo coroutines are started by name.
                    StopCoroutine("StartDemoPlay");
                    StopCoroutine("EndDemoPlay");
                    state_ = TapTimingState.Wait;
                    // The clock and both counters go back to zero and beat 1, so a re-activated
                    // demo starts from the beginning.
                    currentTime_ = 0f;
                    nextBeatCount_ = 1;
                    voicePlayNextBeatCount_ = 1;
                }

                private void Update()
                {
                    // ゲームの状態によって処理を実行
                    if (state_ != TapTimingState.Run)
                        return;
                    
                    // Checked before the clock advances. Once beat 8 has fired, nextBeatCount_ is
                    // 9 and the state drops to Wait, so this branch runs only once and EndDemoPlay
                    // starts the delayed transition.
                    if (noteArray_.Length < nextBeatCount_)
                    {
                        state_ = TapTimingState.Wait;
                        StartCoroutine("EndDemoPlay");
                        return;
                    }
                    currentTime_ += Time.deltaTime;

                    /// ゲームに置けるBPMの時間と現在のゲーム内の時間との比較確認
                    CheckCurrentBpmBeat(
                        currentTime_,
                        ref nextBeatCount_,
                        ()=>{
                        
                        // The counter still holds the beat being fired. For beat 4 this reads
                        // index 3, value 4, and plays the tap animation.
                        int no = noteArray_[nextBeatCount_-1];
                        PlayTimingLightAnimation(no);
                            
                    });

                    /// ゲームに置けるBPMの時間と現在のゲーム内の時間との比較確認 ( ビート音再生用処理 )
                    CheckCurrentBpmBeat(
                        currentTime_ + DelayTimeBeatPlayVoice,
                        ref voicePlayNextBeatCount_,
                        ()=>{

                        // Values 1 to 3 voice the countdown from three down to one. Value 4 has no
                        // case, so the tap beat has no voice.
                        int no = noteArray_[voicePlayNextBeatCount_ - 1];
                        switch (no)
                        {
                            case 1:
                                PlayInGamePlayTap(TapTimingDisplayBase.TapTimingSeType.Three);
                                break;
                            case 2:
                                PlayInGamePlayTap(TapTimingDisplayBase.TapTimingSeType.Two);
                                break;
                            case 3:
                                PlayInGamePlayTap(TapTimingDisplayBase.TapTimingSeType.One);
                                break;
                        }
                        
                    });
                }

                /// <summary>
                /// タイミングライトを可視化するアニメーソションを再生
                /// </summary>
                private void PlayTimingLightAnimation(int no)
                {
                    // Every case pairs its animation with a hit sound through the tap session;
                    // values outside 1 to 4 do nothing.
                    switch (no)
                    {
                        case 1:
                            PlayInGamePlayTap(TapTimingDisplayBase.TapTimingSeType.NormalTap);
                            timingLight01_.Play("Setting_Timing_light");
                            break;
                        case 2:
                            PlayInGamePlayTap(TapTimingDisplayBase.TapTimingSeType.NormalTap);
                            timingLight02_.Play("Setting_Timing_light");
                            break;
                        case 3:
                            PlayInGamePlayTap(TapTimingDisplayBase.TapTimingSeType.NormalTap);
                            timingLight03_.Play("Setting_Timing_light");
                            break;
                        case 4:
                            PlayInGamePlayTap(TapTimingDisplayBase.TapTimingSeType.PerfectTap);
                            timingTap_.Play("Setting_button_tap_OK");
                            break;
                    }
                }

                void OnSkipButton()
                {
                    // Plays the skip sound and fades to the main display at once, without waiting
                    // for the remaining beats.
                    MainSoundManager.Instance_.PlaySE(SeConst.Skip);


                    TransitionDestination = GameManager.Displays.TapTimingSettingMain;
                    GameManager.Instance_.FadeTransitionDisplay(TransitionDestination, Color.black, false, null);
                }
            }
        }
    }
}
