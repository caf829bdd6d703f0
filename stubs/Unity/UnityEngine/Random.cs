// Stand-in for UnityEngine.Random (Unity engine): a seedable generator shared by the whole game.
namespace UnityEngine
{
    public static class Random
    {
        static System.Random s_Random = new System.Random(0);

        public static void InitState(int seed) { s_Random = new System.Random(seed); }


        // A float in [0, 1], both ends included.
        public static float value { get { return (float)(s_Random.Next(0, 16777217) / 16777216.0); } }

        // A float in [min, max], both ends included.
        public static float Range(float min, float max) { return min + (max - min) * value; }

        // An int in [min, max): max excluded, min returned when the range is empty.
        public static int Range(int min, int max)
        {
            if (min == max) return min;
            return min < max ? (int)(min + (long)(s_Random.NextDouble() * ((long)max - min))) : (int)(max + 1 + (long)(s_Random.NextDouble() * ((long)min - max)));
        }

        public static Vector2 insideUnitCircle
        {
            get
            {
                var angle = Range(0f, 2f * Mathf.PI);
                var r = Mathf.Sqrt(value);
                return new Vector2(r * Mathf.Cos(angle), r * Mathf.Sin(angle));
            }
        }
    }
}
