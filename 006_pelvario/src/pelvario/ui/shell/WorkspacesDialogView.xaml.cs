/*
 * Shows the workspaces dialog: it binds the dialog to a new view-model over the given
 * WorkspacesModel and moves the dialog to the mouse pointer.
 */
using System.Windows;
using System.Windows.Controls;
using pelvario.ui.shell;
using briribex;

namespace pelvario.ui.shell
{
    /// <summary>
    /// Interaction logic for WorkspacesDialogView.xaml
    /// </summary>
    public partial class WorkspacesDialogView : Window
    {
        public WorkspacesDialogView( WorkspacesModel wm )
        {
            InitializeComponent();
            this.DataContext = new WorkspacesDialogViewModel(wm);
            WindowExtensions.move_to_mouse(this);
        }
    }
}
