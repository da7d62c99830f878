/*
 * Holds the master data and equipped costumes for one in-game play, and fronts both the music
 * player and a native sound pool that plays the tap result sounds. InitializeInternalData reads
 * the prepared play data from DataManager, looks up the avatar and costume records, and asks the
 * subclass's three abstract getters for the music, favoured-avatar and stage masters.
 * InitializeSound then adds a MusicPlayer component, waits for its coroutine and loads the four
 * result sounds at the player's SE volume. It must run before PlaySE, the playback wrappers or
 * ReleaseSoundPool. The score helpers at the end only read properties filled during
 * InitializeInternalData.
 */
using Valdezo.Data;
using Valdezo.Debug;
using Valdezo.Scene.GameScene.NoteData.NoteBatchInfomationListFactory;
using Valdezo.Utility;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Text;
using UnityEngine;

namespace Valdezo.Scene.InGame
{
    public abstract class MusicManager : MonoBehaviour
    {
        /// <summary>
        /// Stored by AwakeStart.
        /// </summary>
        private InGameManagerBase inGameManager_;

        public IGMasterMusic MasterMusic_ { get; protected set; }
        public MasterMusicProfile MasterMusicProfile_ { get; protected set; }
        public IGMasterMusicForteAvatar MasterMusicForteAvatar_ { get; protected set; }
        public IGMasterStage MasterStage_ { get; protected set; }

        //使用アバターマスタ情報
        public MasterAvatar MasterAvatar_ { get; protected set; }
        public MasterCharacter MasterCharacter_ { get; protected set; }
        public MasterAvatarLevel MasterAvatarLevel_ { get; protected set; }

        //装備中衣装
        public PlayerAvatarInfo PlayerAvatarInfo_ { get; protected set; }
        public PlayerCostumeInfo HeadCostumeInfo_ { get; protected set; }
        public PlayerCostumeInfo BodyCostumeInfo_ { get; protected set; }
        public PlayerCostumeInfo FootCostumeInfo_ { get; protected set; }

        /// <summary>
        /// Created in InitializeSound; every playback and timing method below delegates to it, so
        /// none of them may run before InitializeSound.
        /// </summary>
        MusicPlayer musicPlayer_;

        /// <summary>
        /// Native sound pool wrapper created in LoadSE and torn down in ReleaseSoundPool;
        /// PlaySE_AndroidTerminal needs it to be non-null.
        /// </summary>
        ValdezoAndroidJavaObject soundPool_;
        /// <summary>
        /// Handle for the pool's "play" method, resolved once in LoadSE and then passed to
        /// Call_Void on every tap sound.
        /// </summary>
        int playHashCode_;
        /// <summary>
        /// Maps each result type to the id that loadWavFile returned; PlaySE_AndroidTerminal treats
        /// an id of -1 as a sound that did not load.
        /// </summary>
        Dictionary<NoteResultType, int> soundIdDic_ = new Dictionary<NoteResultType, int>();

        //目押し正誤判定の受付判定
        const int CorrentDiffMilliSec = 100;

        //フェードにかける秒数
        private const float FadeSec = 0.5f;
        /// <summary>
        /// With FadeSec at 0.5 this is 2 volume units per second, so at 60 fps (deltaTime about
        /// 0.0167) AdjustMainSoundVolume adds about 0.033 per frame.
        /// </summary>
        private const float FadeSpeed = 1f / FadeSec;

        /// <summary>
        /// Labels that GetDifficulyStr returns for difficulty levels 1 to 4.
        /// </summary>
        const string Easy = "カンタン", Normal = "フツウ", Hard = "ムズカシイ", Expert = "激ムズ";

        //曲だけ再生用
        const string Bad = "hit_bad", Good = "hit_good", Great = "hit_great", Perfect = "hit_perfect";

        /// <summary>
        /// Reused by GetMusicNameAndDifficultyStr, which clears it with Length = 0 on each call so
        /// earlier titles do not build up.
        /// </summary>
        StringBuilder sb = new StringBuilder();

