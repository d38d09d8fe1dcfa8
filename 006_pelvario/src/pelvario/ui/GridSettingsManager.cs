/*
 * Keeps one grid's look and column settings in step with a settings object, and turns that
 * object's predicate data into sound and toast notification links. GridSettingsManager holds the
 * current GridSettings, from which the font and brush properties are derived. Both load_from and
 * OnNext go through _load_from_core, which replaces the settings, gives each column fallback
 * fonts, rebuilds notification links, reorders and loads columns by lowercased id, and invalidates
 * rows. create goes the other way, reading the columns back into a new settings object. Per-column
 * flags become ImmutableColumnSettingStore objects that capture chosen fields on load_from and
 * write them back over later values.
 */
using briribex;
using briribex.api;
using briribex.collections;
using briribex.proto;
using briribex.shell;
using briribex.utils;
using pelvario.spark;
using static pelvario.ui.controls.DIYGrid;
using pelvario.ui.shell;
using pelvario.ui.settings;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Windows;
using System.Windows.Media;

namespace pelvario.ui
{
    // A configuration manager for a settings grid.
    //         - TRow: The row of the Grid. When predicate changes are raised, we invalidate this row to resort the grid.
    //         - TRowData: The data provided by the row that informs the sort.
    //         - TPredicateData: The predicate information required to do the sorting
    //         - TSettingsData: The settings data object with predicate information and notifications.
    internal class GridSettingsManager<TRow, TRowData, TPredicateData, TSettingsData> :
        ViewModelBase,
        IValueFactory<TSettingsData>,
        IObserver<TSettingsData>,
        IDisposable
        where TRow : IRowVM
        where TSettingsData : class, IGridSettingsWithNotifications<TRowData, TPredicateData>
    {
        /// <summary>
        /// Used only to hand to each GridSettingsVM built by create_vm.
        /// </summary>
        readonly IBus _bus;

        /// <summary>
        /// Only stores the callbacks and wires the derived properties. Nothing is loaded here, so
        /// grid_settings starts as GridSettings.Default and _predicate_animations_data stays null
        /// until load_from or OnNext runs.
        /// </summary>
        public GridSettingsManager(
            IBus bus,
            OrdersModel orders_model,
            IEnumerable<TRow> rows,
            ObservableCollection<ColumnBase> columns,
            Func<TPredicateData> predicate_data_factory,
            Func<IPropertyWrapperVM<TPredicateData>> create_predicate_vm,
            Func<string, IPropertyWrapperVM<TPredicateData>> create_column_predicate_vm,
            Func<GridSettings, IEnumerable<IPredicateAnimationsData<TRowData, TPredicateData>>, TSettingsData> create_settings_obj,
            Func<TPredicateData, IPredicate<TRowData>> predicate_factory,
            Func<TPredicateData, INotificationPredicate<TRowData>> notification_predicate_factory,
            Func<IPredicate<TRowData>, SoundNotification, IDisposable> link_sound,
            Func<INotificationPredicate<TRowData>, IDisposable> link_toast_notification,
            IReadOnlyDictionary<string, GridColumnSettingsFeatureFlags> column_flags = null)
        {
            _bus = bus;
            _orders_model = orders_model;
            _rows = rows;
            _columns = columns;
            _predicate_data_factory = predicate_data_factory;
            _predicate_factory = predicate_factory;
            _notification_predicate_factory = notification_predicate_factory;
            _create_predicate_vm = create_predicate_vm;
            _create_column_predicate_vm = create_column_predicate_vm;
            _create_settings_obj = create_settings_obj;
            _link_sound = link_sound;
            _link_toast_notification = link_toast_notification;
            // Each flag value becomes its own store object, held in a new dictionary keyed by the
            // exact id string. A null column_flags gives an empty map, so no column has locked
            // fields. Lookups in this map are case-sensitive, unlike the normalize_id matching
            // used for column order.
            _column_flags = (column_flags ?? new Dictionary<string, GridColumnSettingsFeatureFlags>()).ToDictionary(kv => kv.Key, kv => ImmutableColumnSettingStore.create(kv.Value));

            // _grid_settings is the single source. The six values below are computed from its
            // Value by delegate, and each names "grid_settings" as the property it follows.
            _grid_settings = backing("grid_settings", GridSettings.Default);
            _font_family = backing("font_family", () => new FontFamily(grid_settings.font_family), "grid_settings");
            _font_weight = backing("font_weight", () => grid_settings.font_weight, "grid_settings");
            _font_size = backing("font_size", () => grid_settings.font_size, "grid_settings");
            _font_color = backing("font_color", () => grid_settings.font_color.rgb_solid_brush().frozen(), "grid_settings");
            _selection_highlight = backing("selection_highlight", () => grid_settings.selection_highlight.to_brush().frozen(), "grid_settings");
            // Unlike font_color, which is built from an RGB value, the background brush keeps an
            // alpha channel by going through argb_color.
            _background_color = backing("background_color", () => grid_settings.background_color.argb_color().to_solid_brush().frozen(), "grid_settings");
        }

        public void Dispose()
        {
            // Releases only the sound and toast links made in _load_from_core. The derived
            // properties and the column objects are left as they are.
            _notification_subs.dispose();
        }

        public GridSettings grid_settings { get { return _grid_settings.Value; } }
        public FontFamily font_family { get { return _font_family.Value; } }
        public FontWeight font_weight { get { return _font_weight.Value; } }
        public double font_size { get { return _font_size.Value; } }
        public SolidColorBrush font_color { get { return _font_color.Value; } }
        public SolidColorBrush selection_highlight { get { return _selection_highlight.Value; } }
        public SolidColorBrush background_color { get { return _background_color.Value; } }

        // Creates a new GridSettingsVM. All the grid settings are the same, but the predicates have independent ViewModels.
        public GridSettingsVM<TRowData, TPredicateData, TSettingsData> create_vm(GridSettings settings)
        {
            // The VM receives the flags, not the stored locked values, converted back to a plain
            // dictionary. It is loaded with the given settings paired with the predicate
            // animations from the last load, which are null if nothing has been loaded yet.
            var vm = new GridSettingsVM<TRowData, TPredicateData, TSettingsData>(
                _bus,
                _orders_model,
                _predicate_data_factory,
                _notification_predicate_factory,
                _create_predicate_vm,
                _create_column_predicate_vm,
                _create_settings_obj,
                _column_flags.ToDictionary(kv => kv.Key, kv => kv.Value.flags));

            vm.load(_create_settings_obj(settings, _predicate_animations_data));
            return vm;
        }

        public TSettingsData create()
        {
            // Snapshots the live column state into grid_settings first, so the derived font and
            // brush properties see the same object that is returned. Locked fields are overwritten
            // from their stores on the way in. For example, a column with ImmutableHeader whose
            // header was edited to "X" comes back with the display_name captured at the last
            // load_from.
            _grid_settings.set(grid_settings.with(_columns.Select(c =>
            {
                var settings = c.create(); // changes on the UI affect column settings directly
                ImmutableColumnSettingStore immutable_store;
                if (_column_flags.TryGetValue(c.id, out immutable_store))
                    settings = immutable_store.apply(settings);
                return settings;
            })));
            return _create_settings_obj(grid_settings, _predicate_animations_data);
        }

        public void load_from(TSettingsData value)
        {
            // Explicit loads reset the immutable stores from the incoming columns, so the new
            // values become the locked ones. Observed loads through OnNext do not reset them.
            _load_from_core(value, true);
        }

        /* Use the TSettingsData object to populate the grid, clear current settings, and raise invalidation of TRows. When raising invalidation on the rows, you should re-apply the sorting in your ObservableCollection. */
        void _load_from_core(TSettingsData value, bool reset_immutables)
        {
            // Links from the previous load are released before new ones are added to the same
            // list.
            _notification_subs.dispose();

            // A missing general section falls back to GridSettings.Default, so the column block
            // below then depends on what Default carries.
            var settings = value.general ?? GridSettings.Default;

            _grid_settings.set(settings);

            // Each column gets the grid-wide font and colors as fallbacks before its own settings
            // are loaded further down.
            foreach (var c in _columns)
                c.set_fallback_font_params(new FontFamily(settings.font_family), settings.font_size, settings.font_color.rgb_color(), settings.font_weight, settings.background_color.argb_color());

            _predicate_animations_data = value.predicate_animations;
            _animation_defs.clear();

            // Each entry with a non-null predicate gets one sound link per sound notification and
            // at most one toast link. Entries whose predicate factory returns null get neither,
            // even if the notification factory would have returned a notifier.
            foreach (var pad in _predicate_animations_data)
            {
                var predicate = _predicate_factory(pad.predicate_data);
                if (predicate == null)
                    continue;

                foreach (var notification in pad.sound_notifications)
                    _notification_subs.Add(_link_sound(predicate, notification));

                // We need to create callbacks when toast notifications occur.
                var notifier = _notification_predicate_factory(pad.predicate_data);
                if (notifier != null)
                    _notification_subs.Add(_link_toast_notification(notifier));
            }

            // Column ordering, per-column loading and row invalidation run only when the loaded
            // settings carry a column list.
            if (grid_settings.columns != null && _columns != null)
            {
                // Copies each flagged column's current values into its store, matching ids
                // exactly. A flag whose id has no entry in the settings keeps its earlier stored
                // values.
                if (reset_immutables)
                    foreach (var kv in _column_flags)
                    {
                        GridColumnSettings immutable_settings;
                        if (grid_settings.columns.TryGetFirst(c => c.id == kv.Key, out immutable_settings))
                            kv.Value.store(immutable_settings);
                    }

                // Ids equal after lowercasing, such as "Bid" and "bid", keep the first settings
                // entry; the count check below then skips the reorder.
                var settings_map = grid_settings.columns.GroupBy(cs => normalize_id(cs.id)).ToDictionary(g => g.Key, g => g.First());
                // Column ids must be distinct after lowercasing, because ToDictionary throws
                // ArgumentException on a repeated key.
                var column_map = _columns.ToDictionary(c => normalize_id(c.id), c => c);

                // Reordering happens only when the settings list has no repeated ids and has
                // exactly as many entries as there are columns. For example, 5 columns against 4
                // settings, or 5 settings where two are "Bid" and "bid", skip it and keep the
                // current order. The column-creation callback here only throws
                // InvalidOperationException.
                if (settings_map.Count == column_map.Count && settings_map.Count == grid_settings.columns.Count)
                    _columns.sync_with_never_duplicate(grid_settings.columns, c => { throw new InvalidOperationException(); }, c => normalize_id(c.id), cs => normalize_id(cs.id));

                // Matching is by lowercased id, so settings for "bid" load into a column whose id
                // is "Bid". Columns with no matching entry keep their current settings.
                foreach (var c in _columns)
                {
                    GridColumnSettings cs;
                    if (settings_map.TryGetValue(normalize_id(c.id), out cs))
                        c.load_from(cs);
                }

                // Invalidate rows so sorting updates
                foreach (var row in _rows)
                    row.raise_invalidated();
            }
        }

        /// <summary>
        /// Observed values first go through the immutable stores, so locked fields keep the values
        /// captured by the last load_from. They are then loaded without refreshing those stores. A
        /// null value is ignored. Any exception, including one from column reordering, is logged
        /// rather than thrown back to the source.
        /// </summary>
        void IObserver<TSettingsData>.OnNext(TSettingsData sd)
        {
            if (sd == null)
                return;

            try
            {
                var settings = sd.general;
                if (settings != null && settings.columns != null)
                {
                    // The observed column sequence is copied into a list and patched there. The
                    // flag lookup uses the exact id, so a case difference leaves that column
                    // unpatched.
                    var columns = settings.columns.ToList();
                    for (int i = 0; i < columns.Count; i++)
                    {
                        ImmutableColumnSettingStore store;
                        if (_column_flags.TryGetValue(columns[i].id, out store))
                            columns[i] = store.apply(columns[i]);
                    }
                    // The rebuilt object keeps the observed predicate animations. When general or
                    // its columns are null, sd is passed on as received.
                    sd = _create_settings_obj(settings.with(columns), sd.predicate_animations);
                }

                _load_from_core(sd, false);
            }
            catch (Exception ex)
            {
                Log.Ui.Error($"Error loading GridSettings (as observer): {ex}");
            }
        }

        /// <summary>
        /// Errors and completion from the source are ignored, and the last loaded settings stay in
        /// effect.
        /// </summary>
        void IObserver<TSettingsData>.OnError(Exception error) {}
        void IObserver<TSettingsData>.OnCompleted() {}

        internal static string normalize_id(string id)
        {
            // Lowercases using the current culture. A null id throws NullReferenceException.
            return id.ToLower();
        }

        readonly OrdersModel _orders_model;
        readonly ObservableCollection<ColumnBase> _columns;
        readonly IEnumerable<TRow> _rows;

        /// <summary>
        /// Holds the disposable returned by each sound and toast link callback for the current
        /// load.
        /// </summary>
        readonly List<IDisposable> _notification_subs = new List<IDisposable>();

        readonly Property<GridSettings> _grid_settings;
        readonly DelegateProperty<FontFamily> _font_family;
        readonly DelegateProperty<FontWeight> _font_weight;
        readonly DelegateProperty<double> _font_size;
        readonly DelegateProperty<SolidColorBrush> _font_color;
        readonly DelegateProperty<SolidColorBrush> _selection_highlight;
        readonly DelegateProperty<SolidColorBrush> _background_color;

        readonly Func<TPredicateData> _predicate_data_factory;
        readonly Func<TPredicateData, IPredicate<TRowData>> _predicate_factory;
        readonly Func<TPredicateData, INotificationPredicate<TRowData>> _notification_predicate_factory;
        readonly Func<IPropertyWrapperVM<TPredicateData>> _create_predicate_vm;
        readonly Func<string, IPropertyWrapperVM<TPredicateData>> _create_column_predicate_vm;
        readonly Func<GridSettings, IEnumerable<IPredicateAnimationsData<TRowData, TPredicateData>>, TSettingsData> _create_settings_obj;
        readonly Func<IPredicate<TRowData>, SoundNotification, IDisposable> _link_sound;
        readonly Func<INotificationPredicate<TRowData>, IDisposable> _link_toast_notification;

        /// <summary>
        /// Keyed by exact column id. Each value remembers the locked fields for that column.
        /// </summary>
        readonly IReadOnlyDictionary<string, ImmutableColumnSettingStore> _column_flags;

        /// <summary>
        /// Set only by _load_from_core and read by create and create_vm, so both pair their
        /// settings with the predicates from the last load.
        /// </summary>
        IEnumerable<IPredicateAnimationsData<TRowData, TPredicateData>> _predicate_animations_data;
        readonly SetMap<IPredicate<TRowData>, AnimationDefinitionWrapper<TRow>> _animation_defs = new SetMap<IPredicate<TRowData>, AnimationDefinitionWrapper<TRow>>();
    }

