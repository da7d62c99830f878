// Stand-in for NGUI: NGUIText, here only the text alignment a UILabel holds.
public static class NGUIText
{
    public enum Alignment { Automatic, Left, Center, Right, Justified }
}
