// Stand-in for the Unity engine: Random.
namespace UnityEngine
{
    public static class Random
    {
        private static readonly System.Random rng = new System.Random();

        public static float Range(float min, float max)
        {
            // NextDouble stays below 1, so max itself is never returned, while Unity's float Range
            // can return max.
            return min + (max - min) * (float)rng.NextDouble();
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
