// Stand-in for the Unity engine: Random.
namespace UnityEngine
{
    public static class Random
    {
        private static readonly System.Random rng = new System.Random();

        // 0..1 with both ends included.
        public static float value => rng.Next(0, 16777217) / 16777216f;

        public static float Range(float min, float max)
        {
            return min + (max - min) * value;
        }

        public static int Range(int min, int max)
        {
            return max <= min ? min : rng.Next(min, max);
        }

        public static Vector3 insideUnitSphere
        {
            get
            {
                while (true)
                {
                    float px = (float)(rng.NextDouble() * 2.0 - 1.0);
                    float py = (float)(rng.NextDouble() * 2.0 - 1.0);
                    float pz = (float)(rng.NextDouble() * 2.0 - 1.0);
                    if (px * px + py * py + pz * pz <= 1f)
                    {
                        return new Vector3(px, py, pz);
                    }
                }
            }
        }
    }
}
