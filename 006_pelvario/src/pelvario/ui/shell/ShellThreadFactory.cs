/*
 * Runs WPF UI on dedicated STA background threads, each with its own dispatcher, and keeps them in
 * a concurrent dictionary keyed by name. get starts a thread the first time a name is requested,
 * spins until the thread has created its dispatcher, and then registers it; later requests for the
 * same name reuse that entry. Shared windows choose their thread through thread_id, while each
 * slow window gets a new thread under a unique name. When a thread's dispatcher loop ends, the
 * thread removes its own entry.
 */
using System;
using System.Collections.Concurrent;
using System.Linq;
using System.Threading;
using System.Windows;
using System.Windows.Interop;
using System.Windows.Threading;
using System.ComponentModel.Composition;
using briribex;
using briribex.api;

namespace pelvario.ui.shell {
[Export(typeof(IShellThreadFactory))]
class ShellThreadFactory : IShellThreadFactory {
    ConcurrentDictionary<string,UIThreadData> _shared_threads = 
        new ConcurrentDictionary<string,UIThreadData>();
    int _count = 0;

    UIThreadData get(string name) {  
        // The name serves as both the dictionary key and the thread name, so null or empty names
        // are rejected.
        Log.assert(!string.IsNullOrEmpty(name));
        UIThreadData uid;
        if (_shared_threads.TryGetValue(name, out uid)) { return uid; }
        uid = new UIThreadData {
            thread = new Thread(() => { 
                // This field is set inside the new thread because CurrentDispatcher creates a
                // dispatcher bound to the calling thread. get spins until it is non-null.
                uid.dispatcher = Dispatcher.CurrentDispatcher;
                uid.dispatcher.UnhandledException += 
                    BRIRIBEXApplicationBootstrapper.CurrentDispatcher_HandleClipboardError;
                // The filter records each message this thread sees in the thread's own data entry.
                ComponentDispatcher.ThreadFilterMessage += (ref MSG m, ref bool h) => 
                    ComponentDispatcher_ThreadFilterMessage(uid, ref m, ref h);
                try {
                    // Blocks until the dispatcher is shut down, for example by emergency_shutdown
                    // or by ShellWindowVM.Dispose for a slow window.
                    Dispatcher.Run();
                } catch (Exception ex) {
                    Log.assert(false, string.Format("Exception on dispatcher thread '{0}': {1}.", name, ex));
                } finally {
                    Log.Ui.Info("Disposing slow {0} and cleaning up background thread.".fmt(name));
                    UIThreadData _;
                    // Removing the entry means a later get with the same name starts a fresh
                    // thread.
                    _shared_threads.TryRemove(name, out _);
                    Disposable.dispose(ref uid);
                }
            })
        };
        // WPF UI needs a single-threaded apartment. Making the thread a background thread means it
        // does not keep the process alive.
        uid.thread.SetApartmentState(ApartmentState.STA);
        uid.thread.IsBackground = true;
        uid.thread.Name = name;
        uid.thread.Start();
        while (uid.dispatcher == null) Thread.Yield();
        // The entry is registered only after the dispatcher has been set, so callers of get
        // receive an entry with a dispatcher.
        _shared_threads[name] = uid;
        return uid;
    }

    void ComponentDispatcher_ThreadFilterMessage(UIThreadData d, ref MSG msg, ref bool handled) {
        d.last_msg = msg;
        // Theme-change messages are marked handled on these threads.
        if (msg.message == 0x031A) { //WM_THEMECHANGED
            handled = true;
        }
    }

    Dispatcher attach_window(UIThreadData uid, ISlowWindow window) {
        // thread_init is queued on the window's thread at Send priority. This call returns without
        // waiting for it to run.
        uid.dispatcher.BeginInvoke(DispatcherPriority.Send, 
            (Action) (() => window.thread_init()));
        return uid.dispatcher;
    }

    public void emergency_shutdown() {
        // Takes a snapshot and clears the table before shutting anything down, so each thread's
        // finally block finds nothing left to remove.
        var _threads = _shared_threads.Values.ToList();
        _shared_threads.Clear();
        foreach (UIThreadData uid in _threads) {
            uid.dispatcher.InvokeShutdown();
        }
    }

    public Dispatcher get_dispatcher(ISharedWindow window) {
        // A shared window with no thread id is initialised synchronously on the calling thread and
        // uses the caller's dispatcher.
        if (window.thread_id == null) {
            window.thread_init();
            return Dispatcher.CurrentDispatcher;
        }
        var uid = get(window.thread_id);
        return attach_window(uid, window);
    }

    public Dispatcher create_dispatcher(ISlowWindow window) {
        // The counter is shared across all window types, so every name is unique. For example, if
        // the counter reaches 3 for a window of type Chart, the name is "Slow Chart-3", and every
        // slow window gets its own thread.
        var name = "Slow {0}-{1}".fmt(window.GetType().Name, Interlocked.Increment(ref _count));
        var uid = get(name);
        return attach_window(uid, window);
    }

    /// <summary>
    /// Starts the thread for id if no thread is registered under that name.
    /// </summary>
    public Dispatcher get_dispatcher(string id) { return get(id).dispatcher; }

    class UIThreadData: IDisposable {
        public Dispatcher dispatcher; public Thread thread; public MSG last_msg;
        public void Dispose() {
        }
    }
}
}
