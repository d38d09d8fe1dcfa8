using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reactive.Linq;
using System.Reactive.Subjects;
using System.Windows;
using System.Windows.Media;
using briribex.api;
using briribex.spark;
using briribex.view;
using pelvario;
using pelvario.ui;
using pelvario.ui.shell;

namespace briribex.shell
{
    /// <summary>
    /// The shell window most screens are: their content in a SparkWindowView, which adds the menu
    /// of their commands, and a state of type TState that the factory saves with the workspace and
    /// loads the window from again.
    /// </summary>
    abstract class SparkWindow<TState> : IShellWindow
    {
        protected SparkWindow(string title, IBus bus, ISaveWindow<TState> factory, ImageSource icon)
        {
            _bus = bus;
            _factory = factory;
            _title = title;
            Icon = icon;
            _literal_title = new BehaviorSubject<string>(title);
        }

        protected readonly IBus _bus;

        public string Title
        {
            get => _title;
            set
            {
                _title = value;
                TitleChanged?.Invoke();
                if (_custom_title == null) _literal_title.OnNext(value);
            }
        }

        public event Action TitleChanged;

        public ImageSource Icon { get; }

        /// <summary>
        /// The icon is fixed, so this is never raised.
        /// </summary>
        public event Action IconChanged { add { } remove { } }

        public IShellModule Owner => _factory.module;

        public abstract string window_type { get; }

        /// <summary>
        /// The screen itself; read when the window is first shown, on the window's thread.
        /// </summary>
        public abstract UIElement Content { get; }

        /// <summary>
        /// The commands of the window's menu and context menu.
        /// </summary>
        public virtual IEnumerable<SparkCommand> Commands => Enumerable.Empty<SparkCommand>();

        /// <summary>
        /// The state to save, read on the window's thread.
        /// </summary>
        public abstract TState SaveState { get; }

        public virtual double MinWidth => 0;

        /// <summary>
        /// The title the user sees: the tab's own name when it is renamed, else Title.
        /// </summary>
        protected IObservable<string> literal_title_source => _literal_title.DistinctUntilChanged();

        public void on_shell_window_vm(ShellWindowVM shell_window_vm)
        {
            shell_window_vm.TitleOverrideChanged += title =>
            {
                _custom_title = title;
                _literal_title.OnNext(title ?? _title);
            };
        }

        public ShellWindowUI GetContent()
        {
            var view = new SparkWindowView(_bus, Commands, Content) { MinWidth = MinWidth };
            OnParentViewCreated(view);
            return new ShellWindowUI(view);
        }

        /// <summary>
        /// Called with each view made for the window, before it is shown.
        /// </summary>
        protected virtual void OnParentViewCreated(SparkWindowView parent_view)
        {
        }

        public void GetState(Stream save_here) => _factory.save(SaveState, save_here);

        public virtual void Dispose()
        {
        }

        /// <summary>
        /// A window whose content build makes: the screen, its commands, the function giving its
        /// state and what to dispose with it. build runs once, on the window's thread: the thread
        /// named thread_id (a shared window), or the shell's own for a null or empty id.
        /// column_width and min/max sizes size the view (NaN: unset).
        /// </summary>
        public static IShellWindow create(string window_type, string title, IBus bus, ISaveWindow<TState> factory,
            ImageSource icon, string thread_id,
            Func<(UIElement visual, IEnumerable<SparkCommand> commands, Func<TState> get_state, IDisposable dispose)> build,
            double column_width = double.NaN, double max_column_width = double.NaN,
            double min_width = double.NaN, double min_height = double.NaN,
            Action<SparkWindowView> on_parent_view_created = null)
        {
            var window = string.IsNullOrEmpty(thread_id)
                ? new BuiltSparkWindow(window_type, title, bus, factory, icon)
                : new SharedBuiltSparkWindow(window_type, title, bus, factory, icon) { thread_id = thread_id };
            window.build = build;
            window.on_parent_view_created = on_parent_view_created;
            window.size = (column_width, max_column_width, min_width, min_height);
            return window;
        }

        class BuiltSparkWindow : SparkWindow<TState>
        {
            public BuiltSparkWindow(string window_type, string title, IBus bus, ISaveWindow<TState> factory, ImageSource icon)
                : base(title, bus, factory, icon) => this.window_type = window_type;

            public Func<(UIElement visual, IEnumerable<SparkCommand> commands, Func<TState> get_state, IDisposable dispose)> build;
            public Action<SparkWindowView> on_parent_view_created;
            public (double width, double max_width, double min_width, double min_height) size;

            (UIElement visual, IEnumerable<SparkCommand> commands, Func<TState> get_state, IDisposable dispose) built =>
                _built ?? (_built = build()).Value;

            public override string window_type { get; }
            public override UIElement Content => built.visual;
            public override IEnumerable<SparkCommand> Commands => built.commands ?? base.Commands;
            public override TState SaveState => built.get_state();

            protected override void OnParentViewCreated(SparkWindowView parent_view)
            {
                if (!double.IsNaN(size.width)) parent_view.Width = size.width;
                if (!double.IsNaN(size.max_width)) parent_view.MaxWidth = size.max_width;
                if (!double.IsNaN(size.min_width)) parent_view.MinWidth = size.min_width;
                if (!double.IsNaN(size.min_height)) parent_view.MinHeight = size.min_height;
                on_parent_view_created?.Invoke(parent_view);
            }

            public override void Dispose() => _built?.dispose?.Dispose();

            (UIElement visual, IEnumerable<SparkCommand> commands, Func<TState> get_state, IDisposable dispose)? _built;
        }

        class SharedBuiltSparkWindow : BuiltSparkWindow, ISharedWindow
        {
            public SharedBuiltSparkWindow(string window_type, string title, IBus bus, ISaveWindow<TState> factory, ImageSource icon)
                : base(window_type, title, bus, factory, icon) { }

            public string thread_id { get; set; }

            public void thread_init() => _ = Content;
        }

        readonly ISaveWindow<TState> _factory;
        readonly BehaviorSubject<string> _literal_title;
        string _title;
        string _custom_title;
    }
}
