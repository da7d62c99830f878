/*
 * Displays one owned costume as a tappable icon, with a texture, rarity and star sprites, level,
 * performance and stage LP labels, and deck, in-use and favorite markers.
 * MaterialCostumeIconBuilder fills the labels and sprites through the read-only properties and
 * sets PlayerCostumeInfo_ and the status. It then calls ChangeCostumeTexture and SetVisible.
 * SetVisible first gives every part one visibility and then switches some parts off again, keeping
 * only the base label that matches the sort condition and the markers that fit the status and
 * favorite flag. Tap, long-tap and swipe are forwarded to registered callbacks with the icon
 * itself as the argument.
 */
using Valdezo.Common;
using Valdezo.Scene.Common.UI;
using Valdezo.Utility;
using System;
using UnityEngine;

namespace Valdezo.Scene.Costume
{
    public class MaterialCostumeIcon : UiTouchForSwipe
    {
        /// <summary>
        /// アイコンの状態
        /// </summary>
        public enum MaterialCostumeIconStatus
        {
            NothingSpecial, // なし
            DeckUse,    // デッキ使用中
            /// <summary>
            /// Subject hides both the deck and in-use markers in SetVisible, the same as
            /// NothingSpecial.
            /// </summary>
            Subject,    // 対象
            Use,    // 使用中
            /// <summary>
            /// Has no case of its own; SetVisible treats it like NothingSpecial through its default
            /// branch.
            /// </summary>
            Max
        }

        /// <summary>
        /// Key passed to TextureCacher.ClearByKey when the icon is destroyed; it differs from the
        /// key ChangeCostumeTexture builds.
        /// </summary>
        private const string MaterialCostumeStringKey = "MaterialCostume";

        [SerializeField]
        private UISprite noSprite_ = null;  // アイコンなし
        [SerializeField]
        private UIWidget iconContainer_ = null; // アイコンコンテナ
        [SerializeField]
        private UITextureCacher costumeTexture_ = null; // コスチュームテクスチャ
        [SerializeField]
        private UISprite raritySprite_ = null;  // レアリティアイコン
        [SerializeField]
        private UISprite starSprite_ = null;    // 星アイコン
        [SerializeField]
        private UILabel performanceLabel_ = null;   // パフォーマンスラベル
        /// <summary>
        /// Copy of the performance value whose GameObject SetVisible toggles by sort condition,
        /// while PerformanceLabel_ is the one the builder recolors.
        /// </summary>
        [SerializeField]
        private UILabel performanceBaseLabel_ = null;   // パフォーマンスラベル
        [SerializeField]
        private UILabel stageLpLabel_ = null;   // ステージLPラベル
        [SerializeField]
        private UILabel stageLpBaseLabel_ = null;   // ステージLPラベル
        [SerializeField]
        private UILabel levelLabel_ = null; // レベルラベル
        [SerializeField]
        private UILabel levelBaseLabel_ = null; // レベルラベル
        [SerializeField]
        private UISprite useDeckSprite_ = null; // デッキ使用中
        [SerializeField]
        private UISprite useSprite_ = null; // 使用中
        [SerializeField]
        private UISprite favoriteSprite_ = null;    // お気に入り
        [SerializeField]
        private UISpriteAnimationEx reflectionAnim_ = null; // 光アニメーション

        /// <summary>
        /// Filled lazily by CachedWidget_ on first access.
        /// </summary>
        private UIWidget cachedWidget_ = null;

        /// <summary>
        /// Chooses which of the three base labels SetVisible leaves active, so it must be set
        /// before SetVisible.
        /// </summary>
        private SortCondition costumeSortCondition_;    // コスチュームソート基準
        /// <summary>
        /// Last texture key requested, which is the costume id as text.
        /// </summary>
        private string costumeTextureLoadKey_;  // 更新中のテクスチャー
        /// <summary>
        /// Read by SetVisible to choose which use markers stay enabled.
        /// </summary>
        private MaterialCostumeIconStatus materialCostumeIconStatus_;    // アイコン状態

        /// <summary>
        /// タップアクション
        /// </summary>
        private Action<MaterialCostumeIcon> OnNormalTapAction_;
        /// <summary>
        /// Each callback is replaced on every SetTapActions call, and a null one makes the matching
        /// handler do nothing.
        /// </summary>
        private Action<MaterialCostumeIcon> OnLongTapAction_;   // ロングタップアクション
        private Action<MaterialCostumeIcon> OnSwipeAction_;     // スワイプアクション

