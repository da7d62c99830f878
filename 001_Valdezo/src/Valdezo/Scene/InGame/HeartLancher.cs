/*
 * Drives the pulsing waves around a heart sprite. Pools of four front and two back wave objects
 * are created once; ExecuteUpdate then advances every wave and fires a new one whenever a
 * countdown expires. Intervals follow the next note's BPM: one beat for front waves and three
 * beats for back waves. They are shortened by a factor of 0.5 or 0.75 when the record's power rate
 * is low. ExecAwakeStart must run before ExecuteStart and ExecuteUpdate, since it fills the pools
 * both of them use.
 */
using UnityEngine;
using DG.Tweening;
using Valdezo;
using Valdezo.Debug;
using Valdezo.Data;

namespace Valdezo.Scene.InGame
{
    /// <summary>
    /// ベースになるハート及び、それをベースに出る波を登録したクラス
    /// </summary>
    public class HeartLancher : UIBase
    {
        /// <summary>
        /// Pool sizes bound how many waves of each kind can be visible at once; a front wave lasts
        /// one beat and a back wave two.
        /// </summary>
        const int WaveFlontPoolNum = 4;
        const int WaveBackPoolNum = 2;

        SpriteRenderer baseHeart_;
        WaveFlont[] waveFlontArray = new WaveFlont[WaveFlontPoolNum];   // 正面の波
        WaveBack[] waveBackArray = new WaveBack[WaveBackPoolNum];       // 背面の波

        /// <summary>
        /// Seconds until the next wave of each kind. They may go below zero and are reset only when
        /// a wave is actually activated.
        /// </summary>
        float flontWaitForSeconds_;
        float backWaitForSeconds_;

        WaveFlont waveFlontPrefab_;
        WaveBack waveBackPrefab_;

        public SpriteRenderer BaseHeart_ { get { return baseHeart_; } }

        float NextBpm_ { get { return noteManager_.NextNoteBpm_; } }

        public void ExecuteUpdate( float deltaTime )
        {
            for ( int i = 0; i < WaveFlontPoolNum; ++i )
            {
                waveFlontArray[i].ExecuteUpdate( deltaTime );
            }

            for ( int i = 0; i < WaveBackPoolNum; ++i )
            {
                waveBackArray[i].ExecuteUpdate( deltaTime );
            }

            // When a timer expires but every pooled wave is still showing, no wave is activated
            // and the timer stays at or below zero. Activation is then retried every frame until a
            // wave hides.
            if ( ( flontWaitForSeconds_ -= deltaTime ) <= 0.0f )
            {
                FlontWaveActivate( NextBpm_ );
            }

            if ( ( backWaitForSeconds_ -= deltaTime ) <= 0.0f )
            {
                BackWaveActivate( NextBpm_ );
            }
        }

        /// <summary>
        /// Awake や Start に置くような処理
        /// </summary>
        public void ExecAwakeStart(InGameManagerBase inGameManager)
        {
            InitializeBase(inGameManager);

            baseHeart_ = InGameUtility.FindChild<SpriteRenderer>("Heart", this.transform);
            baseHeart_.color = Color.white;

            GameObject wave_flont_obj = Resources.Load( "Prefab/InGame/Wave_Front" ) as GameObject;
            if ( wave_flont_obj == null )
            {
                Log.Error( "Error" );
                return;
            }

            this.waveFlontPrefab_ = wave_flont_obj.GetComponent<WaveFlont>();
            for ( int i = 0; i < WaveFlontPoolNum; ++i )
            {
                this.waveFlontArray[i] = GameObject.Instantiate( this.waveFlontPrefab_ );
                this.waveFlontArray[i].Go_.name = "FlontWave" + i;
                this.waveFlontArray[i].Trans_.parent = this.transform;
                this.waveFlontArray[i].Sprite_.sprite = inGameManager_.SpriteAtlasDic_["Heart_launcher_wave1"];
                // Init places and scales each copy before AwakeStart hides it, so every wave
                // starts in the Hide state with zero alpha.
                this.waveFlontArray[i].Init();
                this.waveFlontArray[i].AwakeStart();
            } // for

            GameObject wave_back_obj = Resources.Load( "Prefab/InGame/Wave_Back" ) as GameObject;
            if ( wave_back_obj == null )
            {
                Log.Error( "Error" );
                return;
            }

            this.waveBackPrefab_ = wave_back_obj.GetComponent<WaveBack>();
            for ( int i = 0; i < WaveBackPoolNum; ++i )
            {
                this.waveBackArray[i] = GameObject.Instantiate( this.waveBackPrefab_ );
                this.waveBackArray[i].Go_.name = "BackWave" + i;
                this.waveBackArray[i].Trans_.parent = this.transform;
                this.waveBackArray[i].Sprite_.sprite = inGameManager_.SpriteAtlasDic_["Heart_launcher_wave2"];
                this.waveBackArray[i].Init();
                this.waveBackArray[i].AwakeStart();
            } // for
        }

