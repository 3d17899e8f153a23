
namespace UnityEngine
{
    public static class Random
    {
        static System.Random s_Generator = new System.Random();

        // In [0, 1], both ends included.
        public static float value
        {
            get { return s_Generator.Next(0, (1 << 24) + 1) / (float)(1 << 24); }
        }

        // In [min, max), the max excluded; when max < min, in (max, min]; min when they are equal.
        public static int Range(int min, int max)
        {
            if (min == max)
            {
                return min;
            }
            if (min < max)
            {
                return (int)s_Generator.NextInt64(min, max);
            }
            return (int)s_Generator.NextInt64(max + 1L, min + 1L);
        }

        // In [min, max], both ends included.
        public static float Range(float min, float max)
        {
            return min + (max - min) * value;
        }

        // A point spread evenly through the ball of radius 1.
        public static Vector3 insideUnitSphere
        {
            get
            {
                while (true)
                {
                    Vector3 p = new Vector3(value * 2f - 1f, value * 2f - 1f, value * 2f - 1f);
                    if (p.sqrMagnitude <= 1f)
                    {
                        return p;
                    }
                }
            }
        }
    }
}
