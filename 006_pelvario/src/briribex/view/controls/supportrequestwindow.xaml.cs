/*
 * A non-modal window, with its view model, that collects a user's description and contact and
 * sends them to support on top of an existing error report. The window only hosts SupportRequestVM
 * as its data context and closes on any button. The view model enables its send command only while
 * the description has non-blank text. When it runs, it optionally captures a screenshot, builds
 * the final report on a pool thread with logs optionally appended, sends it through
 * ErrorReportService and tells the user the outcome.
 */
using System.Windows;
using briribex.api;
using System.Threading.Tasks;
using Google.Protobuf.WellKnownTypes;
using Google.Protobuf;
using System;
using System.Windows.Input;
using briribex.support;
using pelvario.ui;
using static pelvario.ui.WindowExtensions;
using pelvario.ui.shell;
using pelvario.ui.utility;
using System.Windows.Controls;
using briribex.api.core;
using pelvario.ui.controls;

namespace briribex.view.controls
{
    /// <summary>
    /// A window that prompts the user to send a support request.
    /// </summary>
    partial class SupportRequestWindow: Window
    {
        public SupportRequestWindow(SupportRequestVM vm)
        {
            InitializeComponent();
            DataContext = vm;
            Loaded += on_loaded;
        }

        private void on_loaded(object sender, RoutedEventArgs e)
        {
            // Set focus on the first element that has focus enabled (text box)
            // https://stackoverflow.com/questions/190492/move-focus-in-wpf
            MoveFocus(new TraversalRequest(FocusNavigationDirection.Next));
            // Focus is moved first, then the window is repositioned through move_to_mouse.
            this.move_to_mouse();
        }

        private void any_button_click(object sender, RoutedEventArgs e)
        {
            // This closes the window whichever button raised the click, so closing does not wait
            // for a send to finish.
            Close();
        }

        internal static void Show(ErrorReportService srv, ErrorReportImmutable? report)
        {
            // A null report shows nothing. Otherwise a new window and view model are made for each
            // call, and the window opens without blocking the caller.
            if (report != null)
            {
                var view = new SupportRequestWindow(new SupportRequestVM(srv, (ErrorReportImmutable)report));
                view.Show();
            }
        }
    }

    partial class SupportRequestVM: ViewModelBase
    {
        public bool include_logs { get; set; } = true;
        public bool include_screenshot { get; set; } = true;

        public SupportRequestVM(ErrorReportService svc, ErrorReportImmutable report_base)
        {
            _service = svc;
            _base = report_base;
            // CanExecute reads _text when it is evaluated, so the command stays disabled until
            // user_text has non-whitespace content.
            send_command = new DelegateCommand(send_report, _ => !string.IsNullOrWhiteSpace(_text.Value));
            _text = backing("user_text", "");
            _text.Changed += (_, __) => send_command.TryRaiseCanExecuteChanged();
            _contact = backing("user_contact", "");
            // Contact edits also make the command re-query CanExecute, although only the
            // description decides it.
            _contact.Changed += (_, __) => send_command.TryRaiseCanExecuteChanged();
        }

        private async void send_report(object _)
        {
            // The busy dialog stays up through capture, building and sending, and is disposed once
            // the result message box call returns.
            using (var waiting = new BusyDialog() { Text = "Sending your error report...", Topmost = true })
            {
                waiting.Show();
                // we get a screenshot of the current window that he has open, however much is appropriate
                ByteString screenshot = null;
                if (include_screenshot)
                {
                    // The screenshot is captured and encoded as JPEG before the background task
                    // starts. It stays null when include_screenshot is off.
                    screenshot = await ByteString.FromStreamAsync(ScreenCapture.capture_encoded("jpeg"));
                }
                // Building the report and appending logs run on a pool thread, so the window stays
                // responsive while this happens.
                var appended_report =  await Task.Run(() =>
                {
                    // make it all async
                    // generate an error message
                    // appending some logs onto it, and sending to support
                    var report = _base.with(user_description: _text.Value, image: screenshot, contact: user_contact);
                    if (include_logs)
                        report = briribex.spark.ErrorReporter.append_logs(report);
                    return report;
                });
                // The send result carries a success flag and, on failure, an error_message that is
                // logged and shown to the user.
                var serv_err = await _service.send_report_async(appended_report);
                // and then display a message box of it thanking the user
                if (serv_err.success)
                {
                    Log.Ui.Info("Support request message has been received.");
                    BRIRIBEXMessageBox.Show("Your message has been received.", "Thank You", BRIRIBEXMessageBoxButtons.OK, System.Windows.MessageBoxImage.Asterisk);
                }
                else
                {
                    var msg = "There was an error submitting your message. '" + serv_err.error_message + "'";
                    Log.Ui.Error(msg);
                    BRIRIBEXMessageBox.Show(msg, "Error", BRIRIBEXMessageBoxButtons.OK, System.Windows.MessageBoxImage.Hand);
                }
            }
        }

        /// <summary>
        /// Both text properties are wrappers over Property&lt;string&gt; backings, whose Changed
        /// events drive the command state.
        /// </summary>
        public string user_text { get => _text.Value; set => _text.set(value); }
        public string user_contact { get => _contact.Value; set => _contact.set(value); }

        public ICommand send_command { get; }

        private readonly ErrorReportService _service;
        private readonly ErrorReportImmutable _base;
        private Property<string> _text;
        private Property<string> _contact;
    }
}
