using System;
using System.Collections;
using System.ComponentModel;

namespace pelvario.ui.utility
{
    /// <summary>
    /// A collection view whose filter takes the items' own type.
    /// </summary>
    internal interface ICollectionView<T> : ICollectionView
    {
        new Predicate<T> Filter { get; set; }
    }

    /// <summary>
    /// A ListCollectionView over a list of T (CustomSort and the object filter stay those of the base).
    /// </summary>
    internal class ListCollectionView<T> : System.Windows.Data.ListCollectionView, ICollectionView<T>
    {
        public ListCollectionView(System.Collections.Generic.IList<T> list) : base((IList)list) { }

        Predicate<T> ICollectionView<T>.Filter
        {
            get { return _filter; }
            set { base.Filter = (_filter = value) == null ? null as Predicate<object> : o => value((T)o); }
        }

        Predicate<T> _filter;
    }
}
