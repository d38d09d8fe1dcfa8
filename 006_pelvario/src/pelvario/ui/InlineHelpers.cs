/*
 * Extension methods that place WPF windows on screen, and attached properties that add small
 * behaviours to elements. set_position applies a saved WindowPosition, clamps the window with
 * ensure_onscreen, then applies the maximized state on a later dispatcher turn. ensure_onscreen
 * first keeps the window inside the virtual screen, then fits it to its nearest monitor's work
 * area or pushes it out of the monitor's reserved strip, chosen by a toggle read once at type
 * load. Device-pixel values from Win32 are converted to WPF units through the window's
 * PresentationSource, or through a cached main-window matrix when the window has none. Each
 * Behavior region is self-contained: a registered attached property, its change callback and its
 * Get/Set pair.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Forms;
using System.Windows.Input;
using System.Windows.Interop;
using System;
using System.Linq;
using System.Threading.Tasks;
using System.Windows.Shell;
using pelvario.ui.native;
using pelvario.ui.shell;
using Window = System.Windows.Window;
using WindowState = System.Windows.WindowState;
using Control = System.Windows.Controls.Control;
using System.Runtime.InteropServices;
using briribex.config.toggles;
using pelvario.utils;
using briribex.utils;
using static pelvario.utils.ExceptionAssert;
using pelvario.config;
using Application = System.Windows.Application;
using System.Windows.Media;
using System.Threading;
using System.Windows.Data;
using Binding = System.Windows.Data.Binding;

namespace pelvario.ui
{
  static class WindowExtensions
  {
    /// <summary>
    /// Built from ActualWidth/ActualHeight, so the size is zero until the window has been laid out.
    /// </summary>
    public static Rect bounds (this Window window) => new Rect(window.Left, window.Top, window.ActualWidth, window.ActualHeight);
    /// <summary>
    /// Right() and Bottom() also use the Actual sizes; ensure_within_area compares them with the
    /// target area.
    /// </summary>
    public static double Bottom (this Window window) => window.Top + window.ActualHeight;
    public static double Right (this Window window) => window.Left + window.ActualWidth;
    /// <summary>
    /// Async void: the caller gets control back before WindowState is set, and cannot await or
    /// catch anything. A null position only clamps the window. A width or height of 0 or less keeps
    /// the current size.
    /// </summary>
    public static async void set_position (this Window window, WindowPosition position)
    {
      if (position != null) {
        window.Left = position.left;
        window.Top = position.top;
        if (position.height > 0)
          window.Height = position.height;
        if (position.width > 0)
          window.Width = position.width;
      }
      window.ensure_onscreen();
      if (position != null) {
        // Resumes later on the current synchronization context, so the window is maximized or
        // restored after the location and size above have been applied and clamped.
        await Task.Yield();
        window.WindowState = position.is_maximized ? WindowState.Maximized : WindowState.Normal;
      }
    }

    /// <summary>
    /// Centres the window over a WinForms control. For example, a parent at screen (100,200) of
    /// size 400x300 and a 200x100 window give left = 100+200-100 = 200 and top = 200+150-50 = 300.
    /// Both divisions are integer divisions. get_position is reused so size and state are kept, and
    /// set_position then clamps the result.
    /// </summary>
    public static void center_in_parent (this Window window, System.Windows.Forms.Control parent)
    {
      var parent_location = parent.PointToScreen(System.Drawing.Point.Empty);
      var parent_size = parent.Size;
      var left = parent_location.X + parent_size.Width / 2 - (int)window.Width/2;
      var top = parent_location.Y + parent_size.Height / 2 - (int)window.Height/2;
      var pos = window.get_position();
      pos.left = left;
      pos.top = top;
      window.set_position(pos);
    }

    /// <summary>
    /// Read from configuration once, when the class is first used. False fits the window into the
    /// monitor work area; true pushes it out of the reserved strip instead.
    /// </summary>
    static readonly bool _ensure_onscreen_with_work_area_rect = Configuration.get<EnsureOnScreenWithWorkAreaRect>().enabled;
    /// <summary>
    /// Snaps the left edge to the area if it sticks out on the left. Otherwise, on right overflow,
    /// it shifts left by the smaller of the two offsets, so it never crosses the area's left edge.
    /// Example: area 0..1000, window left 900 width 300 gives off_left 900 and off_right 200, so
    /// Left becomes 700. A window wider than the area stops at the left edge and still overflows on
    /// the right. The vertical pass works the same way.
    /// </summary>
    public static void ensure_within_area (this Window window, Rect area)
    {
      var off_left = window.Left - area.Left;
      var off_right = window.Right() - area.Right;
      if (off_left < 0)
        window.Left = area.Left;
      else if (off_right > 0)
        window.Left -= Math.Min(off_left, off_right);
      
      var off_top = window.Top - area.Top;
      var off_bottom = window.Bottom() - area.Bottom;
      if (off_top < 0)
        window.Top = area.Top;
      else if (off_bottom > 0)
        window.Top -= Math.Min(off_top, off_bottom);

    }
    /// <summary>
    /// Async void. The virtual-screen clamp runs at once, but for a window that has no handle yet,
    /// the monitor step runs only after SourceInitialized. These first checks use Width/Height, not
    /// the Actual sizes. When a window is larger than the virtual screen, the later checks can move
    /// it back past the top or left edge.
    /// </summary>
    public static async void ensure_onscreen (this Window window)
    {
      if (window.Top < SystemParameters.VirtualScreenTop)
        window.Top = SystemParameters.VirtualScreenTop;
      if (window.Left < SystemParameters.VirtualScreenLeft)
        window.Left = SystemParameters.VirtualScreenLeft;
      if (window.Top + window.Height > SystemParameters.VirtualScreenTop + SystemParameters.VirtualScreenHeight)
        window.Top = SystemParameters.VirtualScreenHeight + SystemParameters.VirtualScreenTop - window.Height;
      if (window.Left + window.Width > SystemParameters.VirtualScreenLeft + SystemParameters.VirtualScreenWidth)
        window.Left = SystemParameters.VirtualScreenWidth + SystemParameters.VirtualScreenLeft - window.Width;

      // HACK: on right monitors with some scaling ratio (like 25%) results in undefined order for SourceInitialized/Loaded events for topmost window
      // and result in top-most window incorrectly determine the monitor the window is on and getting cut off as if overflowing the monitor
      // so we force it to be put on taskbar going to that (normal) window
      if (!window.Topmost) {
        // A zero handle means the native window does not exist yet, for example before the first
        // Show.
        var hwnd = window.hwnd();
        if (hwnd == IntPtr.Zero) {
          await window.FromEvent<object, EventArgs>("SourceInitialized");
          hwnd = window.hwnd();
        }
        if (hwnd != IntPtr.Zero) {
          // MONITOR_DEFAULTTONEAREST returns the closest monitor even when the window overlaps
          // none.
          var monitor = NativeMethods.MonitorFromWindow(hwnd, MonitorFromEnum.MONITOR_DEFAULTTONEAREST);
          if (monitor != IntPtr.Zero) {
            var mi = new MONITORINFO();
            // Win32 requires cbSize to be set before GetMonitorInfo fills the structure.
            mi.cbSize = Marshal.SizeOf(mi);
            if (NativeMethods.GetMonitorInfo(monitor, ref mi)) {
              if(!_ensure_onscreen_with_work_area_rect) {
                // rcWork is in device pixels; the transform converts it to WPF units. The
                // transform is the identity when the window has no PresentationSource.
                var area = new Rect(mi.rcWork.Left, mi.rcWork.Top, mi.rcWork.Width, mi.rcWork.Height);
                var transform = get_transform_from_device(window);
                area.Transform(transform);
                window.ensure_within_area(area);
              } else
              // Given a monitor's rect and its work-area rect, we can determine where the taskbar sits (or other
              // special placement for this monitor) and the exact length/width
              if (mi.rcMonitor.Top != mi.rcWork.Top
                  || mi.rcMonitor.Left != mi.rcWork.Left
                  || mi.rcMonitor.Bottom != mi.rcWork.Bottom
                  || mi.rcMonitor.Right != mi.rcWork.Right) {
                // Stays a zero-size rectangle at 0,0 if none of the four branches below matches.
                Rect reserved_area = default(Rect);
                // Example on a 1920x1080 monitor at 0,0: a work area starting at x 40 gives x_diff
                // 40, a left strip. A work area 0..1880 gives x_diff 0 and horozontal_diff 40, a
                // right strip at X 1880. A work height of 1040 starting at 0 gives vertical_diff
                // 40, a bottom strip at Y 1040. Only the first matching branch, in the order left,
                // right, top, bottom, sets the strip.
                var x_diff = Math.Abs(Math.Abs(mi.rcMonitor.Left) - Math.Abs(mi.rcWork.Left));
                var y_diff = Math.Abs(Math.Abs(mi.rcMonitor.Top) - Math.Abs(mi.rcWork.Top));
                var horozontal_diff = mi.rcMonitor.Width - x_diff - mi.rcWork.Width;
                var vertical_diff = mi.rcMonitor.Height - y_diff - mi.rcWork.Height;
                if (x_diff > 0) {
                  // there is reserved area at left side of the monitor
                  reserved_area.X = mi.rcMonitor.Left;
                  reserved_area.Y = mi.rcMonitor.Top;
                  reserved_area.Width = x_diff;
                  reserved_area.Height = mi.rcMonitor.Height;
                } else if (horozontal_diff > 0) {
                  // there is reserved area at right side of the monitor
                  // note: would not work if both sides have reserved area
                  reserved_area.X = mi.rcWork.Right;
                  reserved_area.Y = mi.rcMonitor.Top;
                  reserved_area.Width = horozontal_diff;
                  reserved_area.Height = mi.rcMonitor.Height;
                } else if (y_diff > 0) {
                  // there is reserved area at top side of the monitor
                  reserved_area.X = mi.rcWork.Left;
                  reserved_area.Y = mi.rcMonitor.Top;
                  reserved_area.Width = mi.rcWork.Width;
                  reserved_area.Height = y_diff;
                } else if (vertical_diff > 0) {
                  // there is reserved area at bottom side of the monitor
                  reserved_area.X = mi.rcWork.Left;
                  reserved_area.Y = mi.rcWork.Bottom;
                  reserved_area.Width = mi.rcWork.Width;
                  reserved_area.Height = vertical_diff;
                }

                // transform monitor's reserved_area from device space
                var transform = get_transform_from_device(window);
                // Rect.Transform returns a new rectangle; the result must be assigned back.
                reserved_area = Rect.Transform(reserved_area, transform);

                // calculate overlap, if any, and move us out of reserved_area
                // hard limit to four iterations 
                var window_rect = new Rect(window.Left, window.Top, window.ActualWidth, window.ActualHeight);
                // At most four moves, counted only while the window still intersects the strip. An
                // axis is moved only when the overlap is narrower or shorter than the window on
                // that axis.
                for (int attempts = 0; window_rect.IntersectsWith(reserved_area) && attempts++ < 4;) {
                  var intersect = Rect.Intersect(reserved_area, window_rect);
                  var direction = 0;
                  // Example: a 40-wide left strip and a window at left 20, width 400, height 300.
                  // The overlap is 20 wide and 300 high. The strip's Left is 0, so the window
                  // moves right by 20 to Left 40. The heights are equal, so there is no vertical
                  // move.
                  if (window_rect.Width - intersect.Width > 5e-05) {
                    // A strip whose edge is at coordinate 0 pushes the window in the positive
                    // direction; any other strip pushes it negative.
                    direction = reserved_area.Left == 0 ? 1 : -1;
                    window.Left = window_rect.Left + direction * intersect.Width;
                  }

                  if (window_rect.Height - intersect.Height > 5e-05) {
                    direction = reserved_area.Top == 0 ? 1 : -1;
                    window.Top = window_rect.Top + direction * intersect.Height;
                  }
                  window_rect = new Rect(window.Left, window.Top, window.ActualWidth, window.ActualHeight);
                }
              }
            }
          }
        }
      }
    }

    /// <summary>
    /// Reads a position that set_position can restore. Without a handle, or in the Normal state,
    /// the current WPF values are returned as they are.
    /// </summary>
    public static shell.WindowPosition get_position (this Window window)
    {
      WINDOWPLACEMENT wp = default(WINDOWPLACEMENT);
      if (window.hwnd() == IntPtr.Zero || window.WindowState == WindowState.Normal)
        return new WindowPosition {
          left = (int)window.Left, 
          top = (int)window.Top, 
          width = (int)window.Width, 
          height = (int)window.Height, 
          is_maximized = window.WindowState == WindowState.Maximized,
          always_on_top = window.Topmost
        };

      // In the Maximized or Minimized state, Width/Height would give the current size, so the
      // restore size is read from the Win32 normal placement instead. Left/Top still come from the
      // window.
      NativeMethods.GetWindowPlacement(window.hwnd(), ref wp);
      // The restore size is in device pixels; transforming it as a point converts it to WPF units.
      var pt = transform_from_device(window, wp.NormalPosition.Width, wp.NormalPosition.Height);
      return new WindowPosition {
        left = (int)window.Left,
        top = (int)window.Top,
        width = (int)pt.X,
        height = (int)pt.Y,
        is_maximized = window.WindowState == WindowState.Maximized,
        always_on_top = window.Topmost
      };
    }

    public static void FlashWindow (this Window window)
    {
      // The handle is IntPtr.Zero if the native window has not been created yet.
      var helper = new WindowInteropHelper(window);
      NativeMethods.FlashWindow(helper.Handle, uint.MaxValue);
    }

    /// <summary>
    /// Creates a new helper on each call. A zero result is the "not yet created" test used by
    /// ensure_onscreen and get_position.
    /// </summary>
    public static IntPtr hwnd (this Window window) => new WindowInteropHelper(window).Handle;

    /// <summary>
    /// Computed once and then reused. PublicationOnly lets several threads run the factory at the
    /// same time; the first result to be stored wins, and exceptions are not cached.
    /// </summary>
    static Lazy<Matrix> _screen_transform = new Lazy<Matrix>(get_default_transform, LazyThreadSafetyMode.PublicationOnly);
    static Matrix get_default_transform ()
    {
      Matrix m = Matrix.Identity;
      // Runs on the UI thread, because PresentationSource.FromVisual needs the main window's
      // dispatcher. Without a main window source, the identity matrix is kept.
      Application.Current.Dispatcher.Invoke(() => {
        var source = PresentationSource.FromVisual(Application.Current.MainWindow);
        m = source?.CompositionTarget.TransformFromDevice ?? m;
      });
      return m;
    }
    /// <summary>
    /// Prefers the visual's own source and falls back to the cached main-window matrix, so windows
    /// not yet shown still get the screen's scaling.
    /// </summary>
    static System.Windows.Point transform_from_device (Visual v, double x, double y)
    {
      var pt = new System.Windows.Point(x, y);
      var source = PresentationSource.FromVisual(v);
      return source != null 
        ? source.CompositionTarget.TransformFromDevice.Transform(pt) 
        : _screen_transform.Value.Transform(pt);
    }
    /// <summary>
    /// Unlike transform_from_device, this falls back to the identity matrix when the visual has no
    /// source.
    /// </summary>
    static Matrix get_transform_from_device (Visual v)
    {
      var source = PresentationSource.FromVisual(v);
      return source != null ? source.CompositionTarget.TransformFromDevice : Matrix.Identity;
    }
    /// <summary>
    /// The cursor position is in device pixels and is converted before the offsets, which are in
    /// WPF units, are added. The result is then clamped to the screen.
    /// </summary>
    public static void move_to_mouse (this Window window, int off_x = 0, int off_y = 0)
    {
      Win32Point p;
      NativeMethods.GetCursorPos(out p);
      var pt = transform_from_device(window, p.x, p.y);
      window.Left = pt.X + off_x;
      window.Top = pt.Y + off_y;
      window.ensure_onscreen();
    }

    /// <summary>
    /// int.MinValue for either offset means no offset was given. The first move_to_mouse always
    /// runs, even with the defaults, and ensure_onscreen then clamps whatever it produced. The
    /// window is repositioned at the cursor only when both offsets are given; otherwise it starts
    /// centred on screen.
    /// </summary>
    public static IDisposable Show (this Window window, int off_x = int.MinValue, int off_y = int.MinValue, bool dispose_vm_on_close = false)
    {
      window.move_to_mouse(off_x, off_y);
      if (dispose_vm_on_close)
        window.Closed += (s, e) => (window.DataContext as IDisposable)?.Dispose();
      if (off_x != int.MinValue && off_y != int.MinValue)
        window.move_to_mouse(off_x, off_y);
      else
        window.WindowStartupLocation = WindowStartupLocation.CenterScreen;
      window.Show();
      // Disposing the returned handle closes the window; exceptions from Close are swallowed.
      return Disposable.Create(() => { if (window != null) try { window.Close(); } catch { } });
    }
  }

  /// <summary>
  /// Attached properties meant for XAML. The change callback of each property subscribes or
  /// unsubscribes its handlers.
  /// </summary>
  static class Behavior
  {
    #region behavior for button to close window contaiing it
    public static readonly DependencyProperty CloseWindowProperty = 
      DependencyProperty.RegisterAttached("CloseWindow", typeof(bool), typeof(Behavior), new PropertyMetadata(false, (d, dpc_args) => {
        var button = d as System.Windows.Controls.Button;
        if(button != null && (bool)dpc_args.NewValue) {
          RoutedEventHandler close_window = (sender, e) => {
            // The window is looked up when the button is clicked, so the button may be moved into
            // a different window after the property is set.
            var window = button.find_ancestor_of_type<Window>();
            window?.Close();
          };
          button.Click += close_window;
          // Removes the click handler. It runs when the property later turns false, through the
          // observer below, or through the button's disposer.
          IDisposable dispose = Disposable.Create(() => {
            button.Click -= close_window;
            close_window = null;
          });
          var sub = button.ObserveProperty(CloseWindowProperty, (sender, e) => {
            if (!GetCloseWindow(button))
              Disposable.dispose(ref dispose);
          });
          // Both subscriptions are handed to the button's disposer so they end with the button.
          button.attach_to_disposer(dispose);
          button.attach_to_disposer(sub);
        }
      }));

    public static bool GetCloseWindow (System.Windows.Controls.Button obj) => (bool)obj.GetValue(CloseWindowProperty);
    public static void SetCloseWindow (System.Windows.Controls.Button obj, bool value) => obj.SetValue(CloseWindowProperty, value);
    #endregion

    #region behavior to animate the scroll change
    // https://stackoverflow.com/questions/3127865/how-do-i-smoothly-scroll-a-scrollviewer
    //Using a DependencyProperty as the backing store for ScrollViewerVerticalOffset.  This enables animation, styling, binding, etc...
    public static readonly DependencyProperty AnimatedScrollViewerVerticalOffsetProperty =
        DependencyProperty.RegisterAttached("AnimatedScrollViewerVerticalOffset", typeof(double), typeof(Behavior), new PropertyMetadata(0.0, scroll_changed));

    /// <summary>
    /// VerticalOffset on ScrollViewer is read-only and cannot be animated, so this animatable
    /// attached value is forwarded to ScrollToVerticalOffset on every change. Elements that are not
    /// a ScrollViewer ignore it.
    /// </summary>
    static void scroll_changed (DependencyObject d, DependencyPropertyChangedEventArgs e)
    {
      ScrollViewer scrollViewer = d as ScrollViewer;
      if (scrollViewer != null)
        scrollViewer.ScrollToVerticalOffset((double)e.NewValue);
    }

    static double GetAnimatedScrollViewerVerticalOffset (DependencyObject obj) => (double)obj.GetValue(AnimatedScrollViewerVerticalOffsetProperty);
    public static void SetAnimatedScrollViewerVerticalOffset (DependencyObject obj, double value) => obj.SetValue(AnimatedScrollViewerVerticalOffsetProperty, value);

    #endregion

    #region behavior for initial focus
    /// <summary>
    /// Setting a provider stores a lifetime object in the read-only property below; setting null
    /// clears that object.
    /// </summary>
    public static readonly DependencyProperty AutoFocusTargetProviderProperty =
        DependencyProperty.RegisterAttached(
            "AutoFocusTargetProvider",
            typeof(IAutoFocusTargetProvider),
            typeof(Behavior),
            new PropertyMetadata(OnAutoFocusTargetProviderChanged));
    /// <summary>
    /// Its change callback is FrameworkElementLifeDependencyHelper.DisposeOldInitializeNew, which
    /// receives the old and new lifetime objects whenever the value is replaced.
    /// </summary>
    static readonly DependencyPropertyKey AutoFocusTargetProviderLifeDependencyPropertyKey =
      DependencyProperty.RegisterAttachedReadOnly(
        "AutoFocusTargetProviderLifeDependency",
        typeof(FrameworkElementLifeDependency),
        typeof(Behavior),
        new PropertyMetadata(FrameworkElementLifeDependencyHelper.DisposeOldInitializeNew));
    public static readonly DependencyProperty AutoFocusTargetProviderLifeDependencyProperty =
      AutoFocusTargetProviderLifeDependencyPropertyKey.DependencyProperty;

    static void OnAutoFocusTargetProviderChanged (DependencyObject d, DependencyPropertyChangedEventArgs e)
    {
      var provider = e.NewValue as IAutoFocusTargetProvider;
      // d must be a FrameworkElement here; it is passed through Argument.Is<FrameworkElement>
      // before the lifetime object is created.
      if (provider != null)
        d.SetValue(AutoFocusTargetProviderLifeDependencyPropertyKey, new AutoFocusTargetProviderLifeDependency(
          Argument.Is<FrameworkElement>(d, nameof(d)), provider));
      else
        d.SetValue(AutoFocusTargetProviderLifeDependencyPropertyKey, null);
    }

    /// <summary>
    /// Applies the provider's focus and mouse settings when the element loads and undoes them when
    /// it unloads. Target is read fresh each time, and a null target skips all steps.
    /// </summary>
    class AutoFocusTargetProviderLifeDependency : FrameworkElementLifeDependency
    {
      readonly IAutoFocusTargetProvider _focus_target_provider;

      public AutoFocusTargetProviderLifeDependency(FrameworkElement root, IAutoFocusTargetProvider focus_target_provider)
        : base(root)
      {
        _focus_target_provider = focus_target_provider;
      }
      protected override void OnLoaded()
      {
        var target = _focus_target_provider.Target;
        if (target == null)
          return;
        // Focus, keyboard focus and mouse capture are separate flags, so any combination can be
        // requested.
        if (_focus_target_provider.Focus)
          target.Focus();
        if (_focus_target_provider.FocusKeyboard)
          Keyboard.Focus(target);
        if (_focus_target_provider.CaptureMouse)
          target.CaptureMouse();
      }

      protected override void OnUnloaded()
      {
        var target = _focus_target_provider.Target;
        if (target == null)
          return;
        if(_focus_target_provider.ReleaseKeyboard) {
          var focused = Keyboard.FocusedElement;
          // ClearFocus removes keyboard focus from whatever element holds it, not only from the
          // target.
          Keyboard.ClearFocus();
        }
        if (_focus_target_provider.ReleaseMouse)
          target.ReleaseMouseCapture();
      }
    }

    public static IAutoFocusTargetProvider GetAutoFocusTargetProvider (DependencyObject d) => (IAutoFocusTargetProvider)d.GetValue(AutoFocusTargetProviderProperty);
    public static void SetAutoFocusTargetProvider (DependencyObject d, IAutoFocusTargetProvider value) => d.SetValue(AutoFocusTargetProviderProperty, value);
    public static FrameworkElementLifeDependency GetAutoFocusTargetProviderLifeDependency (DependencyObject d) => 
      d.GetValue(AutoFocusTargetProviderLifeDependencyProperty) as FrameworkElementLifeDependency;
    /// <summary>
    /// Writes through the private key, because the public property is read-only.
    /// </summary>
    public static void SetAutoFocusTargetProviderLifeDependency (DependencyObject d, FrameworkElementLifeDependency value) => 
      d.SetValue(AutoFocusTargetProviderLifeDependencyPropertyKey, value);
    #endregion

    #region behavior to disable mouse
    public static readonly DependencyProperty EatMouseDownProperty =
        DependencyProperty.RegisterAttached("EatMouseDown", typeof(bool), typeof(Behavior), new PropertyMetadata(false, OnEatMouseDownChanged));

    /// <summary>
    /// Uses one static handler, so -= removes exactly what += added.
    /// </summary>
    static void OnEatMouseDownChanged (DependencyObject d, DependencyPropertyChangedEventArgs e)
    {
      var control = d as FrameworkElement;
      if ((bool)e.NewValue)
        control.MouseDown += _eat_mouse_down;
      else
        control.MouseDown -= _eat_mouse_down;
    }
    /// <summary>
    /// Marking MouseDown handled stops later routed handlers that do not ask for handled events.
    /// </summary>
    static void _eat_mouse_down (object sender, MouseButtonEventArgs e) => e.Handled = true;
    public static bool GetEatMouseDown (DependencyObject d) => (bool)d.GetValue(EatMouseDownProperty);
    public static void SetEatMouseDown (DependencyObject d, bool value) => d.SetValue(EatMouseDownProperty, value);
    #endregion

    #region behavior to help update dependency properties in group
    /// <summary>
    /// Storage only: no change callback, so code elsewhere reads the collection through
    /// GetBindingUpdateGroups.
    /// </summary>
    public static readonly DependencyProperty BindingUpdateGroupsProperty = DependencyProperty.RegisterAttached(
      "BindingUpdateGroups", typeof(BindingUpdateGroupCollection), typeof(Behavior), new PropertyMetadata((PropertyChangedCallback)null));

    public static BindingUpdateGroupCollection GetBindingUpdateGroups (DependencyObject d) => d.GetValue(BindingUpdateGroupsProperty) as BindingUpdateGroupCollection;
    public static void SetBindingUpdateGroups (DependencyObject d, BindingUpdateGroupCollection value) => d.SetValue(BindingUpdateGroupsProperty, value);

    #endregion

    #region auto binding to correctly update can change when using command in buttonbase
    /// <summary>
    /// Binds the element's own Command and CommandParameter into AutoCommand and
    /// AutoCommandParameter. When either changes, the command's CanExecuteChanged is raised again,
    /// so the enabled state is re-checked for a new parameter. Turning it off clears both bindings.
    /// </summary>
    public static readonly DependencyProperty AutoRaiseCanExecuteChangedProperty = 
      DependencyProperty.RegisterAttached("AutoRaiseCanExecuteChanged", typeof(bool), typeof(Behavior), new PropertyMetadata(false, (d, e) => {
	      if ((bool)e.NewValue) {
	        BindingOperations.SetBinding(d, AutoCommandProperty, 
	          new Binding("Command"){Source = d, Mode = BindingMode.OneWay});
	        BindingOperations.SetBinding(d, AutoCommandParameterProperty, 
	          new Binding("CommandParameter"){Source = d, Mode = BindingMode.OneWay});
	      } else {
	        BindingOperations.ClearBinding(d, AutoCommandProperty);
	        BindingOperations.ClearBinding(d, AutoCommandParameterProperty);
	      }
    	}));
    public static bool GetAutoRaiseCanExecuteChanged (DependencyObject d) => (bool)d.GetValue(AutoRaiseCanExecuteChangedProperty);
    public static void SetAutoRaiseCanExecuteChanged (DependencyObject d, bool value) => d.SetValue(AutoRaiseCanExecuteChangedProperty, value);

    public static readonly DependencyProperty AutoCommandProperty =
        DependencyProperty.RegisterAttached("AutoCommand", typeof (ICommand), typeof (Behavior), new PropertyMetadata(null, _try_raise_can_execute));
    public static readonly DependencyProperty AutoCommandParameterProperty =
        DependencyProperty.RegisterAttached("AutoCommandParameter", typeof (object), typeof (Behavior), new PropertyMetadata(null, _try_raise_can_execute));
    public static ICommand GetAutoCommand (DependencyObject d) => d.GetValue(AutoCommandProperty) as ICommand;
    public static void SetAutoCommand (DependencyObject d, ICommand value) => d.SetValue(AutoCommandProperty, value);
    public static object GetAutoCommandParameter (DependencyObject d) => d.GetValue(AutoCommandParameterProperty);
    public static void SetAutoCommandParameter (DependencyObject d, object value) => d.SetValue(AutoCommandParameterProperty, value);
    /// <summary>
    /// Acts only when the ButtonBase Command implements IRaiseCanExecuteChangedCommand; any other
    /// command is left as it is.
    /// </summary>
    static void _try_raise_can_execute(DependencyObject d, DependencyPropertyChangedEventArgs e) => 
      (d.GetValue(System.Windows.Controls.Primitives.ButtonBase.CommandProperty) as IRaiseCanExecuteChangedCommand)?.RaiseCanExecuteChanged();
    #endregion
    #region behavior to automatically Focus loaded element
    /// <summary>
    /// Gives keyboard focus on every Loaded event, so an element that is unloaded and loaded again
    /// takes focus again.
    /// </summary>
    public static readonly DependencyProperty FocusOnLoadedProperty =
        DependencyProperty.RegisterAttached("FocusOnLoaded", typeof(bool), typeof(Behavior), new PropertyMetadata(false, OnFocusOnLoadedChanged));

    static void OnFocusOnLoadedChanged (DependencyObject d, DependencyPropertyChangedEventArgs e)
    {
      var control = d as FrameworkElement;
      if ((bool)e.NewValue)
        control.Loaded += _target_Loaded;
      else
        control.Loaded -= _target_Loaded;
    }

    static void _target_Loaded (object sender, RoutedEventArgs e) => System.Windows.Input.Keyboard.Focus(sender as IInputElement);
    public static bool GetFocusOnLoaded (DependencyObject d) => (bool)d.GetValue(FocusOnLoadedProperty);
    public static void SetFocusOnLoaded (DependencyObject d, bool value) => d.SetValue(FocusOnLoadedProperty, value);
    #endregion
    #region behavior to paste disabling
    public static readonly DependencyProperty DisablePasteProperty =
        DependencyProperty.RegisterAttached("DisablePaste", typeof(bool), typeof(Behavior), new PropertyMetadata(false, OnDisablePasteChanged));

    static void OnDisablePasteChanged (DependencyObject d, DependencyPropertyChangedEventArgs e)
    {
      if ((bool)e.NewValue)
        System.Windows.DataObject.AddPastingHandler(d, _disable_paste_pasting_handler);
      else
        System.Windows.DataObject.RemovePastingHandler(d, _disable_paste_pasting_handler);
    }
    /// <summary>
    /// Cancels paste commands raised through DataObject pasting events, such as paste into a
    /// TextBox.
    /// </summary>
    static void _disable_paste_pasting_handler (object sender, DataObjectPastingEventArgs e) => e.CancelCommand();
    public static bool GetDisablePaste (DependencyObject d) => (bool)d.GetValue(DisablePasteProperty);
    public static void SetDisablePaste (DependencyObject d, bool value) => d.SetValue(DisablePasteProperty, value);
    #endregion

    #region behavior to automatically place Element on given layout element
    /// <summary>
    /// Makes d copy the layout of another element: its Width and Height follow the other element's
    /// ActualWidth and ActualHeight, and its margin and alignments follow the other element's
    /// values.
    /// </summary>
    public static readonly DependencyProperty MirrorLayoutForProperty =
        DependencyProperty.RegisterAttached("MirrorLayoutFor", typeof(FrameworkElement), typeof(Behavior), 
          new PropertyMetadata(OnMirrorLayoutForChanged));
    /// <summary>
    /// Used only to clear the bindings when the target changes; it also lists the Control-only
    /// properties, which are bound only when both elements are Controls.
    /// </summary>
    static readonly DependencyProperty[] _layout_props = new DependencyProperty[] {
      Control.HeightProperty, Control.WidthProperty, Control.MarginProperty, Control.PaddingProperty,
      Control.HorizontalAlignmentProperty, Control.HorizontalContentAlignmentProperty,
      Control.VerticalAlignmentProperty, Control.VerticalContentAlignmentProperty,
    };

    static void OnMirrorLayoutForChanged (DependencyObject d, DependencyPropertyChangedEventArgs e)
    {
      var source = new LazyCast<FrameworkElement, DependencyObject>(d);
      // Bindings set for the previous target are removed before binding to the new one, and a null
      // new value only removes them.
      if (e.OldValue is FrameworkElement)
        source.value.clear_bindings(_layout_props);
      var dest = e.NewValue as FrameworkElement;
      if (dest != null) {
        // ActualWidth and ActualHeight are read-only, so d's properties are the ones set by these
        // bindings.
        WPFHelper.bind(source.value, Control.WidthProperty, dest, FrameworkElement.ActualWidthProperty);
        WPFHelper.bind(source.value, Control.HeightProperty, dest, FrameworkElement.ActualHeightProperty);
        WPFHelper.bind(source.value, Control.MarginProperty, dest, FrameworkElement.MarginProperty);
        WPFHelper.bind(source.value, Control.HorizontalAlignmentProperty, dest, FrameworkElement.HorizontalAlignmentProperty);
        WPFHelper.bind(source.value, Control.VerticalAlignmentProperty, dest, FrameworkElement.VerticalAlignmentProperty);
        if (source.value is Control && dest is Control) {
          WPFHelper.bind(source.value, Control.PaddingProperty, dest, Control.PaddingProperty);
          WPFHelper.bind(source.value, Control.HorizontalContentAlignmentProperty,
          dest, Control.HorizontalContentAlignmentProperty);
          WPFHelper.bind(source.value, Control.VerticalContentAlignmentProperty,
            dest, Control.VerticalContentAlignmentProperty);
        }
      }
    }
    public static FrameworkElement GetMirrorLayoutFor (DependencyObject d) => d.GetValue(MirrorLayoutForProperty) as FrameworkElement;
    public static void SetMirrorLayoutFor (DependencyObject d, FrameworkElement value) => d.SetValue(MirrorLayoutForProperty, value);
    #endregion
  }
}
