/*
 * Receives both the previous and the new selected item when a selection changes.
 */
namespace pelvario.ui
{
    internal interface IHandleSelectedItemChanged
    {
        void on_selected_item_changed(object old_value, object new_value);
    }
}
