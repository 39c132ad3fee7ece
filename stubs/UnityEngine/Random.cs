// Stand-in for the Unity engine: Random (seedable, repeatable).
namespace UnityEngine
{
    public static class Random
    {
        private static readonly System.Random rng = new System.Random(0);

        // Maximum excluded (with the ends swapped, min is the one included); an empty range gives min.
        public static int Range(int min, int max)
        {
            if (max > min)
            {
                return rng.Next(min, max);
            }
            return max < min ? rng.Next(max + 1, min + 1) : min;
        }

        // Both ends included.
        public static float Range(float min, float max)
        {
            float t = (float)(rng.Next(0, 1 << 24) / (double)((1 << 24) - 1));
            return min + (max - min) * t;
        }
    }
}
