namespace Valdezo.Utility
{
    public enum ValdezoEventEventType : int
    {
        Background = 1,
        Ghost = 2,
    }
}
