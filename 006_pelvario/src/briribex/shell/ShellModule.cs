/*
 * Turns activity messages posted on the bus into a shared log window. The factory maps each
 * LogActivity item to a LogViewerMessage prefixed with its security. It replays the latest 512 of
 * them and connects at construction, so messages are kept and written to the UI log even while no
 * window is open. Each ShowActivityLog request builds a new ActivityLogWindow over that shared
 * stream and posts it to ShowWindow. The window subscribes only in thread_init and offers the five
 * categories listed in ActivityLogCategory.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel.Composition;
using System.IO;
using System.Linq;
using System.Reactive.Linq;
using System.Reactive.Subjects;
using System.Threading.Tasks;
using System.Windows;
using JetBrains.Annotations;
using briribex.api;
using briribex.spark;
using pelvario.persist;
using pelvario.spark;
using pelvario.ui;
using pelvario.ui.controls;
using pelvario.ui.spark;
using ProtoBuf;
using Disposable = pelvario.Disposable;

namespace briribex.shell
{
    public static class ActivityLogCategory
    {
        /// <summary>
        /// Iterator: the static fields are read each time it is enumerated, and the yield order
        /// here is the order the viewer receives.
        /// </summary>
        public static IEnumerable<ILogViewerCategory> all_categories
        {
            get
            {
                yield return order;
                yield return fill;
                yield return cancel;
                yield return modify;
                yield return warn;
            }
        }

        public static ILogViewerCategory order = new LogViewerCategory("Order", BRIRIBEXColors.Orders.sent_brush);
        public static ILogViewerCategory fill = new LogViewerCategory("Fill", BRIRIBEXColors.Orders.filled_dark_brush);
        public static ILogViewerCategory cancel = new LogViewerCategory("Cancel", BRIRIBEXColors.Orders.working_cancel_brush);
        public static ILogViewerCategory modify = new LogViewerCategory("Modify", BRIRIBEXColors.Orders.modified_brush);
        public static ILogViewerCategory warn = new LogViewerCategory("Warn", System.Windows.Media.Brushes.Gold);
    }

    class ActivityLogWindow : SparkWindow<ActivityWindowState>, ISharedWindow, ISlowWindow
    {
        const string _window_type = "ActivityLog";

        readonly IObservable<LogViewerMessage> _message_src;
        private IDisposable _dispose;
        private LogViewer _content;
        /// <summary>
        /// Owned by this window and filled from the replayed stream, so a newly opened window
        /// starts with up to 512 earlier messages.
        /// </summary>
        private readonly LogViewerMessageCollection _messages = new LogViewerMessageCollection();

        public ActivityLogWindow(IObservable<LogViewerMessage> messages, IBus bus, ActivityWindowFactory isw)
            : base("Activity Log", bus, isw, SparkCommands.ShowActivityLog.icon)
        {
            _message_src = messages;
        }

        public override string window_type => _window_type;
        public override ActivityWindowState SaveState => new ActivityWindowState();

        public override UIElement Content => _content;

        public string thread_id => "ActivityLogWindow";

        /// <summary>
        /// Releases only the message subscription made in thread_init.
        /// </summary>
        public override void Dispose()
        {
            Disposable.dispose(ref _dispose);
        }

        /// <summary>
        /// The subscription and the view are both made here, not in the constructor, so Content
        /// stays null until this runs. OnDispatcher marshals messages before AddLog touches the
        /// collection bound to the view.
        /// </summary>
        public void thread_init()
        {
            _dispose = _message_src.OnDispatcher().Subscribe(_messages.AddLog);
            _content = new LogViewer
            {
                ItemsSource = _messages,
                Categories = ActivityLogCategory.all_categories,
            };
        }
    }

    internal class ActivityWindowFactory
        : ShellWindowFactory<ActivityWindowState>
    {
        private readonly IBus _bus;
        readonly IConnectableObservable<LogViewerMessage> messages;

        public ActivityWindowFactory(IShellModule owner, IBus bus) 
            : base(owner, "Activity Window", 1)
        {
            _bus = bus;
            // Replay(512) keeps the latest 512 mapped messages; after 600 posts, for example, a
            // new window sees messages 89 to 600.
            messages = bus.subscribe(SparkTags.LogActivity).Select(a => new LogViewerMessage(a.category,
                $"{a.security}: {a.message}")).Replay(512);
            // Connect starts the shared upstream subscription now rather than when the first
            // window opens. The third subscription writes every message to the UI log once,
            // however many windows are open.
            _dispose = Disposable.Create(
                bus.subscribe(SparkTags.ShowActivityLog).Subscribe(show_log),
                messages.Connect(),
                messages.Subscribe(msg => { Log.Ui.Info(msg.message); })
            );
        }

        public void show_log(SparkTags.Nothing a)
        {
            // send a message
            _bus.post(SparkTags.ShowWindow, create_window());
        }

        private IShellWindow create_window()
        {
            return new ActivityLogWindow(messages , _bus, this);
        }

        /// <summary>
        /// The saved state carries nothing, so a restored window is the same as a freshly opened
        /// one.
        /// </summary>
        public override Task<IShellWindow> load(ActivityWindowState state)
        {
            return Task.FromResult(create_window());
        }
    }

    [ProtoContract]
    class ActivityWindowState
    {
    }
}
