/*
 * Registers a Help module with the shell through MEF, owning one activity window factory and one
 * browser window factory on the injected bus. Saved windows are restored by handing the stream to
 * ProtoBufSerializationHelper, which picks between the two factories, and Dispose releases both.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net.Mail;
using System.ComponentModel.Composition;
using System.IO;
using System.Windows.Media;
using System.Windows;
using System.Threading.Tasks;
using pelvario;
using pelvario.spark;
using pelvario.ui;
using System.Reactive.Linq;
using pelvario.ui.shell;
using pelvario.ui.settings;
using pelvario.persist;
using briribex.api;
using briribex.spark;

namespace briribex.shell
{
    [Export(typeof(IShellModule))]
    class HelpShellModule : IShellModule, IDisposable
    {
        [ImportingConstructor]
        public HelpShellModule(IBus bus)
        {
            _awf = new ActivityWindowFactory(this, bus);
            _bwf = new BrowserWindowFactory(this, bus);
        }

        public ImageSource icon { get { return Icons.Support; } }

        public string name { get { return "Help"; } }

        public int priority { get { return 50; } }

        public Task<IShellWindow> create(Stream load_stream)
        {
            return ProtoBufSerializationHelper.dispatch_to_factory(load_stream, _awf, _bwf);
        }

        /// <summary>
        /// Launcher actions, yielded in this order; the report-issue command is completed with the
        /// text "Created from launcher".
        /// </summary>
        public IEnumerable<SparkCommand> actions
        {
            get
            {
                yield return SparkCommands.ShowReportIssue.complete("Created from launcher");
                yield return SparkCommands.ShowActivityLog;
                yield return SparkCommands.ShowManual;
                yield return SparkCommands.ShowAboutSpark;
            }
        }

        public void Dispose()
        {
            // Passed by ref so the helper acts on the fields themselves rather than on copies of
            // the references.
            Disposable.dispose(ref _awf);
            Disposable.dispose(ref _bwf);
        }

        ActivityWindowFactory _awf;
        BrowserWindowFactory _bwf;
    } // /class
}
