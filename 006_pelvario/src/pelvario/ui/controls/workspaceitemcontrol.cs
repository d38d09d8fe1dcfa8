/*
 * Backs a WPF user control whose constructor only loads its markup-defined content.
 */
using System.Windows.Controls;

namespace pelvario.ui.controls;

public partial class WorkspaceItemControl : UserControl {
  public WorkspaceItemControl() {
    InitializeComponent();
  }
}
