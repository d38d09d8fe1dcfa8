/*
 * Factory for IShellWindow instances built around lazily created content, plus a helper that
 * builds styled dialog windows. The first create chooses a plain or thread-bound window by
 * thread_id and fills it through the generic create<T>. It also attaches a disposer that cleans up
 * the content only if it was ever built. The second create wraps ready-made content and a
 * disposable supplied by the caller. AnonShellWindow raises change events from its Title and Icon
 * setters and builds the content only when GetState or GetContent reads Content.Value.
 */
using System;
using System.IO;
using System.Windows;
using System.Windows.Input;
using System.Windows.Media;

namespace pelvario.ui {
	public static class ShellWindow {
		public static IShellWindow create (IShellModule owner, string title, string window_type, Lazy<UIElement> content
											, Action<UIElement, Stream> get_state=null, ImageSource icon=null
											, string thread_id=null, Action<pelvario.ui.shell.ShellWindowVM> on_shell_window_vm=null)
		{
			// A null or empty thread_id gives a plain AnonShellWindow; any other value gives a
			// LazyAnonShellWindow carrying that id.
			if(string.IsNullOrEmpty(thread_id))
				return create<AnonShellWindow>(owner, title, window_type, content, get_state, icon, on_shell_window_vm);
			else {
				var res = create<LazyAnonShellWindow>(owner, title, window_type, content, get_state, icon, on_shell_window_vm);
				res.thread_id = thread_id;
				return res;
			}
		}
		private static T create<T> (IShellModule owner, string title, string window_type, Lazy<UIElement> content
										, Action<UIElement, Stream> get_state
										, ImageSource icon
										, Action<pelvario.ui.shell.ShellWindowVM> on_shell_window_vm) where T:AnonShellWindow, new()
			=> new T() {
				Title = title,
				window_type = window_type,
				Icon = icon ?? (owner!=null ? owner.icon : Icons.Window),
				Owner = owner,
				get_state = get_state,
				on_shell_window_vm = on_shell_window_vm,
				Content = content,
				Disposable = Disposable.Create(() => {
					// Checking IsValueCreated keeps disposal from constructing content that was
					// never shown. Both the element and its FrameworkElement DataContext are
					// disposed if they implement IDisposable.
					if(content.IsValueCreated) {
						if(content.Value is IDisposable v) v.Dispose();
						if((content.Value as FrameworkElement)?.DataContext is IDisposable w) w.Dispose();
					}
				})
			};
		/// <summary>
		/// Unlike the first overload, get_state has no default and the adapter calls it
		/// unconditionally, so it must be non-null. window_type and on_shell_window_vm stay unset.
		/// </summary>
		public static IShellWindow create (IShellModule owner, string title, FrameworkElement content
											, IDisposable dispose, Action<Stream> get_state, ImageSource icon=null)
			=> new AnonShellWindow() {
				Title = title,
				Icon = icon ?? (owner!=null ? owner.icon : Icons.Window),
				Owner = owner,
				get_state = (_, s) => get_state(s),
				Content = new Lazy<UIElement>(() => content),
				Disposable = dispose
			};

		class AnonShellWindow : IShellWindow, IDisposable {
			public Action<UIElement, Stream> get_state;			
			public IDisposable Disposable;
			public ImageSource Icon {
							get => _icon;
							set { _icon=value; IconChanged?.Invoke(); } }
			public IShellModule Owner { get; set; }			
			public string Title {
							get => _title;
							set { _title=value; TitleChanged?.Invoke(); } }
			public string window_type { get; set; }

			private ImageSource _icon;
			private string _title;

			public event Action IconChanged;
			public event Action TitleChanged;
			public void Dispose() => pelvario.Disposable.dispose(ref Disposable);
			public void GetState (Stream save_here) => get_state?.Invoke(Content.Value, save_here);
			public ShellWindowUI GetContent () => new ShellWindowUI(Content.Value);
			public Lazy<UIElement> Content { get; set; }
			public Action<shell.ShellWindowVM> on_shell_window_vm { get; set; }
			void IShellWindow.on_shell_window_vm (shell.ShellWindowVM shell_window_vm) => on_shell_window_vm?.Invoke(shell_window_vm);
		}
		class LazyAnonShellWindow : AnonShellWindow, ISharedWindow, ISlowWindow {
			public string thread_id { get; set; }
			public void thread_init () {}
		}

		public static Window dialog (IShellWindow owner, string title, FrameworkElement content
										, bool allow_resize=false
										, bool? show_close=null, bool? show_minimize=null, bool? show_maximize=null) {
			var window = new Window {
								Title = title,
								SizeToContent=SizeToContent.WidthAndHeight,
								Content = content
							};
			// A missing "BRIRIBEXWindow" resource leaves Style null and the default window style.
			window.Style = window.TryFindResource("BRIRIBEXWindow") as Style;
			WindowStyle.SetAllowResize(window, allow_resize);
			if(show_close!=null) WindowStyle.SetShowCloseButton(window, show_close.Value);
			if(show_minimize!=null) WindowStyle.SetShowMinimizeButton(window, show_minimize.Value);
			if(show_maximize!=null) WindowStyle.SetShowMaximizeButton(window, show_maximize.Value);
			window.CommandBindings.Add(new CommandBinding(SystemCommands.CloseWindowCommand, (s, e) => window.Close()));
			// Escape closes the dialog only when show_close is explicitly true; the command
			// binding above closes it whenever the close command runs.
			if(show_close==true)
				window.PreviewKeyDown+= (s, e) => {
											if(e.Key==Key.Escape) window.Close();
										};
			// The DataContext is read once here, so a context assigned after dialog returns is not
			// disposed on close.
			if(content.DataContext is IDisposable cleanup)
				window.Closed+= (o, e) => cleanup.Dispose();
			return window;
		}
	}
}