        #region プロパティ

        // UIWidget取得
        public UIWidget CachedWidget_
        {
            get
            {
                // GetComponent runs only while the cache is null, so later reads return the stored
                // reference.
                if (cachedWidget_ == null)
                {
                    cachedWidget_ = GetComponent<UIWidget>();
                }

                return cachedWidget_;
            }
        }

        // 自分のプレイヤー所属コスチューム情報
        public PlayerCostumeInfo PlayerCostumeInfo_
        {
            // SetVisible dereferences this without a null check, so it must be set before that
            // call. ChangeCostumeTexture instead logs an error and returns when it is null.
            get;
            set;
        }

        // アイコンなしゲームオブジェクト
        public UISprite NoSprite_
        {
            get
            {
                return this.noSprite_;
            }
        }

        // アイコンコンテナゲームオブジェクト
        public UIWidget IconContainer_
        {
            get
            {
                return this.iconContainer_;
            }
        }

        // コスチュームテクスチャ
        public UITexture CostumeTexture_
        {
            // Exposes the cacher component through its UITexture base type.
            get
            {
                return this.costumeTexture_;
            }
        }

        // レアリティアイコンゲームオブジェクト
        public UISprite RaritySprite_
        {
            get
            {
                return this.raritySprite_;
            }
        }

        // 星アイコンゲームオブジェクト
        public UISprite StarSprite_
        {
            get
            {
                return this.starSprite_;
            }
        }

        // パフォーマンスラベル
        public UILabel PerformanceLabel_
        {
            get
            {
                return this.performanceLabel_;
            }
        }

        // パフォーマンスラベル
        public UILabel PerformanceBaseLabel_
        {
            get
            {
                return this.performanceBaseLabel_;
            }
        }

        // ステージLPラベル
        public UILabel StageLpLabel_
        {
            get
            {
                return this.stageLpLabel_;
            }
        }


        // ステージLPラベル
        public UILabel StageLpBaseLabel_
        {
            get
            {
                return this.stageLpBaseLabel_;
            }
        }

        // レベルラベル
        public UILabel LevelLabel_
        {
            get
            {
                return this.levelLabel_;
            }
        }

        // レベルラベル
        public UILabel LevelBaseLabel_
        {
            get
            {
                return this.levelBaseLabel_;
            }
        }

        // デッキ使用中ゲームオブジェクト
        public UISprite UseDeckSprite_
        {
            get
            {
                return this.useDeckSprite_;
            }
        }

        // 使用中ゲームオブジェクト
        public UISprite UseSprite_
        {
            get
            {
                return this.useSprite_;
            }
        }

        // お気に入りゲームオブジェクト
        public UISprite FavoriteSprite_
        {
            get
            {
                return this.favoriteSprite_;
            }
        }

        //光アニメ
        public UISpriteAnimationEx ReflectionAnim_
        {
            get
            {
                return this.reflectionAnim_;
            }
        }

        // ソート基準
        public SortCondition CostumeSortCondition_
        {
            get
            {
                return this.costumeSortCondition_;
            }
            // Changing this has no visible effect until SetVisible runs again.
            set
            {
                this.costumeSortCondition_ = value;
            }
        }

        // アイコン状態
        public MaterialCostumeIconStatus MaterialCostumeIconStatus_
        {
            get
            {
                return this.materialCostumeIconStatus_;
            }
            // Like the sort condition, a new value shows only after SetVisible runs again.
            set
            {
                this.materialCostumeIconStatus_ = value;
            }
        }
        #endregion

        /// <summary>
        /// コスチュームテクスチャ変更
        /// </summary>
        public void ChangeCostumeTexture()
        {
            // プレイヤー所属コスチュームない
            if (this.PlayerCostumeInfo_ == null)
            {
                // Without costume info there is no id to build a key from, so the texture is left
                // as it was.
                Debug.Log.Error("ChangeCostumeTexture:No PlayerCostumeInfo was found");
                return;
            }

            // 読み込むテクスチャ名
            costumeTextureLoadKey_ =  string.Empty + PlayerCostumeInfo_.MasterCostume.Costume_id.ToString();
            // テクスチャ登録
            costumeTexture_.LoadTexture(costumeTextureLoadKey_);
        }

