namespace System.Collections.Generic
{
    public static class ListPopExtensions
    {
        /// <summary>
        /// Removes the item at index and returns it.
        /// </summary>
        public static T Pop<T>(this IList<T> list, int index)
        {
            var item = list[index];
            list.RemoveAt(index);
            return item;
        }
    }
}
