/*
 * Immutable settings types serialized with protobuf-net. Two profile types, a generic struct and a
 * serializable ladder class, compare by id, name, value and security criteria but hash by id
 * alone. UserSettings bundles ladder, profile, notification, grid, PnL and alert settings, and
 * most getters fill a null field with a default the first time it is read. Changes go through
 * `with` methods that copy the object and replace only the arguments that are not null, so passing
 * null means "keep the current value". UserSettings.with also keeps the highest ladder profile id
 * seen, so next_ladder_profile_id moves past every id handed out.
 */
using System.Collections.Generic;
using System.Linq;
using SystemMath = System.Math;

namespace pelvario.spark
{
    /// <summary>
    /// Equal profiles always share an id, so hashing by id alone is consistent with Equals.
    /// Profiles that differ only in name land in the same hash bucket and still compare unequal.
    /// </summary>
    internal struct SettingsProfile<T> : System.IEquatable<SettingsProfile<T>>
      where T : class, System.IEquatable<T>
    {
        public readonly uint id;
        public readonly string name;
        public readonly T value;
        public readonly SecurityCriteria security_criteria;

        public SettingsProfile(uint id, string name, T value, SecurityCriteria security_criteria = null)
        {
            this.id = id;

            this.name = name;

            this.value = value;

            this.security_criteria = security_criteria;
        }

        /// <summary>
        /// Null means "keep", so this method cannot clear name, value or criteria back to null. For
        /// example, p.with(name: "B") keeps p's id, value and criteria.
        /// </summary>
        public SettingsProfile<T> with(uint? id = null, string name = null, T value = null, SecurityCriteria security_criteria = null)
        => new SettingsProfile<T>(
          id ?? this.id,
          name ?? this.name,
          value ?? this.value,
          security_criteria ?? this.security_criteria
        );

        /// <summary>
        /// String == compares names by content, and safe_equals handles the two reference-typed
        /// members.
        /// </summary>
        public bool Equals(SettingsProfile<T> other)
        => id == other.id
        && name == other.name
        && value.safe_equals(other.value)
        && security_criteria.safe_equals(other.security_criteria);

        /// <summary>
        /// Only a boxed SettingsProfile&lt;T&gt; with the same T can match; null or any other type
        /// returns false.
        /// </summary>
        public override bool Equals(object obj)
        {
            if (obj is SettingsProfile<T>)
            {
                var c = (SettingsProfile<T>)obj;

                return Equals(c);
            }

            return false;
        }

        public override int GetHashCode()
        => id.GetHashCode();

        /// <summary>
        /// Shared key selector that maps a profile to its id.
        /// </summary>
        public readonly static System.Func<SettingsProfile<T>, uint> key_fn
        = ns => ns.id;
    }

    /// <summary>
    /// Protobuf-serialized ladder profile. Members 1-4 are its wire tags, and the parameterless
    /// constructor is there for the serializer.
    /// </summary>
    [ProtoBuf.ProtoContract]
    internal class LadderSettingsProfile
      : ISettingsProfile<LadderSettings>, System.IEquatable<LadderSettingsProfile>
    {
        public LadderSettingsProfile() { }

        public LadderSettingsProfile(uint id, string name, LadderSettings value, SecurityCriteria security_criteria = null)
        {
            this.id = id;

            this.name = name;

            this.value = value;

            this.security_criteria = security_criteria;
        }

        [ProtoBuf.ProtoMember(1)]
        public uint id { get; }

        [ProtoBuf.ProtoMember(2)]
        public string name { get; }

        [ProtoBuf.ProtoMember(3)]
        public LadderSettings value { get; }

        [ProtoBuf.ProtoMember(4)]
        public SecurityCriteria security_criteria { get; }

        /// <summary>
        /// Only id and value can be replaced here; name and security criteria are always carried
        /// over.
        /// </summary>
        public LadderSettingsProfile with(uint? id = null, LadderSettings value = null)
        => new LadderSettingsProfile(
          id ?? this.id, name, value ?? this.value, security_criteria
        );

        /// <summary>
        /// Null is checked first so the member comparisons never dereference a null other.
        /// </summary>
        public bool Equals(LadderSettingsProfile other)
        => !(other is null)
        && id == other.id
        && name == other.name
        && value.safe_equals(other.value)
        && security_criteria.safe_equals(other.security_criteria);

        /// <summary>
        /// The as-cast turns null or any other type into null, which the typed overload rejects.
        /// </summary>
        public override bool Equals(object obj)
        => Equals(obj as LadderSettingsProfile);

        public override int GetHashCode()
        => id.GetHashCode();
    }

