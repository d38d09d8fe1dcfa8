/*
 * Tab item that shows a ShellWindowVM. For content marked slow, it hooks the window procedure of
 * whatever HwndSource hosts the tab and forwards WM_MOVE to the content's HwndContentHost. The
 * hook is moved along whenever the presentation source changes. The close button runs the view
 * model's CloseCommand, first playing the collapse animation unless the tab is the only child of
 * its FloatingWindow. The storyboard helpers play animations defined in the tab's resources.
 */
namespace pelvario.ui.shell {
    using controls;
    using System.Threading.Tasks;
    using System.Windows;
    using System.Windows.Controls;
    using System.Windows.Interop;
    using System.Windows.Media.Animation;

    /// <summary>
    /// Interaction logic for TabDocument.xaml
    /// </summary>
    public partial class TabDocument : TabItem
    {
        ShellWindowVM _content;
        public TabDocument( WindowManager wm, ShellWindowVM viewmodel )
        {
            WindowManager = wm;
            _content = viewmodel;
            DataContext = _content;
            InitializeComponent();
            if ( _content.IsSlow )
            {
                // At construction the tab may not be in a window yet, so this can be null. The
                // source-changed handler below attaches the hook once the tab is placed.
                HwndSource source = PresentationSource.FromVisual(this) as HwndSource;
                if (source != null)
                {
                    source.AddHook(_process_wm);
                }
                PresentationSource.AddSourceChangedHandler(this, new SourceChangedEventHandler(_presentation_source_changed));
            }
        }

        void _presentation_source_changed(object sender, SourceChangedEventArgs e)
        {
            var old_source = e.OldSource as HwndSource;
            if (old_source != null)
            {
                // Unhooks from the window the tab left, so moves of that window are no longer
                // forwarded.
                old_source.RemoveHook(_process_wm);
            }
            var new_source = e.NewSource as HwndSource;
            if( new_source != null )
            {
                new_source.AddHook(_process_wm);
            }
        }

        System.IntPtr _process_wm(System.IntPtr hwnd, int msg, System.IntPtr wParam, System.IntPtr lParam, ref bool handled)
        {
            // Win32 WM_MOVE. The handler leaves handled false and returns zero, so WPF still
            // processes the message.
            const int WM_MOVE = 0x0003;
            switch( msg)
            {
                case WM_MOVE:
                    var hwnd_content = _content.AppContent as HwndContentHost;
                    if( hwnd_content != null)
                    {
                        hwnd_content.ForwardMessage((uint)msg, wParam, lParam);
                    }
                    break;
            }
            return System.IntPtr.Zero;
        }

        async void close_click(object sender, RoutedEventArgs e)
        {
            // When the tab is its window's only child, the command runs right away without the
            // collapse animation.
            if ((Window.GetWindow(this) as FloatingWindow).SingleChild)
            {
                if (_content.CloseCommand.CanExecute(null))
                {
                    _content.CloseCommand.Execute(null);
                }
                return;
            }

            // Waits for the collapse animation to finish before running the close command.
            await hide();

            if (_content.CloseCommand.CanExecute(null))
            {
                _content.CloseCommand.Execute(null);
            }
        }


        public ShellWindowVM ViewModel { get { return _content; } }

        public WindowManager WindowManager { get; private set; }

        internal async Task hide()
        {
            // Hidden keeps the tab's layout space while the storyboard runs, and then the tab
            // collapses. If show() ran during the animation, the check after the await leaves the
            // tab visible.
            Storyboard sb = Resources["_collapse"] as Storyboard;
            Visibility = Visibility.Hidden;
            await sb.RunAsync();
            if (Visibility == Visibility.Hidden) Visibility = Visibility.Collapsed;
        }

        internal void show()
        {
            Visibility = Visibility.Visible;
        }

        /// <summary>
        /// A missing storyboard is skipped, whereas hide requires _collapse to exist.
        /// </summary>
        internal async Task slide_over()
        {
            var sb = Resources["_slide"] as Storyboard;
            if (sb != null)
            {
                await sb.RunAsync();
            }
        }

        internal async Task slide_back()
        {
            var sb = Resources["_slide_back"] as Storyboard;
            if (sb != null)
            {
                await sb.RunAsync();
            }
        }
    }
}
