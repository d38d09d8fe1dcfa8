/*
 * Row editor whose Commit and Cancel routed commands carry no handlers here; the host adds
 * CommandBindings, as ManualFillsView.begin_add_fill does.
 */
namespace pelvario.ui.spark;

using pelvario.ui.utility;
using System.Windows.Controls;
using System.Windows.Input;

/// <summary>
/// ManualFillRowEditor.xaml の相互作用ロジック
/// </summary>
internal partial class ManualFillRowEditor : UserControl {
    public static readonly RoutedCommand CommitCommand = new ();
    public static readonly RoutedCommand CancelCommand = new ();

    public ManualFillRowEditor() {
        InitializeComponent();
    }
}
