/*
 * Fills the visible widgets of one costume icon cell from the cell's PlayerCostumeInfo_, based on
 * the current icon mode and sort condition. SetInfo is the only public entry point and runs the
 * private extension steps in a fixed order. Each step reads the costume's master and player data
 * and writes sprite names, label text, colors, positions or active flags on the cell's widgets.
 * Only the point labels are shared between steps: SetPoint fills them for every sort, and
 * SetAbility, which runs afterwards, moves or hides them for the appeal sort. Some mode branches
 * do nothing, so those widgets keep whatever state they already had.
 */
using Valdezo.Utility;

namespace Valdezo.ScrollView
{
    /// <summary>
    /// アイコンデータビルダー（全モード用）
    /// </summary>
    public static class AllCostumeIconCellBuilder
    {
        /// <summary>
        /// セル情報を設定します（現在のスクロールビューで表示する最小限のView要素だけにセットしています）
        /// </summary>
        /// <remarks>
        /// 要素は存在しても現在のスクロールビューに対しアクティブでないものもあるので、
        /// ソート状態に合わせて特定の要素だけにセットしてください。
        /// </remarks>
        public static void SetInfo(this AllCostumeIconCell cell, AllCostumeIconCell.IconMode iconMode, SortCondition sort)
        {
            cell.SetCostumeTexture();
            cell.SetRarity();
            cell.SetStar();
            cell.SetProtect();
            cell.SetNew();
            // In Normal mode SetUnit and SetUse together show at most one of the deck and in-use
            // markers. MasterUnit mode leaves both markers exactly as they were.
            cell.SetUnit(iconMode);
            cell.SetUse(iconMode);
            // SetPoint must run before SetAbility. For the Appeal sort, SetAbility moves the point
            // labels from y -94 to y -60, or hides them when no blow skill is found, so swapping
            // the two calls would let SetPoint's layout win.
            cell.SetPoint(sort);
            cell.SetAbility(sort);
            cell.SetReflectionAnim();
        }

        /// <summary>
        /// 衣装の画像を設定します
        /// </summary>
        private static void SetCostumeTexture(this AllCostumeIconCell cell)
        {
            cell.ChangeCardTexture();
        }

        /// <summary>
        /// レアリティを設定します
        /// </summary>
        private static void SetRarity(this AllCostumeIconCell cell)
        {
            PlayerCostumeInfo playerCostumeInfo = cell.PlayerCostumeInfo_;

            // The sprite name is built from a rarity prefix and a color suffix; for example RPlus
            // with a blue category gives "img_rarity_r_blue". Plus rarities share their base
            // rarity's sprite, and unknown rarities fall back to the N prefix.
            string spriteName = "img_rarity_";
            switch (RarityConverter.ConvertRarityFromInt(playerCostumeInfo.MasterCostume.Rarity))
            {
                case Rarity.N:
                    spriteName += "n_";
                    break;
                case Rarity.NPlus:
                    spriteName += "n_";
                    break;
                case Rarity.R:
                    spriteName += "r_";
                    break;
                case Rarity.RPlus:
                    spriteName += "r_";
                    break;
                case Rarity.SR:
                    spriteName += "sr_";
                    break;
                case Rarity.SRPlus:
                    spriteName += "sr_";
                    break;
                default:
                    spriteName += "n_";
                    break;
            }

            // Category is cast straight to ValdezoAttribute, so its stored integer must match that
            // enum's values. An unmatched value falls back to pink.
            switch ((ValdezoAttribute)playerCostumeInfo.MasterCostume.Category)
            {
                case ValdezoAttribute.Pink:
                    spriteName += "pink";
                    break;
                case ValdezoAttribute.Blue:
                    spriteName += "blue";
                    break;
                case ValdezoAttribute.Yellow:
                    spriteName += "yellow";
                    break;
                case ValdezoAttribute.Orange:
                    spriteName += "orange";
                    break;
                case ValdezoAttribute.Green:
                    spriteName += "green";
                    break;
                default:
                    spriteName += "pink";
                    break;
            }
            // MakePixelPerfect is called after the name changes so the widget takes the size of
            // the newly chosen sprite.
            cell.RaritySprite_.spriteName = spriteName;
            cell.RaritySprite_.MakePixelPerfect();
        }

