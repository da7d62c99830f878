/*
 * Describes how one avatar's character model is shown, built from a single CSV row already split
 * into columns. CreateFromCSVColumn reads columns by fixed index. Column 0 is the avatar id, 1 and
 * 2 go through the two enum lookup helpers, and 3 to 7 are invariant-culture floats for bias and
 * skin colour. Columns 8 to 14 are motion and facial names copied as text, and 15 to 21 are
 * optional scale and camera floats. Fields start at the defaults shown, so any field not read
 * keeps its default.
 */
using Valdezo.Debug;
using Valdezo.Utility;

namespace Valdezo.Data.AvatarIdCharacterModelInfomationData
{
	public class AvatarIdCharacterModelInfomation
	{
		public int            avatarId_             = 0;
		public float          addedBias_            = 0;
		/// <summary>
		/// These are the values kept when a row is short or fails to parse: white skin, height
		/// Third and habitus Second.
		/// </summary>
		public UnityEngine.Color skinColor_           = UnityEngine.Color.white;
		public BodyHeightType bodyHeightType_       = BodyHeightType.Third;
		public BodyHabitusType bodyHabitusType_      = BodyHabitusType.Second;

		public string         avatarAssetName_      = string.Empty;
		public string         clearMotionName_      = string.Empty;
		public string         fullComboClearMotionName_  = string.Empty;
		public string         gameOverMotionName_   = string.Empty;
		public string         waitMotionName_       = string.Empty;
		public string         waitFacialName_       = string.Empty;
		public string         clearFacialName_      = string.Empty;
		public float		  bodyScaleGpValue_		= 0;
		public float		  headScaleGpValue_		= 0;
		public float		  inGameCameraPositionX_   = 0;
		public float		  inGameCameraPositionY_   = 0;
		public float		  inGameCameraPositionZ_   = 0;
		public float		  inGameCameraFovBias_   = 0;
		public float		  inGameCameraFovMultiple_   = 0;
		public AvatarIdCharacterModelInfomation(){}

		/// <summary>
		/// These are column positions in the CSV row, and column 0, the avatar id, has no constant.
		/// Index 15 also marks where the optional trailing columns begin.
		/// </summary>
		private static readonly int BodyHeightColumIndex        = 1;
		private static readonly int BodyHabitusColumIndex       = 2;
		private static readonly int AddBiasColumIndex			= 3;
		private static readonly int ColorRColumIndex			= 4;
		private static readonly int ColorGColumIndex			= 5;
		private static readonly int ColorBColumIndex			= 6;
		private static readonly int ColorAColumIndex			= 7;
		private static readonly int AvatarNameColumIndex		= 8;
		private static readonly int ClearMotionNameIndex        = 9;
		private static readonly int FullComboClearMotionNameIndex     = 10;
		private static readonly int GameOverMotionNameIndex     = 11;
		private static readonly int WaitMotionNameIndex         = 12;
		private static readonly int WaitFacialNameIndex         = 13;
		private static readonly int ClearFacialNameIndex        = 14;
		private static readonly int BodyScaleGpValueIndex       = 15;
		private static readonly int HeadScaleGpValueIndex       = 16;
		private static readonly int InGameCameraPositionXIndex       = 17;
		private static readonly int InGameCameraPostionYIndex       = 18;
		private static readonly int InGameCameraPositionZIndex       = 19;
		private static readonly int InGameCameraFovBiasIndex       = 20;
		private static readonly int InGameCameraFovMultipleIndex       = 21;

