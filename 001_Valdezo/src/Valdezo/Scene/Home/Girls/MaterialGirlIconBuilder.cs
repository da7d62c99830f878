/*
 * Fills a MaterialGirlIcon from its PlayerCardInfo_, which the caller must assign beforehand.
 * SetIconInformation shows either the placeholder sprite or the populated container, then wires
 * the three callbacks and toggles the reflection sprite. The private helpers build colors and
 * sprite names from the card's master category, rarity and evolve level by string concatenation.
 * The unit-form font size and label position are only ever set here, never restored, so they stay
 * on an icon that is built again.
 */
using Valdezo.Debug;
using Valdezo.Utility;
using UnityEngine;

namespace Valdezo.Scene.Home.Girls
{
	public class MaterialGirlIconBuilder
	{
		/// <summary>
		/// Used only when isUnit is true: the level labels' font size and the front label's local Y
		/// position.
		/// </summary>
		private static readonly int FormUnitLevelFontSize = 50;
		private static readonly int FormUnitLevelPosY = -120;
		/// <summary>
		/// アイコンUIに、女の子カードから抽出した情報を挿入する	
		/// </summary>
		public static void SetIconInformation(MaterialGirlIcon icon, bool isNoneIcon = false,
			bool isShowLevel = false, System.Action<MaterialGirlIcon> tapAction = null, System.Action<MaterialGirlIcon> longTapAction = null, System.Action<MaterialGirlIcon> swipeAction = null, 
			bool isUnit = false, bool isReflectionAnim = false)
		{
			// A card is drawn only when isNoneIcon is false and a card is assigned; if either
			// condition fails, the placeholder branch below runs instead.
			if (isNoneIcon == false && icon.PlayerCardInfo_ != null)
			{
				icon.NoSprite_.gameObject.SetActive(false);
				icon.IconContainer_.gameObject.SetActive(true);

				icon.ChangeGirlTexture();
				icon.FrameSprite_.color = GetFrameNameColor(icon.PlayerCardInfo_);
				icon.RaritySprite_.spriteName = GetRarityName(icon.PlayerCardInfo_);
				icon.StarSprite_.spriteName = GetStarName(icon.PlayerCardInfo_);

				// The level text is the localized caption followed by the level, e.g. level 40
				// gives the caption then "40". The back label copies the finished front text, so
				// both read the same. The back label is optional, hence the null checks.
				icon.LevelLabel_.text = Localization.Get("Caption_Level") + icon.PlayerCardInfo_.CardInfo.Level.ToString();				
				if (icon.LevelLabelBack_ != null)
				{
					icon.LevelLabelBack_.text = icon.LevelLabel_.text;
				}

				icon.LevelLabel_.gameObject.SetActive(isShowLevel);
				if (icon.LevelLabelBack_ != null)
				{
					icon.LevelLabelBack_.gameObject.SetActive(isShowLevel);
				}
				// The front label takes the category's thin color while the frame takes the faint
				// one; the back label's color is not set here.
				icon.LevelLabel_.color = ValdezoColor.GetThinColorByValdezoAttribute(icon.PlayerCardInfo_.MasterCard.Category);

				//アセットからImportPixelsPerfectがはずれているので、自前で実行。
				icon.StarSprite_.MakePixelPerfect();

				if (isUnit)
				{
					icon.RaritySprite_.gameObject.SetActive(true);
					icon.StarSprite_.gameObject.SetActive(true);
					icon.LevelLabel_.fontSize = FormUnitLevelFontSize;

					if (icon.LevelLabelBack_ != null)
					{
						icon.LevelLabelBack_.fontSize = FormUnitLevelFontSize;
					}

					// Only the front label moves to Y -120; the back label keeps its position.
					Vector3 posY = new Vector3(0, FormUnitLevelPosY, 0f);
					icon.LevelLabel_.cachedTransform.localPosition = posY;
				}
			}
			else
			{
				// A missing card is only logged at debug level; the icon still becomes a
				// placeholder.
				if (icon.PlayerCardInfo_ == null)
				{
					Log.DebugTK("MaterialGirlIconBuilder: iconCardInfo was not found");
				}

				icon.NoSprite_.gameObject.SetActive(true);
				icon.IconContainer_.gameObject.SetActive(false);
			}

			// Runs on both branches, so a placeholder icon still reacts to input.
			icon.SetAction(tapAction, longTapAction, swipeAction);

			// The reflection shows only for a real card whose raw rarity value is at least 5. In
			// every other case the sprite is disabled, so a rebuilt icon does not keep an old
			// reflection.
			if (isReflectionAnim && !isNoneIcon && icon.PlayerCardInfo_ != null && 5 <= icon.PlayerCardInfo_.MasterCard.Rarity)
			{
				icon.ReflectionAnim_.gameObject.GetComponent<UISprite>().enabled = true;
			}
			else
			{
				icon.ReflectionAnim_.gameObject.GetComponent<UISprite>().enabled = false;
			}
		}

