/*
 * Fills a MaterialCostumeIcon from its PlayerCostumeInfo_ and registers its tap callbacks. When
 * costume info is present and isNoneIcon is false, it swaps the placeholder for the icon container
 * and loads the texture. It builds the rarity and star sprite names from the master data, writes
 * level, attack and stage LP into both label sets, colors the foreground labels by category, and
 * ends with SetVisible. Otherwise only the placeholder is shown. Tap callbacks are set in every
 * case, and the reflection sprite is switched on or off on each call.
 */
using Valdezo.Utility;
using System;
using UnityEngine;

namespace Valdezo.Scene.Costume
{
    /// <summary>
    /// Holds no state; its only public member is static.
    /// </summary>
    public class MaterialCostumeIconBuilder : MonoBehaviour
    {
        /// <summary>
        /// アイコン構築
        /// </summary>
        /// <param name="icon">コスチュームアイコン</param>
        /// <param name="iconStatus">アイコン状態</param>
        /// <param name="isNoneIcon">空アイコンか</param>
        public static void SetIconInformation(
            MaterialCostumeIcon icon,
            MaterialCostumeIcon.MaterialCostumeIconStatus iconStatus = MaterialCostumeIcon.MaterialCostumeIconStatus.NothingSpecial,
            bool isNoneIcon = false,
            bool isEdit = false,
            Action<MaterialCostumeIcon> normalTapAction = null,
            Action<MaterialCostumeIcon> longTapAction = null,
            Action<MaterialCostumeIcon> swipeAction = null,
            bool isReflectionAnim = false)
        {
            // 空アイコンでないのなら
            if (!isNoneIcon)
            {
                // The caller must already have set PlayerCostumeInfo_. When it is null the icon
                // shows the empty placeholder even though isNoneIcon is false.
                if(icon.PlayerCostumeInfo_ != null)
                {
                    //非表示とコスチュームアイコン表示切替
                    icon.NoSprite_.gameObject.SetActive(false);
                    icon.IconContainer_.gameObject.SetActive(true);

                    //テクスチャ変更
                    icon.ChangeCostumeTexture();
                    // Sprite names are assigned before the MakePixelPerfect calls below, which
                    // size each sprite to its new image.
                    icon.RaritySprite_.spriteName = GetRarityName(icon.PlayerCostumeInfo_.MasterCostume);
                    // LimitLevel selects the star image; GetStarName shows the name format.
                    icon.StarSprite_.spriteName = GetStarName(icon.PlayerCostumeInfo_.MasterCostume, icon.PlayerCostumeInfo_.CostumeInfo.LimitLevel);

                    // The foreground and base labels get the same text, and only the foreground
                    // ones are recolored below.
                    icon.LevelLabel_.text = "Lv:" + icon.PlayerCostumeInfo_.CostumeInfo.Level;
                    icon.LevelBaseLabel_.text = "Lv:" + icon.PlayerCostumeInfo_.CostumeInfo.Level;
                    icon.PerformanceLabel_.text = icon.PlayerCostumeInfo_.CostumeInfo.Attack.ToString();
                    icon.PerformanceBaseLabel_.text = icon.PlayerCostumeInfo_.CostumeInfo.Attack.ToString();
                    icon.StageLpLabel_.text = icon.PlayerCostumeInfo_.CostumeInfo.StageLp.ToString();
                    icon.StageLpBaseLabel_.text = icon.PlayerCostumeInfo_.CostumeInfo.StageLp.ToString();

                    // Stored before SetVisible, which reads it to pick the use markers.
                    icon.MaterialCostumeIconStatus_ = iconStatus;

                    // お気に入り登録されているか
                    if (icon.PlayerCostumeInfo_.CostumeInfo.ProtectFlg != 0)
                    {
                        // SetVisible later derives this marker again from the same ProtectFlg
                        // test.
                        icon.FavoriteSprite_.enabled = true;
                    }

                    // 星が表示されるコスチュームか
                    if (icon.PlayerCostumeInfo_.MasterCostume.Type == 1)
                    {
                        // Only a master Type of 1 shows the star object; any other value hides it.
                        icon.StarSprite_.gameObject.SetActive(true);
                    }
                    else
                    {
                        icon.StarSprite_.gameObject.SetActive(false);
                    }

                    // The base labels keep their own color, and only the three foreground labels
                    // take the category color.
                    var color = ValdezoColor.GetThinColorByValdezoAttribute(icon.PlayerCostumeInfo_.MasterCostume.Category);
                    icon.LevelLabel_.color = color;
                    icon.PerformanceLabel_.color = color;
                    icon.StageLpLabel_.color = color;

                    icon.StarSprite_.MakePixelPerfect();
                    icon.UseDeckSprite_.MakePixelPerfect();
                    icon.UseSprite_.MakePixelPerfect();
                    icon.FavoriteSprite_.MakePixelPerfect();
                    icon.RaritySprite_.MakePixelPerfect();

                    //可視化状態を切り替える
                    icon.SetVisible(true, isEdit);
                }
                // コスチューム登録されていないなら
                else
                {
                    //非表示とコスチュームアイコン表示切替
                    icon.NoSprite_.gameObject.SetActive(true);
                    icon.IconContainer_.gameObject.SetActive(false);
                }
                

            }
            // 空アイコンなら
            else
            {
                // Taken whenever isNoneIcon is true, even if costume info exists, so no texture,
                // label or status is touched in that case.
                icon.NoSprite_.gameObject.SetActive(true);
                icon.IconContainer_.gameObject.SetActive(false);
            }

            // タップ時の挙動を設定
            icon.SetTapActions(normalTapAction, longTapAction, swipeAction);

            // Enabled only for a requested, non-empty icon with costume info and rarity 5 or more.
            // Example: rarity 4 with isReflectionAnim true still disables it. Both branches assign
            // the flag, so an icon built again with new data drops any earlier state.
            if (isReflectionAnim && !isNoneIcon && icon.PlayerCostumeInfo_ != null && icon.PlayerCostumeInfo_.MasterCostume.Rarity >= 5)
            {
                icon.ReflectionAnim_.gameObject.GetComponent<UISprite>().enabled = true;
            }
            else
            {
                icon.ReflectionAnim_.gameObject.GetComponent<UISprite>().enabled = false;
            }
        }