        /// <summary>
        /// Keeps the owning in-game manager reference.
        /// </summary>
        public void AwakeStart(InGameManagerBase inGameManager)
        {
            inGameManager_ = inGameManager;
        }

        /// <summary>
        /// If the avatar lookup returns null, the three avatar master properties keep their earlier
        /// values, which are null on a first run. Later calls that read MasterAvatar_ or
        /// MasterAvatarLevel_ rely on the lookup having succeeded.
        /// </summary>
        public void InitializeInternalData()
        {
            //プレイデータ生成
            var gameData = DataManager.InGamePrepareData;

            var musicId = gameData.MusicId_;
            var avatarId = gameData.PlayerAvatarId_;
            var costumeHeadId = gameData.DeckInfo_.HeadPlayerCostumeId;
            var costumeBodyId = gameData.DeckInfo_.BodyPlayerCostumeId;
            var costumeFootId = gameData.DeckInfo_.FootPlayerCostumeId;

            var playerAvatar = FindData.GetPlayerAvatarInfo(avatarId);

            if (playerAvatar != null)
            {
                this.MasterAvatar_ = playerAvatar.MasterAvatar;
                this.MasterCharacter_ = playerAvatar.PlayerCharacterInfo.MasterCharacter;
                this.MasterAvatarLevel_ = playerAvatar.MasterAvatarLevel;
            }

            // The subclass getters read DataManager themselves; they take only the music id from
            // this method's context.
            MasterMusic_ = GetMasterMusic();
            MasterMusicProfile_ = FindData.GetMasterMusicProfile(musicId);
            MasterMusicForteAvatar_ = GetMasterMusicForteAvatar();
            MasterStage_ = GetMasterStage();

            // Each slot is stored as FindData returns it. The costume score helpers treat a null
            // slot as contributing 0.
            HeadCostumeInfo_ = FindData.GetPlayerCostumeInfo(costumeHeadId);
            BodyCostumeInfo_ = FindData.GetPlayerCostumeInfo(costumeBodyId);
            FootCostumeInfo_ = FindData.GetPlayerCostumeInfo(costumeFootId);
        }

        protected abstract IGMasterMusic GetMasterMusic();
        protected abstract IGMasterMusicForteAvatar GetMasterMusicForteAvatar();
        protected abstract IGMasterStage GetMasterStage();

        /// <summary>
        /// Coroutine: the MusicPlayer's Initialize must finish before LoadSE, because Initialize is
        /// what fills seVolume_.
        /// </summary>
        public IEnumerator InitializeSound()
        {
            musicPlayer_ = gameObject.AddComponent<MusicPlayer>();
            yield return StartCoroutine(musicPlayer_.Initialize(NoteBatchInfomationListFactory.Instance_.GetMainBgmName()));
            LoadSE(musicPlayer_.seVolume_);
        }

        void LoadSE(float seVolume)
        {
            // Builds the native pool object; "initialize" is then called with the SE volume before
            // any wav is loaded.
            soundPool_ = new ValdezoAndroidJavaObject("jp.co.peltalin.valdezo.ValdezoSoundPool");
            // Resolved before the pool is initialized and kept in playHashCode_ for the per-tap
            // Call_Void.
            playHashCode_ = soundPool_.LoadMethod_Void_Int("play");

            soundPool_.Call("initialize", seVolume);

            // The wav files are read from an "ast/Android/tap/" folder under the persistent data
            // path.
            var soundPath = FileUtility.GetPersistentDataPath() + "/" + "ast" + "/" + "Android" + "/tap/";

            // Dictionary.Add throws on a key that is already present, so LoadSE can run only once
            // per instance.
            soundIdDic_.Add(NoteResultType.Perfect, soundPool_.Call<int>("loadWavFile", soundPath + Perfect + ".wav"));
            soundIdDic_.Add(NoteResultType.Great, soundPool_.Call<int>("loadWavFile", soundPath + Great + ".wav"));
            soundIdDic_.Add(NoteResultType.Good, soundPool_.Call<int>("loadWavFile", soundPath + Good + ".wav"));
            soundIdDic_.Add(NoteResultType.Bad, soundPool_.Call<int>("loadWavFile", soundPath + Bad + ".wav"));
        }

