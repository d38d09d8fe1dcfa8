/*
 * Wraps one IShellWindow as the view-model of a tab. It provides a title the user can override, an
 * icon that falls back to the owner's, closing through the window manager, and the tab's content.
 * The constructor picks the dispatcher the model's UI runs on: a named shared thread, a new slow
 * thread, or the current thread. Content is built on the first read of AppContent, and content
 * built on another thread is hosted through a native window handle. Dispose unhooks the model's
 * events and releases the model according to its threading kind.
 */
using System;
using System.ComponentModel.Composition;
using System.Runtime.InteropServices;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media;
using System.Windows.Threading;
using pelvario.ui.native;
using pelvario.ui.utility;
using briribex;
using briribex.spark;

namespace pelvario.ui.shell {

public class ShellWindowVM: ViewModelBase, IDisposable {
    public ShellWindowVM(IShellWindow model, IWindowManager wm, 
                         IShellThreadFactory threads, string host = "") {
        Log.assert(model != null);
        _model = model;
        _model.TitleChanged += title_changed;
        _model.IconChanged += icon_changed;
        _wm = wm; host_id = host;

        // The cast requires the injected factory to be the concrete ShellThreadFactory.
        ShellThreadFactory stf = (ShellThreadFactory) threads;
        // Shared is checked first, so a model that is both shared and slow runs on the named
        // shared thread.
        if (IsShared) _dispatcher = stf.get_dispatcher((ISharedWindow) model);
        else if (IsSlow) _dispatcher = stf.create_dispatcher((ISlowWindow) model);
        else _dispatcher = Dispatcher.CurrentDispatcher;
        
        // A tab-affine window replaces any host passed in with its own tab group.
        if (HasTabAffinity) host_id = ((ITabAffineWindow) model).tab_group;

        _edit_mode = this.backing("EditMode", false);
        // The model is handed the view-model only after its dispatcher, host and edit state are
        // set.
        model.on_shell_window_vm(this);
    }
    
    public event Action<string> TitleOverrideChanged;

    //Window Host
    public string host_id { get; set; }

    /// <summary>
    /// While a custom title is shown, changes to the model's title do not affect Title, so no
    /// notification is raised.
    /// </summary>
    void title_changed() { if (!HasCustomTitle) RaisePropertyChanged("Title"); }
    /// <summary>
    /// Clearing the cache makes the next read of Icon fetch it from the model again.
    /// </summary>
    void icon_changed() { _icon = null; RaisePropertyChanged("Icon"); }

    public Dispatcher Dispatcher { get { return _dispatcher; } }
    public string Title { get { 
        return HasCustomTitle? TitleOverride : _model.Title; 
    } }

    //Tab Renaming
    string _title_override;
    public string TitleOverride {
        get { return _title_override; } 
        set {
            // Setting the value equal to the model's own title clears the override. Every set also
            // ends edit mode and reports the new override, which may be null.
            if (value == _model.Title) _title_override = null;
            else _title_override = value;
            RaisePropertyChanged(new [] {"TitleOverride", "Title", "HasCustomTitle"});
            _edit_mode.set(false);
            if (TitleOverrideChanged != null) TitleOverrideChanged(_title_override);
        }
    }
    /// <summary>
    /// An override that is only whitespace counts as no custom title.
    /// </summary>
    public bool HasCustomTitle { get { return !string.IsNullOrWhiteSpace(TitleOverride); } }


    ViewModelBase.Property<bool> _edit_mode;  
    
    public bool EditMode { get { return _edit_mode.Value; } }

    public ICommand rename_command { get { return new DelegateCommand(begin_rename); } }
    public ICommand unrename_command { get { return new DelegateCommand(remove_custom); } } 

    void begin_rename() {
        // Writes the private field directly, so the edit box starts with the current title without
        // raising notifications or ending edit mode.
        if (String.IsNullOrEmpty(TitleOverride)) _title_override = Title;
        _edit_mode.set(true);
    }
    void remove_custom() {
        // Goes through the setter so notifications fire and edit mode ends. The stored empty
        // string then reads as no custom title.
        TitleOverride = string.Empty;
    }


    public string OwnerName { get { return _model.Owner != null? _model.Owner.name : ""; } }

    //Close Button
    public ICommand CloseCommand { get { return new DelegateCommand(begin_close); } }
    public double InitialWidth { get; private set; }
    public double InitialHeight { get; private set; }

