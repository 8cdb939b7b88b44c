// Stand-in for the Unity engine (not Unity's code): Random, on one System.Random so a seed makes a run repeatable.
namespace UnityEngine
{
    public static class Random
    {
        static System.Random rng = new System.Random();

        public static void InitState(int seed) => rng = new System.Random(seed);

        public static int Range(int minInclusive, int maxExclusive)
        {
            if (minInclusive == maxExclusive) return minInclusive;
            if (minInclusive < maxExclusive) return rng.Next(minInclusive, maxExclusive);
            return minInclusive - rng.Next(0, minInclusive - maxExclusive);
        }

        public static float Range(float minInclusive, float maxInclusive)
        {
            double t = rng.Next() / (double)(int.MaxValue - 1);
            return (float)(minInclusive + (maxInclusive - minInclusive) * t);
        }

        public static float RandomRange(float min, float max) => Range(min, max);
    }
}
