/*
 * Treats IReadOnlyList<T> as immutable: each change builds and returns a new array and leaves the
 * input untouched, while add_distinct and remove return the same instance when nothing changes.
 */
using System;
using System.Collections.Generic;

namespace briribex.utils
{
    public static class ListUtils
    {
        public static IReadOnlyList<T> add<T>(IReadOnlyList<T> list, T value)
        {
            T[] objArray = new T[list.Count + 1];
            for (int index = 0; index < list.Count; ++index)
                objArray[index] = list[index];
            objArray[list.Count] = value;
            return objArray;
        }

        public static IReadOnlyList<T> add_distinct<T>(IReadOnlyList<T> list, T value) => ListUtils.index_of<T>(list, value) >= 0 ? list : ListUtils.add<T>(list, value);

        /// <summary>
        /// Linear search that calls value.Equals on each element, so the first match wins and value
        /// must be non-null when T is a reference type.
        /// </summary>
        public static int index_of<T>(IReadOnlyList<T> list, T value)
        {
            for (int index = 0; index < list.Count; ++index)
            {
                if (value.Equals(list[index]))
                    return index;
            }
            return -1;
        }

        public static IReadOnlyList<T> remove<T>(IReadOnlyList<T> list, T value)
        {
            int index = ListUtils.index_of<T>(list, value);
            // Only the first occurrence is dropped; removing b from [a,b,b] gives [a,b].
            return index >= 0 ? ListUtils.remove_at<T>(list, index) : list;
        }

        public static IReadOnlyList<T> remove_at<T>(IReadOnlyList<T> list, int index)
        {
            // Index must lie in 0..Count-1; remove_at([a,b,c],1) copies a, skips b, shifts c down
            // and returns [a,c].
            T[] objArray = new T[list.Count - 1];
            for (int index1 = 0; index1 < index; ++index1)
                objArray[index1] = list[index1];
            for (int index1 = index + 1; index1 < list.Count; ++index1)
                objArray[index1 - 1] = list[index1];
            return objArray;
        }

        private static void _copy<T>(IReadOnlyList<T> source, int source_index, ref IList<T> target, int target_index, int length)
        {
            for (int index = 0; index < length; ++index)
                target[target_index + index] = source[source_index + index];
        }
    }
}
