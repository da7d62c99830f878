/*
 * Provides the shared machinery for the tap-timing displays. It turns a beat number into a time
 * threshold at a fixed BPM of 90, and fires a callback once per beat as accumulated time passes
 * each threshold. It wraps a MainSoundManager tap-sound session: InitInGamePlayTap must open it
 * before PlayInGamePlayTap plays anything, and EndInGamePlayTap closes it. Subclasses also use it
 * to find their TapTimingSettingSceneManager among parent objects. When leaving toward the display
 * that opened the settings, they use it to restore that display's background and BGM and wait for
 * the background to finish loading.
 */
using System;
using Valdezo.Utility;
using Valdezo.Const;
using Valdezo.Data;

namespace Valdezo
{
    namespace Scene
    {
        namespace TapTimingSettingScene
        {
            /// <summary>
            /// 基礎となるベースクラス
            /// from../DisplayManager/DisplayBase.csから継承
            /// </summary>
            public abstract class TapTimingDisplayBase : DisplayBase
            {
                //========================== 変数宣言 ==========================
                public enum TapTimingState
                {
                    /// <summary>
                    /// Subclasses advance their beat clock in Update only while in Run; Wait covers
                    /// both the time before the start and the time after the last beat.
                    /// </summary>
                    Wait,  // 待機
                    Run,   // 実行
                    Complete  // 終了
                }

                // SEタイプ
                public enum TapTimingSeType
                {
                    /// <summary>
                    /// None has no case in PlayInGamePlayTap and no entry in the main display's
                    /// sound table, so it plays nothing.
                    /// </summary>
                    None,
                    Three,      // カウントダウン用３
                    Two,        // カウントダウン用２
                    One,        // カウントダウン用１
                    PerfectTap, // 正解数
                    NormalTap  // 不正解数
                }

                /// <summary>
                /// Subclasses set this just before they start a transition, so that
                /// CheckTransitionSetAgoDisplay can compare it during deactivation.
                /// </summary>
                protected GameManager.Displays TransitionDestination;      //遷移先情報

                TapTimingSettingSceneManager sceneManager_ = null;  // TapTimingSettingSceneManager取得用
                /// <summary>
                /// Looked up lazily through parent objects, so it also works if read before
                /// OnAwake. If no parent carries the manager it stays null and is searched for
                /// again on the next read.
                /// </summary>
                public TapTimingSettingSceneManager SceneManager_
                {
                    get
                    {
                        if (sceneManager_ == null)
                        {
                            sceneManager_ = NGUITools.FindInParents<TapTimingSettingSceneManager>(this.gameObject);
                        }
                        return sceneManager_;
                    }
                }

                /// <summary>
                /// Every beat threshold in the subclasses is computed with this value, so changing
                /// it stretches or shrinks the whole pattern evenly.
                /// </summary>
                protected readonly int BPM = 90;  // 再生するBPM

                // ゲーム内で叩く太鼓の音を使用する際のフラグ
                bool IsUsedInGamePlayTap = false;


                //========================== メソッド宣言 ==========================
                protected override void OnAwake()
                {
                    // Snaps the display to its parent's origin.
                    this.gameObject.transform.localPosition = UnityEngine.Vector3.zero;

                    // Resolves the manager up front so later reads of SceneManager_ need no
                    // search.
                    sceneManager_ = NGUITools.FindInParents<TapTimingSettingSceneManager>(this.gameObject);
                }

                /// <summary>
                /// BPMと拍数から時間を取得
                /// </summary>
                /// <param name="beat">Beat.</param>
                /// <param name="bpm">Bpm.</param>
                protected float GetTimeFromBpmAndBeat(int beat, int bpm)
                {
                    // Time grows linearly with the beat number. With BPM 90, beat 3 gives FPSNum ×
                    // 3 / 90 and beat 6 gives twice that. The result is compared directly with
                    // totals of Time.deltaTime.
                    return ((float)SettingConst.FPSNum * (float)beat) / (float)bpm;
                }

                /// <summary>
                /// 現在のBPMの拍の確認
                /// </summary>
                /// <param name="totalTime">Total time.</param>
                /// <param name="nextBeatCount">Next beat count.</param>
                protected void CheckCurrentBpmBeat(float totalTime, ref int nextBeatCount, Action nextBeatCountAction)
                {
                    // Handles at most one beat per call, so if a long frame passes several
                    // thresholds the rest fire on the following calls, one per call. The callback
                    // runs before the increment, so inside it the counter still holds the beat
                    // being fired, and counter - 1 is that beat's zero-based array index.
                    if (GetTimeFromBpmAndBeat(nextBeatCount, BPM) <= totalTime)
                    {
                        nextBeatCountAction();
                        nextBeatCount++;
                    }
                }

