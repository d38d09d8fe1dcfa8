using System;
using pelvario.spark;
using Duration = Google.Protobuf.WellKnownTypes.Duration;

namespace pelvario.ui.shell
{
    /// <summary>
    /// Edits the notification settings in the user settings editor. Closing the window commits the
    /// edited settings if they differ from those it opened with.
    /// </summary>
    class NotificationSettingsView : UserSettingsEditor
    {
        public NotificationSettingsView(NotificationSettings settings)
        {
            Title = "Notification Settings";
            SizeToContent = System.Windows.SizeToContent.WidthAndHeight;
            var editable = new EditableNotificationSettings(settings);
            var opened_with = editable.ToString();
            EditableContent = editable;
            Closed += (s, e) =>
            {
                if (editable.ToString() != opened_with) committed?.Invoke(editable.create());
            };
        }

        public event Action<NotificationSettings> committed;

        /// <summary>
        /// The settings as text the editor shows; text that does not read as a value keeps the
        /// value the window opened with.
        /// </summary>
        class EditableNotificationSettings
        {
            public EditableNotificationSettings(NotificationSettings settings)
            {
                _settings = settings;
                sounds = (settings.sound_notification?.enabled ?? false).ToString();
                toasts = (settings.toast_notification?.mode ?? ToastNotificationSettings.Mode.Disabled).ToString();
                toast_seconds = (settings.toast_notification?.duration?.TotalSeconds ?? 5).ToString();
                toast_max_height = (settings.toast_notification?.max_height ?? 0).ToString();
            }

            [DisplayInfo("Sounds (True/False)")] public string sounds { get; set; }
            [DisplayInfo("Toasts (Disabled/ManualClose/Flash)")] public string toasts { get; set; }
            [DisplayInfo("Toast seconds (Flash)")] public string toast_seconds { get; set; }
            [DisplayInfo("Toast height")] public string toast_max_height { get; set; }

            public NotificationSettings create()
            {
                var toast = _settings.toast_notification ?? ToastNotificationSettings.Default;
                return new NotificationSettings(
                    new SoundNotificationSettings(bool.TryParse(sounds, out var on) ? on : _settings.sound_notification?.enabled ?? false),
                    new ToastNotificationSettings(
                        Enum.TryParse<ToastNotificationSettings.Mode>(toasts, true, out var mode) ? mode : toast.mode,
                        Duration.FromTimeSpan(TimeSpan.FromSeconds(double.TryParse(toast_seconds, out var seconds) ? seconds : 5)),
                        double.TryParse(toast_max_height, out var height) ? height : toast.max_height));
            }

            public override string ToString() => $"{sounds}|{toasts}|{toast_seconds}|{toast_max_height}";

            readonly NotificationSettings _settings;
        }
    }
}
