/*
 * Provides one row of a scroll view that shows a reward item, with labels, an item texture and two
 * card-only sprites. The row's size is fixed, and its GameObject and Transform are cached for the
 * scroll base class. SetCardRarityIcon turns the rarity sprite on and picks its name from the
 * attribute and rarity. SetCardFrame turns the frame sprite on and tints it by attribute.
 * CardOnlyPartsInit turns both sprites off for rows that are not cards. Awake also looks up a
 * scene object named DialogYard.
 */
using UnityEngine;
using Valdezo.Scene.Common.UI.ScrollView;
using Valdezo.Common;
using Valdezo.Data;
using Valdezo.Utility;
using Valdezo.Parts;

namespace Valdezo.Scene.EventScene
{
    public class AddGettingPopupParts : ScrollRowBase
    {
        /// <summary>
        /// These are row data fields and UI widgets; being public, they can be assigned from
        /// outside this class or in the Inspector.
        /// </summary>
        public int target_;
        public int type_;
        public int count_;
        public int itemId_;
        public UITextureCacher textureCacher_;
        public UILabel targetPointLabel_;
        public UILabel itemCountLabel_;
        public UILabel itemTextLabel_;
        public UILabel itemName_;

        /// <summary>
        /// カードのフレーム色のスプライト
        /// </summary>
        public UISprite cardFrameSprite_;

        /// <summary>
        /// カードレアリティのアイコン
        /// </summary>
        public UISprite cardRaritySprite_;

        #region ScrollRowBase
        
        // キャッシュ
        private GameObject  mGameObject_                    = null;
        /// <summary>
        /// These caches are filled in Awake and refilled lazily by the Cached properties.
        /// </summary>
        private Transform   mTransform_                     = null;

        #endregion

        /// <summary>
        /// This is an auto-property with no logic, so assigning it does not update any label or
        /// sprite.
        /// </summary>
        public AddGettingPartsStatus AddGettingPartsStatus_
        {
            get;
            set;
        }

        #region SkillEvolveDisplay関連

        /// <summary>
        /// These are sprite names keyed by attribute and rarity. Each Plus rarity uses the same
        /// name as its base rarity: rarityBlueNPlus_ and rarityBlueN_ are both img_rarity_n_blue,
        /// so N and N+ show the same icon. UR has no Plus entry.
        /// </summary>
        private static readonly string rarityBlueN_			= "img_rarity_n_blue";
        private static readonly string rarityBlueNPlus_		= "img_rarity_n_blue";
        private static readonly string rarityBlueR_			= "img_rarity_r_blue";
        private static readonly string rarityBlueRPlus_		= "img_rarity_r_blue";
        private static readonly string rarityBlueSR_		= "img_rarity_sr_blue";
        private static readonly string rarityBlueSRPlus_	= "img_rarity_sr_blue";
        private static readonly string rarityBlueSSR_		= "img_rarity_ssr_blue";
        private static readonly string rarityBlueSSRPlus	= "img_rarity_ssr_blue";
        private static readonly string rarityBlueUR_		= "img_rarity_ur_blue";
        private static readonly string rarityGreenN_		= "img_rarity_n_green";
        private static readonly string rarityGreenNPlus_	= "img_rarity_n_green";
        private static readonly string rarityGreenR_		= "img_rarity_r_green";
        private static readonly string rarityGreenRPlus_	= "img_rarity_r_green";
        private static readonly string rarityGreenSR_		= "img_rarity_sr_green";
        private static readonly string rarityGreenSRPlus_	= "img_rarity_sr_green";
        private static readonly string rarityGreenSSR_		= "img_rarity_ssr_green";
        private static readonly string rarityGreenSSRPlus	= "img_rarity_ssr_green";
        private static readonly string rarityGreenUR_		= "img_rarity_ur_green";
        private static readonly string rarityOrangeN_		= "img_rarity_n_orange";
        private static readonly string rarityOrangeNPlus_	= "img_rarity_n_orange";
        private static readonly string rarityOrangeR_		= "img_rarity_r_orange";
        private static readonly string rarityOrangeRPlus_	= "img_rarity_r_orange";
        private static readonly string rarityOrangeSR_		= "img_rarity_sr_orange";
        private static readonly string rarityOrangeSRPlus_	= "img_rarity_sr_orange";
        private static readonly string rarityOrangeSSR_		= "img_rarity_ssr_orange";
        private static readonly string rarityOrangeSSRPlus	= "img_rarity_ssr_orange";
        private static readonly string rarityOrangeUR_		= "img_rarity_ur_orange";
        private static readonly string rarityPinkN_			= "img_rarity_n_pink";
        private static readonly string rarityPinkNPlus_		= "img_rarity_n_pink";
        private static readonly string rarityPinkR_			= "img_rarity_r_pink";
        private static readonly string rarityPinkRPlus_		= "img_rarity_r_pink";
        private static readonly string rarityPinkSR_		= "img_rarity_sr_pink";
        private static readonly string rarityPinkSRPlus_	= "img_rarity_sr_pink";
        private static readonly string rarityPinkSSR_		= "img_rarity_ssr_pink";
        private static readonly string rarityPinkSSRPlus	= "img_rarity_ssr_pink";
        private static readonly string rarityPinkUR_		= "img_rarity_ur_pink";
        private static readonly string rarityYellowN_		= "img_rarity_n_yellow";
        private static readonly string rarityYellowNPlus_	= "img_rarity_n_yellow";
        private static readonly string rarityYellowR_		= "img_rarity_r_yellow";
        private static readonly string rarityYellowRPlus_	= "img_rarity_r_yellow";
        private static readonly string rarityYellowSR_		= "img_rarity_sr_yellow";
        private static readonly string rarityYellowSRPlus_	= "img_rarity_sr_yellow";
        private static readonly string rarityYellowSSR_		= "img_rarity_ssr_yellow";
        private static readonly string rarityYellowSSRPlus	= "img_rarity_ssr_yellow";
        private static readonly string rarityYellowUR_		= "img_rarity_ur_yellow";