    /// <summary>
    /// ProtoMember numbers are the stored field tags; renumbering or reusing one changes how
    /// previously saved settings are read back.
    /// </summary>
    [ProtoBuf.ProtoContract]
    internal class UserSettings
    {
        [ProtoBuf.ProtoMember(1)]
        LadderSettings _ladder;

        /// <summary>
        /// Readonly, so it can only be set through the constructor; `with` relies on this.
        /// </summary>
        [ProtoBuf.ProtoMember(11)]
        readonly LadderSettingsProfile[] _ladder_profiles;
        /// <summary>
        /// High-water mark of ladder profile ids. Only `with` raises it.
        /// </summary>
        [ProtoBuf.ProtoMember(12)]
        uint _last_ladder_profile_id;

        /// <summary>
        /// No ProtoMember, so it is not serialized; a deserialized instance falls back to
        /// NotificationSettings.Default on first read.
        /// </summary>
        NotificationSettings _notification;

        /// <summary>
        /// Builds a new instance on each call. pnl_grid, pnl, alerts and the profile list stay null
        /// and are resolved by their getters when first read.
        /// </summary>
        public static UserSettings factory_defaults
        => new UserSettings
        {
            _ladder = LadderSettings.Default,
            _notification = NotificationSettings.Default,
            _market_view_grid = briribex.shell.MarketViewWindowFactory.StartupData.DefaultGridSettings,
            _fills_grid = briribex.shell.fills.FillsSettings.DefaultGridSettings,
            _time_and_sales_grid = briribex.shell.time_and_sales.TimeAndSalesSettings.DefaultGridSettings,
            _synthetic_management_grid = briribex.shell.SyntheticManagementWindowFactory.StartupData.DefaultGridSettings,
            _order_book_grid = briribex.shell.orderbook.OrderBookStartupData.DefaultGrid,
        };

        [ProtoBuf.ProtoMember(5)]
        pelvario.ui.settings.GridSettings _market_view_grid;

        [ProtoBuf.ProtoMember(6)]
        pelvario.ui.settings.GridSettings _time_and_sales_grid;

        [ProtoBuf.ProtoMember(7)]
        pelvario.ui.settings.GridSettings _fills_grid;

        [ProtoBuf.ProtoMember(8)]
        pelvario.ui.settings.GridSettings _synthetic_management_grid;

        [ProtoBuf.ProtoMember(9)]
        pelvario.ui.settings.GridSettings _pnl_grid;

        [ProtoBuf.ProtoMember(10)]
        briribex.shell.orderbook.OrderBookGridSettings _order_book_grid;

        [ProtoBuf.ProtoMember(13)]
        briribex.shell.pnl.PNLSettings _pnl;

        [ProtoBuf.ProtoMember(14)]
        GlobalAlertSettings _alerts;

        public UserSettings() { }

        public UserSettings(LadderSettingsProfile[] ladder_profiles)
        {
            _ladder_profiles = ladder_profiles;
        }

        /// <summary>
        /// The lazy getters store their default in the field, so later reads return the same
        /// instance. `with` copies the raw fields, so a field that was never read stays null in the
        /// copy until the copy reads it.
        /// </summary>
        public LadderSettings ladder
        => _ladder ?? (_ladder = LadderSettings.Default);

