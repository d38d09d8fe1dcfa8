using System;
using System.Runtime.InteropServices;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Threading;
using briribex;
using briribex.api;

namespace pelvario.ui.shell
{
    /// <summary>
    /// Starts the shell once the login model has a session: composes a ShellModel (whose imports
    /// the session's exports fill) and hands it to CreateShell, on the dispatcher that called Run.
    /// </summary>
    abstract class BRIRIBEXApplicationBootstrapper : IDisposable
    {
        ShellModel _model;

        public abstract void CreateShell(ShellModel model);

        /// <summary>
        /// Returns at once; the shell is built when the login completes.
        /// </summary>
        public void Run()
        {
            var dispatcher = Dispatcher.CurrentDispatcher;
            dispatcher.UnhandledException += CurrentDispatcher_HandleClipboardError;
            LoginModel.instance.logged_in.ContinueWith(
                t => dispatcher.BeginInvoke(new Action(start)), TaskContinuationOptions.OnlyOnRanToCompletion);
        }

        void start()
        {
            _model = new ShellModel();
            _model.Initialize();
            // Views that post on the bus find it as the "Bus" resource (RoutedSparkCommands).
            Application.Current.Resources["Bus"] = _model.create<IBus>();
            CreateShell(_model);
        }

        public virtual void Dispose()
        {
            Disposable.dispose(ref _model);
            if (LoginModel.instance.logged_in.IsCompletedSuccessfully)
                LoginModel.instance.logged_in.Result.Dispose();
        }

        /// <summary>
        /// Another program holding the clipboard makes WPF's copy throw CLIPBRD_E_CANT_OPEN; that
        /// is logged and handled. Any other exception goes on unhandled.
        /// </summary>
        public static void CurrentDispatcher_HandleClipboardError(object sender, DispatcherUnhandledExceptionEventArgs e)
        {
            const int CLIPBRD_E_CANT_OPEN = unchecked((int)0x800401D0);
            if (e.Exception is COMException ce && ce.ErrorCode == CLIPBRD_E_CANT_OPEN)
            {
                Log.Ui.Warn("The clipboard is in use by another program: " + ce.Message);
                e.Handled = true;
            }
        }
    }
}