    /// <summary>
    /// Remembers selected fields of one column's settings and writes them onto later settings
    /// objects. store captures the fields and apply overwrites them.
    /// </summary>
    abstract class ImmutableColumnSettingStore
    {
        public readonly GridColumnSettingsFeatureFlags flags;

        public abstract GridColumnSettings apply(GridColumnSettings settings);
        public abstract void store(GridColumnSettings settings);

        protected ImmutableColumnSettingStore(GridColumnSettingsFeatureFlags flags)
        {
            this.flags = flags;
        }

        public static ImmutableColumnSettingStore create(GridColumnSettingsFeatureFlags flags)
        {
            // Builds one store per set flag, in a fixed order, and wraps them in a composite that
            // carries the full flags value. With none of the four flags set, the composite is
            // empty, so apply returns its input and store does nothing.
            var stores = new List<ImmutableColumnSettingStore>();

            if (flags.HasFlag(GridColumnSettingsFeatureFlags.ImmutableHeader))
                stores.Add(new ImmutableHeaderOverrideStore());
            if (flags.HasFlag(GridColumnSettingsFeatureFlags.ImmutableFontColor))
                stores.Add(new ImmutableFontColorOverrideStore());
            if (flags.HasFlag(GridColumnSettingsFeatureFlags.ImmutableFontWeight))
                stores.Add(new ImmutableFontWeightOverrideStore());
            if (flags.HasFlag(GridColumnSettingsFeatureFlags.ImmutableBackgroundColor))
                stores.Add(new ImmutableBackgroundColorOverrideStore());

            return new CompositeImmutableSettingsStore(stores, flags);
        }

