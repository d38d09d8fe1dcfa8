/*
 * Hosts the synthetic management grid as a shell window. The constructor only stores the orders
 * model, startup state and grid settings manager. `thread_init` does the real setup: it builds the
 * menu display VM and the command list, creates the dialog VM from the saved state, and then
 * creates or rebinds the view. Command availability is driven by observables derived from the
 * `f_vm` pump, so the VM assigned at the end of `thread_init` flows into the commands built before
 * it. `SaveState` folds the live VM and menu display back into `f_state`.
 */
using System;
using System.Collections.Generic;
using System.Collections.Immutable;
using System.Linq;
using System.Reactive.Linq;
using System.Windows;
using System.Windows.Input;
using briribex;
using briribex.api;
using briribex.shell;
using briribex.shell.orderbook;
using briribex.spark;
using pelvario.config;
using pelvario.persist;
using pelvario.ui;
using pelvario.ui.settings;
using pelvario.ui.spark;
using static pelvario.ui.controls.DIYGrid;
using pelvario.ui.utility;
using pelvario.utils;
using StartupData = briribex.shell.SyntheticManagementWindowFactory.StartupData;
using briribex.config;
using GridSettings = pelvario.ui.settings.GridSettings;

namespace pelvario.spark
{
internal class SyntheticManagementWindow :
  SparkWindow<SyntheticManagementWindowFactory.StartupData>,
  ISharedWindow,
  ISlowWindow,
  IShellWindow,
  IDisposable
{

  public SyntheticManagementWindow(
    SyntheticManagementWindowFactory factory,
    IBus bus,
    OrdersModel orders_model,
    SyntheticManagementWindowFactory.StartupData state,
    IWindowSettingsManager<GridSettings> settings_manager)
    : base ("Synthetic Management", bus, factory, SparkCommands.ShowSyntheticManagement.icon) {
    f_orders_model = orders_model;
    f_state = state;
    f_settings_manager = settings_manager;

    Icon.Freeze();

    // The window gets a thread id equal to its window type only when the multi-threaded windows
    // configuration enables it for synthetic management; otherwise `thread_id` stays null.
    thread_id = Configuration.get<MultiThreadedWindows>().synthetic_management ? __window_type : null;
  }

  public override string
  window_type {
    get { return __window_type; }
  }

  public override UIElement
  Content {
    get { return f_view; }
  }

  public override IEnumerable<SparkCommand>
  Commands {
    get { return f_commands; }
  }

  public override StartupData
  SaveState {
    get {
      // Overwrites `f_state` with a snapshot of the current VM plus the menu display, so it needs
      // `thread_init` to have set `f_vm.value` first.
      f_state =
        f_vm.value.create().with(
          menu_display:
            f_menu_display_vm.safe_create());
      return f_state;
    }
  }

  public override double
  MinWidth {
    get {
      // The fixed allowances add 77 to the summed default column widths, so default columns
      // totalling 400 give a minimum width of 477.
      return
        StartupData.DefaultGridSettings.columns.Sum(gcs => gcs.width) +
        54 +
        5 /* left grid pane margin */ +
        18;
    }
  }

  public string thread_id { get; private set; }

  public void
  thread_init() {
    // `f_state` supplies the menu display, sorting and filters read below.
    Log.notnull(f_state);

    // Created before the command list because its `spark_cmd` is one of the commands, and
    // `OnParentViewCreated` binds it later.
    f_menu_display_vm = new SparkMenuDisplayVM();
    f_menu_display_vm.load_from(f_state.menu_display);

    var series_vm =
      new ConnectableSeriesBuilder<SyntheticManagementDialogVM>(f_vm.observable);
    // Row selection is taken from whichever VM the pump currently holds, so Clone follows the
    // selected row of the live VM.
    var series_row =
      new ConnectableSeriesBuilder<SyntheticManagementDialogVM.Row>(
        series_vm.create(vm => vm.current_row_observable));

    // Add is always enabled with empty criteria. Clone needs a selected row. The ladder needs a
    // current security and receives a one-element id set. Orders is built at invocation time.
    f_commands = new[] {
      SparkCommand.create<SecurityCriteria>(
        "Add", Icons.AddSynthetic, SparkTags.ShowSyntheticCreateTag, (KeyGesture) null)
        .complete(
          () => new SecurityCriteria(), () => true),
      SparkCommand.create<SecurityImmutable>(
        "Clone", Icons.CloneSynthetic, SparkTags.ShowSyntheticCloneTag, (KeyGesture) null)
        .complete(
          series_row.create(observe_row_clone_params),
          q => q.HasValue,
          select_row_security),
      SparkCommands.ShowLadderAutoLookup(SparkCommands.KeyGestures.ShowLadder)
        .complete(
          series_vm.create(vm => vm.current_security_observable.Select(s => s == null
                                                              ? null
                                                              : ImmutableHashSet<uint>.Empty.Add(s.Value.Id))),
          q => q != null),
      SparkCommands.ShowOrders
        .complete(
          () => {
            var state = OrderBookStartupData.Default;
            // Replaces the default filters with criteria covering every row's security in the
            // current VM, read when the command runs.
            state.filters = new FilterStates {
              security_criteria = new SecurityCriteria(
                f_vm.value.row_vms.Select(r => r.security))
            };
            return state;
          }),
      SparkCommands.window_settings_command(
        new DialogCommand(
          () => {
            /* Callers of this function must be careful with title binding
              if column settings change. */
            var vm =
              new ShellSettingsDialogVM<GridSettings, SimpleGridSettingsVM>(
                f_settings_manager,
                us => us.synthetic_management_grid,
                "grid",
                s => f_vm.value.grid_settings_manager.create_vm(
                  s.with(
                    columns: f_vm.value.columns.Select(c => c.create()))));
            // The title tracks `literal_title_source` on the dispatcher, and the subscription is
            // released when the VM is disposed.
            vm.SubscribeDisposed(literal_title_source.OnDispatcher().Subscribe(t => vm.title = t));
            var dialog = new ShellSettingsDialog {
              Title = "Synthetic Management Grid Settings",
              DataContext = vm
            };
            vm.RequestClose += (s, e) => dialog.force_close();
            return dialog;
          })),
          f_menu_display_vm.spark_cmd
    };

    // Both series builders start feeding their observers here, combined into one disposable.
    f_subscriptions = Disposable.Create(series_vm.connect_all(), series_row.connect_all());

    IObservable<RowCloneParams?>
    observe_row_clone_params(SyntheticManagementDialogVM.Row r) {
      // A null row maps to a null value, which the Clone predicate `q.HasValue` treats as
      // disabled.
      return r != null
        ? Observable.Return((RowCloneParams?) RowCloneParams.create(r.security))
        : Observable.Return(default(RowCloneParams?));
    }

    SecurityImmutable
    select_row_security(RowCloneParams? rs) {
      return rs != null
        ? rs.Value.security
        : default(SecurityImmutable);
    }

    // Saved filters may be null, in which case an empty `FilterStates` is used. Assigning the pump
    // value publishes the VM to the series built above.
    f_vm.value = new SyntheticManagementDialogVM(
      _bus, f_orders_model, f_settings_manager, f_state.sorting_criteria, f_state.filters ?? new SyntheticManagementWindowFactory.FilterStates());

    // A repeated `thread_init` keeps the existing view and only swaps its `DataContext`.
    if (f_view == null)
      f_view = new SyntheticManagementView {DataContext = f_vm.value};
    else
      f_view.DataContext = f_vm.value;
  }

  public override void
  Dispose() {
    // Releases the VM held by the pump, then disposes every command that implements `IDisposable`.
    Disposable.dispose(ref f_vm);
    Commands.OfType<IDisposable>().DisposeAll();
  }

  protected override void
  OnParentViewCreated(briribex.view.SparkWindowView parent_view) {
    f_menu_display_vm.safe_bind_to_view(parent_view);
  }

  private struct
  RowModificationParams {
    public readonly SecurityImmutable
      security;

    public readonly bool
      has_working_orders;

    private RowModificationParams(
      SecurityImmutable security, bool has_working_orders) {
      this.security = security;
      this.has_working_orders = has_working_orders;
    }

    public static RowModificationParams?
    create(SecurityImmutable security, bool has_working_orders) {
      return new RowModificationParams(security, has_working_orders);
    }
  }

  /// <summary>
  /// Carries the selected row's security; `create` returns a nullable so the observable can express
  /// "no row selected".
  /// </summary>
  private struct
  RowCloneParams {

    public readonly SecurityImmutable
      security;

    private RowCloneParams(SecurityImmutable security) {
      this.security = security;
    }

    public static RowCloneParams?
    create(SecurityImmutable security) {
      return new RowCloneParams(security);
    }

  }

  private const string
  __window_type = "SyntheticManagement";

  private StartupData
  f_state;

  private OrdersModel
  f_orders_model;

  private pelvario.ui.spark.SyntheticManagementView
  f_view;

  private pelvario.ui.SparkMenuDisplayVM
  f_menu_display_vm;

  /// <summary>
  /// Holds the current dialog VM and publishes each assignment to observers such as the command
  /// series.
  /// </summary>
  private SingleValuePump<SyntheticManagementDialogVM>
  f_vm = new SingleValuePump<SyntheticManagementDialogVM>();

  private IDisposable
  f_subscriptions;

  private IReadOnlyList<SparkCommand>
  f_commands;

  private readonly IWindowSettingsManager<GridSettings>
  f_settings_manager;

}
}
