/*
 * Declares an attached IsDirty flag on DataGridCell, false by default, with the static Get and Set
 * accessors that bindings and styles use to read and write it.
 */
using System.Windows.Controls;
using System.Windows;

namespace pelvario.ui.controls
{
    public static class DataGridCellEx
    {
        public static bool GetIsDirty(DataGridCell cell) => (bool)cell.GetValue(IsDirtyProperty);
        public static void SetIsDirty(DataGridCell cell, bool value) => cell.SetValue(IsDirtyProperty, value);
        public static readonly DependencyProperty IsDirtyProperty =
            DependencyProperty.RegisterAttached("IsDirty", typeof(bool), typeof(DataGridCellEx),
                new FrameworkPropertyMetadata(false));

    }

}