        class ImmutableHeaderOverrideStore : ImmutableColumnSettingStore
        {
            /// <summary>
            /// Null until store runs, so calling apply before any store passes null as
            /// display_name.
            /// </summary>
            string _header;

            public ImmutableHeaderOverrideStore() : base(GridColumnSettingsFeatureFlags.ImmutableHeader) { }
            public override GridColumnSettings apply(GridColumnSettings settings)
            {
                return settings.with(display_name: _header);
            }
            public override void store(GridColumnSettings settings)
            {
                _header = settings.display_name;
            }
        }

        class ImmutableFontColorOverrideStore : ImmutableColumnSettingStore
        {
            NullableColorProto _value;

            public ImmutableFontColorOverrideStore() : base(GridColumnSettingsFeatureFlags.ImmutableFontColor) { }
            public override GridColumnSettings apply(GridColumnSettings settings)
            {
                return settings.with(font_color_override: _value);
            }
            public override void store(GridColumnSettings settings)
            {
                // Each store replaces the held value with a new NullableColorProto built from the
                // column's current font color override.
                _value = new NullableColorProto(settings.font_color_override);
            }
        }

        class ImmutableFontWeightOverrideStore : ImmutableColumnSettingStore
        {
            NullableFontWeightProto _value;

            public ImmutableFontWeightOverrideStore() : base(GridColumnSettingsFeatureFlags.ImmutableFontWeight) { }
            public override GridColumnSettings apply(GridColumnSettings settings)
            {
                return settings.with(font_weight_override: _value);
            }
            public override void store(GridColumnSettings settings)
            {
                _value = new NullableFontWeightProto(settings.font_weight_override);
            }
        }

