/*
 * Runs toast and sound notifications on a dedicated background STA thread with its own WPF
 * dispatcher, exported through MEF as the INotifier. The Notifier constructor starts that thread
 * only if either kind is enabled at startup. The thread builds the sound player and, when toasts
 * are enabled, the toast window controller plus a settings subscription that retunes mode, flash
 * duration and maximum height. Calls to notify from any thread are marshalled onto that
 * dispatcher, where toasts go to the controller and sounds to the player. A thread-safe disposer
 * tears everything down, and the thread checks it repeatedly so that disposal during startup is
 * honoured.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Collections.Specialized;
using System.ComponentModel.Composition;
using System.Linq;
using System.Reactive.Concurrency;
using System.Reactive.Linq;
using System.Threading;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Interop;
using System.Windows.Media;
using System.Windows.Threading;
using briribex;
using briribex.api;
using briribex.config.toggles;
using briribex.shell;
using briribex.spark;
using briribex.utils;
using pelvario.config;
using pelvario.persist;
using pelvario.spark;
using pelvario.ui.extensions;
using pelvario.ui.shell;
using pelvario.ui.utility;
using NAudio;
using WPFTextBoxAutoComplete;
using ToastNotifications = briribex.config.toggles.ToastNotifications;

namespace pelvario.ui
{
  partial class BRIRIBEXToastNotificationBox
  {
    /// <summary>
    /// Private, so inside this class the window is built only by the nested
    /// ToastNotificationController.
    /// </summary>
    private BRIRIBEXToastNotificationBox()
    {
      InitializeComponent();
    }

    /// <summary>
    /// Adapts one toast for binding. Its commands are built once in the constructor, so every
    /// binding sees the same command objects.
    /// </summary>
    private class ToastNotificationVM
    {
      private readonly IToastNotification _data;

      public ToastNotificationVM(IBus bus, IToastNotification data)
      {
        _data = data;
        // Each menu item becomes a command view model bound to the bus; ToArray fixes the list at
        // construction time.
        spark_commands = _data.menu_items.Select(cmd => new SparkCommandVM(cmd, bus)).ToArray();
      }

      public ImageSource icon => _data.content_icon;
      public string text => _data.text;
      public IReadOnlyCollection<SparkCommandVM> spark_commands { get; }
    }

    [Export(typeof(INotifier))]
    private class Notifier : INotifier, IDisposable
    {
      /// <summary>
      /// Lower bound for the user's maximum height. A setting of 20 becomes 60, while a setting of
      /// 300 stays 300.
      /// </summary>
      private const double _toast_notification_box_min_height = 60;

      private IDisposable _settings_sub;
      private ThreadSafeDisposable _disposer;
      private ToastNotificationController _toast_controller;
      private SoundNotificationPlayer _sound_player;
      /// <summary>
      /// Assigned only once the notification thread has finished setup. While it is null, notify
      /// drops everything.
      /// </summary>
      private Dispatcher _dispatcher;

      // These are used to change notification preferences on-the-fly, without rebooting BRIRIBEX.
      private bool _sound_notifications_enabled = Configuration.get<SoundNotifications>().enabled;
      private bool _toast_notifications_enabled = Configuration.get<ToastNotifications>().enabled;
      /// <summary>
      /// Used when Flash mode has no duration, and as the controller's initial flash duration.
      /// </summary>
      private static readonly TimeSpan _fallback_flash_duration = TimeSpan.FromSeconds(5);

      [ImportingConstructor]
      public Notifier(IBus bus, UserSettingsHub settings_hub)
      {
        // Releases the settings subscription first so no further settings reach the controller,
        // then the controller and player. Finally it asks the notification dispatcher to shut
        // down, which ends Dispatcher.Run and lets the thread exit.
        _disposer = new ThreadSafeDisposable(() =>
        {
          Disposable.dispose(ref _settings_sub);
          Disposable.dispose(ref _toast_controller);
          Disposable.dispose(ref _sound_player);
          if (_dispatcher != null && !_dispatcher.HasShutdownStarted)
          {
            _dispatcher.BeginInvokeShutdown(DispatcherPriority.Background);
          }
        });
        // With both kinds off at startup, no thread starts and _dispatcher stays null, so notify
        // returns early for the life of this object.
        if (_sound_notifications_enabled || _toast_notifications_enabled)
        {
          var thread = new Thread(() =>
          {
            try
            {
              // Dispose may already have run before the thread got scheduled.
              if (_disposer.has_dispose_started)
              {
                return;
              }
              _sound_player = SoundNotificationPlayer.create();

              // When toasts are off at startup, no controller or settings subscription is created,
              // so both enabled flags keep their startup values.
              if (Configuration.get<ToastNotifications>().enabled)
              {
                _toast_controller = new ToastNotificationController(bus);
                // Listen on the UI thread and update this thread.
                _settings_sub = settings_hub.subscribe_default_settings().StartWith(settings_hub.current)
                  .OnDispatcher().Subscribe(s =>
                {
                  // Null settings, or settings arriving after disposal began, are ignored.
                  if (s == null || _disposer.has_dispose_started)
                  {
                    return;
                  }
                  _sound_notifications_enabled = s.notification.sound_notification.enabled;
                  switch (s.notification.toast_notification.mode)
                  {
                    case ToastNotificationSettings.Mode.Disabled:
                      _toast_notifications_enabled = false;
                      // Disabling hides a window that is already showing, not just future toasts.
                      _toast_controller.hide();
                      break;
                    case ToastNotificationSettings.Mode.Flash:
                      _toast_notifications_enabled = true;
                      // Flash mode without a duration falls back to five seconds.
                      _toast_controller.flash_duration = s.notification.toast_notification.duration ?? _fallback_flash_duration;
                      break;
                    case ToastNotificationSettings.Mode.ManualClose:
                      _toast_notifications_enabled = true;
                      // A null duration means manual close; the setter also reveals the window if
                      // it is hidden.
                      _toast_controller.flash_duration = null;
                      break;
                  }

                  // Applied on every settings change, whatever the mode, using the clamp described
                  // at the constant.
                  _toast_controller.max_height = Math.Max(s.notification.toast_notification.max_height, _toast_notification_box_min_height);
                });
              }

              // Checked again because disposal may have run while the fields above were still
              // unassigned, so the disposer would have missed them.
              if (_disposer.has_dispose_started)
              {
                Disposable.dispose(ref _settings_sub);
                Disposable.dispose(ref _toast_controller);
                return;
              }
              (_dispatcher = Dispatcher.CurrentDispatcher).UnhandledException += _on_dispatcher_UnhandledException;
              // Blocks here, pumping the window's messages and queued notify calls until the
              // dispatcher shuts down.
              Dispatcher.Run();
            }
            catch (MmException) // can happen when NAudio stuff fails
            {
            }
            catch (Exception exc)
            {
              // Any other failure is logged and the whole notifier is disposed, making later
              // notify calls return early.
              Log.assert(false, $"Exception in {Thread.CurrentThread.Name} thread: {exc}");
              _disposer.Dispose();
            }
          })
          {
            // Background, so the thread does not keep the process alive.
            IsBackground = true,
            Priority = ThreadPriority.BelowNormal,
            Name = "BRIRIBEXNotifications"
          };
          // WPF windows need an STA thread.
          thread.SetApartmentState(ApartmentState.STA);
          thread.Start();
        }
      }

      public void Dispose()
      {
        _disposer.Dispose();
      }

      public void notify(IReadOnlyCollection<IToastNotification> notifications, IReadOnlyCollection<SoundNotification> sounds)
      {
        // Returns when neither kind would produce anything. For example, non-empty sounds with
        // sound disabled plus empty toasts returns here.
        if (_dispatcher == null || _disposer.has_dispose_started || ((sounds.is_null_or_empty() || !_sound_notifications_enabled) &&
          (notifications.is_null_or_empty() || !_toast_notifications_enabled)))
        {
          return;
        }

        // True when the caller is already on the notification thread.
        if (_dispatcher.CheckAccess())
        {
          _notify_core(notifications, sounds);
        }
        else
        {
          // Queued asynchronously, so the caller never waits; ApplicationIdle lets pending work on
          // this dispatcher run first.
          _dispatcher.InvokeAsync(() => { _notify_core(notifications, sounds); }, DispatcherPriority.ApplicationIdle);
        }
      }

      private void _notify_core(IReadOnlyCollection<IToastNotification> notifications, IReadOnlyCollection<SoundNotification> sounds)
      {
        // The flags are read again because settings may have changed between queueing and running.
        if (notifications != null && _toast_notifications_enabled)
        {
          _toast_controller.show_toast_notifications(notifications);
        }

        if (sounds != null && _sound_notifications_enabled)
        {
          _sound_player.play_sounds(sounds);
        }
      }

      /// <summary>
      /// The exception is first offered to the bootstrapper's clipboard error handler.
      /// </summary>
      private static void _on_dispatcher_UnhandledException(object sender, DispatcherUnhandledExceptionEventArgs e)
      {
        BRIRIBEXApplicationBootstrapper.CurrentDispatcher_HandleClipboardError(sender, e);
        // If it is still unhandled, the error is logged and the notification dispatcher is
        // stopped.
        if (!e.Handled)
        {
          Log.Ui.Error($"Unhandled Exception in ToastNotification dispatcher: {e.Exception}");
          if (!e.Dispatcher.HasShutdownStarted)
          {
            // Send priority puts the shutdown ahead of any queued notifications.
            e.Dispatcher.BeginInvokeShutdown(DispatcherPriority.Send);
          }
        }
      }

      /// <summary>
      /// Holds one player per system sound, created once on the notification thread.
      /// </summary>
      private class SoundNotificationPlayer : IDisposable
      {
        private IReadOnlyDictionary<SoundNotification.SystemSound, NAudioPlayer> _players;

        private SoundNotificationPlayer(IReadOnlyDictionary<SoundNotification.SystemSound, NAudioPlayer> players)
        {
          _players = players;
        }

        public static SoundNotificationPlayer create()
        {
          return new SoundNotificationPlayer(_all_players());
        }

        public void Dispose()
        {
          if (_players != null)
          {
            _players.Values.DisposeAll();
            // Null marks the player as disposed, so play_sounds becomes a no-op.
            _players = null;
          }
        }

        public void play_sounds(IEnumerable<SoundNotification> sounds)
        {
          if (_players == null)
          {
            return;
          }

          foreach (var sound in sounds)
          {
            switch (sound.sound_type_case)
            {
              case SoundNotification.SoundTypeOneofCase.System:
                // A sound without a player in the map is skipped silently.
                _players.GetValueOrDefault(sound.system_sound.Value)?.play();
                break;
              // URI sounds are accepted but not played.
              case SoundNotification.SoundTypeOneofCase.Uri:
                break;
            }
          }
        }

        private static IReadOnlyDictionary<SoundNotification.SystemSound, NAudioPlayer> _all_players()
        {
          // Builds the map over every SystemSound value, using NAudioPlayer.try_create for each.
          return EnumHelper.get_values<SoundNotification.SystemSound>().ToReadOnlyDictionaryWhere<SoundNotification.SystemSound, NAudioPlayer>(NAudioPlayer.try_create);
        }
      }

      /// <summary>
      /// Owns the toast window and a newest-first buffer of toasts, and controls when the window is
      /// shown, hidden and docked.
      /// </summary>
      private class ToastNotificationController : IDisposable
      {
        private const int _buffer_size = 25;

        private readonly ObservableCollection<IToastNotification> _notifications = new ObservableCollection<IToastNotification>();
        private readonly Window _notification_box;
        private readonly BRIRIBEXToastNotificationGridHost _notification_grid_host;
        private IDisposable _window_hooks;
        private IDisposable _delay_hide;

        /// <summary>
        /// _is_docked true means the window follows the bottom-right corner of the primary screen.
        /// </summary>
        private TimeSpan? _flash_duration = _fallback_flash_duration;
        private bool _is_docked = true;

        public ToastNotificationController(IBus bus)
        {
          // Subscribed before the window exists, because buffer changes drive the window's
          // visibility.
          _notifications.CollectionChanged += _notifications_CollectionChanged;
          _notification_box = new BRIRIBEXToastNotificationBox
          {
            Content = new ScrollViewer
            {
              VerticalScrollBarVisibility = ScrollBarVisibility.Hidden,
              HorizontalScrollBarVisibility = ScrollBarVisibility.Disabled,
              Content = (_notification_grid_host = new BRIRIBEXToastNotificationGridHost { Notifications = _notifications })
            },
            Topmost = true,
            Width = 280
          };

          _notification_box.CommandBindings.Add(new CommandBinding(SystemCommands.CloseWindowCommand, pelvario.ui.WindowStyle.HideWindowExecutedHandler));
          // Re-docks whenever visibility changes, unless the user has moved the window.
          _notification_box.IsVisibleChanged += (s, e) =>
          {
            if (_is_docked)
            {
              _dock();
            }
          };
          // All hooks are bundled so that Dispose or the window closing releases them together.
          _window_hooks = Disposable.Create(
            _notification_box.SubscribeMouseDoubleClick(_on_notification_box_MouseDoubleClick),
            _notification_box.SubscribeLocationChanged(_on_notification_box_LocationChanged),
            _notification_box.SubscribeClosed(_on_notification_box_Closed),
            _notification_box.ObserveProperty(ActualWidthProperty, _on_notification_box_ActualSizeChanged),
            _notification_box.ObserveProperty(ActualHeightProperty, _on_notification_box_ActualSizeChanged)
          );

          // Showing once at zero opacity creates the window without a visible flicker. It is then
          // hidden, and 0.75 opacity applies to later displays.
          _notification_box.Opacity = 0;
          _notification_box.Show();
          _notification_box.Visibility = Visibility.Hidden;
          _notification_box.Opacity = 0.75;
        }

        public TimeSpan? flash_duration
        {
          get => _flash_duration;
          set
          {
            // Any pending hide is cancelled first. A new timer starts only if the window is
            // visible; otherwise the next added toast starts it.
            Disposable.dispose(ref _delay_hide);
            _flash_duration = value;
            if (_flash_duration.HasValue)
            {
              if (_notification_box.IsVisible)
              {
                _delay_hide = TaskHelper.DelayActionThreadSafe(flash_duration.Value, hide);
              }
            }
            else if (!_notification_box.IsVisible)
            {
              _show();
            }
          }
        }

        public double max_height
        {
          get => _notification_box.MaxHeight;
          set => _notification_box.MaxHeight = value;
        }

        public void Dispose()
        {
          // Releases only the hooks; the window itself is left as it is.
          Disposable.dispose(ref _window_hooks);
        }

        public void hide()
        {
          _notification_box.Visibility = Visibility.Hidden;
        }

        public void show_toast_notifications(IEnumerable<IToastNotification> notifications)
        {
          // Layout updates are suspended while the whole batch is inserted.
          using (_notification_grid_host.suspend_layout_updates())
          {
            foreach (var notification in notifications)
            {
              // When full, the oldest toast at the end is dropped. With 25 buffered and 3 new, the
              // count stays 25, and the last enumerated toast ends up at index 0.
              if (_notifications.Count >= _buffer_size)
              {
                _notifications.RemoveAt(_notifications.Count - 1);
              }
              _notifications.Insert(0, notification);
            }
          }
        }

        private void _show()
        {
          // Re-enables docking, so the IsVisibleChanged handler moves the window back to the
          // corner.
          _is_docked = true;
          _notification_box.Visibility = Visibility.Visible;
        }

        private void _notifications_CollectionChanged(object sender, NotifyCollectionChangedEventArgs e)
        {
          switch (e.Action)
          {
            case NotifyCollectionChangedAction.Add:
              if (!_notification_box.IsVisible)
              {
                _show();
              }
              // Each added toast restarts the timer, so the window stays up for a full duration
              // after the latest arrival.
              if (_flash_duration.HasValue)
              {
                Disposable.dispose(ref _delay_hide);
                _delay_hide = TaskHelper.DelayActionThreadSafe(flash_duration.Value, hide);
              }
              break;
            case NotifyCollectionChangedAction.Remove:
              // RemoveAt during overflow leaves 24 items, so the window is not hidden then.
              if (_notifications.Count == 0)
              {
                _notification_box.Visibility = Visibility.Hidden;
              }
              break;
            default:
              // Any other action (replace, move or reset) empties the buffer and hides the window.
              Log.Ui.Warn($"ToastNotifier had an unexpected {nameof(_notification_box)}.CollectionChanged Action ({e.Action}), " +
                $"will clear all notifications to get a clean slate.");
              _notifications.Clear();
              _notification_box.Visibility = Visibility.Hidden;
              break;
          }
        }

        private void _on_notification_box_LocationChanged(object sender, EventArgs e)
        {
          // Moving a visible window, for example by dragging, stops automatic docking.
          if (_notification_box?.IsVisible == true)
          {
            _is_docked = false;
          }
        }

        private void _on_notification_box_MouseDoubleClick(object sender, MouseButtonEventArgs e)
        {
          // Double-click forces the window back to the corner and resumes docking.
          _dock(true);
        }

        private void _on_notification_box_ActualSizeChanged(object sender, EventArgs e)
        {
          _dock();
        }

        private void _on_notification_box_IsVisibleChanged(object sender, DependencyPropertyChangedEventArgs e)
        {
          _dock();
        }

        private void _on_notification_box_Closed(object sender, EventArgs e)
        {
          Disposable.dispose(ref _window_hooks);
        }

        private void _dock(bool force = false)
        {
          if (_is_docked | force)
          {
            // Uses DesiredSize with fixed margins. On a 1920-wide screen with a 280-wide window,
            // Left is 1920 − 280 − 40 = 1600.
            _notification_box.Left = SystemParameters.FullPrimaryScreenWidth - _notification_box.DesiredSize.Width - 40;
            _notification_box.Top = SystemParameters.FullPrimaryScreenHeight - _notification_box.DesiredSize.Height - 25;
            // Set after moving, because changing Left and Top raises LocationChanged, which clears
            // the flag while the window is visible.
            _is_docked = true;
          }
        }
      }
    }
  }
}
