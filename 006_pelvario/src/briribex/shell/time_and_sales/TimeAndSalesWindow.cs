/*
 * Hosts a time-and-sales grid window whose trades stream from a model into a view model and a
 * reusable view. The constructor only records settings. thread_init builds the menu, view model,
 * commands, bus subscriptions and model, and it may run again; if so, it first snapshots the live
 * view model into _state so the rebuilt one loads the same filters, sorting and grid. The window's
 * security criteria are shared state: a bus update replaces them, clears the cached _state and,
 * through the model's criteria stream, retargets the trade feed. SaveState and _ensure_state turn
 * the live view model back into settings.
 */
using System;
using System.Collections.Generic;
using System.Collections.Immutable;
using System.Diagnostics.CodeAnalysis;
using System.Drawing.Text;
using System.Linq;
using pelvario;
using System.Reactive.Linq;
using System.Windows;
using System.Windows.Documents;
using briribex.api;
using briribex.shell.fills;
using briribex.spark;
using JetBrains.Annotations;
using pelvario.collections;
using pelvario.config;
using pelvario.persist;
using pelvario.spark;
using pelvario.ui;
using static pelvario.ui.controls.DIYGrid;
using pelvario.ui.settings;
using pelvario.ui.spark;
using pelvario.ui.utility;
using System.Windows.Media;
using briribex.config;
using briribex.utils;

using briribex.view;
using GridSettings = pelvario.ui.settings.GridSettings;

namespace briribex.shell.time_and_sales
{
    class TimeAndSalesWindow : SparkWindow<TimeAndSalesSettings>, ISharedWindow, ISlowWindow, IShellWindow, IDisposable
    {
        const string _window_type = "TimeAndSales";
        const string _window_type_display_name = "Time And Sales";

        readonly TimeAndSalesWindowFactory _factory;
        private readonly IWindowSettingsManager<GridSettings> _settings_manager;
        readonly bool _can_pause_updates;

        TimeAndSalesVM _vm;
        TimeAndSalesModel _model;

        SecurityCriteria _security_criteria_backing;
        /// <summary>
        /// Every assignment drops the cached settings snapshot, so the next _ensure_state rebuilds
        /// it with the new criteria instead of returning stale ones.
        /// </summary>
        SecurityCriteria _security_criteria
        {
            get { return _security_criteria_backing; }
            set
            {
                _security_criteria_backing = value;
                _state = null;
                _security_criteria_changed?.Invoke(value);
            }
        }

        event Action<SecurityCriteria> _security_criteria_changed;

        TimeAndSalesSettings _state;
        TimeAndSalesView _view;
        SparkCommand[] _commands;

        SparkMenuDisplayVM _menu_display_vm;

        IDisposable _subscriptions;

        public TimeAndSalesWindow(
            TimeAndSalesWindowFactory factory, 
            IBus bus, 
            TimeAndSalesSettings state, 
            ImageSource icon,
            IWindowSettingsManager<GridSettings> settings_manager,
            bool can_pause_updates) : base(_window_type_display_name, bus, factory, SparkCommands.ShowTimeAndSales.icon)
        {
            Log.assert(state != null);

            _factory = factory;
            // The assert flags a null state, but the code still copes with one by building default
            // settings on a fresh SecurityCriteria.
            _state = state ?? TimeAndSalesSettings.Default(new SecurityCriteria());
            // Saved settings may lack criteria; replacing them keeps _security_criteria non-null
            // for the command callbacks and the model's criteria stream.
            if (_state.security_criteria == null)
            {
                _state = _state.with(new SecurityCriteria());
            }

            _security_criteria_backing = _state.security_criteria;

            _settings_manager = settings_manager;
            _can_pause_updates = can_pause_updates;

            thread_id = Configuration.get<MultiThreadedWindows>().time_and_sales
                ? _window_type
                : null;

            // Freezing a WPF Freezable makes it read-only and usable from threads other than the
            // one that created it, which matters when thread_id gives the window its own thread.
            Icon.Freeze();
        }

