// Stand-in for the Unity engine (UnityEngine.Random), written from this project's callers.
namespace UnityEngine
{
    public static class Random
    {
        static System.Random generator = new System.Random();

        public static float Range(float minInclusive, float maxInclusive)
        {
            // NextDouble stays below 1, so max is never returned here, unlike Unity's float Range,
            // which includes it.
            return minInclusive + (float)generator.NextDouble() * (maxInclusive - minInclusive);
        }

        public static int Range(int minInclusive, int maxExclusive)
        {
            return maxExclusive <= minInclusive ? minInclusive : generator.Next(minInclusive, maxExclusive);
        }
    }
}
