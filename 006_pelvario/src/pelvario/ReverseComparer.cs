/*
 * Reverses a wrapped comparer by swapping its arguments, turning ascending order into descending.
 */
using System.Collections.Generic;

namespace pelvario
{
    public class ReverseComparer<T> : IComparer<T>
    {
        readonly IComparer<T> _wrapped;

        public ReverseComparer(IComparer<T> wrapped)
        {
            _wrapped = wrapped;
        }

        public int Compare(T x, T y) { return _wrapped.Compare(y, x); }
    }
}