    public event EventHandler<ShellWindowVM> Closing
        ;
    void begin_close(object sender) {
        // Only a window the manager still holds is closed, so a repeated close does nothing.
        // Closing fires before the manager removes this tab and disposes this view-model.
        if (_wm != null && _wm.contains(_model)) {
            if (Closing != null) Closing(sender, this);
            _wm.remove(_model);
        }
    }
    
    public  ImageSource Icon {
        get {
            // The icon is cached after the first read. The owner's icon is used when the model has
            // none.
            if (_icon == null) {
                _icon = _model.Icon;
                if (_icon == null && _model.Owner != null)
                    _icon = _model.Owner.icon;
            }
            return _icon;
        }
    }

    UIElement create_contents() {
        ShellWindowUI document = null; string error_text = null;
        // GetContent runs synchronously on the model's dispatcher. Any exception is caught there
        // and turned into error text.
        _dispatcher.Invoke(() => {
            try { document = _model.GetContent(); }
            catch (Exception e) { error_text = e.Message;
                Log.Ui.Error("Error getting window contents. " + e); }
        }, DispatcherPriority.Send);

        if (document == null && String.IsNullOrEmpty(error_text))
            error_text = "No content for window {0}".fmt(_model.GetType());
        if (!String.IsNullOrEmpty(error_text)) { //error control
            document = new ShellWindowUI(new TextBlock
                { HorizontalAlignment = HorizontalAlignment.Center,
                  VerticalAlignment = VerticalAlignment.Center,
                  Foreground = Brushes.Red, 
                  Text = error_text });
            // Replaces the model with an ErrorShellWindow that shows the red message, so Title now
            // reports the error.
            _model = new ErrorShellWindow {
                Content = document,
                Icon = _model.Icon,
                Title = "Error: {0}".fmt(_model.GetType())
            };
            RaisePropertyChanged("Title");
        }
        Log.assert(document != null);
        if (document.Content != null) {
            // WPF elements belong to the thread that created them. Content from a slow or shared
            // thread is therefore wrapped in a WPFPanel on that thread, and only its window handle
            // is hosted here.
            if (IsSlow || IsShared) {
                HandleRef retval = new HandleRef();
                _dispatcher.Invoke(() => {
                    var panel = new WPFPanel(document.Content);
                    retval = new HandleRef(panel, panel.Handle);
                }, DispatcherPriority.Send);
                _hwnd_host = new HwndContentHost(retval);
                InitialHeight = _hwnd_host.InitialHeight;
                InitialWidth = _hwnd_host.InitialWidth;
                return _hwnd_host;
            }
            if (document.Content is FrameworkElement) {
                var fe = (FrameworkElement) document.Content;
                // The element's fixed size is kept as the initial size, then reset to NaN so the
                // element stretches with the tab.
                InitialHeight = fe.Height; InitialWidth = fe.Width;
                fe.Height = fe.Width = Double.NaN;        }
            return document.Content;
        } else {
            // When there is no WPF content, the document's native window handle is hosted instead.
            _hwnd_host = new HwndContentHost(document.HWNDContent);
            InitialHeight = _hwnd_host.InitialHeight;
            InitialWidth = _hwnd_host.InitialWidth;
            return _hwnd_host;
        }
    }

    /// <summary>
    /// Content is built once and cached until Dispose clears it.
    /// </summary>
    public UIElement AppContent { get { return _ui != null? _ui : _ui = create_contents(); } }
    public IShellWindow Model { get { return _model; }}
    public bool IsSlow { get { return _model is ISlowWindow; }}
    public bool IsShared { get { return _model is ISharedWindow; }}
    public bool HasTabAffinity { get { return _model is ITabAffineWindow; }}

    public void Dispose() {
        _model.TitleChanged -= title_changed;
        _model.IconChanged -= icon_changed;
        // A shared thread may serve other windows, so the model is disposed synchronously on that
        // thread. For a slow window, its dedicated dispatcher is shut down asynchronously, which
        // ends that thread's loop.
        if (IsShared) _dispatcher.Invoke(() => Disposable.dispose(ref _model));
        else if (IsSlow) {
            Log.Ui.Info("Beginning asyncronous dispose of slow window {0} .".fmt(
                _model.GetType().ToString()));
            _dispatcher.BeginInvokeShutdown(DispatcherPriority.Background);
        }
        else Disposable.dispose(ref _model);
        // Releases the cached content and the native host in every case.
        _ui = null; Disposable.dispose(ref _hwnd_host);
    }

    HwndContentHost _hwnd_host;
    readonly IWindowManager _wm; readonly Dispatcher _dispatcher;
    IShellWindow _model; // needs to be mutable so we can replace it with ErrorShellWindow
    UIElement _ui; ImageSource _icon;
}
}