        /// <summary>
        /// Releases the native pool, disposes the wrapper and clears the field; PlaySE must not be
        /// called after this.
        /// </summary>
        public void ReleaseSoundPool()
        {
            soundPool_.Call("release");
            soundPool_.Dispose();
            soundPool_ = null;
        }

        /// <summary>
        /// フェードが通常の値を超えてしまい、InGame中だけ時間は指定した値にするメソッド
        /// </summary>
        /// <param name="deltaTime"></param>
        public void AdjustMainSoundVolume(float deltaTime)
        {
            // Volume is only raised while the track is actually playing; it is never lowered here.
            if (musicPlayer_.GetPlayingStatus() != CriAtomSource.Status.Playing)
            {
                return;
            }

            var maxVolume = musicPlayer_.bgmVolume_;
            var mainMusicVolume = MainSoundManager.Instance_.GetInGameVolume();

            // Once the in-game volume reaches bgmVolume_, the method does nothing.
            if (mainMusicVolume >= maxVolume)
            {
                return;
            }

            // Example: volume 0.2, max 0.8, deltaTime 0.1 gives 0.2 + 2 * 0.1 = 0.4; from 0.7 the
            // same step gives 0.9, which is clamped to 0.8.
            var adjustVolume = Mathf.Clamp(mainMusicVolume + FadeSpeed * deltaTime, 0f, maxVolume);
            MainSoundManager.Instance_.SetInGameVolume(adjustVolume);
        }

        /// <summary>
        /// SE再生
        /// </summary>
        /// <param name="resultType"></param>
        public void PlaySE(NoteResultType resultType)
        {
            // Relies on the enum's numeric order: a value at or below None plays nothing.
            if (resultType <= NoteResultType.None)
            {
                return;
            }

            // Any result ordered after Bad plays the Perfect sound.
            if (resultType > NoteResultType.Bad)
            {
                resultType = NoteResultType.Perfect;
            }

            //INFO: Androidのプラグインは問題ないので、実機・エディタ関係なく処理を通す
            PlaySE_AndroidTerminal(resultType);
        }

        /// <summary>
        /// 音楽を再生開始する
        /// </summary>
        public void PlayMusic()
        {
            musicPlayer_.PlayMusic();
        }

        public void PlayMusic(int milliSec, bool isFadeIn)
        {
            musicPlayer_.PlayMusic(milliSec, isFadeIn);
        }

        public void PauseMusic(bool isPause)
        {
            musicPlayer_.PauseMusic(isPause);
        }

        /// <summary>
        /// The latency was measured once in MusicPlayer.Initialize. The seconds variant is the same
        /// value times 0.001.
        /// </summary>
        public uint GetLatencyMilliSec()
        {
            return musicPlayer_.LatencyMilliSec_;
        }

        public float GetLatencySec()
        {
            return musicPlayer_.LatencySec_;
        }

        public float GetTotalSec()
        {
            return musicPlayer_.TotalSec_;
        }

        public CriAtomSource.Status GetPlayingStatus()
        {
            return musicPlayer_.GetPlayingStatus();
        }

        /// <summary>
        /// This is the played-sample time from the player, clamped to 0 or more.
        /// </summary>
        public long GetInGameNumPlayedSamplesTime()
        {
            return musicPlayer_.GetNumPlayedSamplesTime();
        }

        /// <summary>
        /// SE再生(Androidで使うPluginが実機、エディタどちらでも問題ないから、実機、エディタ関係なく実行する) 
        /// </summary>
        /// <param name="resultType"></param>
        void PlaySE_AndroidTerminal(NoteResultType resultType)
        {
            // This guard covers a call before LoadSE has filled the map or a type that was never
            // loaded.
            if (!soundIdDic_.ContainsKey(resultType))
            {
                return;
            }

            var soundId = soundIdDic_[resultType];

            // loadWavFile returned -1 for this file, so there is nothing to play.
            if (soundId == -1)
            {
                return;
            }

            // The call uses the pre-resolved "play" handle rather than a method name.
            soundPool_.Call_Void(playHashCode_, soundId);
        }

