/*
 * Pairs general grid settings with predicate animation data, typed by the row data and by the data
 * each predicate tests.
 */
using System.Collections.Generic;

namespace pelvario.spark
{
    internal interface IGridSettingsWithNotifications<TRowData, TPredicateData>
    {
        ui.settings.GridSettings general { get; }

        IEnumerable<ui.IPredicateAnimationsData<TRowData, TPredicateData>> predicate_animations { get; }
    }
}