        public void SetDepth(int baseDepth)
        {
            // 画面縦ではもうDepthはいらない
	}
    #endregion

    #region CardManegerKlass関連

        /// <summary>
        /// カードのレアリティによって、スプライトを変更させる
        /// </summary>
        /// <param name="attribute">allter属性： Pinkとか</param>
        /// <param name="rarity">カードのレアリティ： Nとか</param>
        private string RaritySpriteConverter(int attribute, int rarity)
        {
            // Both arguments arrive as ints and are cast to Rarity and ValdezoAttribute. The outer
            // switch picks the rarity and the inner switch picks the color.
            Rarity rarityEnum = (Rarity)rarity;
            switch (rarityEnum)
            {
                case Rarity.N:
                {
                    switch ((ValdezoAttribute)attribute)
                    {
                        case ValdezoAttribute.Pink:    return rarityPinkN_;
                        case ValdezoAttribute.Orange:  return rarityOrangeN_;
                        case ValdezoAttribute.Yellow:  return rarityYellowN_;
                        case ValdezoAttribute.Green:   return rarityGreenN_;
                        case ValdezoAttribute.Blue:    return rarityBlueN_;
                    }

                    // An attribute outside the five colors leaves the inner switch, and the break
                    // then goes on to the empty-string return at the end.
                    break;
                }

                case Rarity.NPlus:
                {
                    switch ((ValdezoAttribute)attribute)
                    {
                        case ValdezoAttribute.Pink:    return rarityPinkNPlus_;
                        case ValdezoAttribute.Orange:  return rarityOrangeNPlus_;
                        case ValdezoAttribute.Yellow:  return rarityYellowNPlus_;
                        case ValdezoAttribute.Green:   return rarityGreenNPlus_;
                        case ValdezoAttribute.Blue:    return rarityBlueNPlus_;
                    }

                    break;
                }

                case Rarity.R:
                {
                    switch ((ValdezoAttribute)attribute)
                    {
                        case ValdezoAttribute.Pink:    return rarityPinkR_;
                        case ValdezoAttribute.Orange:  return rarityOrangeR_;
                        case ValdezoAttribute.Yellow:  return rarityYellowR_;
                        case ValdezoAttribute.Green:   return rarityGreenR_;
                        case ValdezoAttribute.Blue:    return rarityBlueR_;
                    }

                    break;
                }

                case Rarity.RPlus:
                {
                    switch ((ValdezoAttribute)attribute)
                    {
                        case ValdezoAttribute.Pink:    return rarityPinkRPlus_;
                        case ValdezoAttribute.Orange:  return rarityOrangeRPlus_;
                        case ValdezoAttribute.Yellow:  return rarityYellowRPlus_;
                        case ValdezoAttribute.Green:   return rarityGreenRPlus_;
                        case ValdezoAttribute.Blue:    return rarityBlueRPlus_;
                    }

                    break;
                }

                case Rarity.SR:
                {
                    switch ((ValdezoAttribute)attribute)
                    {
                        case ValdezoAttribute.Pink:    return rarityPinkSR_;
                        case ValdezoAttribute.Orange:  return rarityOrangeSR_;
                        case ValdezoAttribute.Yellow:  return rarityYellowSR_;
                        case ValdezoAttribute.Green:   return rarityGreenSR_;
                        case ValdezoAttribute.Blue:    return rarityBlueSR_;
                    }

                    break;
                }

                case Rarity.SRPlus:
                {
                    switch ((ValdezoAttribute)attribute)
                    {
                        case ValdezoAttribute.Pink:    return rarityPinkSRPlus_;
                        case ValdezoAttribute.Orange:  return rarityOrangeSRPlus_;
                        case ValdezoAttribute.Yellow:  return rarityYellowSRPlus_;
                        case ValdezoAttribute.Green:   return rarityGreenSRPlus_;
                        case ValdezoAttribute.Blue:    return rarityBlueSRPlus_;
                    }

                    break;
                }

                case Rarity.SSR:
                {
                    switch ((ValdezoAttribute)attribute)
                    {
                        case ValdezoAttribute.Pink:    return rarityPinkSSR_;
                        case ValdezoAttribute.Orange:  return rarityOrangeSSR_;
                        case ValdezoAttribute.Yellow:  return rarityYellowSSR_;
                        case ValdezoAttribute.Green:   return rarityGreenSSR_;
                        case ValdezoAttribute.Blue:    return rarityBlueSSR_;
                    }

                    break;
                }

                // SSRPlus returns the same sprite names as SSR, since the Plus strings hold
                // identical values.
                case Rarity.SSRPlus:
                {
                    switch ((ValdezoAttribute)attribute)
                    {
                        case ValdezoAttribute.Pink:    return rarityPinkSSRPlus;
                        case ValdezoAttribute.Orange:  return rarityOrangeSSRPlus;
                        case ValdezoAttribute.Yellow:  return rarityYellowSSRPlus;
                        case ValdezoAttribute.Green:   return rarityGreenSSRPlus;
                        case ValdezoAttribute.Blue:    return rarityBlueSSRPlus;
                    }

                    break;
                }

                // UR is the last rarity handled here; any other rarity value falls through the
                // outer switch to string.Empty.
                case Rarity.UR:
                {
                    switch ((ValdezoAttribute)attribute)
                    {
                        case ValdezoAttribute.Pink:    return rarityPinkUR_;
                        case ValdezoAttribute.Orange:  return rarityOrangeUR_;
                        case ValdezoAttribute.Yellow:  return rarityYellowUR_;
                        case ValdezoAttribute.Green:   return rarityGreenUR_;
                        case ValdezoAttribute.Blue:    return rarityBlueUR_;
                    }

                    break;
                }
            }

            // 細かく例外処理せずにデフォルトを決め打ちで返す
            return string.Empty;
        }

