using System.Collections.Generic;

namespace pelvario.ui.shell
{
    public enum SelectionReason { UserSelection, SettingsMandatedSelection, Other }

    public delegate void SelectionChanged<T>(T old_value, T new_value, SelectionReason reason);

    public abstract partial class DisposableViewModelBase
    {
        protected partial class SelectorProperty<TItem, TValue>
        {
            /// <summary>
            /// A new item list replaces the items; a selection made meanwhile counts as settings-mandated,
            /// then auto-selection runs against the new items.
            /// </summary>
            void System.IObserver<IEnumerable<TItem>>.OnNext(IEnumerable<TItem> items)
            {
                _is_items_source_changing = true;
                try
                {
                    _items.Clear();
                    foreach (var item in items) _items.Add(item);
                    _try_auto_select();
                }
                finally
                {
                    _is_items_source_changing = false;
                }
            }
        }
    }
}