                /// <summary>
                /// ゲームで叩いた太鼓の音を再生する為の初期化
                /// </summary>
                protected void InitInGamePlayTap()
                {
                    // A second call without EndInGamePlayTap only logs an error; TapPreposition
                    // still runs and the flag stays true.
                    if(IsUsedInGamePlayTap)
                        Debug.Log.Error("TapTimingDisplayBase Error : It's Already InitInGamePlayTap");

                    MainSoundManager.Instance_.TapPreposition();

                    IsUsedInGamePlayTap = true;
                }

                /// <summary>
                /// ゲームで叩いた太鼓の音を再生
                /// </summary>
                /// <param name="type">SEタイプ</param>
                protected void PlayInGamePlayTap(TapTimingSeType type)
                {
                    // Without InitInGamePlayTap nothing is played, and the caller gets no other
                    // signal than the log.
                    if(!IsUsedInGamePlayTap)
                    {
                        Debug.Log.Error("TapTimingDisplayBase Error : It's not the Initialization");
                        return;
                    }
                    
                    switch (type)
                    {
                        // Countdown types map to the three setting sounds, and tap types to the
                        // in-game perfect and normal hit sounds.
                        case TapTimingSeType.Three:
                            MainSoundManager.Instance_.InGamePlayTap(SeConst.Setting3);
                            break;
                        case TapTimingSeType.Two:
                            MainSoundManager.Instance_.InGamePlayTap(SeConst.Setting2);
                            break;
                        case TapTimingSeType.One:
                            MainSoundManager.Instance_.InGamePlayTap(SeConst.Setting1);
                            break;
                        case TapTimingSeType.PerfectTap:
                            MainSoundManager.Instance_.InGamePlayTap(SeConst.InGameHitPerfect);
                            break;
                        case TapTimingSeType.NormalTap:
                            MainSoundManager.Instance_.InGamePlayTap(SeConst.InGameHitNormal);
                            break;
                    }
                }

                /// <summary>
                /// ゲームで叩いた太鼓の音を再生する為の終了処理
                /// </summary>
                protected void EndInGamePlayTap()
                {
                    // Calling this while the session is closed only logs; TapEndProcessing still
                    // runs and the flag ends up false either way.
                    if(!IsUsedInGamePlayTap)
                        Debug.Log.Error("TapTimingDisplayBase Error : It's Already EndInGamePlayTap");

                    MainSoundManager.Instance_.TapEndProcessing();

                    IsUsedInGamePlayTap = false;
                }

                protected bool CheckTransitionSetAgoDisplay()
                {
                    // True only when the destination is the display stored as the one that opened
                    // the settings, which is the case where SetBeforeDisplay should restore its
                    // look.
                    if (TransitionDestination == DataManager.SettingsBetweenDisplaysData.AgoOpenSettingsDisplay_)
                    {
                        return true;
                    }
                    return false;
                }

                protected System.Collections.IEnumerator SetBeforeDisplay()
                {
                    // Set from the background load callback and polled by the loop at the end.
                    bool isBgLoadComplete = false; 
                    SettingsBetweenDisplaysData betweenData = DataManager.SettingsBetweenDisplaysData;
                    CommonUI.CommonUIManager.Instance_.Background_.SetById
                        (
                            betweenData.AgoBackgroundId_,
                            () => { isBgLoadComplete = true; },
                            betweenData.AgoBackgroundBlurEnabled_
                        );

                    // A non-zero BGM id takes priority over the cue name. With id 0 and an empty
                    // or null cue name, the current BGM is left as it is.
                    if (betweenData.BeforeBgmId_ != 0) 
                    {
                        MainSoundManager.Instance_.PlayBGMByID(betweenData.BeforeBgmId_, 0);
                    }
                    else if (!string.IsNullOrEmpty(betweenData.BeforeBgmCueName_)) 
                    {
                        MainSoundManager.Instance_.PlayBGM(betweenData.BeforeBgmCueName_, 0);
                    }


                    // Yields one frame at a time until the background callback fires. This means a
                    // caller doing yield return StartCoroutine(SetBeforeDisplay()) does not finish
                    // deactivating before the background is loaded.
                    while (!isBgLoadComplete)
                    {
                        yield return null;
                    }
                }
            }
        }
    }
}
