namespace Collections.Generic
{
    /// <summary>
    /// A dictionary that keeps its entries in the order they were added; Add throws on a key that
    /// is there already.
    /// </summary>
    public class OrderedDictionary<TKey, TValue> : System.Collections.Generic.OrderedDictionary<TKey, TValue>
    {
    }
}
