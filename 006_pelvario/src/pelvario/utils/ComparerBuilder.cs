using System.Collections.Generic;

namespace pelvario.utils
{
    /// <summary>
    /// Chains comparers: the first that tells two items apart decides.
    /// </summary>
    public class ComparerBuilder<T>
    {
        readonly List<IComparer<T>> _comparers;

        public ComparerBuilder() => _comparers = new List<IComparer<T>>();
        public ComparerBuilder(IEnumerable<IComparer<T>> comparers) => _comparers = new List<IComparer<T>>(comparers);

        public ComparerBuilder<T> add(IComparer<T> comparer)
        {
            _comparers.Add(comparer);
            return this;
        }

        public IComparer<T> to_comparer()
        {
            var comparers = _comparers.ToArray();
            return Comparer<T>.Create((a, b) =>
            {
                foreach (var c in comparers)
                {
                    var r = c.Compare(a, b);
                    if (r != 0) return r;
                }
                return 0;
            });
        }
    }

    public static class CompareUtils
    {
        public static IComparer<T> reverse<T>(this IComparer<T> comparer) => Comparer<T>.Create((a, b) => comparer.Compare(b, a));

        /// <summary>
        /// Orders nulls first, then values by comparer.
        /// </summary>
        public static IComparer<T?> to_nullable<T>(IComparer<T> comparer) where T : struct =>
            Comparer<T?>.Create((a, b) => a.HasValue ? (b.HasValue ? comparer.Compare(a.Value, b.Value) : 1) : (b.HasValue ? -1 : 0));
    }
}
