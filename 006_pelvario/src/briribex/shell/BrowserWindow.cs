/*
 * Hosts a WPF WebBrowser control as a shell window that follows the page it is showing. The
 * constructor navigates to the given address, and each later navigation or load completion updates
 * uri and, when a document is present, Title and TitleChanged. GetState saves the current address
 * through the ISaveWindow passed in, so a restored window reopens the last page visited rather
 * than the starting one kept in initial_uri. A static constructor writes a per-user browser
 * emulation registry value for this executable before any instance is created.
 */
using System;
using System.ComponentModel.Composition;
using System.IO;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using System.Windows.Threading;
using System.Windows.Interop;
using System.Windows.Shell;
using System.Collections.Immutable;
using System.IO.Compression;
using System.Windows.Automation;
using System.Windows.Navigation;
using System.Windows.Forms;
using briribex;
using briribex.api;
using pelvario;
using pelvario.spark;
using pelvario.ui;
using pelvario.persist;
using briribex.spark;
using pelvario.ui.shell;
using pelvario.ui.settings;
using ProtoBuf;
using Drawing = System.Drawing;

namespace briribex.shell
{
    public class BrowserWindow : IShellWindow, IDisposable
    {
        public event Action TitleChanged = delegate { };

        public event Action IconChanged = delegate { };

        public BrowserWindow(Uri uri, ISaveWindow<BrowserWindowState> isw)
        {
            _isw = isw;
            Owner = isw.module;
            Title = "Loading...";

            initial_uri = uri;
            this.uri = coerce_uri(uri);

            _browser = new System.Windows.Controls.WebBrowser { Width = 1024.0 };

            _browser.Navigated += _browser_Navigated;
            _browser.Navigate(this.uri);
            // The same handler also serves LoadCompleted, so the title is read again once the
            // page's document has finished loading.
            _browser.LoadCompleted += _browser_Navigated;
        }

        public Uri uri { get; private set; }

        public Uri initial_uri { get; private set; }
        
        void _browser_Navigated(object sender, NavigationEventArgs e)
        {
            uri = e.Uri;

            // Document is a COM object, so Title is read late-bound through dynamic; if the read
            // throws, the exception is swallowed and the previous title, at first "Loading...",
            // stays.
            dynamic x = _browser.Document;
            if (x != null)
            {
                try
                {
                    Title = x.Title;
                    TitleChanged();
                }
                catch { }
            }
        }

        Uri coerce_uri(Uri uri)
        {
            return uri;
        }

        public string Title { get; set; }

        public ImageSource Icon { get { return Icons.Browser; } }

        const string _window_type = "Browser";
        public string window_type { get { return _window_type; } }

        public IShellModule Owner { get; set; }

        public ShellWindowUI GetContent() { return new ShellWindowUI(_browser); }

        public void GetState(Stream save_here)
        {
            _isw.save(new BrowserWindowState { uri = uri.ToString() }, save_here);
        }

        public void on_shell_window_vm(ShellWindowVM shell_window_vm)
        {
            // no vmations needed, AFAIK!
        }

        /// <summary>
        /// Runs once per app domain: opens the FEATURE_BROWSER_EMULATION key for writing, creates
        /// it when absent, and stores the value under AppDomain.FriendlyName.
        /// </summary>
        static BrowserWindow()
        {
            var feature = @"Software\Microsoft\Internet Explorer\Main\FeatureControl\FEATURE_BROWSER_EMULATION";
            var key = Microsoft.Win32.Registry.CurrentUser.OpenSubKey(feature, true);
            if (key == null)
            {
                key = Microsoft.Win32.Registry.CurrentUser.CreateSubKey(feature);
            }
            
            var exe = AppDomain.CurrentDomain.FriendlyName;
            key.SetValue(exe, 11001);
        }
        public void Dispose()
        {
            if (_browser != null)
                _browser.Dispose();
        }

        readonly System.Windows.Controls.WebBrowser _browser;

        readonly ISaveWindow<BrowserWindowState> _isw;
    }
} // /namespace
