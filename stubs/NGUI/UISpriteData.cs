// Stand-in for NGUI: UISpriteData, the name and size of one sprite of an atlas.
public class UISpriteData
{
    public string name;
    public int width;
    public int height;
}
