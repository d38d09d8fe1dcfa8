/*
 * Receives WPF row selection changes as SelectionChangedEventArgs.
 */
using System.Windows.Controls;

using pelvario.ui;

namespace pelvario.ui.controls
{
    internal interface IHandleRowSelection
    {
        void row_selection_changed(SelectionChangedEventArgs e);
    }
}
