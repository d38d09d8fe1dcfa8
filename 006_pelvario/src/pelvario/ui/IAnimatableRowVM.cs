using System;
using System.Collections.Generic;
using static pelvario.ui.controls.DIYGrid;

namespace pelvario.ui
{
    /// <summary>
    /// A grid row that plays the animations of the alerts its data sets off (PredicateAnimator):
    /// row animations on the row, cell animations in its columns' cell stores.
    /// </summary>
    interface IAnimatableRowVM<out TRowData> : IRowVM
    {
        TRowData current_data { get; }
        ICollection<RowAnimation> row_animations { get; }
        IEnumerable<CellStore> cell_stores { get; }
        /// <summary>
        /// cb runs on every change of the row's data.
        /// </summary>
        void add_updated(Action<TRowData> cb);
    }
}
