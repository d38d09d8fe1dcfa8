using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;

namespace pelvario.ui
{
    /// <summary>
    /// Bulk edits of the observable collections the pickers bind to.
    /// </summary>
    static class ObservableCollectionExtensions
    {
        /// <summary>
        /// Makes the collection hold exactly items, in their order.
        /// </summary>
        public static void SetItems<T>(this ICollection<T> collection, IEnumerable<T> items)
        {
            var list = items.ToList();
            collection.Clear();
            foreach (var item in list)
                collection.Add(item);
        }

        public static void SetItems(this System.Windows.Controls.ColumnDefinitionCollection collection, params System.Windows.Controls.ColumnDefinition[] items)
        {
            collection.Clear();
            foreach (var item in items)
                collection.Add(item);
        }

        public static void SetItems(this System.Windows.Controls.RowDefinitionCollection collection, params System.Windows.Controls.RowDefinition[] items)
        {
            collection.Clear();
            foreach (var item in items)
                collection.Add(item);
        }

        public static void InsertRange<T>(this ObservableCollection<T> collection, int index, System.Collections.IList items)
        {
            foreach (var item in items.Cast<T>().ToList())
                collection.Insert(index++, item);
        }

        public static void RemoveRange<T>(this ObservableCollection<T> collection, int index, int count)
        {
            for (var i = 0; i < count; ++i)
                collection.RemoveAt(index);
        }

        public static void removeRange<T>(this ICollection<T> collection, IEnumerable<T> items)
        {
            foreach (var item in items.ToList())
                collection.Remove(item);
        }
    }
}
