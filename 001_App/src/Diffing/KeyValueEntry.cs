namespace Diffing
{
    /// <summary>
    /// A key with the object it labels, as the keyed comparison pairs them.
    /// </summary>
    public class KeyValueEntry<TKey, TValue>
    {
        public KeyValueEntry(TKey key, TValue value) { Key = key; Value = value; }

        public TKey Key { get; }

        public TValue Value { get; }
    }
}