        /// <summary>
        /// タップアクション登録
        /// </summary>
        public void SetTapActions(Action<MaterialCostumeIcon> normalTap_ = null, Action<MaterialCostumeIcon> longTap_ = null, Action<MaterialCostumeIcon> swipe_ = null)
        {
            // Omitted arguments default to null, so a call that passes only normalTap_ clears any
            // long-tap and swipe callbacks set earlier.
            this.OnNormalTapAction_ = normalTap_;
            this.OnLongTapAction_ = longTap_;
            this.OnSwipeAction_ = swipe_;
        }

        /// <summary>
        /// 通常タップ
        /// </summary>
        public void OnNormalTap()
        {
            if (this.OnNormalTapAction_ != null)
            {
                // Passes the icon itself, so one shared callback can tell which icon was tapped.
                this.OnNormalTapAction_(this);
            }
        }

        /// <summary>
        /// 長押しタップ
        /// </summary>
        public void OnLongTap()
        {
            if (this.OnLongTapAction_ != null)
            {
                this.OnLongTapAction_(this);
            }
        }

        /// <summary>
        /// スワイプ
        /// </summary>
        public void OnSwipe()
        {
            if (this.OnSwipeAction_ != null)
            {
                this.OnSwipeAction_(this);
            }
        }

        /// <summary>
        /// デプスサポート
        /// </summary>
        /// <param name="baseDepth"></param>
        public void SetDepth(int baseDepth = 30)
        {
        }

        /// <summary>
        /// アイコン可視状態を変更
        /// </summary>
        /// <param name="isVisible">可視:false不可視</param>
        public void SetVisible(bool isVisible, bool isEdit)
        {
            // Every part is first set to isVisible. The switches below only turn parts off, so
            // with isVisible false the icon stays fully hidden.
            noSprite_.enabled = isVisible;
            costumeTexture_.enabled = isVisible;
            raritySprite_.enabled = isVisible;
            starSprite_.enabled = isVisible;

            // Base labels are toggled through their GameObjects, while sprites and the texture are
            // toggled through enabled.
            performanceBaseLabel_.gameObject.SetActive(isVisible);
            stageLpBaseLabel_.gameObject.SetActive(isVisible);
            levelBaseLabel_.gameObject.SetActive(isVisible);

            useDeckSprite_.enabled = isVisible;
            useSprite_.enabled = isVisible;
            favoriteSprite_.enabled = isVisible;

            //ソート項目のみ表示
            switch(costumeSortCondition_)
            {
                // Only one base label stays on for each sort: Level keeps the level label and
                // HitPoint keeps the stage LP label. Performance keeps the performance label,
                // and any other value keeps the level label.
                case SortCondition.Level:
                    performanceBaseLabel_.gameObject.SetActive(false);
                    stageLpBaseLabel_.gameObject.SetActive(false);
                    break;
                case SortCondition.HitPoint:
                    performanceBaseLabel_.gameObject.SetActive(false);
                    levelBaseLabel_.gameObject.SetActive(false);
                    break;
                case SortCondition.Performance:
                    stageLpBaseLabel_.gameObject.SetActive(false);
                    levelBaseLabel_.gameObject.SetActive(false);
                    break;
                default:
                    performanceBaseLabel_.gameObject.SetActive(false);
                    stageLpBaseLabel_.gameObject.SetActive(false);
                    break;
            }

            // お気に入りでないなら非表示
            if(PlayerCostumeInfo_.CostumeInfo.ProtectFlg == 0)
            {
                // Runs after the first pass, so an unprotected costume never shows the favorite
                // marker even when isVisible is true.
                favoriteSprite_.enabled = false;
            }

            // DeckUse keeps only the deck marker, Use keeps only the in-use marker, and every
            // other status hides both. Example: Use with isVisible true shows useSprite_ and hides
            // useDeckSprite_.
            switch (materialCostumeIconStatus_)
            {
                case MaterialCostumeIconStatus.DeckUse:
                    useSprite_.enabled = false;
                    break;
                case MaterialCostumeIconStatus.Subject:
                    useDeckSprite_.enabled = false;
                    useSprite_.enabled = false;
                    break;
                case MaterialCostumeIconStatus.Use:
                    useDeckSprite_.enabled = false;
                    break;
                case MaterialCostumeIconStatus.NothingSpecial:
                default:
                    useDeckSprite_.enabled = false;
                    useSprite_.enabled = false;

                    break;
            }
        }

        /// <summary>
        /// 破棄
        /// </summary>
        private void OnDestroy()
        {
            // テクチュアマネージャから削除
            TextureCacher.ClearByKey(MaterialCostumeStringKey);
        }
    }
}
