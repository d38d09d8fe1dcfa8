using System.Collections;
using System.Windows.Data;

namespace pelvario.ui.utility
{
    /// <summary>
    /// A CollectionViewSource whose views are of type TView (TView takes the source list in its
    /// constructor, as ListCollectionView does).
    /// </summary>
    internal class CollectionViewSource<TView> : CollectionViewSource where TView : ListCollectionView
    {
        public CollectionViewSource() { CollectionViewType = typeof(TView); }

        public CollectionViewSource(IEnumerable source) : this() { Source = source; }

        public new TView View => (TView)base.View;
    }
}
