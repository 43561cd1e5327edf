// Stand-in for Unity's UnityEngine.Random (engine): called members only.
using System;

namespace UnityEngine
{
    public static class Random
    {
        private static System.Random _random = new System.Random();

        // Both bounds can be returned.
        public static float value => (float)(_random.Next(0, 0x1000001) / (double)0x1000000);

        public static float Range(float minInclusive, float maxInclusive) => minInclusive + (maxInclusive - minInclusive) * value;

        // The upper bound is excluded unless both are equal; reversed bounds are swapped.
        public static int Range(int minInclusive, int maxExclusive)
        {
            if (minInclusive == maxExclusive) return minInclusive;
            return minInclusive < maxExclusive
                ? _random.Next(minInclusive, maxExclusive)
                : maxExclusive + 1 + _random.Next(0, minInclusive - maxExclusive);
        }
    }
}
