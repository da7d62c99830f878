namespace Valdezo.Common
{
    public struct Point
    {
    }
}
