/*
 * A lane button for one card. It judges touches against a note in its lane, plays the matching hit
 * or miss effects, fades its sprites, loads the card's heart or cut-in image, and tracks which
 * skills and blows currently boost it. OnInitialize caches child sprites and particles, and it
 * must run before any effect or fade method because those methods use the cached references. A
 * touch begins by locking onto a note, and move and end events then go to that same note until it
 * is reset or released through RemoveNoteRef. Active effects are kept as per-type lists of source
 * button types. CorrectNoteResult and the protect, score and perfect multipliers are all derived
 * from these lists.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

using DG.Tweening;

using Valdezo.Common;
using Valdezo.Data;
using Valdezo.Debug;
using Valdezo.Utility;

namespace Valdezo.Scene.InGame {
    public class GirlButton : PlayButtonBase {
        /// <summary>
        /// 表示 or 非表示
        /// </summary>
        public enum FadeState {
            /// <summary>
            /// Direction that ExecFade moves the alpha each frame; the sprites keep changing until
            /// the alpha is clamped at 1 or 0.
            /// </summary>
            Show,
            Hide,
        }

        /// <summary>MissのAnimationキー</summary>
        private const string MissAnimKey = "button_tap_MISS";

        #region dependence
        /// <summary>
        /// Screen position stored at touch began and passed with each later move and end event, so
        /// the note can compare the start position with the current one.
        /// </summary>
        private Vector2 touchBeganPos_;
        /// <summary>
        /// Note locked onto at touch began. It is set to null after an empty tap or by
        /// RemoveNoteRef, and move and end events are ignored while it is null.
        /// </summary>
        public NoteFlontBase touchBeganNote_ { get; private set; }// Began時に判定した最も近いNote

        public int FirstEffectCount_ { get; set; }
        /// <summary>
        /// Position that PlayBishiAnimation moves its particle to; the particle keeps its own z.
        /// </summary>
        public Vector2 ComboPos_ { get; set; }

        /// <summary>表示遷移に必要な変数</summary>
        public FadeState FadeState_ { get; set; }
        #endregion

        #region Component参照をキャッシュ
        // Animation
        private InGameAnimator missAnim_;

        // Sprite
        private SpriteRenderer girlSprite_;
        private SpriteRenderer recognizeUpSprite_;
        // Particle
        private ParticleSystem perfectParticle_;
        private ParticleSystem greatParticle_;
        private ParticleSystem goodParticle_;
        private ParticleSystem judgeParticle_;		
        private ParticleSystem bishiParticle_;
        private ParticleSystem longTapParticle_;
        #endregion

        #region 認識アップ効果Listt
        /// <summary>
        /// Each list holds the button types whose card skill currently applies that effect to this
        /// button. AddList keeps entries unique, so a list's count is its number of distinct
        /// sources.
        /// </summary>
        private List<ButtonType> recognizeUpSmallSkill_ = new List<ButtonType>();
        private List<ButtonType> recognizeUpMiddleSkill_ = new List<ButtonType>();
        private List<ButtonType> recognizeUpLargeSkill_ = new List<ButtonType>();

        /// <summary>
        /// Same scheme for blow effects. The protect, score-up and perfect-score-up lists feed the
        /// rate methods below.
        /// </summary>
        private List<ButtonType> recognizeUpSmallBlow_ = new List<ButtonType>();
        private List<ButtonType> recognizeUpMiddleBlow_ = new List<ButtonType>();
        private List<ButtonType> recognizeUpLargeBlow_ = new List<ButtonType>();

        private List<ButtonType> protectBlow_ = new List<ButtonType>();
        private List<ButtonType> scoreChanceBlow_ = new List<ButtonType>();
        private List<ButtonType> perfectChanceBlow_ = new List<ButtonType>();
        #endregion

        #region 演出Component参照のキャッシュ
        public InGameCardData InGameCardData_ { get; set; }
        /// <summary>
        /// These pass-throughs read InGameCardData_, so it must be assigned before any of them is
        /// used.
        /// </summary>
        public CardInfo CardInfo_ { get { return this.InGameCardData_.CardInfo_; } }
        public MasterCard MasterCard_ { get { return this.InGameCardData_.MasterCard_; } }
        public MasterCardSkill MasterCardSkill_ { get { return this.InGameCardData_.MasterCardSkill_; } }
        public MasterNormalSkill MasterNormalSkill_ { get { return this.InGameCardData_.MasterNormalSkill_; } }
        public MasterLeaderSkill MasterLeaderSkill_ { get { return this.InGameCardData_.MasterLeaderSkill_; } }
        #endregion

        /// <summary>
        /// Finds children by name, so the prefab must contain them. The recognize-up icon starts
        /// hidden, the miss animation starts inactive and the long-note particle starts stopped.
        /// </summary>
        protected override void OnInitialize( InGameManagerBase inGameManager ) {
            // Animation
            this.missAnim_ = this.GetComponent<InGameAnimator>();
            
            //	Sprite
            this.girlSprite_ = InGameUtility.FindChild<SpriteRenderer>( "button", this.transform );
            this.recognizeUpSprite_ = InGameUtility.FindChild<SpriteRenderer>( "recognize_up_icon", this.transform );
            
            // Particle
            this.perfectParticle_ = InGameUtility.FindChild<ParticleSystem>( "effect_perfect_root", this.transform );
            this.greatParticle_ = InGameUtility.FindChild<ParticleSystem>( "effect_great_root", this.transform );
            this.goodParticle_ = InGameUtility.FindChild<ParticleSystem>( "effect_good_root", this.transform );
            this.judgeParticle_ = InGameUtility.FindChild<ParticleSystem>( "effect_tap_judge", this.transform );
            this.bishiParticle_ = InGameUtility.FindChild<ParticleSystem>( "effect_tap_bishi", this.transform );
            this.longTapParticle_ = InGameUtility.FindChild<ParticleSystem>( "effect_longnote", this.transform );

            this.recognizeUpSprite_.enabled = false;
            this.missAnim_.Deactivate();
            StopLongTapParticle();
        }

        /// <summary>
        /// タップ開始
        /// </summary>
        /// <param name="inputPos">入力座標</param>
        public override void ExecTouchBegan( Vector2 inputPos ) {
            
            // With no candidate note the tap is empty. PlayTapAnimation with None matches no case,
            // so nothing plays.
            NoteFlontBase noteRef = this.NoteManager_.GetMoveEndTimeNearestZeroNote( this.ButtonType_ );
            if( null == noteRef ) {
                this.PlayTapAnimation( NoteResultType.None );// 完全に空打ちなので子を表示させなくてもいい
            } else {
                NoteResultType result = NoteResultType.None;
                // A just time of 0 or less leaves the result as None. Otherwise the gap between
                // the just time and the tap time picks the grade; for example, just 10.00s and tap
                // 10.03s give 0.03s for NoteUtility.GetResult.
                if( noteRef.TouchBeganJustSecond_ > 0f ) {
                    float justSec = noteRef.TouchBeganJustSecond_;
                    float tapSec = noteRef.GetMoveTapSecond();
                    result = NoteUtility.GetResult( Mathf.Abs( justSec - tapSec ) );
                }
                
                // Stored only when a note exists; an empty tap leaves the earlier began position
                // as it was.
                this.touchBeganPos_ = inputPos;

                // 判定に関係するのでタップ効果より「先に」Note判定
                this.touchBeganNote_ = noteRef;
                this.touchBeganNote_.ExecTouchBegan( inputPos, result );

                // 空打ちの場合はNoteが初期化状態になるので
                if( result == NoteResultType.None ) {
                    // Dropping the reference makes the following move and end events return early.
                    this.touchBeganNote_ = null;
                }
            }
        }

        /// <summary>
        /// スワイプ
        /// </summary>
        /// <param name="inputPos">入力座標</param>
        public override void ExecTouchMoved( Vector2 inputPos ) {
            // Move and end events apply only to a note locked at touch began that has not returned
            // to its initial state.
            if( null == this.touchBeganNote_ ) { return; }
            if( true == this.touchBeganNote_.IsInitialize() ) { return; }
			
            NoteResultType result = NoteResultType.None;
            // Grades with the note's move-phase just time, in the same way touch began grades with
            // its own just time.
            if( this.touchBeganNote_.TouchMovedJustSecond_ > 0f ) {
                float justSec = this.touchBeganNote_.TouchMovedJustSecond_;
                float tapSec = this.touchBeganNote_.GetMoveTapSecond();
                result = NoteUtility.GetResult( Mathf.Abs( justSec - tapSec ) );
            }
            
            // The began position is sent along so the note can measure the swipe from where the
            // press started.
            this.touchBeganNote_.ExecTouchMoved( this.touchBeganPos_, inputPos, result );
        }

        /// <summary>
        /// タップ終了
        /// </summary>
        /// <param name="inputPos">入力座標</param>
        public override void ExecTouchEnded( Vector2 inputPos ) {
            if( null == this.touchBeganNote_ ) { return; }
            if( true == this.touchBeganNote_.IsInitialize() ) { return; }
				
            NoteResultType result = NoteResultType.None;
            // End-phase grading uses the note's ended just time. The reference is kept after this
            // call and is replaced only by a later touch began that finds a note, or cleared by
            // RemoveNoteRef.
            if( this.touchBeganNote_.TouchEndedJustSecond_ > 0f ) {
                float justSec = this.touchBeganNote_.TouchEndedJustSecond_;
                float tapSec = this.touchBeganNote_.GetMoveTapSecond();
                result = NoteUtility.GetResult( Mathf.Abs( justSec - tapSec ) );
            }

            this.touchBeganNote_.ExecTouchEnded( this.touchBeganPos_, inputPos, result );
        }

        /// <summary>
        /// 透過処理
        /// </summary>
        public override Tweener PlayFadeTweener( float alpha ) {
            // Both sprites tween to the given alpha over one second; the girl sprite's tweener is
            // the one returned to the caller.
            var girl = this.girlSprite_.DOFade( alpha, 1f );
            var recUp = this.recognizeUpSprite_.DOFade( alpha, 1f );

            return girl;
        }

        /// <summary>
        /// Destroys the runtime sprite and its texture created in LoadResources_Heart, then the
        /// renderer. It also clears the texture that PlayBishiAnimation placed on the particle's
        /// shared material.
        /// </summary>
        void OnDestroy() {
            if( null != this.girlSprite_ ) {
                if( null != this.girlSprite_.sprite ) {
                    Texture2D heartTex = this.girlSprite_.sprite.texture;
                    Destroy( this.girlSprite_.sprite );
                    if( null != heartTex ) {
                        Destroy( heartTex );
                    }
                }
                Destroy( this.girlSprite_ );
            }

            if( null != this.bishiParticle_ ) {
                var shared = this.bishiParticle_.GetComponent<Renderer>().sharedMaterial;
                if( null != shared ) {
                    shared.mainTexture = null;
                }
            }
        }

        #region 演出情報を生成
        /// <summary>
        /// リソース読み込み
        /// </summary>
        public IEnumerator LoadResources( Format format ) {
            // Without master card data there is no card id to load by. Formats other than heart
            // and cut-in also load nothing.
            if( null == this.MasterCard_ ) { yield break; }

            switch( format ) {
            case Format.GirlsHeart:
                yield return StartCoroutine( this.LoadResources_Heart() );
                break;
            
            case Format.GirlsCutin:
                yield return StartCoroutine( this.LoadResources_CutIn() );
                break;
			}
        }

        /// <summary>
        /// リソース(WEBから)を読み込み
        /// 読み込み完了まで帰ってこない
        /// </summary>
        private IEnumerator LoadResources_Heart() {
            // チェック用変数
            bool isCompleted = false;
            
            // 女の子のHeart画像を読み込み
            Texture2D heartTex = new Texture2D(256, 256);
            // The download reports through callbacks, and both success and error set isCompleted,
            // so the wait loop below ends either way. On error the unloaded 256x256 texture is
            // still wrapped in a sprite.
            yield return StartCoroutine(
                Singleton<AssetDownloadManager>.Instance.GetImageFileAsync(
                    ( byte[] bytes ) => {
                        heartTex.LoadImage( bytes );
                        isCompleted = true;
                    },
                    () => {
                        Log.Error( "error" );
                        isCompleted = true;
                    },
                    Format.GirlsHeart, 
                    this.MasterCard_.Card_id.ToString() )
            );
            
            // 読み込み終わるまで待機
            while( !isCompleted ) { yield return null; }
            
            // 画像を代入
            this.girlSprite_.sprite = Sprite.Create( heartTex, new Rect( 0f, 0f, 256, 256 ), new Vector2( 0.5f, 0.5f ), 100f );
        }
		/// <summary>
		/// リソース(WEBから)を読み込み
		/// 読み込み完了まで帰ってこない
		/// </summary>
		private IEnumerator LoadResources_CutIn() {
			// If the direction manager has no cut-in renderer for this lane, nothing is loaded.
			var meshRender = this.DirectionManager_.GetGirlCutIn( this.ButtonType_ );
			if( null == meshRender ) { yield break; }
			
			// The cut-in is hidden when the user's cut-in option is 0 or the card has no normal
			// skill.
			if( DataManager.UserPreference.OptionSkillCutinFlag == 0 ||
				false == this.HasNormalSkill() ) {
				meshRender.gameObject.SetActive( false );
				yield break;
			}
            
			// カットインのテクスチャを読み込んで表示
			Singleton<TextureCacher>.Instance.GetContainer( "Cutin" ).LoadTexture(
				meshRender, 
				Point.zero, 
				( string url ) => {
				}, 
				() => {
					// A failure is only logged. This coroutine does not wait for the texture,
					// unlike LoadResources_Heart, so it can finish before the image arrives.
					Log.Error( "error" );
				},
				Format.GirlsCutin,
				new string[] { this.MasterCard_.Card_id.ToString() }
			);
		}
        #endregion

        /// <summary>
        /// リソースの初期化
        /// </summary>
        public void InitResources() {
            // The music's category is cast to an attribute, and the tap colour also depends on
            // whether the card's category matches the music's.
            ValdezoAttribute attr = (ValdezoAttribute)this.MusicManager_.MasterMusic_.Category;
            Color color = InGameUtility.GetTapColor( attr, this.IsSameAttribute() );
            
            // All five particle children are looked up by name and must exist.
            var attribute = InGameUtility.FindChild<ParticleSystem>( "attribute", this.transform );
            var effect_tap_judge = InGameUtility.FindChild<ParticleSystem>( "effect_tap_judge", this.transform );
            var heart = InGameUtility.FindChild<ParticleSystem>( "effect_heart", this.transform );
            var red_star = InGameUtility.FindChild<ParticleSystem>( "effect_redstar", this.transform );
            var fever_note = InGameUtility.FindChild<ParticleSystem>( "effect_note", this.transform );
            
            attribute.startColor = color;
            effect_tap_judge.startColor = color;
            
            // When the effect size option is 0, the heart, star and note particles are removed at
            // once rather than at frame end. Otherwise they receive the tap colour as well.
            if( DataManager.UserPreference.OptionEffectSize == 0 ) {
                DestroyImmediate( heart.gameObject );
                DestroyImmediate( red_star.gameObject );
                DestroyImmediate( fever_note.gameObject );
            } else {
                heart.startColor = color;
                red_star.startColor = color;
                fever_note.startColor = color;
            }
        }

        /// <summary>
        /// パネルのフェード処理
        /// </summary>
        /// <param name="deltaTime">フレーム間</param>
        public void ExecFade( float deltaTime ) {
            // Alpha moves at FadeAnimSpeed per second in the current direction. For example, a
            // speed of 2 over a 0.1s frame changes alpha by 0.2, so a full fade takes 0.5s.
            var col = this.girlSprite_.color;

            switch( this.FadeState_ ) {
            case FadeState.Show:
                col.a += NoteManagerBase.FadeAnimSpeed * deltaTime;
                break;
            case FadeState.Hide:
                col.a -= NoteManagerBase.FadeAnimSpeed * deltaTime;
                break;
            }

            // Clamping keeps alpha within 0..1, so further frames in the same state hold at the
            // end value.
            col.a = Mathf.Clamp01( col.a );
            
            this.girlSprite_.color = col;
            this.recognizeUpSprite_.color = col;

            // At zero alpha both renderers are disabled. Any visible alpha re-enables both, the
            // recognize-up icon included.
            if( Mathf.Approximately( 0f, col.a ) ) {
                this.girlSprite_.enabled = false;
                this.recognizeUpSprite_.enabled = false;
            } else {
                if( false == this.girlSprite_.enabled ) {
                    this.girlSprite_.enabled = true;
                }
                if( false == this.recognizeUpSprite_.enabled ) {
                    this.recognizeUpSprite_.enabled = true;
                }
            }
        }
        
        /// <summary>
        /// 指定したNormalSkillカテゴリが存在するかどうか
        /// </summary>
        public bool ContainsNormalSkillCategory( int category ) {
            // A null category collection counts as not having the category.
            if( null == this.InGameCardData_.NormalSkillCategory_ ) {
                return false;
            }

            return this.InGameCardData_.NormalSkillCategory_.Contains( category );
        }

        /// <summary>
        /// 指定したLeaderSkillカテゴリが存在するかどうか
        /// </summary>
        public bool ContainsLeaderSkillCategory( int category ) {
            if( null == this.InGameCardData_.LeaderSkillCategory_ ) {
                return false;
            }

            return this.InGameCardData_.LeaderSkillCategory_.Contains( category );
        }		

		/// <summary>
		/// タップアニメーションの再生
		/// </summary>
		/// <param name="result">判定結果</param>
		public void PlayTapAnimation( NoteResultType result ) {
            // A graded hit restarts the judge particle and its grade particle and stops the other
            // grade particles. Bad plays only the judge particle, Miss plays the miss animation,
            // and None or any other result changes nothing.
            switch( result ) {
            case NoteResultType.Perfect:
            case NoteResultType.PerfectPlus:
                this.PlayParticle( this.judgeParticle_ );
                this.PlayParticle( this.perfectParticle_ );
                this.ClearParticle( this.greatParticle_ );
                this.ClearParticle( this.goodParticle_ );
                break;
            
            case NoteResultType.Great:
                this.PlayParticle( this.judgeParticle_ );
                this.PlayParticle( this.greatParticle_ );
                this.ClearParticle( this.perfectParticle_ );
                this.ClearParticle( this.goodParticle_ );
                break;
            
            case NoteResultType.Good:
                this.PlayParticle( this.judgeParticle_ );
                this.PlayParticle( this.goodParticle_ );
                this.ClearParticle( this.perfectParticle_ );
                this.ClearParticle( this.greatParticle_ );
                break;
            
            case NoteResultType.Bad:
                this.PlayParticle( this.judgeParticle_ );
                this.ClearParticle( this.perfectParticle_ );
                this.ClearParticle( this.greatParticle_ );
                this.ClearParticle( this.goodParticle_ );
                break;
            
            case NoteResultType.Miss:
                this.missAnim_.Play( MissAnimKey, 0, 0f );
                this.ClearParticle( this.judgeParticle_ );
                this.ClearParticle( this.perfectParticle_ );
                this.ClearParticle( this.greatParticle_ );
                this.ClearParticle( this.goodParticle_ );
                break;
            }
        }

        /// <summary>
        /// パーティクルの再生
        /// </summary>
        private void PlayParticle( ParticleSystem particle ) {
            // Clearing first means a particle that is already playing restarts from the beginning.
            if( null == particle ) { return; }

            this.ClearParticle( particle );
            particle.Play();
        }

        /// <summary>
        /// パーティクルを止める
        /// </summary>
        private void ClearParticle( ParticleSystem particle ) {
            // Only a system that is playing is stopped and has its live particles removed.
            if( !particle.isPlaying ) { return; }

            particle.Stop();
            particle.Clear();
        }

        /// <summary>
        /// 必殺アニメーションの再生
        /// </summary>
        /// <param name="resource">カードの縁リソースタイプ</param>
        public void PlayBishiAnimation( ComboBorder resource ) {
            // None means no border effect. The particle is moved to ComboPos_, keeping its own
            // depth, before the texture is fetched.
            if( ComboBorder.None == resource ) { return; }

            Vector3 pos = this.ComboPos_;
            pos.z = this.bishiParticle_.transform.position.z;
            
            this.bishiParticle_.transform.position = pos;
            
            var tex = this.ButtonManager_.GetComboBorderTexRef( resource );
            // With no texture for this border, the particle has been moved but is not played.
            if( null == tex ) { return; }
            
            // The texture goes on the shared material, so it shows on every renderer that uses
            // that material.
            this.bishiParticle_.GetComponent<Renderer>().sharedMaterial.mainTexture = tex;
            this.bishiParticle_.Play();
        }

        /// <summary>
        /// 自身が参照してるNoteを参照を削除
        /// </summary>
        public void RemoveNoteRef( NoteBase note ) {
            // Clears only when the given note is the one locked at touch began, so removing any
            // other note leaves the current press intact.
            if( note != this.touchBeganNote_ ) { return; }
            
            this.touchBeganNote_ = null;
        }

        /// <summary>
        /// Upgrades Good or Great by the current recognize-up level. Large turns both into Perfect,
        /// Middle upgrades only Great to Perfect, and Small upgrades only Good to Great; for
        /// example, Good under Middle stays Good. All other results pass through unchanged.
        /// </summary>
        public NoteResultType CorrectNoteResult( NoteResultType before ) {
            // 判定補正は良いか最高がある場合だけ発生する
            bool isGood = before == NoteResultType.Good;
            bool isGreat = before == NoteResultType.Great;
            if( false == isGood &&
                false == isGreat )
            {
                return before;
            }
            
            // 表示されている認識アップを見て判定を取得
            RecognizeUpType type = this.GetCurrentRecognizeUpType();
            // 認識アップのエフェクトがなければそのまま返す
            if( RecognizeUpType.None == type ) {
                return before;
            }

            switch( type ) {
            case RecognizeUpType.Large:
                return NoteResultType.Perfect;
            
            case RecognizeUpType.Middle:
                if( before == NoteResultType.Great ) {
                    return NoteResultType.Perfect;
                }
                break;
            
            case RecognizeUpType.Small:
                if( before == NoteResultType.Good ) {
                    return NoteResultType.Great;
                }
                break;
            }

            return before;
        }

        /// <summary>
        /// None hides the icon but still assigns the sprite the manager returns for None. Other
        /// types show the icon with that type's sprite.
        /// </summary>
        public void ChangeRecognizeUpTexture( RecognizeUpType type ) {
            if( RecognizeUpType.None == type ) {
                this.recognizeUpSprite_.enabled = false;
                this.recognizeUpSprite_.sprite = this.ButtonManager_.GetRecognizeUpSpriteRef( type );
                return;
            }
            
            this.recognizeUpSprite_.enabled = true;
            this.recognizeUpSprite_.sprite = this.ButtonManager_.GetRecognizeUpSpriteRef( type );
        }


        /// <summary>
        /// Empties every skill and blow effect list, so afterwards the recognize-up level is None
        /// and all three rates return 1.
        /// </summary>
        public void ClearEffectedList() {
            this.recognizeUpSmallSkill_.Clear();
            this.recognizeUpMiddleSkill_.Clear();
            this.recognizeUpLargeSkill_.Clear();
            
            this.recognizeUpSmallBlow_.Clear();
            this.recognizeUpMiddleBlow_.Clear();
            this.recognizeUpLargeBlow_.Clear();
            this.protectBlow_.Clear();
            this.scoreChanceBlow_.Clear();
            this.perfectChanceBlow_.Clear();
        }

        /// <summary>
        /// Returns the live list itself, so changes a caller makes affect this button. Skill types
        /// other than the three recognize-up types yield null.
        /// </summary>
        public List<ButtonType> GetList( CardSkillType type ) {
            switch( type ) {
            case CardSkillType.RecognizeUpSmall:
                return this.recognizeUpSmallSkill_;

            case CardSkillType.RecognizeUpMiddle:
                return this.recognizeUpMiddleSkill_;
            
            case CardSkillType.RecognizeUpLarge:
                return this.recognizeUpLargeSkill_;
            }

            return null;
        }
        
        /// <summary>
        /// Blow types without a list here yield null, which AddList reports as not added.
        /// </summary>
        public List<ButtonType> GetList( BlowType type ) {
            switch( type ) {
            case BlowType.RecognizeUpSmall:
                return this.recognizeUpSmallBlow_;

            case BlowType.RecognizeUpMiddle:
                return this.recognizeUpMiddleBlow_;
            
            case BlowType.RecognizeUpLarge:
                return this.recognizeUpLargeBlow_;

            case BlowType.Protect:
                return this.protectBlow_;
            
            case BlowType.ScoreUp:
                return this.scoreChanceBlow_;

            case BlowType.PerfectScoreUp:
                return this.perfectChanceBlow_;
            }
            
            return null;
        }

        /// <summary>追加したらtrue</summary>
        public bool AddList( CardSkillType skillType, ButtonType buttonType ) {
            // Routes through the shared private AddList, so an unmapped type returns false.
            List<ButtonType> list = this.GetList( skillType );
            return this.AddList( list, buttonType );
        }

        /// <summary>追加したらtrue</summary>
        public bool AddList( BlowType blowType, ButtonType buttonType ) {
            List<ButtonType> list = this.GetList( blowType );
            return this.AddList( list, buttonType );
        }

        /// <summary>追加したらtrue</summary>
        private bool AddList( List<ButtonType> list, ButtonType buttonType ) {
            // Duplicate sources are rejected, so each source button counts once in the levels and
            // in the rate products.
            if( null == list ) { return false; }
            if( list.Contains( buttonType ) ) { return false; }

            list.Add( buttonType );
            return true;
        }

        public void UpdateAlpha( float alpha ) {
            // Resets both sprites to white with the clamped alpha, which discards any tint. For
            // example, 1.4 becomes 1, and -0.2 becomes 0, which hides both renderers.
            Color color = new Color( 1f, 1f, 1f, Mathf.Clamp01( alpha ) );
            this.girlSprite_.color = color;
            this.recognizeUpSprite_.color = color;

            if( Mathf.Approximately( 0f, color.a ) ) {
                this.girlSprite_.enabled = false;
                this.recognizeUpSprite_.enabled = false;
            } else {
                if( false == this.girlSprite_.enabled ) {
                    this.girlSprite_.enabled = true;
                }
                if( false == this.recognizeUpSprite_.enabled ) {
                    this.recognizeUpSprite_.enabled = true;
                }
            }
        }

        /// <summary>
        /// Any large source gives Large, and small and middle together also count as Large. For
        /// example, a small skill plus a middle blow gives Large, while a middle skill alone gives
        /// Middle.
        /// </summary>
        public RecognizeUpType GetCurrentRecognizeUpType() {
            // 認識は大が存在したらそれだけを返す（重なってる）
            bool isLarge = this.recognizeUpLargeSkill_.Count > 0 ||
                           this.recognizeUpLargeBlow_.Count > 0;
            
            // 大が存在して、中と小が存在した場合は、大が表示されるため
            if( isLarge ) {
                return RecognizeUpType.Large;
            }
            
            // 中or小 が存在していたら状態を返す
            bool isMiddle = this.recognizeUpMiddleSkill_.Count > 0 ||
                            this.recognizeUpMiddleBlow_.Count > 0;
            bool isSmall = this.recognizeUpSmallSkill_.Count > 0 ||
                           this.recognizeUpSmallBlow_.Count > 0;
            
            // 中と小が存在する -> 大が表示されるため
            if( isMiddle && isSmall ) {
                return RecognizeUpType.Large;
            }
            
            // 中だけの場合は強制的に中を返す
            if( isMiddle ) {
                return RecognizeUpType.Middle;
            }
            
            // 小だけの場合は強制的に小を返す
            if( isSmall ) {
                return RecognizeUpType.Small;
            }
            
            // 最後は空データを返却
            return RecognizeUpType.None;
        }

        /// <summary>
        /// Multiplies (1 - value) over the protect sources and clamps the result to 0..1. For
        /// example, values 0.2 and 0.5 give 0.8 × 0.5 = 0.4, and with no sources the rate stays 1.
        /// A source whose skill button is missing is skipped, and a value of -9999 is logged and
        /// skipped.
        /// </summary>
        public decimal GetCurrentProtectRate() {
            decimal ret = 1m;
            
            if( this.protectBlow_.Count <= 0 ) { return ret; }

            for( int i = 0; i < this.protectBlow_.Count; ++i ) {
                var buttonType = this.protectBlow_[i];
                var skillButton = this.ButtonManager_.GetSkillButton( buttonType );
                if( null == skillButton ) { continue; }
                
                var value = skillButton.InGameCostumeData_.BlowTypeValue_;
                if( -9999 == value ) {
                    Valdezo.Debug.Log.Error( "スキルが存在しないButtonTypeが含まれる" );
                    continue;
                }
                
                ret *= 1m - value;
            }
            
            return InGameUtility.Clamp01( ret );
        }

        /// <summary>
        /// Multiplies (1 + value) over the score-up sources without clamping, with the same
        /// skipping rules as the protect rate. For example, 0.1 and 0.2 give 1.1 × 1.2 = 1.32.
        /// </summary>
        public decimal GetCurrentScoreUpRate() {
            decimal ret = 1m;
            
            if( this.scoreChanceBlow_.Count <= 0 ) { return ret; }
            
            for( int i = 0; i < this.scoreChanceBlow_.Count; ++i ) {
                var buttonType = this.scoreChanceBlow_[i];
                var skillButton = this.ButtonManager_.GetSkillButton( buttonType );
                if( null == skillButton ) { continue; }
                
                var value = skillButton.InGameCostumeData_.BlowTypeValue_;
                if( -9999 == value ) {
                    Valdezo.Debug.Log.Error( "スキルが存在しないButtonTypeが含まれる" );
                    continue;
                }
                
                ret *= 1m + value;
            }
            
            return ret;
        }

        /// <summary>
        /// Same product as the score-up rate, taken over the perfect-score-up sources; for example,
        /// a single 0.5 gives 1.5.
        /// </summary>
        public decimal GetCurrentPerfectScoreUpRate() {
            decimal ret = 1m;
            
            if( this.perfectChanceBlow_.Count <= 0 ) { return ret; }

            for( int i = 0; i < this.perfectChanceBlow_.Count; ++i ) {
                var buttonType = this.perfectChanceBlow_[i];
                var skillButton = this.ButtonManager_.GetSkillButton( buttonType );
                if( null == skillButton ) { continue; }
				
                var value = skillButton.InGameCostumeData_.BlowTypeValue_;
                if( -9999 == value ) {
                    Valdezo.Debug.Log.Error( "スキルが存在しないButtonTypeが含まれる" );
                    continue;
                }
                
                ret *= 1m + value;
            }
            
            return ret;
        }

        /// <summary>
        /// A skill counts as running while its remaining end value is above zero.
        /// </summary>
        public bool IsRunningSkill() {
            return 0f < this.InGameCardData_.RemainEndValue_;
        }

        public bool HasNormalSkill() {
            return null != this.MasterNormalSkill_;
        }

        public bool HasLeaderSkill() {
            return null != this.MasterLeaderSkill_;
        }

        /// <summary>
        /// Compares the card's category with the music's category; the result also picks the tap
        /// colour in InitResources.
        /// </summary>
        public bool IsSameAttribute() {
            return this.MasterCard_.Category == this.MusicManager_.MasterMusic_.Category;
        }

        /// <summary>
        /// These report whether any source of that blow is active, regardless of its value.
        /// </summary>
        public bool IsEffectedScoreChance() {
            return 0 < this.scoreChanceBlow_.Count;
        }

        public bool IsEffectedPerfectChance() {
            return 0 < this.perfectChanceBlow_.Count;
        }

        public bool IsEffectedProtect() {
            return 0 < this.protectBlow_.Count;
        }
        
        /// <summary>
        /// 長押しパーティクル再生
        /// </summary>
        public void PlayLongTapParticle() {
            // Uses the same clear-then-play path as the hit particles, so calling it while playing
            // restarts the effect.
            PlayParticle( this.longTapParticle_ );
        }
        
        /// <summary>
        /// 長押しパーティクル停止
        /// </summary>
        public void StopLongTapParticle() {
            // Also called from OnInitialize, so the long-note particle starts out stopped.
            ClearParticle( this.longTapParticle_ );
        }
    }
}
