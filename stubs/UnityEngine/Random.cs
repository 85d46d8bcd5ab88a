// Stands in for UnityEngine.Random: a seedable random source (int Range excludes max, float Range includes it).
namespace UnityEngine
{
    public static class Random
    {
        static System.Random _random = new System.Random();

        public static void InitState(int seed) => _random = new System.Random(seed);
        public static int Range(int min, int max) => max <= min ? min : _random.Next(min, max);
        public static float Range(float min, float max) => min + (max - min) * (float)_random.NextDouble();
    }
}