        class ImmutableBackgroundColorOverrideStore : ImmutableColumnSettingStore
        {
            NullableColorProto _value;

            public ImmutableBackgroundColorOverrideStore() : base(GridColumnSettingsFeatureFlags.ImmutableBackgroundColor) { }
            public override GridColumnSettings apply(GridColumnSettings settings)
            {
                return settings.with(background_color_override: _value);
            }
            public override void store(GridColumnSettings settings)
            {
                _value = new NullableColorProto(settings.background_color_override);
            }
        }

        /// <summary>
        /// Applies and stores through each child in list order. Each child writes a different
        /// field, so the order does not change the result.
        /// </summary>
        class CompositeImmutableSettingsStore : ImmutableColumnSettingStore
        {
            readonly IReadOnlyList<ImmutableColumnSettingStore> _stores;

            public CompositeImmutableSettingsStore(IReadOnlyList<ImmutableColumnSettingStore> stores, GridColumnSettingsFeatureFlags flags)
                : base(flags)
            {
                _stores = stores;
            }

            public override GridColumnSettings apply(GridColumnSettings settings)
            {
                foreach (var s in _stores)
                    settings = s.apply(settings);
                return settings;
            }

            public override void store(GridColumnSettings settings)
            {
                foreach (var s in _stores)
                    s.store(settings);
            }
        }
    }
}
