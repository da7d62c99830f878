using Valdezo.Debug;
using Valdezo.Data;
using Valdezo.Scene.Home.Girls;
using Valdezo.Utility;

namespace Valdezo.ScrollView {
 /// <summary>
 /// Models the visible information of all cards.  
 /// </summary>
 public static class AllGirlIconCellBuilder {

  /// <summary>
  /// Initialize the various parameters.
  /// </summary>
  public static void SetInfo( this AllGirlIconCell cell , SortCondition sort ) {
   // Enable/disable the panel.
   cell.SetActivePartsParent();
   // Switch the configuration contents according to the type.
   switch (cell.PlayerCardInfo_.GirlIconSpecialType_) {
    // Normal Type
    case GirlIconSpecialType.None:
     // Cells are reused across the list, so every badge is explicitly set on or off each time
     // instead of relying on its previous state.
     cell.SetGirl();
     cell.SetFrame();
     cell.SetStar();
     cell.SetRarity();
     cell.SetNew();
     cell.SetProtect();
     cell.SetUnit();
     cell.SetSupport();
     cell.SetHeart( sort );
     cell.SetPoint( sort );
     cell.SetAbility( sort );
     cell.SetReflectionAnim();
     break;
    // Upgrade arrangement.
    case GirlIconSpecialType.EvolveItem:
     // Only the picture, frame and reflection are set here. The badges sit under the normal
     // parent, which is hidden for this type.
     cell.SetGirl();
     cell.SetFrame();
     cell.SetReflectionAnim();
     break;
   }
  }

  /// <summary>
  /// Enable/disable the link panel.
  /// </summary>
  private static void SetActivePartsParent( this AllGirlIconCell cell ) {
   // Switch the configuration contents according to the type.
   switch ( cell.PlayerCardInfo_.GirlIconSpecialType_ ) {
    // Normal type.
    case GirlIconSpecialType.None:
     // Exactly one of the two parents is active for each handled type.
     cell.ParentObjNormal_.SetActive( true );
     cell.ParentObjEvolveItem_.SetActive( false );
     break;
    // Upgrade item.
    case GirlIconSpecialType.EvolveItem:
     cell.ParentObjNormal_.SetActive( false );
     cell.ParentObjEvolveItem_.SetActive( true );
     break;
   }
  }

  /// <summary>
  /// Load the model.
  /// </summary>
  private static void SetGirl( this AllGirlIconCell cell ) {
   cell.ChangeGirlTexture();
  }

  /// <summary>
  /// Load the frame.
  /// </summary>
  private static void SetFrame( this AllGirlIconCell cell ) {
   // Switch the configuration contents according to the type.
   switch ( cell.PlayerCardInfo_.GirlIconSpecialType_ ) {
    // Normal Type
    default:
     // Every type except EvolveItem takes the category colour, including types SetInfo does not
     // handle.
     cell.FrameSprite_.color = ValdezoColor.GetFaintColorByValdezoAttribute( cell.PlayerCardInfo_.MasterCard.Category );
     break;
    // Upgrade arrangement.
    case GirlIconSpecialType.EvolveItem:
     cell.FrameSprite_.color = UnityEngine.Color.white;
     break;
   }
  }

  /// <summary>
  /// Load the number of stars.
  /// </summary>
  private static void SetStar( this AllGirlIconCell cell ) {
   string spriteName = "GirlIcon_RarityStar_";
   // Level 0 uses the empty star and skips the pixel-perfect resize and position restore below.
   if ( cell.PlayerCardInfo_.MasterCard.Evolve_level == 0 ) {
    spriteName += "Emptiness";
    cell.StarSprite_.spriteName = spriteName;
   } else {
    // The name is built from colour and level, e.g. Blue at level 2 gives
    // "GirlIcon_RarityStar_FullBlue02". A category outside these five leaves only the bare prefix.
    switch ( ( ValdezoAttribute )cell.PlayerCardInfo_.MasterCard.Category ) {
     case ValdezoAttribute.Pink:
      spriteName = spriteName + "FullPink" + "0" +
      cell.PlayerCardInfo_.MasterCard.Evolve_level.ToString();
      break;
     case ValdezoAttribute.Blue:
      spriteName = spriteName + "FullBlue" + "0" +
      cell.PlayerCardInfo_.MasterCard.Evolve_level.ToString();
      break;
     case ValdezoAttribute.Yellow:
      spriteName = spriteName + "FullYellow" + "0" +
      cell.PlayerCardInfo_.MasterCard.Evolve_level.ToString();
      break;
     case ValdezoAttribute.Orange:
      spriteName = spriteName + "FullOrange" + "0" +
      cell.PlayerCardInfo_.MasterCard.Evolve_level.ToString();
      break;
     case ValdezoAttribute.Green:
      spriteName = spriteName + "FullGreen" + "0" +
      cell.PlayerCardInfo_.MasterCard.Evolve_level.ToString();
      break;
    }
   // MakePixelPerfect resizes the sprite and can move it, so the layout position is saved and put
   // back afterwards.
   var dic = cell.StarSprite_.cachedTransform.localPosition;
   cell.StarSprite_.spriteName = spriteName;
   cell.StarSprite_.MakePixelPerfect();
   cell.StarSprite_.cachedTransform.localPosition = dic;
   }
  }

