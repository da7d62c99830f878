using Valdezo;
using Valdezo.Debug;
using Valdezo.Utility;

/// <summary>
/// アルトのスプライト名 に関する定数を管理するクラス
/// </summary>
public static class ValdezoSpriteNameConst
{
    public const string AttributeIcon_Blue = "AttributeIcon_Blue";
    public const string AttributeIcon_Yellow = "AttributeIcon_Yellow";
    public const string AttributeIcon_Green = "AttributeIcon_Green";
    public const string AttributeIcon_Orange = "AttributeIcon_Orange";
    public const string AttributeIcon_Pink = "AttributeIcon_Pink";

    private const string ERRORLOG_NOTFOUND = "<ValdezoSpriteNameConstLog> Not Found SpriteName =>";

    /// <summary>
    /// ValdezoAttribute(AttributeIcon)のSpriteNameを取得する
    /// </summary>
    /// <param name="valdezoAtri">ValdezoAttribute</param>
    /// <returns>SpriteName</returns>
	public static string GetAttributeIcon( ValdezoAttribute valdezoAtri )
    {
        // Each ValdezoAttribute value maps to the constant of the same color name; a value with no
        // case here is logged and yields an empty name rather than throwing.
        switch ( valdezoAtri ) {
            case ValdezoAttribute.Blue:
				return ValdezoSpriteNameConst.AttributeIcon_Blue;

            case ValdezoAttribute.Yellow:
                return ValdezoSpriteNameConst.AttributeIcon_Yellow;

            case ValdezoAttribute.Green:
                return ValdezoSpriteNameConst.AttributeIcon_Green;

            case ValdezoAttribute.Orange:
                return ValdezoSpriteNameConst.AttributeIcon_Orange;

            case ValdezoAttribute.Pink:
                return ValdezoSpriteNameConst.AttributeIcon_Pink;

            default:
                // Callers get string.Empty for an unmapped attribute, so they must tolerate a
                // blank sprite name.
                Log.Error( ERRORLOG_NOTFOUND + valdezoAtri );   
                return string.Empty;        
        }
    }
}