        /// <summary>
        /// カード以外でUIのパーツを消す
        /// </summary>
        public void CardOnlyPartsInit()
        {
            // Both sprites stay hidden until SetCardRarityIcon or SetCardFrame turns the matching
            // one back on.
            cardRaritySprite_.gameObject.SetActive(false);
            cardFrameSprite_.gameObject.SetActive(false);
        }

        /// <summary>
        /// カードのレアリティ(ノーマル、レア...)のスプライトを差し替える。
        /// </summary>
        public void SetCardRarityIcon(ValdezoAttribute attribute, Rarity rarity)
        {
            // The sprite is switched on before its name is set, so it is shown even when the
            // converter returns string.Empty for an unmatched pair.
            cardRaritySprite_.gameObject.SetActive(true);
            cardRaritySprite_.spriteName = RaritySpriteConverter((int)attribute, (int)rarity);
        }

        /// <summary>
        /// カードのフレーム色のスプライトを差し替える
        /// </summary>
        /// <param name="attribute">AltorColorStyleGuide参照</param>
        public void SetCardFrame(ValdezoAttribute attribute)
        {
            // Only the tint changes here, using ValdezoColor's faint color for the attribute; the
            // frame's sprite name stays as it is.
            cardFrameSprite_.gameObject.SetActive(true);
            cardFrameSprite_.color = ValdezoColor.GetFaintColorByValdezoAttribute(attribute);
        }
    #endregion

        public override GameObject CachedGameObject_
        {
            get
            {
                // Unity's bool check on an object is false both for null and for a destroyed
                // object, so in either case the cache is refilled from base.gameObject.
                if ( !mGameObject_ )
                {
                    mGameObject_ = base.gameObject;
                }

                return mGameObject_;
            }
        }

        public override Transform CachedTransform_
        {
            get
            {
                // Same lazy refill as CachedGameObject_, using base.transform.
                if ( !mTransform_ )
                {
                    mTransform_ = base.transform;
                }

                return mTransform_;
            }
        }

        public override Vector2 Size_
        {
            get
            {
                // Returns a new fixed 1400 x 135 vector on every call, whatever the row's content.
                return new Vector2( 1400.0f, 135.0f );
            }
        }

        // ############################################################################
        // MonoBehaviour
        // ############################################################################
        protected override void Awake()
        {
            // Filling both caches up front lets the Cached properties return without a lookup in
            // the normal case.
            mGameObject_    = base.gameObject;
            mTransform_     = base.transform;

            // Modify.
            dialogYard_     = GameObject.Find(dialogYardName_);
        }

        /// <summary>
        /// Set in Awake by a lookup by name. GameObject.Find only returns an active object, so this
        /// is null if no active object with that name exists at that moment.
        /// </summary>
        public GameObject dialogYard_;

        /// <summary>
        /// This must match the scene object's name exactly for the Awake lookup to succeed.
        /// </summary>
        private readonly string dialogYardName_     = "DialogYard";
    }
}
