/*
 * Supplies a grid's row keys and its columns in display order.
 */
using System.Collections.Generic;


namespace pelvario.ui.controls
{
    public interface IGridDisplayModel<TRowKey, TCol>
    {
        IEnumerable<TRowKey> get_rows();
        IEnumerable<TCol> get_ordered_columns();
    }
}