  /// <summary>
  /// Load the rarity image.
  /// </summary>
  private static void SetRarity( this AllGirlIconCell cell ) {
   string spriteName = "img_rarity";
   // Plus rarities share the sprite of their base rarity. The name is rarity then colour, e.g. SR
   // Pink gives "img_rarity_sr_pink".
   switch ( ( Rarity )cell.PlayerCardInfo_.MasterCard.Rarity ) {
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
   }

   switch ( ( ValdezoAttribute )cell.PlayerCardInfo_.MasterCard.Category ) {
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
   }

   // Same save and restore as in SetStar, because MakePixelPerfect can shift the sprite.
   var dic = cell.RaritySprite_.cachedTransform.localPosition;
   cell.RaritySprite_.spriteName = spriteName;
   cell.RaritySprite_.MakePixelPerfect();
   cell.RaritySprite_.cachedTransform.localPosition = dic;
  }

  /// <summary>
  /// Call from the “SetInfo” of a new image.
  /// </summary>
  private static void SetNew( this AllGirlIconCell cell ) {
   // If it is not protected.
   if ( cell.PlayerCardInfo_.CardInfo.ProtectFlg == 0 ) {
    // Process the new mark.
    cell.NewSprite_.cachedGameObject.SetActive( cell.PlayerCardInfo_.IsNew );
   } else {
    // Protected.
    cell.NewSprite_.cachedGameObject.SetActive( false );
   }
  }

  /// <summary>
  /// Call from "SetInfo" of the protected image.
  /// </summary>
  private static void SetProtect( this AllGirlIconCell cell ) {
   // Set the default to not display.
   bool locked = false;
   // If the specified flag is true, display it.
   if ( cell.PlayerCardInfo_.CardInfo.ProtectFlg == 1 ) {
    // Turn on the display.
    locked = true;
   }
   // Execute the switching.
   cell.ProtectSprite_.cachedGameObject.SetActive( locked );
  }

  /// <summary>
  /// Call from "SetInfo" of the competition image.
  /// </summary>
  private static void SetUnit( this AllGirlIconCell cell ) {
   // Shown only while the card is used in a deck.
   cell.UnitSprite_.cachedGameObject.SetActive( cell.PlayerCardInfo_.UseDeck );
  }

  /// <summary>
  /// Call from the "SetInfo" of the supporting image.
  /// </summary>
  private static void SetSupport( this AllGirlIconCell cell ) {
   // Set the default to not display.
   bool support = false;
   // If this card is the lead card, display it.
   if ( cell.PlayerCardInfo_.CardInfo.PlayerCardId == DataManager.PlayerData.PlayerInfo.LeadPlayerCardId ) {
    // Turn on the display.
    support = true;
   }
   // Execute the switching.
   cell.SupportSprite_.cachedGameObject.SetActive( support );
  }