        /// <summary>
        /// 星を設定します
        /// </summary>
        private static void SetStar(this AllCostumeIconCell cell)
        {
            string category = "CostumeIcon_RarityStar_";
            // Category is read here as a raw integer: 1 pink, 2 orange, 3 yellow, 4 green and 5
            // blue, the same numbering SetPoint uses for its color matches. The star digit is
            // LimitLevel plus one, placed after a literal 0. So category 3 with LimitLevel 2 gives
            // "CostumeIcon_RarityStar_FullYellow03", and LimitLevel 9 would give "FullYellow010".
            switch (cell.PlayerCostumeInfo_.MasterCostume.Category)
            {
                case 1:
                    category += "FullPink0" + (cell.PlayerCostumeInfo_.CostumeInfo.LimitLevel + 1);
                    break;
                case 2:
                    category += "FullOrange0" + (cell.PlayerCostumeInfo_.CostumeInfo.LimitLevel + 1);
                    break;
                case 3:
                    category += "FullYellow0" + (cell.PlayerCostumeInfo_.CostumeInfo.LimitLevel + 1);
                    break;
                case 4:
                    category += "FullGreen0" + (cell.PlayerCostumeInfo_.CostumeInfo.LimitLevel + 1);
                    break;
                case 5:
                    category += "FullBlue0" + (cell.PlayerCostumeInfo_.CostumeInfo.LimitLevel + 1);
                    break;

                default:
                    // Unknown categories ignore LimitLevel and use the single pink star sprite.
                    category += "FullPink01";
                    break;
            }
            cell.StarSprite_.spriteName = category;
            cell.StarSprite_.MakePixelPerfect();

            // The sprite name is set for every costume, but the stars are shown only when the
            // master Type is exactly 1.
            if (cell.PlayerCostumeInfo_.MasterCostume.Type == 1)
            {
                cell.StarSprite_.gameObject.SetActive(true);
            }
            else
            {
                cell.StarSprite_.gameObject.SetActive(false);
            }
        }

        /// <summary>
        /// ロックを設定します
        /// </summary>
        private static void SetProtect(this AllCostumeIconCell cell)
        {
            // The lock shows only when ProtectFlg is exactly 1; any other value hides it.
            cell.ProtectSprite_.cachedGameObject.SetActive(1 == cell.PlayerCostumeInfo_.CostumeInfo.ProtectFlg);
        }

        /// <summary>
        /// NEWを設定します
        /// </summary>
        private static void SetNew(this AllCostumeIconCell cell)
        {
            // A protected costume never shows NEW. Because this checks for 0, a ProtectFlg that is
            // neither 0 nor 1 hides both the lock and the NEW badge.
            if (cell.PlayerCostumeInfo_.CostumeInfo.ProtectFlg == 0)
            {
                cell.NewSprite_.cachedGameObject.SetActive(cell.PlayerCostumeInfo_.IsNew);
            }
            else
            {
                cell.NewSprite_.cachedGameObject.SetActive(false);
            }
        }

        /// <summary>
        /// 編成済みを設定します
        /// </summary>
        private static void SetUnit(this AllCostumeIconCell cell, AllCostumeIconCell.IconMode iconMode)
        {
            // Only Normal mode reflects deck membership. MasterUnit and unlisted modes leave the
            // marker's active state untouched, so it keeps whatever it showed before this call.
            switch (iconMode)
            {
                case AllCostumeIconCell.IconMode.Normal:
                    cell.UnitSprite_.cachedGameObject.SetActive(cell.PlayerCostumeInfo_.UseDeck);
                    break;
                case AllCostumeIconCell.IconMode.MasterUnit:
                    break;
                case AllCostumeIconCell.IconMode.MusicVideo:
                    cell.UnitSprite_.cachedGameObject.SetActive(false);
                    break;
                default:
                    break;
            }
        }

        /// <summary>
        /// 使用中を設定します
        /// </summary>
        private static void SetUse(this AllCostumeIconCell cell, AllCostumeIconCell.IconMode iconMode)
        {
            switch (iconMode)
            {
                case AllCostumeIconCell.IconMode.Normal:
                    // The deck marker takes precedence: a costume in a deck hides the in-use
                    // marker even when UseAvatar is also true.
                    if (cell.PlayerCostumeInfo_.UseDeck)
                    {
                        cell.UseSprite_.cachedGameObject.SetActive(false);
                    }
                    else
                    {
                        cell.UseSprite_.cachedGameObject.SetActive(cell.PlayerCostumeInfo_.UseAvatar);
                    }
                    break;
                case AllCostumeIconCell.IconMode.MasterUnit:
                    break;
                case AllCostumeIconCell.IconMode.MusicVideo:
                    cell.UseSprite_.cachedGameObject.SetActive(false);
                    break;
                default:
                    break;
            }
        }

        /// <summary>
        /// 追加特別効果値を含めた演出力を取得します
        /// </summary>
        private static int GetAddedExtraPerformance(int attack)
        {
            // Adds 40% of attack in integer math, dropping the fraction. For example, 1000 gives
            // 1000 + 400 = 1400, and 7 gives 7 + 28000 / 10000 = 7 + 2 = 9.
            return attack + ((attack * 4000) / 10000);
        }

