using System.Collections.Generic;
using Robomodo.Util;

namespace Helpers
{
    public static class Functions
    {
        /// <summary>
        /// Picks one entry at random, each with a chance in proportion to its weight.
        /// </summary>
        public static WeightedObject Choose(List<WeightedObject> objects)
        {
            float total = 0f;
            foreach (WeightedObject o in objects)
            {
                total += o.weight;
            }

            float pick = RoboRandom.Range(0f, total);
            foreach (WeightedObject o in objects)
            {
                if (pick < o.weight)
                {
                    return o;
                }
                pick -= o.weight;
            }
            return objects[objects.Count - 1];
        }
    }
}
