/*
 * Opens, restores and persists ladder windows, one per security, and keeps each window's settings
 * either attached to a saved ladder profile or detached from all profiles. The constructor listens
 * on the bus for the latest securities map, for requests to show ladders and for recenter
 * requests, and it also runs the recenter timer. `load` waits until a saved security appears in
 * the cached map before it builds the window. `create_ladder_window` builds each view lazily, and
 * its closures share `settings_id` and `last_value` with the settings dialog, the user-settings
 * subscription and the save callback. `show_windows` refuses to open ladders beyond the configured
 * maximum.
 */
using System;
using System.Collections.Generic;
using System.Collections.Immutable;
using System.IO;
using System.Linq;
using System.Reactive.Linq;
using System.Reactive.Subjects;
using System.Windows;

using briribex.api;
using briribex.collections;
using briribex.md;
using pelvario;
using pelvario.config;
using pelvario.persist;
using pelvario.spark;
using briribex.config;
using pelvario.ui;
using pelvario.ui.shell;
using pelvario.ui.spark;
using LadderSettings = pelvario.spark.LadderSettings;

using ProtoBuf;

namespace briribex.shell {
    /// <summary>
    /// Persisted window state, written and read with protobuf; old saves are read back by these
    /// member numbers, so the numbers must stay fixed.
    /// </summary>
    [ProtoContract]
    internal class LadderSaveState {
        [ProtoMember(1)] public uint security_key;
        [ProtoMember(2)] public LadderSettings settings;
        /// <summary>
        /// Id of the ladder profile the settings came from; 0 means the window is detached from
        /// every profile.
        /// </summary>
        [ProtoMember(3)] public uint settings_id;
    }

    internal class LadderWindowFactory: ShellWindowFactory<LadderSaveState> {
        private const string _window_type = "ladder";

        /// <summary>
        /// Passed to the base class as the current save version; saves with a lower version go
        /// through `try_upgrade_state`.
        /// </summary>
        private const int  _version_where_stickied_algos_introduced = 2;
        
        private readonly LadderConfig _ladder_conf;
        private readonly IBus _bus;

        private readonly IWindowManager _wm;
        
        private readonly MBOService _mbo;
        private readonly UserSettingsHub _settings_hub;
        private readonly OrdersModel _orders_model;

        private readonly IShellWindowThreadIDProvider _thread_id_provider;

        /// <summary>
        /// Replaced as a whole on each securities message. It starts empty, so lookups made before
        /// the first message miss instead of failing; `load` and `_show_windows` poll it.
        /// </summary>
        private IReadOnlyDictionary<uint, SecurityMD> _securities = new Dictionary<uint, SecurityMD>();

        public LadderWindowFactory(IShellModule owner, IBus bus, IWindowManager wm, UserSettingsHub settings_hub, OrdersModel orders_model, MBOService mbo): base(owner, "SparkLadder", _version_where_stickied_algos_introduced) {
            _bus = bus;
            _wm = wm;
            _settings_hub = settings_hub;
            _orders_model = orders_model;
            // LadderConfig reads the knobs once here, so later configuration changes are not seen
            // by this factory.
            _ladder_conf = new LadderConfig(Configuration.get<LadderKnobs>(), Configuration.get<MultiThreadedWindows>().ladder);
            
            _thread_id_provider = ShellWindowThreadIDFactory.create("Ladder", _ladder_conf.ladders_on_threads);
            _mbo = mbo;
            
            // The show requests are observed on the dispatcher because they create UI; the
            // securities cache is updated on whatever thread posts it.
            _dispose = Disposable.Create(
                bus.subscribe<IReadOnlyDictionary<uint, SecurityMD>>(SparkTags.SecuritiesTag).Subscribe(
                    s => _securities = s
                ),
                bus.subscribe<IImmutableSet<uint>>(SparkTags.ShowLadderAutoLookupTag).OnDispatcher().Subscribe(
                    _show_windows
                ),
                bus.subscribe<SecurityMD>(SparkTags.ShowLadderTag).OnDispatcher().Subscribe(
                    s => show_windows(new[] { s })
                ),
                bus.subscribe<IReadOnlyList<SecurityMD>>(SparkTags.ShowLaddersTag).OnDispatcher().Subscribe(show_windows),
                // Every seconds_to_recenter the ladders' countdowns start; a countdown that runs out,
                // or any other recenter request, recenters all ladders at once.
                Observable.Interval(TimeSpan.FromSeconds(Configuration.get<LadderKnobs>().seconds_to_recenter)).Subscribe(
                    _ => bus.post(SparkTags.RecenterLadderBegin, DateTime.Now)
                ),
                bus.subscribe<SparkTags.Nothing>(SparkTags.RequestRecenterLadder).Subscribe(
                    _ => bus.post(SparkTags.RecenterLadderNow, DateTime.Now)
                )
            );
        }