        /// <summary>
        /// 1秒たってるかと、Searchを加算した時間
        /// </summary>
        /// <returns></returns>
        public bool IsEnoughMotionSec(float searchAddSec)
        {
            //ゲーム開始時から音楽が終わるまでの秒数
            return musicPlayer_.IsEnoughMotionSec(searchAddSec);
        }

        /// <summary>
        /// 曲名・難易度を「曲名【カンタン】」にして返す
        /// </summary>
        /// <returns></returns>
        public string GetMusicNameAndDifficultyStr()
        {
            // With either master missing, the method logs and returns an empty string.
            // MasterStage_ is read below without a check.
            if (MasterMusic_ == null || MasterMusicProfile_ == null)
            {
                Log.Error("Error");
                return string.Empty;
            }

            // Example: a profile name N with difficulty 2 yields N【 followed by the Normal label
            // and 】.
            sb.Length = 0;
            sb.Append(MasterMusicProfile_.Name);
            sb.Append("【");
            sb.Append(GetDifficulyStr(MasterStage_.difficulty_));
            sb.Append("】");

            return sb.ToString();
        }

        /// <summary>
        /// Any value outside 1 to 4 returns an empty string, which leaves empty brackets in the
        /// title.
        /// </summary>
        public string GetDifficulyStr(int difficulty)
        {
            switch (difficulty)
            {
                case 1: return Easy;
                case 2: return Normal;
                case 3: return Hard;
                case 4: return Expert;
                default: return string.Empty;
            }
        }

        #region ScoreCalcUtility

        /// <summary>
        /// 1 + (4 * 衣装 + 1 * 衣装 + 1 * 衣装) * 1
        /// </summary>
        /// <returns></returns>
        public int CalcCostumeBaseScore()
        {
            // Plain sum of Attack over the equipped slots, for example head 100, body 50 and no
            // foot gives 150. Both the set-avatar and liked-avatar scores build on this value.
            int score = 0;
            if (HeadCostumeInfo_ != null) { score += HeadCostumeInfo_.CostumeInfo.Attack; }
            if (BodyCostumeInfo_ != null) { score += BodyCostumeInfo_.CostumeInfo.Attack; }
            if (FootCostumeInfo_ != null) { score += FootCostumeInfo_.CostumeInfo.Attack; }
            //全ての衣装力の合計値

            return score;
        }

        /// <summary>
        /// Sums StageLp over the equipped slots, with null slots adding 0.
        /// </summary>
        public int CalcCostumeIPower()
        {
            int costumeIPower = 0;
            if (HeadCostumeInfo_ != null) { costumeIPower += HeadCostumeInfo_.CostumeInfo.StageLp; }
            if (BodyCostumeInfo_ != null) { costumeIPower += BodyCostumeInfo_.CostumeInfo.StageLp; }
            if (FootCostumeInfo_ != null) { costumeIPower += FootCostumeInfo_.CostumeInfo.StageLp; }

            return costumeIPower;
        }

        /// <summary>
        /// Only costumes whose category matches the music's category count. For example, head 100
        /// matching, body 50 not matching and foot 30 matching gives 130 * 0.4 = 52.0. The sum is
        /// an int until the decimal multiply.
        /// </summary>
        public decimal CalcCostumeAttrScore()
        {
            var score = 0;

            score += GetCostumeAttack(HeadCostumeInfo_);
            score += GetCostumeAttack(BodyCostumeInfo_);
            score += GetCostumeAttack(FootCostumeInfo_);

            return score * 0.4m;
        }