        [SuppressMessage("ReSharper", "FunctionComplexityOverflow")]
        public void thread_init()
        {
            // This must run before _dispose_resources. With an existing view model, it captures
            // the current filters, sorting and grid into _state. On the first call, _state is
            // already set, so the constructor's state is kept.
            _ensure_state(_vm != null);

            _dispose_resources();

            // When use_defaults is set, no per-window grid was saved, so the manager's instance
            // settings are left untouched.
            if (!_state.use_defaults)
            {
                _settings_manager.instance_settings = _state.grid;
            }

            _menu_display_vm = new SparkMenuDisplayVM();
            _menu_display_vm.load_from(_state.menu_display);

            _vm = new TimeAndSalesVM(_settings_manager);

            // Wraps the view model event as an observable; each subscriber adds its own handler
            // and removes it on dispose.
            var selected_rows_src = Observable.Create<ImmutableHashSet<TimeAndSalesRowVM>>(o =>
            {
                _vm.selected_rows_changed += o.OnNext;
                return Disposable.Create(() => _vm.selected_rows_changed -= o.OnNext);
            });

            // Replays the current row on subscribe, so commands see a row chosen before they
            // subscribed. Each row is then mapped to a set holding just its security key, or to an
            // empty set for null; for example, a row with key 42 yields {42}.
            var current_row_src = Observable.Create<TimeAndSalesRowVM>(o =>
            {
                if (_vm.current_row != null)
                {
                    o.OnNext(_vm.current_row);
                }

                _vm.current_row_changed += o.OnNext;
                return Disposable.Create(() => _vm.current_row_changed -= o.OnNext);
            }).Select(r =>
            {
                var ret = ImmutableHashSet<uint>.Empty;

                if (r != null)
                {
                    ret = ret.Add(r.security_key);
                }

                return ret;
            });


            var update_securities_cmd = SparkCommands.change_securities_callback(_window_type_display_name);

            string _get_pause_cmd_title() => (_vm.is_paused ? "Resume" : "Pause") + " Updates";

            // Declared before assignment so the command's lambda can refer to the command itself
            // and rename it to "Resume Updates" or "Pause Updates" after each toggle.
            SparkCommand toggle_is_paused_cmd = null;
            toggle_is_paused_cmd = new SparkCommandCommand(_get_pause_cmd_title(),
                                                               Icons.Pause,
                                                               new DelegateCommand(() =>
                                                               {
                                                                   _vm.is_paused = !_vm.is_paused;
                                                                   toggle_is_paused_cmd.title = _get_pause_cmd_title();
                                                               }))
            {
                // The command is still created when pausing is not allowed; it is only hidden from
                // the toolbar and context menu.
                show_in_toolbar = _can_pause_updates,
                show_in_context_menu = _can_pause_updates
            };

            // Ladder and order ticket need a current row, meaning a non-empty key set. Fills and
            // market view use the selected rows' securities and fall back to the window's criteria
            // when nothing is selected.
            _commands = new SparkCommand[]
            {
                SparkCommands.ShowLadderAutoLookup(SparkCommands.KeyGestures.ShowLadder)
                             .complete(current_row_src, sec_keys => sec_keys.Count > 0),
                SparkCommands.ShowOrderTicketAutoLookup(SparkCommands.KeyGestures.ShowOrderTicket)
                             .complete(current_row_src, sec_keys => sec_keys.Count > 0),
                SparkCommands.ShowFills(SparkCommands.KeyGestures.ShowFills)
                             .complete(selected_rows_src, r => true, rows =>
                             {
                                 var settings = new FillsSettings(new FillsFilterStates
                                 {
                                     security = rows.Count > 0
                                                    ? new SecurityCriteria(rows.Select(r => r.security))
                                                    : _security_criteria
                                 });

                                 return settings;
                             }),
                SparkCommands.ShowMarketView
                             .complete(selected_rows_src, r => true, rows =>
                             {
                                 if (rows.Count > 0)
                                 {
                                     return new SecurityCriteria(rows.Select(r => r.security));
                                 }

                                 return _security_criteria;
                             }),
                toggle_is_paused_cmd,
                SparkCommands.change_securities_command(() => ((update_securities_cmd, _security_criteria))),
                SparkCommands.window_settings_command(new DialogCommand(() =>
                {
                    // The dialog's grid editor starts from the given grid settings combined with a
                    // fresh column set created from the view model's columns.
                    var vm = new ShellSettingsDialogVM<GridSettings, SimpleGridSettingsVM>(
                        _settings_manager,
                        gsm => gsm.time_and_sales_grid,
                        "grid",
                        gs => _vm.grid_settings_manager.create_vm(gs.with(_vm.columns.Select(c => c.create()))),
                        show_save_as_defaults: true);

                    // Keeps the dialog title in step with the window title on the dispatcher; the
                    // subscription is tied to the dialog view model.
                    vm.SubscribeDisposed(literal_title_source.OnDispatcher().Subscribe(t => vm.title = t));

                    var dialog = new ShellSettingsDialog {DataContext = vm};

                    vm.RequestClose += (s, e) => dialog.force_close();

                    return dialog;
                })),
                _menu_display_vm.spark_cmd
            };

            // Loads the saved filters, sorting and grid into the fresh view model before trades
            // are subscribed below.
            _vm.load(_state.filters,
                     _state.sorting_criterion,
                     _state.grid);

            // Posts a one-key set for the row's security on the bus; null rows are ignored.
            void _show_ladder(TimeAndSalesRowVM r)
            {
                if (r != null)
                {
                    _bus.post<IImmutableSet<uint>>(SparkTags.ShowLadderAutoLookupTag, ImmutableHashSet.Create(r.security_key));
                }
            }

            _vm.request_show_ladder += _show_ladder;

            // This one bus stream of criteria feeds both the window's own field and the model.
            var security_criteria_src = _bus.subscribe<SecurityCriteria>(update_securities_cmd.tag);

            var subscriptions = new List<IDisposable>
            {
                security_criteria_src.Subscribe(sc => _security_criteria = sc),
                Disposable.Create(() => _vm.request_show_ladder -= _show_ladder)
            };

            // For each subscriber, the model's stream emits the current criteria first and then
            // bus updates, so the feed starts without waiting for a change.
            _model = new TimeAndSalesModel(_bus,
                                           Observable.Create<SecurityCriteria>(o =>
                                           {
                                               o.OnNext(_security_criteria);
                                               return security_criteria_src.Subscribe(o);
                                           }));
            // Trades are moved onto the dispatcher before they reach the view model.
            subscriptions.Add(_model.trades.OnDispatcher().Subscribe(_vm.on_new_trades));

            // All subscriptions are combined into one handle so _dispose_resources can release
            // them together.
            _subscriptions = Disposable.Create(subscriptions.ToArray());

            // The view survives re-initialisation; only its DataContext moves to the new view
            // model.
            _view = _view ?? new TimeAndSalesView();
            _view.DataContext = _vm;
        }