        /// <summary>
        /// 開始処理
        /// </summary>
        public void ExecuteStart()
        {
            // Zero makes the first front wave appear on the first ExecuteUpdate.
            flontWaitForSeconds_ = 0.0f * GetIPowerRate();
            // Half a beat. At 120 BPM one beat is 1 / (120 / 60) = 0.5 s, so at full rate the
            // first back wave waits 0.25 s.
            backWaitForSeconds_ = ( ( 1.0f / ( NextBpm_ / 60.0f ) ) * 0.5f ) * GetIPowerRate();
        }

        public void ChangeSpriteEnabled( bool isEnabled )
        {
            this.baseHeart_.enabled = isEnabled;
        }

        /// <summary>
        /// ハート関連のスプライトをフェードアウトさせるTweenを返す
        /// </summary>
        public Tweener FadeOutTweenSprites()
        {
            // All three fades last one second, but only the heart's tweener is returned to the
            // caller.
            for ( int i = 0; i < this.waveFlontArray.Length; ++i )
            {
                this.waveFlontArray[i].Sprite_.DOFade( 0.0f, 1.0f );
            }

            for ( int i = 0; i < this.waveBackArray.Length; ++i )
            {
                this.waveBackArray[i].Sprite_.DOFade( 0.0f, 1.0f );
            }

            return this.baseHeart_.DOFade( 0.0f, 1.0f );
        }

        /// <summary>
        /// 使うWaveFlontを探してAciveにし、次の生成時間を設定する
        /// </summary>
        void FlontWaveActivate( float bpm )
        {
            // Takes the first pooled wave not in Show; bpm is passed on so the wave's lifetime
            // matches the current tempo.
            for ( int i = 0; i < WaveFlontPoolNum; ++i )
            {
                if ( this.waveFlontArray[i].State_ == WaveBase.State.Show )
                {
                    continue;
                }

                this.waveFlontArray[i].Activate( bpm );
                // One beat times the rate. At 120 BPM and rate 0.5, the next front wave comes 0.25
                // s later; each lives 0.5 s, so two overlap within the pool of four.
                this.flontWaitForSeconds_ = ( 1.0f / ( NextBpm_ / 60.0f ) ) * GetIPowerRate();
                return;
            } // for
        }

        /// <summary>
        /// 使えるWaveBackを探してActiveにし、次の生成時間を設定する
        /// </summary>
        void BackWaveActivate( float bpm )
        {
            for ( int i = 0; i < WaveBackPoolNum; ++i )
            {
                if ( this.waveBackArray[i].State_ == WaveBase.State.Show )
                {
                    continue;
                }

                this.waveBackArray[i].Activate( bpm );
                // Three beats times the rate. At 120 BPM this is 1.5 s at full rate or 0.75 s at
                // rate 0.5, against a back-wave lifetime of 1 s.
                this.backWaitForSeconds_ = ( ( 3.0f / ( NextBpm_ / 60.0f ) ) * GetIPowerRate() );
                return;
            } // for
        }

        float GetIPowerRate()
        {
            // Thresholds are checked in order: 0.2 or less gives 0.5, above 0.2 up to 0.4 gives
            // 0.75, and anything above 0.4 gives 1. For example, 0.3 gives 0.75.
            if ( this.inGameRecord_.GetIPowerRate() <= 0.2f )
            {
                return 0.5f;
            }
            if ( this.inGameRecord_.GetIPowerRate() <= 0.4f )
            {
                return 0.75f;
            }
            return 1.0f;
        }
    } // class
} // namespace