        /// <summary>
        /// 演出力を設定します
        /// </summary>
        private static void SetPoint(this AllCostumeIconCell cell, SortCondition sort)
        {
            string pointText = null;
            UnityEngine.Vector3 pos;
            switch (sort)
            {
                // Each BeGoodAt case boosts the value only when the costume's category number
                // matches the sorted color (1 pink through 5 blue); other costumes show plain
                // Attack. A blue costume with Attack 1000 shows 1400 under BeGoodAtBlue but 1000
                // under BeGoodAtPink.
                case SortCondition.BeGoodAtPink:
                    // 得意衣装順のソート時は追加特別効果値を含めた表示を行う
                    int color = cell.PlayerCostumeInfo_.MasterCostume.Category;
                    if (color == 1)
                    {
                        pointText = GetAddedExtraPerformance(cell.PlayerCostumeInfo_.CostumeInfo.Attack).ToString();
                    }
                    else
                    {
                        pointText = cell.PlayerCostumeInfo_.CostumeInfo.Attack.ToString();
                    }
                    break;

                case SortCondition.BeGoodAtOrange:
                    // 得意衣装順のソート時は追加特別効果値を含めた表示を行う
                    color = cell.PlayerCostumeInfo_.MasterCostume.Category;
                    if (color == 2)
                    {
                        pointText = GetAddedExtraPerformance(cell.PlayerCostumeInfo_.CostumeInfo.Attack).ToString();
                    }
                    else
                    {
                        pointText = cell.PlayerCostumeInfo_.CostumeInfo.Attack.ToString();
                    }
                    break;

                case SortCondition.BeGoodAtYellow:
                    // 得意衣装順のソート時は追加特別効果値を含めた表示を行う
                    color = cell.PlayerCostumeInfo_.MasterCostume.Category;
                    if (color == 3)
                    {
                        pointText = GetAddedExtraPerformance(cell.PlayerCostumeInfo_.CostumeInfo.Attack).ToString();
                    }
                    else
                    {
                        pointText = cell.PlayerCostumeInfo_.CostumeInfo.Attack.ToString();
                    }
                    break;

                case SortCondition.BeGoodAtGreen:
                    // 得意衣装順のソート時は追加特別効果値を含めた表示を行う
                    color = cell.PlayerCostumeInfo_.MasterCostume.Category;
                    if (color == 4)
                    {
                        pointText = GetAddedExtraPerformance(cell.PlayerCostumeInfo_.CostumeInfo.Attack).ToString();
                    }
                    else
                    {
                        pointText = cell.PlayerCostumeInfo_.CostumeInfo.Attack.ToString();
                    }
                    break;

                case SortCondition.BeGoodAtBlue:
                    // 得意衣装順のソート時は追加特別効果値を含めた表示を行う
                    color = cell.PlayerCostumeInfo_.MasterCostume.Category;
                    if (color == 5)
                    {
                        pointText = GetAddedExtraPerformance(cell.PlayerCostumeInfo_.CostumeInfo.Attack).ToString();
                    }
                    else
                    {
                        pointText = cell.PlayerCostumeInfo_.CostumeInfo.Attack.ToString();
                    }
                    break;

                case SortCondition.Performance:
                    pointText = cell.PlayerCostumeInfo_.CostumeInfo.Attack.ToString();
                    break;

                case SortCondition.HitPoint:
                    pointText = cell.PlayerCostumeInfo_.CostumeInfo.StageLp.ToString();
                    break;

                // Level and Appeal both prefix "Lv:". Appeal shows BlowSkillLevel, which
                // SetAbility later writes again at a different height.
                case SortCondition.Level:
                    pointText = "Lv:" + cell.PlayerCostumeInfo_.CostumeInfo.Level.ToString();
                    break;
                case SortCondition.Appeal:
                    pointText = "Lv:" + cell.PlayerCostumeInfo_.CostumeInfo.BlowSkillLevel.ToString();
                    break;

                default:
                    pointText = cell.PlayerCostumeInfo_.CostumeInfo.Attack.ToString();
                    break;
            }
            // Both labels get the same text and position and are forced active on every call,
            // which undoes any hiding SetAbility did for an earlier sort. The base label is white
            // and the main label is tinted by category.
            pos = new UnityEngine.Vector3(0f, -94f, 0f);
            cell.PointBaseLabel_.cachedGameObject.SetActive(true);
            cell.PointBaseLabel_.color = UnityEngine.Color.white;
            cell.PointBaseLabel_.text = pointText;
            cell.PointBaseLabel_.transform.localPosition = pos;

            cell.PointMainLabel_.cachedGameObject.SetActive(true);
            cell.PointMainLabel_.color =
                ValdezoColor.GetThinColorByValdezoAttribute(cell.PlayerCostumeInfo_.MasterCostume.Category);
            cell.PointMainLabel_.text = pointText;
            cell.PointMainLabel_.transform.localPosition = pos;
        }

