/*
 * Drives the in-game BGM through the MainSoundManager singleton and keeps timing data about the
 * track. Initialize runs as a coroutine: it reads default volumes, prepares the track, stores its
 * length, and waits for the latency measurement to report back. It then starts playback and pauses
 * it at once, leaving the track started and paused. The remaining methods wrap playback control
 * and turn the play position into seconds, clamping negative readings to zero.
 */
using Valdezo.Debug;
using Valdezo.Utility;
using System.Collections;
using UnityEngine;

namespace Valdezo.Scene.InGame
{
    public class MusicPlayer : MonoBehaviour
    {
        /// <summary>
        /// Filled by GetSounVolume during Initialize; MusicManager reads both volumes afterwards.
        /// </summary>
        [HideInInspector]
        public float bgmVolume_;
        [HideInInspector]
        public float seVolume_;
        [HideInInspector]
        public string musicName;

        /// <summary>
        /// 音楽の再生遅延
        /// </summary>
        public uint LatencyMilliSec_ { get; private set; }
        /// <summary>
        /// For example, 120 ms gives 0.12 s.
        /// </summary>
        public float LatencySec_ { get { return LatencyMilliSec_ * 0.001f; } }

        /// <summary>楽曲の総再生時間(Sec)</summary>
        public float TotalSec_ { get; private set; }

        public IEnumerator Initialize(string musicName)
        {
            this.musicName = musicName;

            GetSounVolume();

            //音楽再生開始前にやること
            MainSoundManager.Instance_.InGamePreposition(musicName);
            // The play time is in milliseconds, so 180000 becomes a TotalSec_ of 180.
            TotalSec_ = MainSoundManager.Instance_.GetInGamePlayTime(musicName) * 0.001f;

            // Playback only starts once the latency value has arrived.
            yield return StartCoroutine(MeasureSoundLatency());

            PlayMusic();
            PauseMusic(true);
        }

        void GetSounVolume()
        {
            MainSoundManager.Instance_.GetSoundDefaultVolume(out bgmVolume_ ,out seVolume_);
        }

        /// <summary>
        /// 音の遅延取得（完了まで待つ）
        /// </summary>
        /// <returns></returns>
        IEnumerator MeasureSoundLatency()
        {
            // Set inside the callback. The loop below yields one frame at a time until the
            // callback fires, so Initialize never finishes if the callback never runs.
            bool isGetLatencyComplete = false;

            //遅延を測る
            MainSoundManager.Instance_.StartLatencyFunctionOnInGame(latency =>
            {
                LatencyMilliSec_ = latency;
                isGetLatencyComplete = true;
            });

            while (!isGetLatencyComplete)
            {
                yield return null;
            }
        }

        /// <summary>
        /// 音楽を再生開始する
        /// </summary>
        public void PlayMusic()
        {
            // Starts the in-game track from position 0.
            MainSoundManager.Instance_.InGamePlay(0);
        }

        /// <summary>
        /// Seeks to milliSec and plays, optionally fading in.
        /// </summary>
        public void PlayMusic(int milliSec, bool isFadeIn)
        {
            MainSoundManager.Instance_.InGameSeekPlay(milliSec, isFadeIn);
        }

        public void PauseMusic(bool isPause)
        {
            // True pauses, false resumes.
            MainSoundManager.Instance_.InGamePause(isPause);
        }

        /// <summary>
        /// 1秒たってるかと、Searchを加算した時間
        /// </summary>
        /// <returns></returns>
        public bool IsEnoughMotionSec(float searchAddSec)
        {
            //ゲーム開始時から音楽が終わるまでの秒数
            return GetInGamePlayingSec() + searchAddSec > TotalSec_;
        }

        public CriAtomSource.Status GetPlayingStatus()
        {
            return MainSoundManager.Instance_.GetInGameSoundPlayingStatus(musicName);
        }

        /// <summary>
        /// Negative readings from the sound manager are reported as 0.
        /// </summary>
        public long GetInGamePlayingMilliSec()
        {
            var playTime = MainSoundManager.Instance_.GetInGameSoundPlayingTime();
            return playTime >= 0 ? playTime : 0;
        }

        /// <summary>
        /// The result is the millisecond position times 0.001, so it can never be negative.
        /// </summary>
        public float GetInGamePlayingSec()
        {
            //CriWareの機能
            return GetInGamePlayingMilliSec() * 0.001f; //ゲーム開始時から音楽が終わるまでの秒数
        }

        /// <summary>
        /// 再生終了しても-1にならないので、「現在の再生位置から算出した音の鳴っているサンプル数」を使う
        ///参照：http://www.cri-mw.co.jp/sp/criware/library_unity_adx/libs_acb_works/UnityScripting/html/classCriAtomSource.html#acf8a6423b4757fc2a8f233f99b567346
        /// </summary>
        /// <returns></returns>
        public long GetNumPlayedSamplesTime()
        {
            // Negative readings are clamped to 0, so IsPlaying sees 0 until samples are actually
            // played.
            var time = MainSoundManager.Instance_.GetInGameNumPlayedSamplesTime();
            return time >= 0 ? time : 0;
        }

        /// <summary>
        /// The track counts as playing only when its status is Playing and at least one sample has
        /// been played.
        /// </summary>
        public bool IsPlaying()
        {
            var isPlaying = GetPlayingStatus() == CriAtomSource.Status.Playing;

            var isStart = GetNumPlayedSamplesTime() > 0;

            return isPlaying && isStart;
        }
    }
}
