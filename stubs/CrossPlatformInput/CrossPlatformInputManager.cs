// Stand-in for Unity Sample Assets' CrossPlatformInputManager: no sticks, every axis reads 0.
namespace UnitySampleAssets.CrossPlatformInput
{
    public static class CrossPlatformInputManager
    {
        public static float GetAxis(string name)
        {
            return 0f;
        }
    }
}
