// Stand-in for the Unity engine: Random, a seeded pseudo-random source (computes for real).
namespace UnityEngine
{
    public static class Random
    {
        static System.Random random_ = new System.Random();
        static int seed_;

        public static int seed { get { return seed_; } set { seed_ = value; random_ = new System.Random(value); } }
        public static float value { get { return (float)random_.NextDouble(); } }

        /// <summary>A float in [min, max] (both ends included).</summary>
        public static float Range(float min, float max) { return min + (float)random_.NextDouble() * (max - min); }
        /// <summary>An int in [min, max) (max excluded), or min when max &lt;= min.</summary>
        public static int Range(int min, int max) { return max <= min ? min : random_.Next(min, max); }
    }
}