  /// <summary>
  /// Call from "SetInfo" of the heart image.
  /// </summary>
  private static void SetHeart( this AllGirlIconCell cell , SortCondition sort ) {
   // Turn off everything.
   cell.FullHeartSprite_.cachedGameObject.SetActive( false );
   // Both heart sprites start hidden, so any sort other than Favorite, or any non-girl card,
   // leaves no hearts from a reused cell.
   cell.EmptyHeartSprite_.cachedGameObject.SetActive( false );
   // Exit if it is not applicable.
   if ( sort != SortCondition.Favorite ) {
    return;
   }
   // Initialize this because it gets smaller in later calculations.
   if ( cell.HeartSpriteWidth_ == 0 ) {
    // Save the width.
    cell.HeartSpriteWidth_ = cell.FullHeartSprite_.GetAtlasSprite().width;
   }
   // The width is read once from the atlas because the sprite's own width is overwritten below
   // with multiples of it.
   PlayerCardInfo playerCardInfo = cell.PlayerCardInfo_;
   // Only girl cards are used.
   if ( playerCardInfo.MasterCard.Type != 1 ) {
    // Only Type 1 cards get hearts.
    return;
   }
   // Get the number of hearts.
   int maxHeartValue = GetHeartValue( playerCardInfo.MasterCard.Evolve_level );
   // GetHeartValue never returns less than 1, so the division below never divides by zero.
   float oneValue = 0;
   // Calculate how many points one heart is worth.
   oneValue = (float)playerCardInfo.MasterCard.Friendly_max / maxHeartValue;
   // Confirm that the value we will use as the heart value.
   int drawHeartValue = 0;
   // A zero per-heart value, or affection below one heart, draws no full hearts and leaves them
   // all empty.
   if ( oneValue != 0 && oneValue <= playerCardInfo.CardInfo.Friendly ) {
    // Example: Friendly_max 100 at evolve level 3 gives 5 hearts of 20 each. Friendly 45 gives 2
    // full hearts and 3 empty ones.
    drawHeartValue = ( int )UnityEngine.Mathf.Floor( playerCardInfo.CardInfo.Friendly / oneValue );
   }
   // Make a full heart display.
   if ( 0 < drawHeartValue ) {
    // Turn on rendering.
    cell.FullHeartSprite_.cachedGameObject.SetActive( true );
    // The number of hearts multiplied by the size of a heart.
    cell.FullHeartSprite_.width = cell.HeartSpriteWidth_ * drawHeartValue;
    // Size of the entire image
    float thisWidth = ( float )( maxHeartValue * cell.HeartSpriteWidth_ / 2 );
    // Modify the position.
    cell.FullHeartSprite_.cachedTransform.localPosition = new UnityEngine.Vector3(
     thisWidth * -1f,
     cell.FullHeartSprite_.cachedTransform.localPosition.y,
     0
    );
   }
   // Create an empty heart display.
   if ( drawHeartValue < maxHeartValue ) {
    // Turn on rendering.
    cell.EmptyHeartSprite_.cachedGameObject.SetActive( true );
    // Number of hearts multiplied by heart size.
    cell.EmptyHeartSprite_.width = cell.HeartSpriteWidth_ * ( maxHeartValue - drawHeartValue );
    // Position after the full hearts.
    float thisWidth = ( float )( maxHeartValue * cell.HeartSpriteWidth_ / 2 * -1 ) + ( float )( drawHeartValue * cell.HeartSpriteWidth_ );
    // Modify the position.
    cell.EmptyHeartSprite_.cachedTransform.localPosition = new UnityEngine.Vector3(
     thisWidth,
     cell.EmptyHeartSprite_.cachedTransform.localPosition.y,
     0
    );
   }
  }

  /// <summary>
  /// Return the maximum number of hearts.
  /// </summary>
  private static int GetHeartValue( int evolveLevel ) {
   // Hearts per evolve level: 0 or 1 gives 1, 2 gives 2, 3 gives 5. Any other level is logged and
   // falls back to 1.
   int result = 1;
   switch ( evolveLevel ) {
    case 0:
     result = 1;
     break;
    case 1:
     result = 1;
     break;
    case 2:
     result = 2;
     break;
    case 3:
     result = 5;
     break;
    default:
     Log.Error( "The evolve level exceeds the specified range. : " + evolveLevel );
     break;
   }
   return result;
  }

  /// <summary>
  /// Call from "SetInfo" of score.
  /// </summary>
  private static void SetPoint( this AllGirlIconCell cell , SortCondition sort ) {
   // Confirm the point to be displayed.
   string pointString = string.Empty;
   // Confirm the sort mode.
   switch ( sort ) {
    // Type-specific score.
    case SortCondition.BeGoodAtPink:
    // Each colour sort shows the card's adjusted performance for that colour.
    case SortCondition.BeGoodAtOrange:
    case SortCondition.BeGoodAtYellow:
    case SortCondition.BeGoodAtGreen:
    case SortCondition.BeGoodAtBlue:
     // One of the type-specific score.
     int typePerformance = cell.PlayerCardInfo_.GetStandardAdjustedPerformance( ValdezoSortConditionConverter.ConvertIntFromSortCondition(sort) );
     // With width 24 and 5 hearts, the row spans 120 and starts at x = -60. Full hearts sit at -60
     // and, with 2 full, empty ones at -60 + 48 = -12. The halving is integer maths, so an odd
     // total rounds toward zero.
     pointString = typePerformance.ToString();
     break;
    // “All-around score.
    case SortCondition.Performance:
     // Overall score.
     int performance = cell.PlayerCardInfo_.GetHeartAdjustedPerformance();
     pointString = performance.ToString();
     break;
    // Hit Point
    case SortCondition.HitPoint:
     // Hit Point
     int hitPoint = cell.PlayerCardInfo_.CardInfo.StageLp;
     pointString = hitPoint.ToString();
     break;
    // Level
    case SortCondition.Level:
     // Level
     pointString = Localization.Get( "Caption_Level" ) + cell.PlayerCardInfo_.CardInfo.Level.ToString();
     // The level text is the localised caption with the number added directly after it.
     break;
   }
   // If there is a drawing number.
   if ( !string.IsNullOrEmpty( pointString ) ) {
    // Set the display text.
    cell.PointLabel_.text = pointString;
    // The back label mirrors the front text, but only the front label gets the category colour.
    cell.PointLabelBack_.text = pointString;
    // Change the letter color.
    cell.PointLabel_.color = ValdezoColor.GetThinColorByValdezoAttribute( cell.PlayerCardInfo_.MasterCard.Category );
    // Turn on the display.
    cell.PointLabel_.cachedGameObject.SetActive( true );
    cell.PointLabelBack_.cachedGameObject.SetActive( true );
   } else {
    // Turn off the display.
    cell.PointLabel_.cachedGameObject.SetActive( false );
    // Sorts with no value to show, such as Favorite or Skill, hide both labels.
    cell.PointLabelBack_.cachedGameObject.SetActive( false );
   }
  }