        public override async System.Threading.Tasks.Task<IShellWindow> load(LadderSaveState state) {
            // Polls until the saved security shows up in the cache, giving up after
            // `security_timeout`, which is at least 15 seconds. If it never appears, null is
            // returned and no window is restored.
            await Wait.until_true(() => _securities.ContainsKey(state.security_key), _ladder_conf.security_timeout, 100);
            
            if (_securities.TryGetValue(state.security_key, out var md)) {
                return create_ladder_window(md, state.settings, state.settings_id);
            }

            return null;
        }

        /// <summary>
        /// Old saves use the same protobuf layout, so they are read the same way, migrated in
        /// place, and then go through the normal `load` path.
        /// </summary>
        protected override System.Threading.Tasks.Task<IShellWindow> try_upgrade_state(Stream load_stream, int version) {
            var state = Serializer.DeserializeWithLengthPrefix<LadderSaveState>(load_stream, PrefixStyle.Fixed32);

            // prior to version 2, ladder settings contained one list of stickied algos across all securities, this now moves those stickied algos into separate lists in `favorite_algos`, 
            if (version < _version_where_stickied_algos_introduced) {
                // The old single list is passed as both the first and the third argument, while
                // column_count and auto_revert_algos are carried over unchanged.
                var first_stickied_algos = state.settings.favorite_algos.favorite_algos.ToArray();
                // these new stickied algos lists are either blank or a copy of the original list
                state.settings.favorite_algos = new LadderFavoriteAlgosSettings(first_stickied_algos, state.settings.favorite_algos.column_count, first_stickied_algos, state.settings.favorite_algos.auto_revert_algos.ToArray());
            }

            return load(state);
        }

        /// <summary>
        /// Keeps the profile id only when a profile with that id still exists and matches the
        /// window's current settings under `profile_equals`; otherwise it saves 0. For example,
        /// with id 7 and a column count edited in the window, the state is saved with id 0, and the
        /// edited settings are restored on their own.
        /// </summary>
        private LadderSaveState _get_state(LadderVM vm, uint id) {
            var settings = vm.get_save_state();
            
            if (id != 0 && _settings_hub.current.ladder_profiles.TryGetFirst(lp => lp.id == id, out var profile)) {
                if (!LadderSettings.profile_equals(settings, profile.value)) {
                    id = 0;
                }
            } else {
                id = 0;
            }

            return new LadderSaveState {
                security_key = vm.security.Id,
                settings = settings,
                settings_id = id
            };
        }

