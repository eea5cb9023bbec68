namespace Helpers
{
    /// <summary>
    /// An object with its relative chance of being chosen.
    /// </summary>
    public class WeightedObject
    {
        public object obj;
        public float weight;

        public WeightedObject(object obj, float weight)
        {
            this.obj = obj;
            this.weight = weight;
        }
    }
}
