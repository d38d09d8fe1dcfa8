/*
 * Bounds-aware indexing for arrays. at_or_nearest clamps an out-of-range index to the nearest end.
 * try_get_at_index and within_range instead report through a bool whether the index falls inside
 * the array.
 */
namespace briribex.collections
{
    public static class ArrayExtensions
    {
        /// <summary>
        /// Worked example for a 3-element array: index 5 returns element 2, and index -2 returns
        /// element 0. The only case that returns default(T) is a negative index on an empty array.
        /// </summary>
        public static T at_or_nearest<T>(this T[] array, int index)
        {
            if (index < 0)
            {
                if (array.Length == 0)
                    return default(T);
                else
                    return array[0];
            }

            if (index >= array.Length)
            {
                return array[array.Length - 1];
            }

            return array[index];
        }

        public static bool try_get_at_index<T>(this T[] array, int index, out T result)
        {
            if (array.within_range(index))
            {
                result = array[index];
                return true;
            }

            result = default(T);
            return false;
        }

        public static bool within_range<T>(this T[] array, int index)
        {
            // Valid indexes run from 0 to Length - 1 inclusive.
            return (index >= 0) && (index < array.Length);
        }

    }
}