        /// <summary>
        /// Requires MasterMusic_ to be set, because its Category is read whenever the slot is
        /// non-null.
        /// </summary>
        int GetCostumeAttack(PlayerCostumeInfo costumeInfo)
        {
            if (costumeInfo != null && costumeInfo.MasterCostume.Category == MasterMusic_.Category)
            {
                return costumeInfo.CostumeInfo.Attack;
            }
            return 0;
        }

        /// <summary>
        /// Costume_revise is scaled by 0.0001, so 5000 means 50%; with a base of 150 the result is
        /// 75. MasterAvatarLevel_ must have been set by a successful avatar lookup.
        /// </summary>
        public decimal CalcCostumeSetAvatarScore()
        {
            var costumeReviseRate = MasterAvatarLevel_.Costume_revise * 0.0001m;

            return CalcCostumeBaseScore() * costumeReviseRate;
        }

        /// <summary>
        /// 1 + (4 * 衣装 + 1 * 衣装 + 1 * 衣装) * 使用アバターが得意楽曲属性 ? 0.1:0
        /// </summary>
        /// <returns></returns>
        public bool IsLikeMusic()
        {
            // True when the equipped avatar's id is in the music's favoured-avatar list; needs
            // both MasterMusicForteAvatar_ and MasterAvatar_ to be set.
            if (MasterMusicForteAvatar_.avatarList.Contains(MasterAvatar_.Avatar_id))
                return true;
            else
                return false;
        }

        /// <summary>
        /// 1 + (4 * 衣装 + 1 * 衣装 + 1 * 衣装) * 使用アバターが得意楽曲属性 ? 0.1:0
        /// </summary>
        /// <returns></returns>
        public decimal CalcCostumeLikeAvatarScore()
        {
            // When the avatar is favoured, the bonus is 10% of the base costume score, so a base
            // of 150 gives 15.0; otherwise it is 0.
            if (IsLikeMusic())
            {
                return CalcCostumeBaseScore() * 0.1m;
            }
            return new decimal(0);
        }

        /// <summary>
        /// 1 + (4 * 衣装 + 1 * 衣装 + 1 * 衣装) * Σ(所持してるアバターの条件fを満たすアバター補正値)
        /// </summary>
        /// <returns></returns>
        public decimal CalcAvatarBonus()
        {
            // Loops over every owned avatar, not just the equipped one, and adds the correction
            // rate for each favoured avatar's friendly rank. The result is a multiplier: two
            // matches at 0.05 each would return 1.10, and no match returns 1.
            var rate = new decimal(0);

            foreach (var avatar in DataManager.PlayerData.AvatarList)
            {
                if (MasterMusicForteAvatar_.avatarList.Contains(avatar.MasterAvatar.Avatar_id))
                {
                    var friendly_rank = avatar.MasterAvatarLevel.Avatar_friendly_rank;
                    rate += InGameUtility.GetPossessionAvatarCorrectionRate(friendly_rank);
                }
            }

            return 1m + rate;
        }

        /// <summary>
        /// LEG maps to FootCostumeInfo_. Any other position, or an empty slot, returns null.
        /// </summary>
        public CostumeInfo GetCostumeInfo(CostumePosition costumePosition)
        {
            PlayerCostumeInfo playerCostumeInfo = null;

            switch (costumePosition)
            {
                case CostumePosition.HEAD: playerCostumeInfo = HeadCostumeInfo_; break;
                case CostumePosition.BODY: playerCostumeInfo = BodyCostumeInfo_; break;
                case CostumePosition.LEG: playerCostumeInfo = FootCostumeInfo_; break;
            }

            if (playerCostumeInfo == null) { return null; }

            return playerCostumeInfo.CostumeInfo;
        }

        /// <summary>
        /// A null from GetCostumeInfo passes through as a null id.
        /// </summary>
        public string GetPlayerCostumeId(CostumePosition costumePosition)
        {
            var costumeInfo = GetCostumeInfo(costumePosition);
            if (costumeInfo == null) { return null; }
            return costumeInfo.PlayerCostumeId;
        }
        #endregion
    }
}
