// Stand-in for NGUI: UISprite, a widget that shows a named sprite of an atlas.
using UnityEngine;

public class UISprite : UIWidget
{
    public string spriteName { get; set; }
    public float fillAmount { get; set; } = 1f;

    /// <summary>There is no atlas art: a sprite is as large as its widget.</summary>
    public UISpriteData GetAtlasSprite()
    {
        return string.IsNullOrEmpty(spriteName) ? null : new UISpriteData { name = spriteName, width = width, height = height };
    }
}
