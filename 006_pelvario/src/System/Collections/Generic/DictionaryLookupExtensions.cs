namespace System.Collections.Generic
{
    public static class DictionaryLookupExtensions
    {
        /// <summary>
        /// The value of key, or null when the dictionary has none.
        /// </summary>
        public static TValue? TryGetValue<TKey, TValue>(this IReadOnlyDictionary<TKey, TValue> dictionary, TKey key) where TValue : struct =>
            dictionary.TryGetValue(key, out var value) ? value : (TValue?)null;
    }
}