        /// <summary>
        /// `settings_id` and `last_value` are captured variables shared by every closure below. The
        /// save callback reads `settings_id` at save time, so it sees any attach or detach that
        /// happened after creation.
        /// </summary>
        private IShellWindow create_ladder_window(SecurityMD md, LadderSettings last_value, uint settings_id = 0) {
            IShellWindow shell_window = null;

            ShellWindowVM shell_window_vm = null;
            
            IDisposable active_settings_dialog = null;

            // This is deferred because `shell_window` and `shell_window_vm` exist only after
            // `ShellWindow.create` runs its callback, which then calls `connect`.
            var title_source = new LazyObservable<string>(() => shell_window.literal_title_source(shell_window_vm));

            // Runs once, through the Lazy passed to ShellWindow.create, the first time the view is
            // needed.
            UIElement get_view() {
                var model = new LadderModel(md, _orders_model, _mbo);
                // Exposes the ladder profiles as a dictionary keyed by id, with each value
                // sanitized on read, and writes edits back through `with`. Duplicate profile ids
                // make ToDictionary throw.
                var profile_service = new SettingsProfileService<LadderSettings>(
                    _settings_hub,
                    us => ImmutableDictionary<uint, SettingsProfile<LadderSettings>>.Empty.AddRange(us.ladder_profiles.ToDictionary(lp => lp.id, lp => new SettingsProfile<LadderSettings>(lp.id, lp.name, LadderSettings.sanitize(lp.value), lp.security_criteria))),
                    (us, lps) => us.with(null, lps.Values.Select(lp => new LadderSettingsProfile(lp.id, lp.name, lp.value, lp.security_criteria)).ToArray())
                );

                // Only a restored window has a value here; new windows pass null.
                last_value?.sanitize();

                var initialized = false;
                // Set when the VM reports its settings invalidated, meaning they were edited
                // inside the window; the check runs lazily before the next read.
                var needs_resync = false;

                LadderVM vm = null;

                // Pulls the VM's current settings into `last_value`. If the window was attached
                // and its settings no longer equal the profile, it detaches, so that later profile
                // updates do not overwrite edits made in the window.
                void resync_settings_state() {
                    if (!needs_resync) return;

                    var current = vm.get_save_state();
                    if (settings_id == 0) {
                        last_value = current;
                    } else if (!LadderSettings.profile_equals(current, last_value)) {
                        settings_id = 0;
                        last_value = current;
                    }

                    needs_resync = false;
                }

                var settings_subject = new Subject<LadderSettings>();
                IDisposable settings_subscription = null;

                // Each subscriber first gets `last_value`, if there is one, and then every later
                // non-null push. The resync runs before the replay, so the replayed value includes
                // edits made in the window.
                IObservable<LadderSettings> create_settings_source() {
                    return Observable.Create<LadderSettings>(o => {
                        resync_settings_state();

                        if (last_value != null) {
                            o.OnNext(last_value);
                        }
                        
                        return settings_subject.Subscribe(s => {
                            if (s == null) return;
                            o.OnNext(s);
                        });
                    });
                }

                // The initial settings are the restored value if there is one, otherwise the
                // user's default ladder settings, sanitized either way.
                vm = LadderVM.create(_bus, model, LadderSettings.sanitize(last_value ?? _settings_hub.current.ladder), create_settings_source());
                vm.settings_invalidated += () => needs_resync = true;
                
                vm.order_properties_vm.open_algo_popup_on_select = _ladder_conf.open_algo_popup_on_select;

                // Opens a non-modal settings dialog. Applying a profile in it attaches this window
                // to that profile and pushes the profile's value to the VM.
                void handle_request_settings() {
                    var dialog_vm = new ProfiledShellSettingsDialogVM<LadderSettings, LadderSettingsVM, LadderSettingsProfile>(
                        profile_service,
                        us => us.ladder ?? LadderSettings.Default,
                        s => {
                            var settings_vm = new LadderSettingsVM(model.order_gateway, vm.security);
                            settings_vm.load(s);
                            return settings_vm;
                        },
                        a => a,
                        vm.get_save_state(),
                        _window_type,
                        LadderSettings.profile_equals,
                        settings_id
                    );

                    void apply_profile(SettingsProfile<LadderSettings> profile) {
                        settings_id   = profile.id;
                        last_value    = profile.value;

                        settings_subject.OnNext(profile.value);
                    }

                    dialog_vm.applied += apply_profile;

                    var dialog = new ShellSettingsDialog {
                        DataContext = dialog_vm
                    };

                    dialog_vm.SubscribeDisposed(title_source.OnDispatcher().Subscribe(t => {
                        dialog_vm.title = t;                        
                    }));
                    
                    dialog.Resources["SecurityMap"] = _securities;

                    // Reached from the window's Closed event, from the VM's RequestClose, or from
                    // disposing `active_settings_dialog`. Both helpers null their field first, so
                    // repeat calls do nothing, and handlers are unhooked before Close so that
                    // closing does not re-enter.
                    void close_dialog() {
                        close_window();
                        dispose_vm();
                    }

                    void close_window() {
                        if (dialog == null) return;

                        try {
                            var d = dialog;
                            dialog = null;

                            d.Closed -= close_event_handler;
                            d.Close();
                        } catch (Exception error) {
                            Log.Ui.Warn($"LadderSettingsDialog error closing window: {error}.");
                        }
                    }

                    void dispose_vm() {
                        if (dialog_vm == null) return;

                        try {
                            var d = dialog_vm;
                            dialog_vm = null;

                            d.applied -= apply_profile;
                            d.RequestClose -= vm_request_close_handler;
                            d.Dispose();
                        } catch (Exception error) {
                            Log.Ui.Warn($"LadderSettingsDialog error disposing vm: {error}.");
                        }
                    }

                    void close_event_handler(object sender, EventArgs e) => close_dialog();
                    void vm_request_close_handler(object sender, EventArgs e) => close_dialog();

                    dialog_vm.RequestClose += vm_request_close_handler;
                    dialog.Closed += close_event_handler;

                    // Stored so that disposing the ladder VM also closes an open dialog.
                    Disposable.replace(ref active_settings_dialog, Disposable.Create(close_dialog));

                    dialog.move_to_mouse(-500, -500);

                    dialog.Show();
                }

                // Notifications that arrive before the hub is initialized are ignored. The first
                // one after that picks the settings, and each later one refreshes the attached
                // profile's value or detaches the window.
                settings_subscription = _settings_hub.subscribe_default_settings().Subscribe(us => {
                    if (initialized) {
                        resync_settings_state();

                        if (settings_id == 0) return;

                        if (us.ladder_profiles.TryGetFirst(p => p.id == settings_id, out var profile)) {
                            // A mismatch means the window was edited locally, so it keeps its own
                            // settings and stops following the profile.
                            if (!LadderSettings.profile_equals(last_value, vm.get_save_state())) {
                                // we've detached the settings from the source, so no saving
                                settings_id = 0;
                                return;
                            }

                            // Records the new profile value and pushes it to the VM in one step.
                            settings_subject.OnNext(last_value = profile.value);
                        } else {
                            // we've detached the profile
                            settings_id = 0;
                        }
                    } else {
                        if (_settings_hub.initialized) {
                            initialized = true;
                            
                            if (settings_id != 0) {
                                // A restored profile id that no longer exists becomes 0, so the
                                // window falls through to the matching below.
                                if (us.ladder_profiles.TryGetFirst(p => p.id == settings_id, out var profile)) {
                                    last_value = profile.value;
                                } else {
                                    settings_id = 0;
                                }
                            }
                            if (settings_id == 0 && last_value == null) {
                                // The first profile in list order whose criteria include this
                                // security wins. With P1 excluding the security and P2 including
                                // it, P2's value and id are used; if none match, the user default
                                // is used, detached.
                                foreach (var profile in _settings_hub.current.ladder_profiles) {
                                    if (profile.security_criteria.includes(md.security)) {
                                        last_value  = profile.value;
                                        settings_id = profile.id;
                                        break;
                                    }
                                }
                                if (last_value == null) {
                                    last_value = _settings_hub.current.ladder;
                                }
                            }
                            settings_subject.OnNext(last_value);
                        }
                    }
                });

                // Disposing the VM tears down the hub subscription, any open settings dialog and
                // the subject.
                vm.OnDisposed += _ => {
                    Disposable.dispose(ref settings_subscription);
                    Disposable.dispose(ref active_settings_dialog);
                    Disposable.dispose(ref settings_subject);
                };

                vm.request_settings_dialog += handle_request_settings;

                var view = new LadderView(vm);

                // dynamic resources need to be manually copied
                var dynamic_resources = AlgoStudioModelUtils.get_dynamic_resources(vm.model.order_gateway.algo_model.ui_configuration);
                
                foreach (var entry in dynamic_resources) {
                    view.Resources[entry.Key] = entry.Value;
                }
                
                return view;
            }

            // The window title is the security's text, and each window takes the next id from the
            // thread id provider.
            return shell_window = ShellWindow.create(
                module, md.security.ToString(), _window_type,
                new Lazy<UIElement>(get_view),
                (v, s) => save(_get_state(((LadderView)v).vm, settings_id), s),
                Icons.Ladder, _thread_id_provider.next_id(),
                vm => {
                    shell_window_vm = vm;
                    title_source.connect();
                }
            );
        }

