/*
 * Hosts a menu as a shell window: the control takes any object as its DataContext and meets the
 * IShellWindow contract with plain properties and members that do nothing.
 */
using System;
using System.Collections.ObjectModel;
using System.IO;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media;
using System.Windows.Media.Effects;
using pelvario.ui.shell;

namespace pelvario.ui.controls {
    /// <summary>
    /// Interaction logic for MenuLaunchMenu.xaml
    /// </summary>
    public partial class MenuLaunchMenu : UserControl, IShellWindow {

        /// <summary>
        /// DataContext is set before InitializeComponent so the XAML bindings resolve against it
        /// from the start.
        /// </summary>
        public MenuLaunchMenu(object context) {
            this.DataContext = context;
            InitializeComponent();
        }

        public ObservableCollection<MenuLaunchMenuViewModel> MenuItems { get; set; }


        public string Title { get; set; }
        public ImageSource Icon { get; set; }
        /// <summary>
        /// Empty default handlers let these events be raised without a null check.
        /// </summary>
        public event Action TitleChanged = () => { };
        public event Action IconChanged = () => { };
        public string window_type { get; set; }
        public IShellModule Owner { get; set; }
        public void Dispose() {}

        public void GetState(Stream save_here) {}

        public ShellWindowUI GetContent() {
            return new ShellWindowUI(this);
        }

        public void on_shell_window_vm(ShellWindowVM shell_window_vm) {}

    }


    /// <summary>
    /// One node of a menu tree: MenuItems nests child nodes, and Command is run with Args.
    /// </summary>
    public class MenuLaunchMenuViewModel : ViewModelBase {
        public String Header { get; set; }
        public ObservableCollection<MenuLaunchMenuViewModel> MenuItems { get; set; }
        public ICommand Command { get; set; }
        public Object Args { get; set; }
    }
}
