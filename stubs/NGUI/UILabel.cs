// Stand-in for NGUI: UILabel, a widget that holds its text and font settings.
using UnityEngine;

public class UILabel : UIWidget
{
    public enum Overflow { ShrinkContent, ClampContent, ResizeFreely, ResizeHeight }

    public string text { get; set; } = "";
    public int fontSize { get; set; } = 16;
    public FontStyle fontStyle { get; set; }
    public Font trueTypeFont { get; set; }
    public NGUIText.Alignment alignment { get; set; }
    public Overflow overflowMethod { get; set; }
    public int spacingX { get; set; }
    public int spacingY { get; set; }

    /// <summary>No font is measured: the text fills the widget.</summary>
    public Vector2 printedSize { get { return localSize; } }
}