        /// <summary>
        /// 魅力を設定します
        /// </summary>
        private static void SetAbility(this AllCostumeIconCell cell, SortCondition sort)
        {
            // For any sort other than Appeal, only the ability labels are hidden; the point labels
            // keep what SetPoint wrote.
            if (sort != SortCondition.Appeal)
            {
                cell.AbilityMainLabel_.cachedGameObject.SetActive(false);
                cell.AbilityBaseLabel_.cachedGameObject.SetActive(false);
                return;
            }

            cell.AbilityMainLabel_.gameObject.SetActive(true);
            cell.AbilityBaseLabel_.gameObject.SetActive(true);

            // 魅力ID取得
            MasterCostumeSkill masterCostumeSkill = FindData.GetMasterCostumeSkill(cell.PlayerCostumeInfo_.CostumeInfo.CostumeId);
            MasterBlowSkill masterBlowSkill = null;
            if (masterCostumeSkill != null)
            {
                masterBlowSkill = FindData.GetMasterBlowSkill(masterCostumeSkill.Blow_skill_id, cell.PlayerCostumeInfo_.CostumeInfo.BlowSkillLevel);
            }

            string usedBlowSkillText;

            if (masterBlowSkill != null)
            {
                // The label text comes from a localization key built from the skill's Type_id; for
                // example, Type_id 3 gives the key "BlowSkill_Icon_3".
                usedBlowSkillText = Localization.Get(string.Format("BlowSkill_Icon_{0}", masterBlowSkill.Type_id));

                cell.AbilityBaseLabel_.text = usedBlowSkillText;
                cell.AbilityMainLabel_.text = usedBlowSkillText;

                cell.AbilityBaseLabel_.color = UnityEngine.Color.white;
                cell.AbilityMainLabel_.color =
                    ValdezoColor.GetThinColorByValdezoAttribute(cell.PlayerCostumeInfo_.MasterCostume.Category);
            }
            else
            {
                // The point labels are hidden as well, so a costume without a blow skill shows no
                // number at all under the Appeal sort instead of SetPoint's level text.
                cell.PointMainLabel_.cachedGameObject.SetActive(false);
                cell.PointBaseLabel_.cachedGameObject.SetActive(false);

                cell.AbilityBaseLabel_.cachedGameObject.SetActive(false);
                cell.AbilityMainLabel_.cachedGameObject.SetActive(false);
                return;
            }

            // This is the same level text SetPoint already wrote for Appeal. It is rewritten here
            // to move both labels up to y -60, making room for the ability name, and to apply the
            // colors again.
            string pointText = "Lv:" + cell.PlayerCostumeInfo_.CostumeInfo.BlowSkillLevel.ToString();
            UnityEngine.Vector3 pos = new UnityEngine.Vector3(0f, -60f, 0f);

            UnityEngine.Color usedColor =
                ValdezoColor.GetThinColorByValdezoAttribute(cell.PlayerCostumeInfo_.MasterCostume.Category);

            cell.PointMainLabel_.cachedGameObject.SetActive(true);
            cell.PointMainLabel_.text = pointText;
            cell.PointMainLabel_.transform.localPosition = pos;
            cell.PointMainLabel_.color = usedColor;

            cell.PointBaseLabel_.cachedGameObject.SetActive(true);
            cell.PointBaseLabel_.text = pointText;
            cell.PointBaseLabel_.transform.localPosition = pos;
            cell.PointBaseLabel_.color = UnityEngine.Color.white;
        }

        /// <summary>
        /// リフレクションアニメーションを設定します
        /// </summary>
        /// <remarks>
        /// レアリティ5以上に対してのみリフレクションアニメーションを設定します
        /// </remarks>
        private static void SetReflectionAnim(this AllCostumeIconCell cell)
        {
            // The check uses the raw master Rarity integer, so 5 and above enable the sheen and 4
            // or below disable it. Only the UISprite component is toggled, not the GameObject.
            // Both branches set it on every call, so a sprite that was enabled earlier is turned
            // off again.
            if (5 <= cell.PlayerCostumeInfo_.MasterCostume.Rarity)
            {
                cell.ReflectionAnim_.gameObject.GetComponent<UISprite>().enabled = true;
            }
            else
            {
                cell.ReflectionAnim_.gameObject.GetComponent<UISprite>().enabled = false;
            }
        }
    }
}