		private static Color GetFrameNameColor(PlayerCardInfo status)
		{
			return ValdezoColor.GetFaintColorByValdezoAttribute(status.MasterCard.Category);
		}

		private static string GetStarName(PlayerCardInfo status)
		{
			// Evolve level 0 gives "GirlIcon_RarityStar_Emptiness", and a Pink card at level 2
			// gives "GirlIcon_RarityStar_FullPink02". The literal 0 is always inserted, so level
			// 12 would give "FullPink012".
			var spriteName = "GirlIcon_RarityStar_";

			if (status.MasterCard.Evolve_level == 0)
			{
				// レベル０の場合
				spriteName += "Emptiness";
				return spriteName;
			}

			switch ((ValdezoAttribute)status.MasterCard.Category)
			{
				case ValdezoAttribute.Pink:
					spriteName += "FullPink0" + status.MasterCard.Evolve_level;
					break;
				case ValdezoAttribute.Orange:
					spriteName += "FullOrange0" + status.MasterCard.Evolve_level;
					break;
				case ValdezoAttribute.Yellow:
					spriteName += "FullYellow0" + status.MasterCard.Evolve_level;
					break;
				case ValdezoAttribute.Green:
					spriteName += "FullGreen0" + status.MasterCard.Evolve_level;
					break;
				case ValdezoAttribute.Blue:
					spriteName += "FullBlue0" + status.MasterCard.Evolve_level;
					break;
				// An unlisted category returns the bare prefix with no color or level.
				default:
					break;
			}

			return spriteName;
		}

		private static string GetRarityName(PlayerCardInfo status)
		{
			// Rarity picks the tier suffix and category picks the color suffix, e.g. SRPlus and
			// Blue give "img_rarity_sr_blue". Plus tiers share their base tier's sprite, and an
			// unmatched value just leaves out its part.
			var spriteName = "img_rarity";
			switch ((Rarity)status.MasterCard.Rarity)
			{
				case Rarity.N:
				case Rarity.NPlus:
					spriteName += "_n";
					break;
				case Rarity.R:
				case Rarity.RPlus:
					spriteName += "_r";
					break;
				case Rarity.SR:
				case Rarity.SRPlus:
					spriteName += "_sr";
					break;
				case Rarity.SSR:
				case Rarity.SSRPlus:
					spriteName += "_ssr";
					break;
				case Rarity.UR:
					spriteName += "_ur";
					break;
				default:
					break;
			}

			switch ((ValdezoAttribute)status.MasterCard.Category)
			{
				case ValdezoAttribute.Pink:
					spriteName += "_pink";
					break;
				case ValdezoAttribute.Blue:
					spriteName += "_blue";
					break;
				case ValdezoAttribute.Yellow:
					spriteName += "_yellow";
					break;
				case ValdezoAttribute.Orange:
					spriteName += "_orange";
					break;
				case ValdezoAttribute.Green:
					spriteName += "_green";
					break;
				default:
					break;
			}

			return spriteName;
		}
	}
}
