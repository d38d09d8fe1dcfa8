/*
 * Keeps track of every open shell window and of the FloatingWindow hosts whose tabs display them.
 * Bus messages to show a window, show one asynchronously, or activate one are handled on the
 * dispatcher. Adding a window builds a ShellWindowVM and a TabDocument, then places the tab in the
 * host named by its host_id, creating that host if needed and applying a saved position when one
 * exists. _documents maps models to tabs and is changed under _lock; _windows maps host ids to
 * floating windows, and each entry is dropped when its window closes.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel.Composition;
using System.Linq;
using System.Reactive.Linq;
using System.Threading.Tasks;
using System.Windows;
using briribex;
using briribex.api;
using briribex.spark;
using pelvario.spark;
using pelvario.ui.settings;
using pelvario.ui.utility;

namespace pelvario.ui.shell {

[Export(typeof(IWindowManager))]
[Export(typeof(IWindowsInterop))]
[Export]
public class WindowManager: IWindowManager, IWindowsInterop, IDisposable {
    [ImportingConstructor]
    public WindowManager(IShellThreadFactory threads, Lazy<ISettingsCollector> settings, 
                         ISavedWindowFactory factory, Lazy<IBookmarks> bookmarks, IBus bus) {
        _bus = bus; _threads = threads;
        _window_settings = settings;
        _window_factory = factory;
        _bookmarks = bookmarks;
        // The three subscriptions are combined so that Dispose ends them together. The tasks
        // returned by the asynchronous add calls are discarded with ignore.
        _dispose = Disposable.Create (
            (bus.subscribe<IShellWindow>(SparkTags.ShowWindow)
                .OnDispatcher()).Subscribe(w => @add(w).ignore()),
            (bus.subscribe<Task<IShellWindow>>(SparkTags.ShowWindowAsync)
                .OnDispatcher()).Subscribe(w => @add(w).ignore()),
            (bus.subscribe<IShellWindow>(SparkTags.ActivateWindow)
                .OnDispatcher()).Subscribe(MakeVisible)
        );
    }

    async Task<TabDocument> _create_document(IShellWindow model) {
        ShellWindowVM vm = new ShellWindowVM(model, this, _threads);
        TabDocument content = new TabDocument(this, vm);
        WindowPosition pos = model.start_position();
        if (pos != null) {
            // A saved position sets the target host and the custom tab title. A null host id falls
            // back to the empty default host "".
            vm.host_id = pos.host_id ?? "";
            vm.TitleOverride = pos.custom_title;
        }
        // The window is shown even when the tab joined a host that already existed.
        Window window = await CreateWindow(content, pos);
        window.Show();
        return content;
    }

    public async Task<Window> CreateWindow(TabDocument document, WindowPosition position = null) {
        FloatingWindow window;
        string hwid = document.ViewModel.host_id;

        // An existing host takes the tab: at the saved tab index when a position is given,
        // otherwise with index -1 and false.
        if (_windows.TryGetValue(hwid, out window)) {
            if (position != null)
                await window.add_document(document, position.tab_index, true);
            else
                await window.add_document(document, -1, false);
        } else {
            if (position != null) {
                // A new host restores the saved geometry, or is checked for being on screen when
                // no position is given.
                window = await FloatingWindow.create_async(document, this, _bookmarks.Value, 
                    _window_settings.Value,  _window_factory, true);
                window.set_position(position);
            } else {
                window = await FloatingWindow.create_async(document, this, _bookmarks.Value,
                    _window_settings.Value, _window_factory, false);
                window.ensure_onscreen();
            }
            // The host is registered under its own host_id and removed when it closes, so the next
            // tab for that id creates a new host.
            _windows.Add(window.host_id, window);
            window.Closed += (o, e) => { _windows.Remove(window.host_id); };
        }
        return window;
    }

    public IReadOnlyList<IShellWindow> list_windows() { return _documents.Keys.ToList(); }
    public IReadOnlyList<TabDocument> list_documents() { return _documents.Values.ToList(); } 
    
    public async Task add(IShellWindow window) {
        if (window == null) return;
        // Calls from other threads are re-dispatched to the application dispatcher.
        if (!Application.Current.Dispatcher.CheckAccess()) {
            await Application.Current.Dispatcher.InvokeAsync(() => add(window));
            return;
        }
        Log.Ui.Info("Opening window " + window.diagnostic_name() + ".");
        var content = await _create_document(window);
        // The document is recorded only after its tab exists, so contains returns false while
        // creation is still being awaited.
        lock (_lock) { _documents[window] = content; }
        _bus.post(SparkTags.ShowWindow);
    }
    public async Task add(Task<IShellWindow> window) { var w = await window; await add(w); }

    public void remove(IShellWindow window) { lock (_lock) { _remove(window); } }
    public bool contains(IShellWindow window) {
        lock (_lock) return _documents.Keys.Contains(window);
    }
    public void clear() {
        lock (_lock) {
            // The keys are copied first because _remove deletes entries from the dictionary while
            // the loop runs.
            foreach (IShellWindow iSW in _documents.Keys.ToList()) {
                _remove(iSW);
            }
        }
    }

    void _remove(IShellWindow shell_window) {
        TabDocument td;
        if (_documents.TryGetValue(shell_window, out td)) {
            string id = td.ViewModel.host_id;
            FloatingWindow window;
            // Takes the tab out of its host, disposes its view-model, then forgets the model.
            // Unknown windows are ignored.
            if (_windows.TryGetValue(id, out window))
                window.remove_document(td);
            if (td.ViewModel != null) td.ViewModel.Dispose();
            _documents.Remove(shell_window);
        }
    }
    
    public void MakeVisible(IShellWindow shell_window) {
        FloatingWindow window = window_for(shell_window);
        if (window != null) {
            // A minimized host is restored before it is activated and the tab is selected.
            if (window.WindowState == System.Windows.WindowState.Minimized)
                window.WindowState = System.Windows.WindowState.Normal;
            window.Activate();
            window.Focus();
            window.show_document(shell_window);
        }
    }

    public void AlertWindow(IShellWindow shell_window) {
        FloatingWindow window = window_for(shell_window);
        if (window != null) window.FlashWindow();
    }
    
    public WindowPosition GetPosition(IShellWindow shell_window) {
        FloatingWindow window = window_for(shell_window);
        // The custom title is read from the tab whose view-model wraps this model.
        var td = window?.Documents.FirstOrDefault(tdx => tdx.ViewModel.Model == shell_window);
        if (window != null) {
            var pos = window.get_position();
            pos.tab_index = window.document_index(shell_window);
            pos.host_id = window.host_id;
            pos.custom_title = td?.ViewModel?.TitleOverride;

            return pos;

        }
        // A window that no host is showing gets an empty default position after a warning is
        // logged.
        Log.Ui.Warn("IShellWindow '{0}' does not have a valid position. It may not be displayed".fmt(
                    shell_window.Title));
        return new WindowPosition {
        };
    }

    public bool IsVisible(IShellWindow shell_window) {
        FloatingWindow _w = window_for(shell_window);
        if (_w == null) return false;
        Func<bool> test = () => _w.WindowState != System.Windows.WindowState.Minimized && 
                                _w.IsSelectedDocument(shell_window);
        // The test reads window state, so it runs on the window's own dispatcher, synchronously
        // when called from another thread.
        if (_w.Dispatcher.CheckAccess()) return test();
        bool result = true;
        _w.Dispatcher.Invoke(() => result = test());
        return result;
    }
    
    FloatingWindow window_for(IShellWindow shell_window) {
        // Searches the tabs in a linear scan, then finds the host as the window that contains the
        // tab.
        foreach (var iSW in _documents.Values) {
            if (iSW.ViewModel.Model == shell_window)
                return (FloatingWindow) Window.GetWindow(iSW);
        }
        return null;
    }
    
    public void Dispose() { Disposable.dispose(ref _dispose); }

    readonly IShellThreadFactory _threads;
    Dictionary<IShellWindow,TabDocument> _documents =
        new Dictionary<IShellWindow,TabDocument>();
    Dictionary<string,FloatingWindow> _windows = 
        new Dictionary<string,FloatingWindow>();
    object _lock = new object();
    Lazy<ISettingsCollector> _window_settings;
    readonly ISavedWindowFactory _window_factory;
    readonly Lazy<IBookmarks> _bookmarks;
    IDisposable _dispose;
    readonly IBus _bus;

}}
