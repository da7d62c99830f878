/*
 * Fills one row of the left men's-heart scroll list from a ScrollViewMensHeartLeft.ScrollData
 * entry and its row index. SetUp uses the entry's type to choose between its levelup material info
 * and its costume material info. It then pushes the name, category, rarity, held count and
 * required count into the MensHeartIcon. The shortfall goes to SetLeffNumText, which draws it in
 * red or white. SetFocusColor is independent of SetUp and only changes the row widget's alpha.
 */
using Valdezo.ModelAssetBundleLoader.OutGame;
using Valdezo.Scene.Avatar.MensHeart;
using Valdezo.Scene.Common.UI.ScrollView;
using Valdezo.Utility;
using Valdezo.Debug;
using UnityEngine;

namespace Valdezo.Scene.Avatar.ScrollView
{
    //====================================================================================================
    // @brief: メンズハート
    //----------------------------------------------------------------------------------------------------
    //  内容: ScrollViewMensHeartLeft で使用するスクロールされるセル
    //          左のメンズハートをスクロールリストで表示するために使用する
    //====================================================================================================
    public class ScrollRowMensHeartLeft : ScrollRowBase
    {
        // メンズハートアイコン
        [SerializeField]
        private MensHeartIcon icon;
        // 足りないマテリアルの個数テキスト
        [SerializeField]
        private UILabel lessNumText;
        /// <summary>
        /// Optional; when left unassigned, SetUp skips the name text and fills everything else.
        /// </summary>
        [SerializeField]
        private UILabel nameLabel;
        // 上線
        [SerializeField]
        private UIWidget topLine;
        // 下線
        [SerializeField]
        private UIWidget underLine;

        //==================================================
        // @brief: データをセットする
        // @param data: セットするデータ
        // @param index: 何番目か
        //--------------------------------------------------
        // 必要なデータ: icon.Type で、使用するデータを判断する
        //--------------------------------------------------
        // 必要なデータ (NORMAL_MATERIAL)	:	materialInfo
        // 必要なデータ (LACK)				:	levelupData, materialInfo
        // 必要なデータ (TEN_STAR)			:	materialInfo
        // 必要なデータ (EXPERIENCE)		:	materialInfo
        // 必要なデータ (MIRACLE_SENSE)		:	costumeMaterialInfo
        // 必要なデータ (MIRACLE_SENSE_LACK): costumeMaterialInfo, masterCostumeLimitLevelup
        //--------------------------------------------------
        public void SetUp(ScrollViewMensHeartLeft.ScrollData data, int index)
        {
            // A null entry is logged and the row keeps whatever it showed before.
            if (data == null)
            {
                Log.Error("data is none.");
                return;
            }

            // Only the first row (index 0) draws a top line, while every row draws its bottom
            // line, so stacked rows share one separator between neighbours.
            topLine.cachedGameObject.SetActive(index == 0);
            underLine.cachedGameObject.SetActive(true);

            if (nameLabel != null)
            {
                // The three MIRACLE_SENSE types read from costumeMaterialInfo; every other type
                // reads from materialInfo, which must then be non-null.
                if (data.type == MensHeartIcon.IconType.MIRACLE_SENSE || data.type == MensHeartIcon.IconType.MIRACLE_SENSE_LACK
                 || data.type == MensHeartIcon.IconType.MIRACLE_SENSE_ONLY_TEXTURE)
                {
                    nameLabel.text = data.costumeMaterialInfo.MasterCostumeLimitMaterial.Name;
                }
                else
                {
                    nameLabel.text = data.materialInfo.AvatarLevelupMaterialInfo.Name;
                }
            }


            // The held count comes from whichever info source the type selects, and is clamped to
            // zero further down.
            int haveCount_ = 0;
            icon.Type = data.type;
            if (data.type != MensHeartIcon.IconType.MIRACLE_SENSE
             && data.type != MensHeartIcon.IconType.MIRACLE_SENSE_LACK
             && data.type != MensHeartIcon.IconType.MIRACLE_SENSE_ONLY_TEXTURE)
            {
                haveCount_ = data.materialInfo.Count;
                icon.Category = LevelUpMaterialConverter.ConvertIntToLevelUpMaterialCategory(data.materialInfo.AvatarLevelupMaterialInfo.Category);
                icon.Rarity = LevelUpMaterialConverter.ConvertIntToLevelUpMaterialRarity(data.materialInfo.AvatarLevelupMaterialInfo.Rarity);
            }
            else
            {
                haveCount_ = data.costumeMaterialInfo.Count;
                icon.Category = LevelUpMaterialConverter.ConvertIntToLevelUpMaterialCategory(data.costumeMaterialInfo.MasterCostumeLimitMaterial.Category);
                icon.Rarity = LevelUpMaterialConverter.ConvertIntToLevelUpMaterialRarity(data.costumeMaterialInfo.MasterCostumeLimitMaterial.Rarity);
            }

            // A negative held count is shown as 0 and also feeds the shortfall as 0.
            if (haveCount_ < 0)
            {
                haveCount_ = 0;
            }

            icon.HaveNumber = haveCount_;

            // Only LACK and MIRACLE_SENSE_LACK have a required count; other types keep 0, and a
            // missing levelup or costume limit record also leaves 0.
            int requireCount_ = 0;
            if (data.type == MensHeartIcon.IconType.LACK)
            {
                if (data.levelupData != null)
                {
                    requireCount_ = data.levelupData.MasterAvatarLevelup.Count;
                }
            }
            else if (data.type == MensHeartIcon.IconType.MIRACLE_SENSE_LACK)
            {
                if (data.masterCostumeLimitLevelup != null)
                {
                    requireCount_ = data.masterCostumeLimitLevelup.Count;
                }
            }

            // The shortfall uses the clamped held count. For example, required 5 and held 3 gives
            // 2, shown in red, while held 7 gives -2, shown as 0 in white. Types without a
            // requirement always give 0 or less.
            int lessCount_ = requireCount_ - haveCount_;

            // 表示テキストのセットアップ
            SetLeffNumText(lessCount_);

            // This clamp runs after the shortfall is computed, so it affects only the icon's
            // RequireNumber.
            if (requireCount_ < 0)
            {
                requireCount_ = 0;
            }

            icon.RequireNumber = requireCount_;

            // The click callback is cleared, so the icon in these rows has no tap handler.
            icon.MensHeartOnClick = null;
        }

        //==================================================
        // @brief: 文字色を変える 赤字 or 白字
        //--------------------------------------------------

        private void SetLeffNumText(int number)
        {
            // Without an assigned label, no shortfall is shown at all.
            if (lessNumText == null) return;

            // A zero or negative shortfall means enough is held, so the text shows 0 in white; any
            // positive value is shown as is in red.
            if (number <= 0)
            {
                number = 0;
                lessNumText.color = Color.white;
            }
            else
            {
                lessNumText.color = Color.red;
            }

            // Concatenating with an empty string turns the int into its decimal text.
            lessNumText.text = string.Empty + number;
        }

        //==================================================
        // @brief: フォーカスによる色変更
        // @param isFocus: true:focusが合っている false:focusが合っていない
        //--------------------------------------------------
        public void SetFocusColor(bool isFocus)
        {
            // Focused rows are fully opaque and others are drawn at half opacity; GetComponent
            // runs on each call, so the row's GameObject must carry a UIWidget.
            if (isFocus)
            {
                GetComponent<UIWidget>().alpha = 1.0f;
            }
            else
            {
                GetComponent<UIWidget>().alpha = 0.5f;
            }
        }
    }
}