        /// <summary>
        /// ★（星）の画像名を取得する
        /// </summary>
        /// <param name="masterCostume">コスチュームマスター</param>
        /// <param name="limitLevel">限界突破回数</param>
        /// <returns>画像名</returns>
        private static string GetStarName(MasterCostume masterCostume, int limitLevel)
        {
            // Example: category Blue with limitLevel 1 gives CostumeIcon_RarityStar_FullBlue02.
            // The number is limitLevel plus one after a fixed 0, so limitLevel 9 would end in 010.
            // An unknown category falls back to Pink.
            string starName = "CostumeIcon_RarityStar_";


            switch((ValdezoAttribute)masterCostume.Category)
            {
                case ValdezoAttribute.Pink:
                    starName += "FullPink" + "0" + (limitLevel + 1);
                    break;
                case ValdezoAttribute.Orange:
                    starName += "FullOrange" + "0" + (limitLevel + 1);
                    break;
                case ValdezoAttribute.Yellow:
                    starName += "FullYellow" + "0" + (limitLevel + 1);
                    break;
                case ValdezoAttribute.Green:
                    starName += "FullGreen" + "0" + (limitLevel + 1);
                    break;
                case ValdezoAttribute.Blue:
                    starName += "FullBlue" + "0" + (limitLevel + 1);
                    break;
                default:
                    starName += "FullPink" + "0" + (limitLevel + 1);
                    break;
            }

            return starName;
        }

        /// <summary>
        /// レアリティ画像名
        /// </summary>
        /// <param name="masterCostume">コスチュームマスター</param>
        /// <returns></returns>
        private static string GetRarityName(MasterCostume masterCostume)
        {
            // Builds img_rarity_ plus a rarity prefix and a color. Example: RPlus with category
            // Green gives img_rarity_r_green. Each Plus rarity shares its base prefix, and
            // unmatched rarities or categories fall back to n_ and pink.
            string rarityName = "img_rarity_";

            // レアリティ
            switch(RarityConverter.ConvertRarityFromInt(masterCostume.Rarity))
            {
                case Rarity.N:
                case Rarity.NPlus:
                    rarityName += "n_";
                    break;
                case Rarity.R:
                case Rarity.RPlus:
                    rarityName += "r_";
                    break;
                case Rarity.SR:
                case Rarity.SRPlus:
                    rarityName += "sr_";
                    break;
                default:
                    rarityName += "n_";
                    break;
            }

            // アイコン
            switch((ValdezoAttribute)masterCostume.Category)
            {
                case ValdezoAttribute.Pink:
                    rarityName += "pink";
                    break;
                case ValdezoAttribute.Blue:
                    rarityName += "blue";
                    break;
                case ValdezoAttribute.Yellow:
                    rarityName += "yellow";
                    break;
                case ValdezoAttribute.Orange:
                    rarityName += "orange";
                    break;
                case ValdezoAttribute.Green:
                    rarityName += "green";
                    break;
                default:
                    rarityName += "pink";
                    break;
            }

            return rarityName;
        }
    }
}
