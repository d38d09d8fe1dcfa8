/*
 * Keeps one shared UserSettings default record, loaded from the user persistence store under a
 * fixed namespace and key, and hands out per-window managers that each read and write one slice of
 * it. At construction an async load runs migration rules, sanitizes ladder profiles, gives id-less
 * profiles ids, sorts them by id and re-saves the record if the order changed; any failure falls
 * back to factory defaults. The record is published through a lock-guarded BehaviorSubject.
 * Managers project that stream through getter/setter pairs, and saving a slice rebuilds, publishes
 * and persists the whole record.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reactive.Linq;
using System.Reactive.Subjects;
using System.Threading.Tasks;
using System.ComponentModel.Composition;

using pelvario.spark;
using pelvario.ui.settings;
using pelvario.utils;
using briribex;
using briribex.settings;
using briribex.shell.pnl;
using briribex.utils;

namespace pelvario.persist
{
    [Export]
    class UserSettingsHub
    {
        /// <summary>
        /// Null rule collections become empty sequences so later merges always have input. The load
        /// at the end is async void, so construction may finish before settings are read; until
        /// then current returns factory defaults and initialized is false.
        /// </summary>
        [ImportingConstructor]
        public UserSettingsHub(IUserPersist persist,
            [ImportMany] IEnumerable<IFillsGridSettingsMigrationRule> fills_migration_rules,
            [ImportMany] IEnumerable<IMarketViewGridSettingsMigrationRule> mview_migration_rules,
            [ImportMany] IEnumerable<IPAndLGridSettingsMigrationRule> pandl_migration_rules,
            [ImportMany] IEnumerable<IPNLSettingsMigrationRule> pnl_migration_rules,
            [ImportMany] IEnumerable<ISyntheticManagementMigrationRule> synth_migration_rules)
        {
            _persist = persist;

            _fills_migration_rules = fills_migration_rules ?? Enumerable.Empty<IFillsGridSettingsMigrationRule>();
            _mview_migration_rules = mview_migration_rules ?? Enumerable.Empty<IMarketViewGridSettingsMigrationRule>();
            _pandl_migration_rules = pandl_migration_rules ?? Enumerable.Empty<IPAndLGridSettingsMigrationRule>();
            _pnl_migration_rules = pnl_migration_rules ?? Enumerable.Empty<IPNLSettingsMigrationRule>();
            _synth_migration_rules = synth_migration_rules ?? Enumerable.Empty<ISyntheticManagementMigrationRule>();

            _load_defaults();
        }

        /// <summary>
        /// Set to true under the lock once loading ends, whether the load succeeded or fell back to
        /// factory defaults.
        /// </summary>
        public bool initialized { get; private set; }

        /// <summary>
        /// Returns factory defaults until a loaded or saved record exists; the lock pairs with the
        /// writes in save_default and _load_defaults.
        /// </summary>
        internal UserSettings current
        {
            get
            {
                lock (_default_settings_lock)
                {
                    return _default_settings ?? UserSettings.factory_defaults;
                }
            }
        }

        /// <summary>
        /// The subject is seeded with factory defaults, so a new subscriber gets the latest record
        /// at once and then the loaded record and every saved one.
        /// </summary>
        public IObservable<UserSettings> subscribe_default_settings()
        {
            return _default_settings_subject.AsObservable();
        }

        /// <summary>
        /// The five create_ methods differ only in which migration rules and which property pair
        /// select the slice.
        /// </summary>
        public IWindowSettingsManager<GridSettings> create_fills_settings_manager(GridSettings instance_settings)
        {
            return _create_settings_manager(instance_settings, _fills_migration_rules, _fills_propi);
        }

        public IWindowSettingsManager<GridSettings> create_mview_settings_manager(GridSettings instance_settings)
        {
            return _create_settings_manager(instance_settings, _mview_migration_rules, _mview_propi);
        }

        public IWindowSettingsManager<GridSettings> create_pandl_settings_manager(GridSettings instance_settings)
        {
            return _create_settings_manager(instance_settings, _pandl_migration_rules, _pandl_propi);
        }

        public IWindowSettingsManager<PNLSettings> create_pnl_settings_manager(PNLSettings instance_settings)
        {
            return _create_settings_manager(instance_settings, _pnl_migration_rules, _pnl_propi);
        }

        public IWindowSettingsManager<GridSettings> create_synth_settings_manager(GridSettings instance_settings)
        {
            return _create_settings_manager(instance_settings, _synth_migration_rules, _synth_propi);
        }

        /// <summary>
        /// Publishing and storing the field happen together inside the lock, so current and new
        /// subscribers agree; storage runs outside the lock, and its errors are logged, not thrown.
        /// </summary>
        public async Task save_default(UserSettings value)
        {
            lock (_default_settings_lock)
            {
                _default_settings_subject.OnNext(_default_settings = value);
            }
            await _persist_async();
        }

        /// <summary>
        /// A non-null instance is migrated before wrapping; when the merged rules return false the
        /// original instance is kept. A null instance stays null, which makes current_settings fall
        /// back to defaults.
        /// </summary>
        IWindowSettingsManager<T> _create_settings_manager<T>(T instance_settings,
            IEnumerable<ISettingsMigrationRule<T>> migration_rules, IImmutableProperty<UserSettings, T> propi)
            where T : class
        {
            var new_settings = default(T);
            if (instance_settings != null && SettingsMigrationHelper.merge(migration_rules).apply(instance_settings, out new_settings))
            {
                instance_settings = new_settings;
            }
            return new WindowSettingsManager<T>(this, instance_settings, propi.get, propi.set);
        }

        /// <summary>
        /// Writes the whole default record under the shared namespace and key; failures become a
        /// warning and are swallowed, so awaiting save_default never surfaces storage errors.
        /// </summary>
        async Task _persist_async()
        {
            var ns = NAME_SPACE;
            try
            {
                await _persist.set(ns, DEFAULT_KEY, _default_settings);
            }
            catch (Exception e)
            {
                Log.Persist.Warn($"Error persisting {typeof(UserSettings)} in namespace '{ns}': {e}");
            }
        }

        /// <summary>
        /// Exceptions from reading, migrating, sanitizing or re-saving are caught below, so the
        /// async void method does not throw into its caller.
        /// </summary>
        async void _load_defaults()
        {
            var ns = NAME_SPACE;
            var default_settings = null as UserSettings;
            try
            {
                // Get loaded settings
                default_settings = await _persist.get<UserSettings>(ns, DEFAULT_KEY);

                // Apply migration rules
                if (default_settings != null)
                {
                    // Each group of rules is merged and wrapped with its property pair so it can
                    // rewrite its own slice of the whole UserSettings record.
                    var rules = new[]
                    {
                        SettingsMigrationHelper.wrap(SettingsMigrationHelper.merge(_fills_migration_rules), _fills_propi),
                        SettingsMigrationHelper.wrap(SettingsMigrationHelper.merge(_mview_migration_rules), _mview_propi),
                        SettingsMigrationHelper.wrap(SettingsMigrationHelper.merge(_pandl_migration_rules), _pandl_propi),
                        SettingsMigrationHelper.wrap(SettingsMigrationHelper.merge(_pnl_migration_rules), _pnl_propi),
                        SettingsMigrationHelper.wrap(SettingsMigrationHelper.merge(_synth_migration_rules), _synth_propi)
                    };
                    // The record is replaced through the ref argument, so the sanitizing below
                    // works on the migrated version.
                    SettingsMigrationHelper.apply_quiet(ref default_settings, rules);

                    // Sanitize ladder
                    default_settings.ladder.sanitize();
                    // Profiles are keyed by id, so when two profiles share a non-zero id the later
                    // one replaces the earlier.
                    var ladder_profiles = new Dictionary<uint, LadderSettingsProfile>();
                    var ladder_profiles_without_ids = new List<LadderSettingsProfile>();
                    foreach (var p in default_settings.ladder_profiles)
                    {
                        p.value.sanitize();
                        // An id of 0 marks a profile that still needs an id.
                        if (p.id == 0)
                        {
                            ladder_profiles_without_ids.Add(p);
                        }
                        else
                        {
                            ladder_profiles[p.id] = p;
                        }
                    }
                    // Go through profiles without IDs and generate an ID for each, incrementing from
                    // UserSettings.next_ladder_profile_id.
                    var next_ladder_profile_id = default_settings.next_ladder_profile_id;
                    // Example: with next_ladder_profile_id 5 and two id-less profiles, they get
                    // ids 5 and 6; a profile already holding one of those ids is overwritten in
                    // the dictionary.
                    foreach (var p in ladder_profiles_without_ids)
                    {
                        ladder_profiles[next_ladder_profile_id] = p.with(id: next_ladder_profile_id);
                        ++next_ladder_profile_id;
                    }

                    // Example: stored ids [3, 1] sort to [1, 3]; the arrays differ, so the
                    // rewritten record is persisted and used from here on.
                    var sorted_ladder_profiles = ladder_profiles.Values.ToArray();
                    // Sort by id.
                    Array.Sort(sorted_ladder_profiles, briribex.utils.CompareUtils.wrap(Comparer<uint>.Default, (LadderSettingsProfile lp) => lp.id));
                    // If actual order does not match that of the original array.
                    if (!sorted_ladder_profiles.SequenceEqual(default_settings.ladder_profiles))
                    {
                        // Save settings with sorted profiles.
                        var new_settings = default_settings.with(ladder_profiles: sorted_ladder_profiles);
                        // The local is reassigned inside the argument, so the record published
                        // later is the one just stored.
                        await _persist.set(ns, DEFAULT_KEY, default_settings = new_settings);
                    }
                }
            }
            catch (Exception e)
            {
                // Any failure, including a failed re-save, stores factory defaults through
                // save_default, which also publishes them.
                Log.Persist.Warn($"Error loading {typeof(UserSettings)} from namespace '{ns}', will restore factory defaults and continue as usual: {e}");
                await save_default(default_settings = UserSettings.factory_defaults);
            }

            // Runs after both success and fallback. If the store held no record, nothing is
            // published and current keeps whatever it already returned.
            lock (_default_settings_lock)
            {
                initialized = true;
                if (default_settings != null)
                {
                    _default_settings_subject.OnNext(_default_settings = default_settings);
                }
            }
        }

        /// <summary>
        /// Each pair reads one slice of UserSettings and returns a new record with that slice
        /// replaced through with; managers use them to map the whole record to one window type.
        /// </summary>
        static readonly IImmutableProperty<UserSettings, GridSettings> _fills_propi = ImmutableProperty.create(
            (UserSettings us) => us.fills_grid,
            (UserSettings us, GridSettings gs) => us.with(fills_grid: gs));

        static readonly IImmutableProperty<UserSettings, GridSettings> _mview_propi = ImmutableProperty.create(
            (UserSettings us) => us.market_view_grid,
            (UserSettings us, GridSettings gs) => us.with(provided_market_view_gridsettings: gs));

        static readonly IImmutableProperty<UserSettings, GridSettings> _pandl_propi = ImmutableProperty.create(
            (UserSettings us) => us.pnl_grid,
            (UserSettings us, GridSettings gs) => us.with(pnl_grid: gs));

        static readonly IImmutableProperty<UserSettings, GridSettings> _synth_propi = ImmutableProperty.create(
            (UserSettings us) => us.synthetic_management_grid,
            (UserSettings us, GridSettings gs) => us.with(synthetic_management_grid: gs));

        static readonly IImmutableProperty<UserSettings, PNLSettings> _pnl_propi = ImmutableProperty.create(
            (UserSettings us) => us.pnl,
            (UserSettings us, PNLSettings pnl) => us.with(pnl: pnl));

        /// <summary>
        /// The same namespace and key are used for both load and save, so there is a single stored
        /// default record.
        /// </summary>
        const string NAME_SPACE = "settings";
        const string DEFAULT_KEY = "default";

        readonly IUserPersist _persist;
        /// <summary>
        /// Seeded with factory defaults so subscribers get a value before the load completes.
        /// </summary>
        readonly BehaviorSubject<UserSettings> _default_settings_subject = new BehaviorSubject<UserSettings>(UserSettings.factory_defaults);
        readonly object _default_settings_lock = new object();

        /// <summary>
        /// Null until a load finds a record or a save happens; current substitutes factory defaults
        /// meanwhile.
        /// </summary>
        UserSettings _default_settings;

        IEnumerable<IFillsGridSettingsMigrationRule> _fills_migration_rules;
        IEnumerable<IMarketViewGridSettingsMigrationRule> _mview_migration_rules;
        IEnumerable<IPAndLGridSettingsMigrationRule> _pandl_migration_rules;
        IEnumerable<IPNLSettingsMigrationRule> _pnl_migration_rules;
        IEnumerable<ISyntheticManagementMigrationRule> _synth_migration_rules;
    }

    /// <summary>
    /// Binds the hub to one slice through the get/set pair; instance settings live only in this
    /// manager, defaults only in the hub.
    /// </summary>
    class WindowSettingsManager<T> : IWindowSettingsManager<T>
        where T : class
    {
        public WindowSettingsManager(UserSettingsHub hub, T instance_settings, Func<UserSettings, T> get, Func<UserSettings, T, UserSettings> set)
        {
            _hub = hub;
            _instance_settings = instance_settings;
            _get = get;
            _set = set;
        }

        public T instance_settings
        {
            get { return _instance_settings; }
            // Raises instance_settings_changed on every assignment, even when the value is
            // unchanged.
            set { instance_settings_changed?.Invoke(_instance_settings = value); }
        }

        public T default_settings
        {
            // Read from the hub's current record on each access, with no caching.
            get { return _get(_hub.current); }
        }

        public event Action<T> instance_settings_changed;

        public async Task save_default_settings(T value)
        {
            // Replaces only this slice in the current record and saves the whole record, so other
            // slices keep their present values.
            await _hub.save_default(_set(_hub.current, value));
        }

        public IObservable<T> subscribe_default()
        {
            // DistinctUntilChanged suppresses emissions when a save changed another slice but left
            // this one equal.
            return _hub.subscribe_default_settings().Select(_get).DistinctUntilChanged();
        }

        public IWindowSettingsManagerNonShared<T> as_non_shared()
        {
            return new NonSharedWrapper(this);
        }

        readonly UserSettingsHub _hub;
        readonly Func<UserSettings, T> _get;
        readonly Func<UserSettings, T, UserSettings> _set;
        T _instance_settings;

        /// <summary>
        /// Gives each consumer its own default stream: every published default goes through
        /// MiscUtils.clone_proto before being stored in default_settings and re-emitted. Instance
        /// settings and the change event pass straight through to the wrapped manager.
        /// </summary>
        class NonSharedWrapper : IWindowSettingsManagerNonShared<T>
        {
            public NonSharedWrapper(IWindowSettingsManager<T> wsm)
            {
                _wsm = wsm;
                // The subject is seeded with the unprocessed current default. With the managers in
                // this file, subscribe_default replays its latest value, so default_settings is
                // set during construction and the subject gets a second value right after its
                // seed.
                _default_subject = new BehaviorSubject<T>(_wsm.default_settings);
                _dispose = wsm.subscribe_default().Subscribe(s => _default_subject.OnNext(default_settings = MiscUtils.clone_proto(s)));
            }

            public T instance_settings
            {
                get { return _wsm.instance_settings; }
                set { _wsm.instance_settings = value; }
            }

            public T default_settings { get; private set; }
            IDisposable _dispose;

            /// <summary>
            /// Handlers attach to the wrapped manager, so they fire for instance changes made
            /// through any wrapper or through the manager itself.
            /// </summary>
            public event Action<T> instance_settings_changed
            {
                add { _wsm.instance_settings_changed += value; }
                remove { _wsm.instance_settings_changed -= value; }
            }

            public async Task save_default_settings(T value)
            {
                await _wsm.save_default_settings(value);
            }

            public IObservable<T> subscribe_default()
            {
                return _default_subject.AsObservable();
            }

            /// <summary>
            /// Wraps the underlying manager rather than this wrapper, so wrappers never nest.
            /// </summary>
            public IWindowSettingsManagerNonShared<T> as_non_shared()
            {
                return new NonSharedWrapper(_wsm);
            }

            /// <summary>
            /// Ends only the forwarding subscription; the subject is not completed.
            /// </summary>
            public void Dispose()
            {
                Disposable.dispose(ref _dispose);
            }

            readonly IWindowSettingsManager<T> _wsm;
            readonly BehaviorSubject<T> _default_subject;
        }

        /// <summary>
        /// Standalone manager with no hub: defaults are held locally, saving just updates them in
        /// memory, and both setters skip notification when object.Equals reports the value
        /// unchanged.
        /// </summary>
        public class DisconnectedImpl : IWindowSettingsManager<T>
        {
            /// <summary>
            /// The same object serves as both instance and default settings.
            /// </summary>
            public DisconnectedImpl(T settings)
                : this(settings, settings)
            {
            }

            public DisconnectedImpl(T instance_settings, T default_settings)
            {
                _instance_settings = instance_settings;
                _default_settings = default_settings;
                _default_settings_subject = new BehaviorSubject<T>(default_settings);
            }

            public T instance_settings
            {
                get { return _instance_settings; }
                set
                {
                    if (!object.Equals(_instance_settings, value))
                    {
                        instance_settings_changed?.Invoke(_instance_settings = value);
                    }
                }
            }

            public T default_settings
            {
                get { return _default_settings; }
                set
                {
                    if (!object.Equals(_default_settings, value))
                    {
                        _default_settings_subject.OnNext(_default_settings = value);
                    }
                }
            }

            public event Action<T> instance_settings_changed;

            public IWindowSettingsManagerNonShared<T> as_non_shared()
            {
                return new NonSharedWrapper(this);
            }

            public Task save_default_settings(T value)
            {
                default_settings = value;
                return Task.CompletedTask;
            }

            public IObservable<T> subscribe_default()
            {
                return _default_settings_subject;
            }

            readonly BehaviorSubject<T> _default_settings_subject;
            T _instance_settings;
            T _default_settings;
        }
    }

    static class WindowSettingsManagerExtensions
    {
        public static IObservable<T> subscribe_current<T>(this IWindowSettingsManager<T> wsm) where T : class
        {
            return Observable.FromEvent<Action<T>, T>(
                cb => wsm.instance_settings_changed += cb,
                cb => wsm.instance_settings_changed -= cb)
                .StartWith(wsm.instance_settings)
                .CombineLatest(wsm.subscribe_default(), (i, d) => i ?? d)
                .Where(v => v != null)
                .DistinctUntilChanged();
        }

        /// <summary>
        /// Recomputes on every default or instance change, with no de-duplication and no initial
        /// value of its own: a null instance yields the defaults, use_defaults passes (defaults,
        /// instance) to merge_settings, and otherwise the instance is emitted as is.
        /// </summary>
        public static IObservable<T> subscribe_current<T>(this IWindowSettingsManager<T> wsm, Func<(T defs, T inst), T> merge_settings)
            where T : class, IDefaultableSettings
        {
            return Observable.Create<T>(o =>
            {
                var defaults_sub = wsm.subscribe_default().Subscribe(_ => o.OnNext(_get_current()));
                Action<T> on_instance_changed = _ => o.OnNext(_get_current());
                wsm.instance_settings_changed += on_instance_changed;
                // Disposing the subscription removes both the defaults subscription and the event
                // handler.
                return Disposable.Create(() =>
                {
                    defaults_sub.Dispose();
                    wsm.instance_settings_changed -= on_instance_changed;
                });

                T _get_current()
                {
                    var inst = wsm.instance_settings;
                    if (inst == null)
                    {
                        return wsm.default_settings;
                    }
                    if (inst.use_defaults)
                    {
                        return merge_settings((wsm.default_settings, inst));
                    }
                    return inst;
                }
            });
        }

        /// <summary>
        /// One-off snapshot with the same instance-else-default rule as subscribe_current, without
        /// subscribing.
        /// </summary>
        public static T current_settings<T>(this IWindowSettingsManager<T> wsm) where T : class
        {
            return wsm.instance_settings ?? wsm.default_settings;
        }
    }
}
