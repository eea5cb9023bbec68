namespace Robomodo.Util
{
    public static class RoboRandom
    {
        private static readonly System.Random random = new System.Random();

        /// <summary>
        /// A float from min to max.
        /// </summary>
        public static float Range(float min, float max)
        {
            return min + (float) random.NextDouble() * (max - min);
        }

        /// <summary>
        /// An int from min up to, but not including, max.
        /// </summary>
        public static int Range(int min, int max)
        {
            return random.Next(min, max);
        }
    }
}