        public override void Dispose()
        {
            _dispose_resources();
        }

        protected override void OnParentViewCreated(SparkWindowView parent_view)
        {
            _menu_display_vm.safe_bind_to_view(parent_view);
        }

        /// <summary>
        /// Subscriptions go first, so no trades or criteria updates reach a view model being torn
        /// down. Then come the disposable commands, the model and the view model.
        /// </summary>
        void _dispose_resources()
        {
            Disposable.dispose(ref _subscriptions);

            if (_commands != null)
            {
                _commands.OfType<IDisposable>().DisposeAll();
                _commands = null;
            }

            Disposable.dispose(ref _model);
            Disposable.dispose(ref _vm);
        }

        /// <summary>
        /// Runs when force_recreate is set or when a criteria change dropped the snapshot. It
        /// rebuilds _state as defaults for the current criteria if no view model exists yet, or
        /// otherwise from the view model's filters, sorting and grid.
        /// </summary>
        void _ensure_state(bool force_recreate = false)
        {
            if (_state == null || force_recreate)
            {
                if (_vm == null)
                {
                    _state = TimeAndSalesSettings.Default(_security_criteria);
                }
                else
                {
                    var (filter_states, sorting_criteria, grid_settings) = _vm.create();

                    // use_defaults records that the settings manager holds no instance grid, so a
                    // later thread_init will not push a grid into it.
                    _state = new TimeAndSalesSettings(_security_criteria,
                                                      filter_states,
                                                      grid_settings,
                                                      sorting_criteria.ToList())

                    { use_defaults = _settings_manager.instance_settings == null };
                }

                // The menu display view model is null before the first thread_init, so an early
                // snapshot keeps whatever menu display the settings object came with.
                if (_menu_display_vm != null)
                {
                    _state.menu_display = _menu_display_vm.safe_create();
                }
            }
        }

        public override string window_type => _window_type;

        public string thread_id { get; }

        public override IEnumerable<SparkCommand> Commands => _commands;

        public override UIElement Content => _view;

        /// <summary>
        /// Adds a fixed 77 units to the sum of the default column widths; for example, columns
        /// summing to 400 give a minimum width of 477.
        /// </summary>
        public override double MinWidth => TimeAndSalesSettings.DefaultGridSettings.columns.Sum(gcs => gcs.width) + 54 + 5 + 18;

        public override TimeAndSalesSettings SaveState
        {
            get
            {
                // Always recaptured, so saved settings reflect the live grid and not an earlier
                // snapshot.
                _ensure_state(true);

                return _state;
            }
        }
    }
}
