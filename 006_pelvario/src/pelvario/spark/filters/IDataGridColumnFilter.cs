/*
 * Column filter contract for grids. It names the filtered property, reports a three-state active
 * flag and an open flag, offers apply, clear and cancel commands, reports validation errors and
 * raises filter_changed. filter tests one row, either untyped or, in the generic form, typed and
 * contravariant in the row.
 */
using System;
using System.ComponentModel;
using System.Windows.Input;

namespace pelvario.spark.filters
{
    internal interface IDataGridColumnFilter : INotifyDataErrorInfo
    {
        string    prop_name       { get; }
        bool?     active          { get; }
        bool      open            { get; }
        ICommand  apply           { get; }
        ICommand  clear           { get; }
        ICommand  cancel          { get; }

        bool filter(object row);

        event Action filter_changed;
    }

    internal interface IDataGridColumnFilter<in TRow> : IDataGridColumnFilter, INotifyDataErrorInfo
    {
        bool filter(TRow row);
    }
}
