// Stand-in for NGUI: UITexture, a widget that shows a whole texture.
using UnityEngine;

public class UITexture : UIWidget
{
    private Texture texture_;

    /// <summary>The texture set, else the material's.</summary>
    public Texture mainTexture { get { return texture_ != null ? texture_ : material != null ? material.mainTexture : null; } set { texture_ = value; } }
    public Material material { get; set; }
    public Shader shader { get; set; }
    public Rect uvRect { get; set; } = new Rect(0f, 0f, 1f, 1f);

    public void SetDirty() { }

    /// <summary>Takes the size of the texture.</summary>
    public override void MakePixelPerfect()
    {
        base.MakePixelPerfect();
        if (mainTexture != null) SetDimensions(mainTexture.width, mainTexture.height);
    }
}