		/// <summary>
		/// Bad input never throws out of this method. Any parse or index error is caught and
		/// logged, and the object is returned with every field set before the failure kept and the
		/// rest left at their defaults.
		/// </summary>
		public static AvatarIdCharacterModelInfomation CreateFromCSVColumn(string [] colum)
		{
			AvatarIdCharacterModelInfomation AvatarAssetName = new AvatarIdCharacterModelInfomation();

			try 
			{
				AvatarAssetName.avatarId_	   = int.Parse(colum[0]);

				// Unknown codes are logged and replaced by a fallback inside the helpers, so they
				// never reach the catch block.
				AvatarAssetName.bodyHeightType_ = GetBodyHeightType(colum[BodyHeightColumIndex]);
				AvatarAssetName.bodyHabitusType_= GetBodyHabitusType(colum[BodyHabitusColumIndex]);

				AvatarAssetName.addedBias_   = float.Parse(colum[AddBiasColumIndex], System.Globalization.CultureInfo.InvariantCulture);

				AvatarAssetName.skinColor_.r = float.Parse(colum[ColorRColumIndex], System.Globalization.CultureInfo.InvariantCulture);
				AvatarAssetName.skinColor_.g = float.Parse(colum[ColorGColumIndex], System.Globalization.CultureInfo.InvariantCulture);
				AvatarAssetName.skinColor_.b = float.Parse(colum[ColorBColumIndex], System.Globalization.CultureInfo.InvariantCulture);
				AvatarAssetName.skinColor_.a = float.Parse(colum[ColorAColumIndex], System.Globalization.CultureInfo.InvariantCulture);

				AvatarAssetName.avatarAssetName_  = colum[AvatarNameColumIndex];
				AvatarAssetName.clearMotionName_  = colum[ClearMotionNameIndex];
				AvatarAssetName.fullComboClearMotionName_  = colum[FullComboClearMotionNameIndex];
				AvatarAssetName.gameOverMotionName_  = colum[GameOverMotionNameIndex];
				AvatarAssetName.waitMotionName_   = colum[WaitMotionNameIndex];
				AvatarAssetName.waitFacialName_   = colum[WaitFacialNameIndex];
				AvatarAssetName.clearFacialName_  = colum[ClearFacialNameIndex];

				// Rows with 15 or fewer columns end here. For example, a row of exactly 15 columns
				// (indices 0 to 14) returns with both scale values and all five camera values at
				// 0.
				if( colum.Length <= BodyScaleGpValueIndex ) return AvatarAssetName;

				// float.Parse uses the invariant culture, so "1.5" is read the same in a decimal
				// comma locale.
				AvatarAssetName.bodyScaleGpValue_  = float.Parse(colum[BodyScaleGpValueIndex], System.Globalization.CultureInfo.InvariantCulture);
				AvatarAssetName.headScaleGpValue_  = float.Parse(colum[HeadScaleGpValueIndex], System.Globalization.CultureInfo.InvariantCulture);

				// The camera columns are not length-checked one by one. A 17-column row sets both
				// scale values, then reading index 17 throws, and the catch logs it, leaving the
				// camera values at 0.
				AvatarAssetName.inGameCameraPositionX_ = float.Parse(colum[InGameCameraPositionXIndex], System.Globalization.CultureInfo.InvariantCulture);
				AvatarAssetName.inGameCameraPositionY_ = float.Parse(colum[InGameCameraPostionYIndex], System.Globalization.CultureInfo.InvariantCulture);
				AvatarAssetName.inGameCameraPositionZ_ = float.Parse(colum[InGameCameraPositionZIndex], System.Globalization.CultureInfo.InvariantCulture);
				AvatarAssetName.inGameCameraFovBias_ = float.Parse(colum[InGameCameraFovBiasIndex], System.Globalization.CultureInfo.InvariantCulture);
				AvatarAssetName.inGameCameraFovMultiple_ = float.Parse(colum[InGameCameraFovMultipleIndex], System.Globalization.CultureInfo.InvariantCulture);
					

			}
			catch (System.Exception Err)
			{
				// The error is logged but not rethrown, so callers receive a partly filled object
				// and must not assume every column was read.
				Log.Error( "AvatarInfomationParseError" );
				Log.Exception(Err);
			}

			return AvatarAssetName;
		}

		/// <summary>
		/// Matches the raw text against each member's integer value written with ToString, so the
		/// text must be exactly those digits. A padded or zero-prefixed number fails every test.
		/// </summary>
		private static BodyHeightType GetBodyHeightType( string value )
		{
			if       ( value == ((int)BodyHeightType.First     ).ToString() ) return BodyHeightType.First;
			else if  ( value == ((int)BodyHeightType.Second    ).ToString() ) return BodyHeightType.Second;
			else if  ( value == ((int)BodyHeightType.Third     ).ToString() ) return BodyHeightType.Third;
			else if  ( value == ((int)BodyHeightType.Fourth    ).ToString() ) return BodyHeightType.Fourth;
			else if  ( value == ((int)BodyHeightType.Fifth     ).ToString() ) return BodyHeightType.Fifth;
		
			// An unmatched value is logged and replaced by Third, so a bad row still yields a
			// usable height.
			Log.Error ( "undefined BodyHeightType" );
			return BodyHeightType.Third;
		}

		/// <summary>
		/// Uses the same exact-text match as GetBodyHeightType, over four members instead of five.
		/// </summary>
		private static BodyHabitusType GetBodyHabitusType( string value )
		{
			if       ( value == ((int)BodyHabitusType.First    ).ToString() ) return BodyHabitusType.First;
			else if  ( value == ((int)BodyHabitusType.Second   ).ToString() ) return BodyHabitusType.Second;
			else if  ( value == ((int)BodyHabitusType.Third    ).ToString() ) return BodyHabitusType.Third;
			else if  ( value == ((int)BodyHabitusType.Fourth   ).ToString() ) return BodyHabitusType.Fourth;

			// The fallback is Third, while a new instance starts at Second, so a bad habitus code
			// yields Third rather than the field default.
			Log.Error ( "undefined BodyHabitusType" );
			return BodyHabitusType.Third;
		}
	}
}
