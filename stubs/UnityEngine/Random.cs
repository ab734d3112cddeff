// Stand-in for the Unity engine (UnityEngine): seeded random numbers, so runs repeat.
namespace UnityEngine
{
    public static class Random
    {
        private static System.Random _random = new System.Random(1);

        public static float value => (float)_random.NextDouble();

        public static Vector3 insideUnitSphere
        {
            get
            {
                Vector3 v = new Vector3(Range(-1f, 1f), Range(-1f, 1f), Range(-1f, 1f));
                return v.sqrMagnitude > 1f ? insideUnitSphere : v;
            }
        }

        public static Vector2 insideUnitCircle
        {
            get
            {
                Vector2 v = new Vector2(Range(-1f, 1f), Range(-1f, 1f));
                return v.sqrMagnitude > 1f ? insideUnitCircle : v;
            }
        }

        public static void InitState(int seed) => _random = new System.Random(seed);
        public static float Range(float min, float max) => min + (max - min) * value;
        public static int Range(int min, int max) => max <= min ? min : _random.Next(min, max);
    }
}
