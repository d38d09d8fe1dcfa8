/*
 * Time filter state made of a mode and begin and end time text pairs, with validation errors
 * reported through INotifyDataErrorInfo.
 */
using System.ComponentModel;

using pelvario.ui;
using pelvario.ui.controls;

namespace pelvario.spark.filters
{
    internal interface ITimeFilterVM : INotifyDataErrorInfo
    {
        TimeFilterMode mode { get; }
        TimeTextTuple  begin { get; }
        TimeTextTuple  end { get; }
    }
}
