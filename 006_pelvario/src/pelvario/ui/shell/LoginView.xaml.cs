/*
 * Code-behind for the login window. It binds the window to a LoginViewModel and closes the window
 * when the model raises RequestClose. It loads the logo frame from an icon resource and copies
 * password box text into the model. A converter maps LoginStatus values to visual-state names. A
 * hook on the window procedure restores and activates the window when it receives WM_SHOWME.
 */
namespace pelvario.ui.shell
{
    using System.Linq;

    /// <summary>
    /// Interaction logic for LoginView.xaml
    /// </summary>
    public partial class LoginView
    {
        /// <summary>
        /// Status values the view model sets. Only the converter below turns them into visual-state
        /// names, and LoggingIn is the one whose state name differs, ending in Loading.
        /// </summary>
        public enum LoginStatus
        {
            Initializing,
            Ready,
            Error,
            Rejected,
            LoggingIn
        }

        /// <summary>
        /// Names of the visual-state groups and of the states in them. The LoginStatus group's
        /// strings are what the converter returns.
        /// </summary>
        public static class VisualStateNames
        {
            public static class LoginStatus
            {
                public const string GroupName = "LoginStatus";

                public static readonly string Initializing = "LoginStatusInitializing";

                public static readonly string Ready = "LoginStatusReady";

                public static readonly string Loading = "LoginStatusLoading";

                public static readonly string Rejected = "LoginStatusRejected";

                public static readonly string Error = "LoginStatusError";
            }

            public static class Workspace
            {
                public const string GroupName = "Workspace";
                public static readonly string Active = "WorkspaceActive";
                public static readonly string Inactive = "WorkspaceInactive";
            }
        }

        /// <summary>
        /// Builds a new converter on each get. An enum value outside the five listed, such as
        /// (LoginStatus)99, throws through ExceptionBuilder instead of returning a state name.
        /// </summary>
        public static System.Windows.Data.IValueConverter LoginStatusVisualStateConverter
        {
            get
            {
                return pelvario.ui.converters.ValueConverter.create<LoginStatus, string>(status =>
                {
                    switch (status)
                    {
                        case LoginStatus.Initializing:
                            return VisualStateNames.LoginStatus.Initializing;
                        case LoginStatus.Ready:
                            return VisualStateNames.LoginStatus.Ready;
                        case LoginStatus.LoggingIn:
                            return VisualStateNames.LoginStatus.Loading;
                        case LoginStatus.Rejected:
                            return VisualStateNames.LoginStatus.Rejected;
                        case LoginStatus.Error:
                            return VisualStateNames.LoginStatus.Error;

                        default:
                            throw utils.ExceptionBuilder.Argument.unexpected_case(status, nameof(status));
                    }
                });
            }
        }

        public LoginView(LoginViewModel model)
        {
            DataContext = model;
            // A null model is accepted: DataContext stays null and no close handler is attached.
            if (model != null) model.RequestClose += LoginView_RequestClose;
            InitializeComponent();
            // Asks for the 256-pixel frame of the icon.
            load_logo(256);
        }

        void LoginView_RequestClose(object sender, System.EventArgs e)
        {
            Close();
        }

        void load_logo(int size)
        {
            var decoder = System.Windows.Media.Imaging.BitmapDecoder.Create(new System.Uri("pack://application:,,,/Images/Icons/logo.ico"), System.Windows.Media.Imaging.BitmapCreateOptions.DelayCreation, System.Windows.Media.Imaging.BitmapCacheOption.None);
            // Takes the frame whose width equals size exactly. If there is none, it takes the
            // narrowest frame; for example, frames of 16, 32 and 48 with size 256 give 16.
            // SingleOrDefault throws if two frames share that width, and First throws if the icon
            // has no frames.
            var best_icon = decoder.Frames.SingleOrDefault(f=>f.Width==size) ?? decoder.Frames.OrderBy(f=>f.Width).First();
            _logo.Source = best_icon;
        }

        void Window_MouseDown(object sender, System.Windows.Input.MouseButtonEventArgs e)
        {
            // DragMove is called only while the left button is down, which is the state DragMove
            // requires.
            if (System.Windows.Input.Mouse.LeftButton == System.Windows.Input.MouseButtonState.Pressed) DragMove();
        }

        void _passwordChanged(object sender, System.Windows.RoutedEventArgs e)
        {
            // Collapses the password mark on every change, including changes that leave the box
            // empty.
            _pw_mark.Visibility = System.Windows.Visibility.Collapsed;

            // PasswordBox.Password is not a dependency property and cannot be bound, so the text
            // is copied into the view model by hand.
            var vm = this.DataContext as LoginViewModel;
            if (vm != null) vm.Password = _password.Password;
        }

        protected override void OnSourceInitialized(System.EventArgs e)
        {
            base.OnSourceInitialized(e);
            // The HwndSource exists only once the source is initialized, which is why the hook is
            // added here and not in the constructor.
            var hwnd_source = System.Windows.PresentationSource.FromVisual(this) as System.Windows.Interop.HwndSource;
            hwnd_source.AddHook(WndProc);
        }

        /// <summary>
        /// Only WM_SHOWME is handled: a minimized window is restored, then activated and the
        /// message marked handled. Every other message passes through untouched, and the method
        /// returns zero in all cases.
        /// </summary>
        private System.IntPtr WndProc(System.IntPtr hwnd, int msg, System.IntPtr lparam, System.IntPtr wparam, ref bool handled)
        {
            if( msg == (int)pelvario.ui.native.NativeMethods.WM_SHOWME )
            {
                if (this.WindowState == System.Windows.WindowState.Minimized)
                {
                    this.WindowState = System.Windows.WindowState.Normal;
                }
                Activate();
                handled = true;
                briribex.Log.Ui.Info("Login window brought to the foreground by attempt to re-launch the briribex_shell.");
            }
            return System.IntPtr.Zero;
        }

    }
}
