namespace Valdezo.Utility
{
    public enum StoryReadState : int
    {
        Unknown = 0,
        Checked = 1,
    }
}
