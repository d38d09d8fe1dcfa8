/*
 * Window code-behind that only loads its XAML for the manual fills import conflicts dialog.
 */
namespace pelvario.ui.spark;

using System.Windows;

/// <summary>
/// ManualFillsImportConflictsDialog.xaml の相互作用ロジック
/// </summary>
internal partial class ManualFillsImportConflictsDialog : Window {
    public ManualFillsImportConflictsDialog() {
        InitializeComponent();
    }
}