        /// <summary>
        /// Returns an empty array when unset, without storing it in the field.
        /// </summary>
        public IReadOnlyList<LadderSettingsProfile> ladder_profiles
        => _ladder_profiles ?? System.Array.Empty<LadderSettingsProfile>();

        /// <summary>
        /// Starts at 1 on a fresh instance; if the mark is 7, the next id is 8.
        /// </summary>
        public uint next_ladder_profile_id
        => _last_ladder_profile_id + 1;

        public NotificationSettings notification
        => _notification ?? (_notification = NotificationSettings.Default);

        public pelvario.ui.settings.GridSettings market_view_grid
        => _market_view_grid
        ?? (_market_view_grid = briribex.shell.MarketViewWindowFactory.StartupData.DefaultGridSettings);

        /// <summary>
        /// Its fallback is built from GridSettings.Default with every time-and-sales column
        /// selected.
        /// </summary>
        public pelvario.ui.settings.GridSettings time_and_sales_grid
        => _time_and_sales_grid
        ?? (_time_and_sales_grid = pelvario.ui.settings.GridSettings.Default.with(
             columns: briribex.shell.time_and_sales.TimeAndSalesSettings.DefaultColumns.all
        ));

        public pelvario.ui.settings.GridSettings fills_grid
        => _fills_grid
        ?? (_fills_grid = briribex.shell.fills.FillsSettings.DefaultGridSettings);

        public pelvario.ui.settings.GridSettings synthetic_management_grid
        => _synthetic_management_grid
        ?? (_synthetic_management_grid = briribex.shell.SyntheticManagementWindowFactory.StartupData.DefaultGridSettings);

        public pelvario.ui.settings.GridSettings pnl_grid
        => _pnl_grid ?? (_pnl_grid = briribex.shell.PAndLWindowFactory.PAndLStartupData.DefaultGridSettings);

        public briribex.shell.pnl.PNLSettings pnl
        => _pnl ?? (_pnl = briribex.shell.pnl.PNLSettings.Default);

        /// <summary>
        /// Its fallback is derived from OrderBookStartupData.Default through grid_settings_wrapper.
        /// </summary>
        public briribex.shell.orderbook.OrderBookGridSettings order_book_grid
        => _order_book_grid ?? (_order_book_grid = briribex.shell.orderbook.OrderBookStartupData.Default.grid_settings_wrapper());

        public GlobalAlertSettings alerts
        => _alerts ?? (_alerts = new GlobalAlertSettings());

        /// <summary>
        /// File extension names, written without a leading dot.
        /// </summary>
        public static class FileExtensions
        {
            public const string
              GRID = "grid",
              LADDER = "ladder",
              PNL = "pnl"
            ;
        }

        /// <summary>
        /// Each null argument keeps this instance's raw field. The market-view argument uses a
        /// different name from its property.
        /// </summary>
        public UserSettings with(
          LadderSettings ladder = null,
          LadderSettingsProfile[] ladder_profiles = null,
          NotificationSettings notification = null,
          pelvario.ui.settings.GridSettings provided_market_view_gridsettings = null,
          pelvario.ui.settings.GridSettings time_and_sales_grid = null,
          pelvario.ui.settings.GridSettings fills_grid = null,
          pelvario.ui.settings.GridSettings synthetic_management_grid = null,
          pelvario.ui.settings.GridSettings pnl_grid = null,
          briribex.shell.pnl.PNLSettings pnl = null,
          briribex.shell.orderbook.OrderBookGridSettings order_book_grid = null,
          GlobalAlertSettings alerts = null
        )
        {
            // Profiles go through the constructor because the readonly field cannot be set in an
            // object initializer.
            var result = new UserSettings(ladder_profiles ?? _ladder_profiles)
            {
                _ladder = ladder ?? _ladder,
                _notification = notification ?? _notification,
                _market_view_grid = provided_market_view_gridsettings ?? _market_view_grid,
                _time_and_sales_grid = time_and_sales_grid ?? _time_and_sales_grid,
                _fills_grid = fills_grid ?? _fills_grid,
                _synthetic_management_grid = synthetic_management_grid ?? _synthetic_management_grid,
                _pnl_grid = pnl_grid ?? _pnl_grid,
                _pnl = pnl ?? _pnl,
                _order_book_grid = order_book_grid ?? _order_book_grid,
                _alerts = alerts ?? _alerts
            };

            // The mark never goes down. With a previous mark of 5 and profile ids {2, 9}, it
            // becomes 9; if profile 9 is later dropped, it stays 9, so id 9 is not handed out
            // again.
            result._last_ladder_profile_id = SystemMath.Max(
              _last_ladder_profile_id,
              result.ladder_profiles.Select(p => p.id).MaxOrDefault()
            );

            return result;
        }
    }