        /// <summary>
        /// Polls every 500 ms, opening ladders for the requested ids found in the cache on each
        /// pass and dropping them from the pending set. It stops when all are found or when
        /// `security_timeout` has passed since the start. For example, with {1,2} and only 1
        /// cached, it opens 1, waits, and retries 2; ids never found are dropped without notice.
        /// </summary>
        private async void _show_windows(IImmutableSet<uint> securities) {
            if (securities == null) return;
            
            var start_time = DateTime.Now;
            
            do {
                var ms = securities.KeyJoin(_securities).ToList();
                securities = securities.RemoveRange(ms.Select(SecurityMD.key_fn));
                show_windows(ms);
                    
                if (securities.Count == 0) break;
                    
                await System.Threading.Tasks.Task.Delay(500);
            } while (DateTime.Now - start_time < _ladder_conf.security_timeout);
        }
        
        private void show_windows(IEnumerable<SecurityMD> securities) {
            // Remaining capacity, which is negative when more ladders are open than the maximum.
            // For example, with a maximum of 10, 8 open and 3 requested, the first two open and
            // the third shows the message.
            var open_windows_count = _wm.list_windows().Where(w => w.window_type == _window_type).Count();
            var currently_open_count = (int)_ladder_conf.max_open_ladders - open_windows_count;
            int i = 0;
            
            foreach (var md in securities) {
                // Once capacity is exceeded, the message is shown once and the remaining
                // securities are skipped; the windows already opened stay open.
                if (++i > currently_open_count) {
                    BRIRIBEXMessageBox.Show(
                        $"The maximum number of ladders are already opened ({_ladder_conf.max_open_ladders}).",
                        "Ladders",
                        BRIRIBEXMessageBoxButtons.OK,
                        MessageBoxImage.Exclamation, focus_main_window: true
                    );

                    return;
                }

                // Null settings let the user-settings subscription choose a matching profile or
                // the default.
                _bus.post(SparkTags.ShowWindow, create_ladder_window(md, null));
            }
        }

        /// <summary>
        /// Snapshot of the ladder knobs and the threading option, taken once when the factory is
        /// constructed.
        /// </summary>
        private readonly struct LadderConfig {
            public readonly uint max_open_ladders;
            public readonly bool ladders_on_threads;
            public readonly bool open_algo_popup_on_select;
            public readonly TimeSpan security_timeout;

            public LadderConfig(LadderKnobs knobs, bool ladders_on_threads) {
                max_open_ladders = knobs.max_open_ladders;
                open_algo_popup_on_select = knobs.open_algo_popup_on_select;
                // The timeout has a 15-second floor: a knob of 5 gives 15 seconds, and a knob of
                // 30 gives 30 seconds.
                security_timeout = TimeSpan.FromSeconds(Math.Max(15, knobs.security_timeout_secs));

                this.ladders_on_threads = ladders_on_threads;
            }
        }
    }
}
