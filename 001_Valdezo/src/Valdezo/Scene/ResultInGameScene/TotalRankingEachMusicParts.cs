/*
 * Scroll-view row that holds the widgets for one music-ranking entry and the MusicRankingStatus_
 * they show. The builder's extension methods read that status and write these public fields. It
 * caches its GameObject and Transform, reports a fixed size through Size_, and loads a support
 * card texture keyed by the status's card id.
 */
using UnityEngine;
using Valdezo.Common;

namespace Valdezo.Scene.ResultInGameScene {
    /// <summary>
    /// トータルリザルト　楽曲ごとのランキングスクロールビューのセルクラス
    /// </summary>
    public class TotalRankingEachMusicParts : Valdezo.Scene.Common.UI.ScrollView.ScrollRowBase {

        private GameObject mGameObject_;
        private Transform mTransform_;

        // prefabに設定
        // サポートカード
        public UITextureCacher textureCacher_;

        public UILabel girlLevel_;
        public UILabel girlLevelOuter_;

        // ソート用のラベル
        // ３位以内
        public UISprite rankingTop3Sprite_;
        public UILabel rankingTop3NameLabel_;
        public UILabel rankingTop3LevelLabel_;
        // 4位以降から100位以内
        public UISprite rankingUnder100thSprite_;
        public UILabel rankingUnder100thRankLabel_;
        public UILabel rankingUnder100thNameLabel_;
        public UILabel rankingUnder100thLevelLabel_;
        // 100位以降
        public UILabel rankingOver100thRankLabel_;
        public UILabel rankingOver100thRankTextLabel_;
        public UILabel rankingOver100thNameLabel_;
        public UILabel rankingOver100thLevelLabel_;
        public UISprite rankingOver100thDotline_;

        public UILabel highScoreLabel_;

        public MusicRankingStatus MusicRankingStatus_ { get; set; }

        protected override void Awake ()
        {
            mGameObject_ = base.gameObject;
            mTransform_ = base.transform;
        }

        public void SetDepth(int baseDepth){

        }

        public override GameObject CachedGameObject_ {

            get {
                // Refills the cache when it is read before Awake has run. The check uses Unity's
                // overloaded truth test, which also treats a destroyed object as missing.
                if (!mGameObject_) {
                    mGameObject_ = gameObject;
                }
                return mGameObject_;
            }
        }

        public override Transform CachedTransform_ {

            get {
                if (!mTransform_) {
                    mTransform_ = transform;
                }
                return mTransform_;
            }
        }

        public override Vector2 Size_{

            get {
                // Width 430 and height 770, the same for every row regardless of content.
                return new Vector2 (430, 770);
            }
        }

        #region サポートカード画像


        public void SetGirlCardTexture() {
            // Stops the cacher's current load before asking for this status's supportCardId, which
            // is passed as a string key.
            textureCacher_.StopLoad();
            textureCacher_.LoadTexture(MusicRankingStatus_.supportCardId.ToString());
        }
        #endregion

    }
}