    /// <summary>
    /// Unlike UserSettings, these getters have no fallback. An instance made with the parameterless
    /// constructor returns null for both parts.
    /// </summary>
    [ProtoBuf.ProtoContract]
    internal class NotificationSettings
    {
        [ProtoBuf.ProtoMember(1)]
        readonly SoundNotificationSettings _sound_notification;
        [ProtoBuf.ProtoMember(2)]
        readonly ToastNotificationSettings _toast_notification;

        public NotificationSettings() { }

        public NotificationSettings(
          SoundNotificationSettings sound_notification,
          ToastNotificationSettings toast_notification
        )
        {
            _sound_notification = sound_notification;
            _toast_notification = toast_notification;
        }

        public static NotificationSettings Default
        => new NotificationSettings(
            SoundNotificationSettings.Default,
            ToastNotificationSettings.Default
          );

        public SoundNotificationSettings sound_notification
        => _sound_notification;
        public ToastNotificationSettings toast_notification
        => _toast_notification;
    }

    [ProtoBuf.ProtoContract]
    internal class SoundNotificationSettings
    {
        [ProtoBuf.ProtoMember(1)]
        readonly bool _enabled;

        public SoundNotificationSettings() { }

        public SoundNotificationSettings(bool enabled)
        {
            _enabled = enabled;
        }

        /// <summary>
        /// Sound is on by default.
        /// </summary>
        public static SoundNotificationSettings Default
        => new SoundNotificationSettings(true);

        public bool enabled
        => _enabled;
    }

    [ProtoBuf.ProtoContract]
    internal class ToastNotificationSettings
    {
        /// <summary>
        /// Only Flash produces a duration; the other modes report none.
        /// </summary>
        public enum Mode
        {
            Disabled,
            ManualClose,
            Flash
        }

        [ProtoBuf.ProtoMember(1)]
        readonly Mode _mode;
        [ProtoBuf.ProtoMember(2)]
        readonly Google.Protobuf.WellKnownTypes.Duration _duration;
        [ProtoBuf.ProtoMember(3)]
        readonly double _max_height;

        /// <summary>
        /// Defaults to Flash mode, a 5-second duration and a maximum height of 320.
        /// </summary>
        public static ToastNotificationSettings Default
        => new ToastNotificationSettings(
            Mode.Flash,
            new Google.Protobuf.WellKnownTypes.Duration { Seconds = 5 },
            320 //max_height_dip
          );

        public ToastNotificationSettings() { }

        public ToastNotificationSettings(Mode mode, Google.Protobuf.WellKnownTypes.Duration duration, double max_height)
        {
            _mode = mode;
            _duration = duration;
            _max_height = max_height;
        }

        public Mode mode => _mode;

        /// <summary>
        /// In Flash mode this returns the stored duration, or 5 seconds when none was stored; every
        /// other mode returns null. For example, ManualClose with a 10-second duration yields null.
        /// </summary>
        public System.TimeSpan? duration
        => _mode == Mode.Flash ? _duration?.ToTimeSpan() ?? System.TimeSpan.FromSeconds(5) : (System.TimeSpan?)null;

        /// <summary>
        /// No fallback here; it reads 0 when the value was never set.
        /// </summary>
        public double max_height
        => _max_height;
    }
}