  /// <summary>
  /// Call from the "SetInfo" of the ability text.
  /// </summary>
  private static void SetAbility( this AllGirlIconCell cell , SortCondition sort ) {
   // If the sort type is not skill.
   if ( sort != SortCondition.Skill || cell.PlayerCardInfo_.CardInfo.NormalSkillLevel <= 0 ) {
    // Turn off the display.
    cell.AbilityLevelLabel_.cachedGameObject.SetActive( false );
    // The back labels are not toggled here. Only their text is updated below.
    cell.AbilityTypeLabel_.cachedGameObject.SetActive( false );
    return;
   }
   // Turn on the display.
   cell.AbilityLevelLabel_.cachedGameObject.SetActive( true );
   cell.AbilityTypeLabel_.cachedGameObject.SetActive( true );
   // Modify characters.
   cell.AbilityLevelLabel_.text = Localization.Get( "Caption_Level" ) + cell.PlayerCardInfo_.CardInfo.NormalSkillLevel;
   cell.AbilityLevelLabelBack_.text = cell.AbilityLevelLabel_.text;
   // Change the letter color.
   cell.AbilityLevelLabel_.color = ValdezoColor.GetThinColorByValdezoAttribute( cell.PlayerCardInfo_.MasterCard.Category );
   // Get the character description.
   string valueString = string.Empty;
   GirlsUtility _girlUtility = new GirlsUtility();
   var normalSkill = _girlUtility.GetMasterNormalSkill( cell.PlayerCardInfo_ );
   if ( normalSkill != null ) {
    // An unknown skill type, or no skill found, leaves the type text empty while the level stays
    // visible.
    switch ( ( CardSkillType )normalSkill.Type_id ) {
     // score up
     case CardSkillType.ScoreUp:
      valueString = Localization.Get( "GirlIconSkill_ScoreUp" );
      break;
     // The chance of recognizing small bonuses has increased.
     case CardSkillType.RecognizeUpSmall:
      valueString = Localization.Get( "GirlIconSkill_RecognizeUpSmall" );
      break;
     // Increased chance of recognizing bonus.
     case CardSkillType.RecognizeUpMiddle:
      valueString = Localization.Get( "GirlIconSkill_RecognizeUpMiddle" );
      break;
     // The chance of recognizing a large bonus has increased.
     case CardSkillType.RecognizeUpLarge:
      valueString = Localization.Get( "GirlIconSkill_RecognizeUpLarge" );
      break;
     // Hit Point recovery
     case CardSkillType.Heal:
      valueString = Localization.Get( "GirlIconSkill_Heal" );
      break;
    }
   }
   // Create a character string.
   cell.AbilityTypeLabel_.text = valueString;
   cell.AbilityTypeLabelBack_.text = valueString;
   // Change the letter color.
   cell.AbilityTypeLabel_.color = ValdezoColor.GetThinColorByValdezoAttribute( cell.PlayerCardInfo_.MasterCard.Category );
  }


  /// <summary>
  /// Add the reflection animation.
  /// </summary>
  private static void SetReflectionAnim( this AllGirlIconCell cell ) {
   // Switch the display type.
   switch ( cell.PlayerCardInfo_.GirlIconSpecialType_ ) {
    // Upgrade arrangement.
    case GirlIconSpecialType.EvolveItem:
     // Hide
     cell.ReflectionAnim_.gameObject.GetComponent<UISprite>().enabled = false;
     // Evolve items never shine. Other cards shine only at rarity value 5 or higher.
     break;
    default:
     // 5 or higher rarity.
     if ( 5 <= cell.PlayerCardInfo_.MasterCard.Rarity ) {
      // Enable animation.
      cell.ReflectionAnim_.gameObject.GetComponent<UISprite>().enabled = true;
     } else {
      // Disable animation.
      cell.ReflectionAnim_.gameObject.GetComponent<UISprite>().enabled = false;
     }
     break;
   }
  }
 }
}
