/*
 * Provides the view-model for the launcher window. It wraps each shell module in a ShellModuleVM,
 * exposes layout and window-behaviour properties for binding, and owns the Launcher window it
 * creates. set_position creates that window and restores orientation, topmost and text settings
 * from a saved WindowPosition, and get_position writes the same settings back into one. show may
 * be called before or after set_position, because the _shown flag keeps the request until the
 * window exists. Closing the window broadcasts a shell-terminate message, then passes the cancel
 * arguments to the closing event.
 */
using System;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.ComponentModel.Composition;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media;
using pelvario.ui.native;
using pelvario.ui.settings;
using pelvario.ui.utility;
using briribex;
using briribex.api;
using briribex.spark;

namespace pelvario.ui.shell {

[Export(typeof(ILauncher))]
public class LauncherVM : ViewModelBase, ILauncher {
    [ImportingConstructor]
    public LauncherVM(ObservableCollection<IShellModule> modules, UserTuple user, 
                      ErrorReporter errors, IBus bus) {
        _user = user.name;
        // The lambda maps each injected IShellModule to a ShellModuleVM, and every one gets the
        // same bus. The wrapper itself is what Modules returns.
        _modules = new ObservableAutoWrapper<ShellModuleVM,IShellModule>
            (modules, m => new ShellModuleVM(m, bus));
        _error_service = errors;
        _bus = bus;
    }

    public ObservableCollection<ShellModuleVM> Modules {
        get { return _modules; }
    }
    public string Title { 
        // Returns an empty title in vertical layout. Otherwise it formats the user name that was
        // taken from UserTuple in the constructor.
        get { return IsVertical ? "" : 
            "BRIRIBEX Spark - Logged in as {0}".fmt(_user); } 
    }

    public Orientation Orientation { 
        get { return _orientation; } 
        // Title and IsVertical are both derived from the orientation, so their bindings are
        // notified here as well; without this they would keep showing stale values.
        set { _orientation = value; RaisePropertyChanged("Orientation"); 
            RaisePropertyChanged("Title"); RaisePropertyChanged("IsVertical"); } 
    }
    public bool IsVertical {
        get { return _orientation == Orientation.Vertical; } 
        set { Orientation = value ? Orientation.Vertical : Orientation.Horizontal; }
    }

    public bool Topmost {
        get { return _topmost; } 
        set { _topmost = value; RaisePropertyChanged("Topmost"); }
    }

    public bool ShowText {
        get { return _show_text; } 
        set { _show_text = value; RaisePropertyChanged("ShowText"); 
            // ItemWidth is derived from ShowText, so its binding is refreshed whenever ShowText
            // changes.
            RaisePropertyChanged("ItemWidth");
        }
    }
    
    public double ItemWidth {
        get {
            // Items are 85 wide when their text is shown and 60 wide when only icons are shown.
            return ShowText ? 85 : 60;
        }
    }

    public ICommand CloseCommand {
        // A new command is built on every read. _window must already have been created by
        // set_position, or the lambda dereferences null.
        get { return new DelegateCommand(_ => _window.Close()); }
    }

    public ICommand MinimizeCommand {
        get { return new DelegateCommand(_ => _window.WindowState = System.Windows.WindowState.Minimized); }
    }

    public ICommand AboutCommand {
        get { return new DelegateCommand(_ => SparkCommands.ShowAboutSpark.execute(_bus)); }
    }

    public WindowPosition get_position() {
        // Starts from the geometry the Launcher window reports, then adds the three layout flags
        // kept by this view-model. Like the commands, it needs set_position to have run first.
        WindowPosition pos = _window.get_position();
        pos.horizontal = Orientation == Orientation.Horizontal;
        pos.always_on_top = _topmost;
        pos.show_text = ShowText;
        return pos;
    }

    public void set_position(WindowPosition pos) {
        // Only one window may be created per view-model.
        Log.assert(_window == null);
        _window = new Launcher(this) {
        };
        if (pos != null) {
            _window.set_position(pos);
            // The saved flag records horizontal, so it is inverted here. When pos is null the
            // field defaults stay: vertical, not topmost, text shown.
            IsVertical = !pos.horizontal;
            Topmost = pos.always_on_top;
            ShowText  = pos.show_text;
        }
        _window.Closing += (s, e) => { 
            // The terminate broadcast is posted before closing handlers receive the cancel args,
            // so it is sent even when a handler cancels the close.
            NativeMethods.PostMessage(NativeMethods.HWND_BROADCAST, 
                NativeMethods.WM_SHELL_TERMINATE, IntPtr.Zero, IntPtr.Zero);
            if (closing != null) closing(e);
        };
        // Shows the window now if show was requested before the window existed.
        if (_shown) show();
    }

    public void show() {
        _shown = true;
        if (_window != null) {
            // Switches the application to shut down when its main window closes.
            Application.Current.ShutdownMode = ShutdownMode.OnMainWindowClose;
            // The shown event fires before the window is actually shown.
            if (shown != null) shown();
            _window.Show();
        }
    }

    public bool is_loaded { get { return _window != null; } }
    public bool is_visible { get { return is_loaded && _window.IsVisible; } }
    public event Action<CancelEventArgs> closing;
    public event Action shown;

    Window _window;
    string _user;
    readonly IBus _bus;
    readonly ObservableAutoWrapper<ShellModuleVM,IShellModule> _modules;
    Orientation _orientation = Orientation.Vertical;
    bool _topmost;
    bool _shown;
    bool _show_text = true;
    ErrorReporter _error_service;
}

/// <summary>
/// Adapts one IShellModule for binding. Name and icon pass straight through, and the menu is built
/// from the module's actions together with the bus.
/// </summary>
public class ShellModuleVM : ViewModelBase, IShellMenu {
    public ShellModuleVM(IShellModule module, IBus bus) {
        _module = module; _bus = bus;
    }

    public string Name { get  { return _module.name; } }
    public ImageSource IconSource { get { return _module.icon; } }
    public UIElement MenuContent { get { 
        // A new SparkMenu is built on every read, so raising MenuContent rebuilds the menu from
        // the module's current actions.
        return new controls.SparkMenu(_module.actions, _bus); } }

    public void opening() { (_module as IShellMenu)?.opening();
        // For ILazyMenuModule modules, the menu binding is re-read after the module's own opening
        // hook has run, and that re-read rebuilds the menu.
        if (_module is ILazyMenuModule) RaisePropertyChanged("MenuContent");
    }
    public void closing() { (_module as IShellMenu)?.closing(); }

    readonly IShellModule _module;
    readonly IBus _bus;
}

}
