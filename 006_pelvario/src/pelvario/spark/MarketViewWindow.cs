/*
 * Hosts a market view grid in a Spark window, optionally on its own thread, and builds everything
 * it shows in thread_init, which must run before SaveState or Dispose because both use _vm without
 * a null check. The window state reaches the view model as an observable that starts with the
 * saved state and emits again each time a securities-change message replaces it. The selected
 * securities are cached twice: once in selection order and once in the grid's sort order.
 * Selection changes clear both caches, and a grid sort clears only the sorted one. Dispose ends
 * the bus subscription, detaches the handlers, then disposes the view model and any disposable
 * commands.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reactive.Disposables;
using System.Reactive.Linq;
using System.Security;
using System.Windows;
using System.Windows.Controls;
using briribex;
using briribex.shell;
using briribex.spark;
using briribex.utils;
using briribex.view;
using pelvario;
using pelvario.config;
using pelvario.persist;
using briribex.config;
using GridSettings = pelvario.ui.settings.GridSettings;
using pelvario.ui;
using pelvario.ui.controls;
using static pelvario.ui.controls.DIYGrid;
using pelvario.ui.settings;
using pelvario.ui.spark;
using pelvario.ui.utility;
using pelvario.utils;

namespace pelvario.spark
{
    internal class MarketViewWindow : SparkWindow<MarketViewWindowFactory.StartupData>, ISharedWindow, ISlowWindow
    {
        /// <summary>
        /// thread_init turns this event into the state observable given to the view model, and the
        /// securities-change subscription raises it with the new startup data.
        /// </summary>
        private event Action<MarketViewWindowFactory.StartupData> _state_changed;
        private const string _window_type = "MarketView";
        private const string _window_type_display_name = "Market View";
        /// <summary>
        /// check_access is called first thing in thread_init.
        /// </summary>
        private readonly AllowOnce _init_guard = new AllowOnce(_window_type);
        private MarketViewVM _vm;
        private OrdersModel _orders_model;
        private MarketViewView _view;
        private MarketViewWindowFactory.StartupData _state;
        private IReadOnlyList<SparkCommand> _commands;
        private IDisposable _subscriptions;

        /// <summary>
        /// Null means the cache is not built yet; on_selection_changed resets it.
        /// </summary>
        private SecurityCriteria _selected_security_criteria_backing;
        /// <summary>
        /// Null means the cache is not built yet; both selection changes and grid sorting reset it.
        /// </summary>
        private SecurityCriteria _sorted_selected_security_criteria_backing;

        private readonly IWindowSettingsManager<GridSettings> _settings_manager;
        /// <summary>
        /// If the sorted cache is already built, it is reused, since it holds the same securities,
        /// only ordered. Otherwise the cache is built from the selected rows in their own order.
        /// Returns null while _vm has not been created.
        /// </summary>
        private SecurityCriteria _selected_security_criteria
        {
            get
            {
                if (_selected_security_criteria_backing == null)
                {
                    if (_sorted_selected_security_criteria_backing != null)
                        _selected_security_criteria_backing = _sorted_selected_security_criteria_backing;
                    else if (_vm != null)
                    {
                        _selected_security_criteria_backing = new SecurityCriteria(from r in _vm.selected_rows select r.security);
                    }
                }
                return _selected_security_criteria_backing;
            }
        }

        /// <summary>
        /// Builds a comparer from the grid's sorting criteria, applied in the order the criteria
        /// are listed. Each criterion is matched to a column by id, ignoring case. Descending
        /// criteria get a reversed comparer, and criteria with no matching column are skipped. For
        /// example, sorting by A ascending and then B descending orders rows by A, and breaks ties
        /// by B reversed.
        /// </summary>
        private SecurityCriteria _sorted_selected_security_criteria
        {
            get
            {
                if (_sorted_selected_security_criteria_backing == null && _vm != null)
                {
                    var sorted = _vm.rows_view.get_sorting_criteria(_vm.columns);

                    var cb = new ComparerBuilder<MarketViewVM.Row>();
                    foreach (var sc in sorted)
                    {
                        if (_vm.columns.TryGetFirst(col => string.Equals(col.id, sc.col_name, StringComparison.CurrentCultureIgnoreCase), out var keyed_col))
                        {
                            if (keyed_col is IKeyedColumn<MarketViewView.Columns> kc)
                            {
                                var fn = MarketViewVM.get_column_comparer(kc.key);
                                if (fn != null)
                                {
                                    cb.add(sc.is_ascending ? fn : pelvario.utils.CompareUtils.reverse(fn));
                                }
                                else Log.Ui.Warn("MarketView is unable to find the row comparer for the '" + sc.col_name + "' column.");
                            }
                            else Log.Ui.Warn("MarketView is unable find a column with id '" + sc.col_name + ".'");
                        }
                    }

                    // Criteria that could not be resolved add nothing to the builder.
                    var cmp = cb.to_comparer();

                    _sorted_selected_security_criteria_backing = new SecurityCriteria(from r in _vm.selected_rows.Ordered(cmp) select r.security);
                }
                return _sorted_selected_security_criteria_backing;
            }
        }
        private bool _has_selected_rows() => _vm != null && _vm.selected_rows.Count > 0;

        private SparkMenuDisplayVM _menu_display_vm;

        public MarketViewWindow(
            MarketViewWindowFactory factory,
            briribex.api.IBus bus,
            OrdersModel orders_model,
            MarketViewWindowFactory.StartupData state,
            IWindowSettingsManager<GridSettings> settings_manager)
            : base(_window_type_display_name, bus, factory, SparkCommands.ShowMarketView.icon)
        {
            _orders_model = orders_model;
            _state = state;
            _settings_manager = settings_manager;

            // Freezing the WPF icon lets threads other than its creator use it, which matters when
            // thread_id gives the window its own thread.
            Icon.Freeze();

            // The window type doubles as the thread id when market view multithreading is enabled;
            // null keeps the default thread.
            thread_id = Configuration.get<MultiThreadedWindows>().market_view ? _window_type : null;
        }

        public override string window_type => _window_type;

        public override UIElement Content => _view;

        public override IEnumerable<SparkCommand> Commands => _commands;

        public override MarketViewWindowFactory.StartupData SaveState
        {
            get
            {
                // Reading SaveState also overwrites _state. Later uses of
                // _state.security_criteria, such as the fills fallback or the change-securities
                // command, therefore see this snapshot.
                var save_state = new MarketViewWindowFactory.StartupData(
                    _state.security_criteria,
                    _vm.get_filter_states(),
                    _vm.get_grid_save_state(),
                    _vm.rows_view.get_sorting_criteria(_vm.columns))
                {
                    menu_display = _menu_display_vm.safe_create()
                };
                return _state = save_state;
            }
        }

        public override double MinWidth
        {
            get
            {
                // The sum of the default visible column widths plus 77 fixed units (54 + 5 + 18).
                return MarketViewWindowFactory.StartupData.DefaultGridSettings.columns.Where(c => c.is_visible)
                    .Select(gcs => gcs.width).Sum() +
                    54 + // Position Grid only width
                    5 + //VDivider
                    18 // Close button width + margin.
                    ;
            }
        }

        public string thread_id { get; }

        public void thread_init()
        {
            _init_guard.check_access();
            Log.notnull(_state);

            _menu_display_vm = new SparkMenuDisplayVM();
            _menu_display_vm.load_from(_state.menu_display);

            // StartWith gives the view model the current state at once; each later _state_changed
            // call then pushes a replacement.
            var state =
                Observable.FromEvent<Action<MarketViewWindowFactory.StartupData>, MarketViewWindowFactory.StartupData>(
                    cb => _state_changed += cb, cb => _state_changed -= cb)
                .StartWith(_state);

            _vm = new MarketViewVM(_bus, _orders_model, state, _settings_manager);

            _view = new MarketViewView { DataContext = _vm };
            // The handler is removed again by the disposable built at the end of this method.
            _view._grid.Sorting += OnGridSorting;

            var update_securities_cmd = SparkCommands.change_securities_callback(_window_type_display_name);

            // Posts only when the selection yields defined criteria; the command is enabled only
            // while at least one row is selected.
            var show_tas_cmd = new DelegateCommand(() =>
            {
                var criteria = _selected_security_criteria;
                if (criteria.is_defined())
                {
                    _bus.post(SparkTags.ShowTimeAndSalesTag, criteria);
                }
            }, _has_selected_rows);
            var show_tas_cmd_cmd = new SparkCommandCommand(SparkCommands.ShowTimeAndSales.title, SparkCommands.ShowTimeAndSales.icon, show_tas_cmd, null);

            // Has no can-execute check, so it works with no selection. It then falls back to the
            // window's own security criteria.
            var show_fills_cmd = new DelegateCommand(() =>
            {
                var criteria = _selected_security_criteria;

                _bus.post(SparkTags.ShowFillsTag,
                    new briribex.shell.fills.FillsSettings(new briribex.shell.fills.FillsFilterStates
                    {
                        security = criteria.is_defined() ? criteria : _state.security_criteria
                    }));
            });
            var show_fills_cmd_cmd = new SparkCommandCommand(SparkCommands.ShowFills(null).title, SparkCommands.ShowFills(null).icon,
                show_fills_cmd, SparkCommands.KeyGestures.ShowFills);

            // Uses the sorted criteria so the securities arrive in the grid's visible order. The
            // command is enabled for 1 to 24 selected rows.
            var show_synth_create_cmd = new DelegateCommand(() =>
            {
                var criteria = _sorted_selected_security_criteria;
                if (criteria.is_defined())
                {
                    _bus.post(SparkTags.ShowSyntheticCreateTag, criteria);
                }
            },
                () => _vm.selected_rows.Count > 0 && !(_vm.selected_rows.Count > 24));

            var show_synth_create_cmd_cmd = new SparkCommandCommand(SparkCommands.ShowSyntheticCreate(null).title, SparkCommands.ShowSyntheticCreate(null).icon, show_synth_create_cmd, SparkCommands.KeyGestures.ShowSyntheticCreate);

            _commands = new List<SparkCommand>
            {
                SparkCommands.ShowLadders(SparkCommands.KeyGestures.ShowLadder).complete(
                    _vm.selected_security_mds_observable(), smds => smds.Count > 0),
                SparkCommands.ShowOrderTicketFromSecurity(SparkCommands.KeyGestures.ShowOrderTicket).complete(
                    _vm.current_security_md, md => md.HasValue, md => md.ValueOrDefault()),
                show_fills_cmd_cmd,
                show_tas_cmd_cmd,
                show_synth_create_cmd_cmd,
                SparkCommands.change_securities_command(() => (update_securities_cmd, _state.security_criteria)),
                SparkCommands.window_settings_command(new DialogCommand(dialog_factory)),
                _menu_display_vm.spark_cmd
            };

            // Clears both caches so the next read rebuilds them from the new selection, then makes
            // the three commands re-query their enabled state.
            Action<(IEnumerable<MarketViewVM.Row>, IEnumerable<MarketViewVM.Row>)> on_selection_changed = change =>
            {
                _selected_security_criteria_backing = null;
                _sorted_selected_security_criteria_backing = null;
                show_tas_cmd.RaiseCanExecuteChanged();
                show_fills_cmd.RaiseCanExecuteChanged();
                show_synth_create_cmd.RaiseCanExecuteChanged();
            };
            _vm.selection_changed += on_selection_changed;

            // Handled on the dispatcher. The new criteria replace _state while the current filter
            // states and grid settings are kept, with no sorting criteria. Raising _state_changed
            // then feeds that state into the view model.
            var update_securities_sub = _bus.subscribe<SecurityCriteria>(update_securities_cmd.tag).OnDispatcher().Subscribe(c =>
            {
                _state_changed?.Invoke(_state = new MarketViewWindowFactory.StartupData(c,
                    _vm.get_filter_states(), _vm.grid_settings_manager.create(), null));
            });

            // Disposing this ends the bus subscription and detaches the selection and sorting
            // handlers added above.
            _subscriptions = new CompositeDisposable(update_securities_sub)
            {
                () =>
                {
                    _vm.selection_changed -= on_selection_changed;
                    _view._grid.Sorting -= OnGridSorting;
                }
            };
        }

        /// <summary>
        /// Only the sorted cache depends on sort order, so the selection-order cache is kept.
        /// </summary>
        private void OnGridSorting(object sender, DIYGridSortingEventArgs e)
        {
            _sorted_selected_security_criteria_backing = null;
        }

        public override void Dispose()
        {
            // Subscriptions go first so no handler runs against the view model while it is being
            // disposed.
            pelvario.Disposable.dispose(ref _subscriptions);
            _vm.Dispose();
            Commands.OfType<IDisposable>().DisposeAll();
        }

        private Window dialog_factory()
        {
            // Edits the market_view_grid settings section; the grid settings view model is seeded
            // with the current columns.
            var vm = new ShellSettingsDialogVM<GridSettings, SimpleGridSettingsVM>(
                _settings_manager,
                us => us.market_view_grid,
                "grid",
                s => _vm.grid_settings_manager.create_vm(s.with(_vm.columns.Select(c => c.create()))),
                null,
                true);

            // The dialog title follows literal_title_source on the dispatcher, and the
            // subscription is disposed together with the dialog view model.
            vm.SubscribeDisposed(literal_title_source.OnDispatcher().Subscribe(t => vm.title = t));

            var dialog = new ShellSettingsDialog { DataContext = vm };
            vm.RequestClose += (s, e) => WindowUtilities.force_close(dialog);

            return dialog;
        }

        protected override void OnParentViewCreated(SparkWindowView parent_view)
        {
            // Called once the parent view exists, so the menu display can bind to it;
            // _menu_display_vm comes from thread_init.
            _menu_display_vm.safe_bind_to_view(parent_view);
        }
    }
}
