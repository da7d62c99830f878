/*
 * Displays the note judgment without an Animator by keeping one pre-built sprite per judgment and
 * toggling their alpha. AwakeStart clones the "other" sprite five times and renames each copy to
 * its judgment image. It parents the copies under the original, then destroys the Animator and the
 * original UISprite component so only the copies render. Show makes one copy visible, plus the
 * PERFECT_plus sprite for PerfectPlus, and sets showTime_, which the base class counts down before
 * calling Hide.
 */
using UnityEngine;
using System.Collections.Generic;

namespace Valdezo.Scene.InGame
{
    /// <summary>
    /// 判定結果を表示するクラス
    /// フェードアウトさせる
    /// </summary>
    public class FadeResult : Result
    {
        // cache
        Dictionary<NoteResultType, UISprite> spriteCache_ = new Dictionary<NoteResultType, UISprite>();

        /// <summary>
        /// Destroys the cached UISprite components; null entries are skipped and the dictionary is
        /// emptied afterwards.
        /// </summary>
        void OnDestroy()
        {
            if ( this.spriteCache_ != null )
            {
                foreach( var cache in spriteCache_ )
                {
                    if ( cache.Value == null )
                    {
                        continue;
                    }

                    UnityEngine.Object.DestroyImmediate( cache.Value );
                }
                this.spriteCache_.Clear();
                this.spriteCache_ = null;
            } // if
        } // method

        public override void AwakeStart( InGameManagerBase inGameManager )
        {
            InitializeBase( inGameManager );

            this.animator_ = GetComponent<Animator>();
            // sprite_ must be found here. InstantiateResultSprite clones it and SetParent parents
            // under its transform, and both run before the component is destroyed further down.
            this.sprite_ = InGameUtility.FindChild<UISprite>( "other", this.transform );
            this.perfectPlusSprite_ = InGameUtility.FindChild<UISprite>( "PERFECT_plus", this.transform );

            // 生成してキャッシュする
            this.spriteCache_.Add( NoteResultType.Miss, InstantiateResultSprite( NoteResultType.Miss ) );
            this.spriteCache_.Add( NoteResultType.Bad, InstantiateResultSprite( NoteResultType.Bad ) );
            this.spriteCache_.Add( NoteResultType.Good, InstantiateResultSprite( NoteResultType.Good ) );
            this.spriteCache_.Add( NoteResultType.Great, InstantiateResultSprite( NoteResultType.Great ) );
            this.spriteCache_.Add( NoteResultType.Perfect, InstantiateResultSprite( NoteResultType.Perfect ) );

            // ゲームオブジェクトの親合わせ
            SetParent( this.spriteCache_[NoteResultType.Miss].cachedTransform );
            SetParent( this.spriteCache_[NoteResultType.Bad].cachedTransform );
            SetParent( this.spriteCache_[NoteResultType.Good].cachedTransform );
            SetParent( this.spriteCache_[NoteResultType.Great].cachedTransform );
            SetParent( this.spriteCache_[NoteResultType.Perfect].cachedTransform );

            // 不要なゲームオブジェクトを削除
            GameObject.DestroyImmediate( this.animator_ );
            // Destroying the UISprite component leaves its GameObject, so its transform still
            // holds the five copies as children.
            GameObject.DestroyImmediate( this.sprite_ );

            // Set once here; nothing else in this class changes the plus sprite's scale.
            this.perfectPlusSprite_.cachedTransform.localScale = new Vector2( 2.5f, 2.5f );

            Hide();
        } // method

        /// <summary>
        /// 表示する
        /// </summary>
        public override void Show( NoteResultType type )
        {
            if ( type == NoteResultType.None )
            {
                return;
            }

            // Every cached sprite is hidden first so that only the chosen judgment is visible,
            // even if a previous one is still showing.
            this.spriteCache_[NoteResultType.Miss].alpha = 0.0f;
            this.spriteCache_[NoteResultType.Bad].alpha = 0.0f;
            this.spriteCache_[NoteResultType.Good].alpha = 0.0f;
            this.spriteCache_[NoteResultType.Great].alpha = 0.0f;
            this.spriteCache_[NoteResultType.Perfect].alpha = 0.0f;

            // PerfectPlus has no cache entry and reuses the Perfect sprite together with the plus
            // mark.
            if ( type == NoteResultType.PerfectPlus )
            {
                this.perfectPlusSprite_.alpha = 1.0f;
                this.spriteCache_[NoteResultType.Perfect].alpha = 1.0f;
            }
            else
            {
                this.perfectPlusSprite_.alpha = 0.0f;
                // type must be one of the five cached keys here; any other value makes the
                // dictionary indexer throw KeyNotFoundException.
                this.spriteCache_[type].alpha = 1.0f;
            }

            // Same 0.5 s as the base ShowTime; the base Update counts it down and then calls this
            // Hide.
            showTime_ = 0.5f;
        }

        /// <summary>
        /// 非表示にする
        /// </summary>
        public override void Hide()
        {
            this.spriteCache_[NoteResultType.Miss].alpha = 0.0f;
            this.spriteCache_[NoteResultType.Bad].alpha = 0.0f;
            this.spriteCache_[NoteResultType.Good].alpha = 0.0f;
            this.spriteCache_[NoteResultType.Great].alpha = 0.0f;
            this.spriteCache_[NoteResultType.Perfect].alpha = 0.0f;
            this.perfectPlusSprite_.alpha = 0.0f;

            // Zero stops the base countdown until the next Show.
            showTime_ = 0.0f;
        }

        UISprite InstantiateResultSprite( NoteResultType resultType )
        {
            if ( this.sprite_ == null )
            {
                Valdezo.Debug.Log.Error( "error" );
                return null;
            }

            // Instantiating a component clones its whole GameObject and returns the copy's
            // UISprite. The copy sits at the world origin until SetParent moves it.
            UISprite instance = GameObject.Instantiate( this.sprite_, Vector3.zero, Quaternion.identity ) as UISprite;
            ChangeSprite( resultType, instance );

            return instance;
        }

        void SetParent( Transform sprite )
        {
            // Unit local scale and zero local position make every copy sit exactly on the original
            // sprite.
            sprite.transform.parent = this.sprite_.transform;
            sprite.transform.localScale = Vector3.one;
            sprite.transform.localPosition = Vector3.zero;
        }
    } // class
} // namespace
