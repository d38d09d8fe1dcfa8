/*
 * Hosts the fills grid as a shell window. The constructor only stores dependencies. thread_init
 * must run before Content, Commands, SaveState, Dispose or OnParentViewCreated are used, because
 * it creates the menu display VM, the FillsVM, the view bound to it and the command list that
 * those members read. SaveState builds new settings from the view model's live sorting, filters
 * and grid state. thread_id is set only when the MultiThreadedWindows configuration enables fills.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reactive.Disposables;
using System.Reactive.Linq;
using System.Windows;
using briribex;
using briribex.api;
using briribex.api.orderman;
using briribex.md;
using briribex.shell;
using briribex.shell.fills;
using briribex.spark;
using briribex.view;
using pelvario.config;
using pelvario.persist;
using briribex.config;
using GridSettings = pelvario.ui.settings.GridSettings;
using pelvario.ui;
using pelvario.ui.settings;
using pelvario.ui.spark;
using pelvario.ui.utility;
using pelvario.utils;

namespace pelvario.spark
{
  class FillsWindow : SparkWindow<FillsSettings>, ISharedWindow
  {
    public const string window_type_name = "Fills";
    readonly OrdersModel           _orders_model;
    readonly IWindowSettingsManager<GridSettings> _settings_manager;
    FillsVM                        _vm;
    FillsView                      _view;
    FillsSettings                  _state;
    SparkMenuDisplayVM             _menu_display_vm;
    IReadOnlyList<SparkCommand>    _commands;
    readonly AllowOnce             _init_guard = new AllowOnce(window_type_name);


    public FillsWindow(FillsWindowFactory factory, IBus bus, OrdersModel orders_model, FillsSettings state, WindowSettingsManager<GridSettings> settings_manager)
      : base(window_type_name, bus, factory, SparkCommands.ShowFills().icon)
    {
      _orders_model     = orders_model;
      _state            = state;
      _settings_manager = settings_manager;
      // With multi-threaded fills enabled, thread_id is the window type name "Fills"; otherwise it
      // is null.
      thread_id         = Configuration.get<MultiThreadedWindows>().fills ? window_type_name : null;
    }

    public override string                         window_type   => window_type_name;
    public override UIElement                      Content       => _view;
    public override IEnumerable<SparkCommand>      Commands      => _commands;
    /// <summary>
    /// Reading SaveState has a side effect: each read builds a new FillsSettings, stores it in
    /// _state and returns it. The orders value is carried over from the previous state.
    /// </summary>
    public override FillsSettings                  SaveState     => _state = new FillsSettings(_state.orders, _vm.get_sorting_criterion().ToList(), _vm.get_filters(), _vm.get_grid_save_state())
    {
      menu_display = _menu_display_vm.safe_create()
    };

    /// <summary>
    /// The sum of the default column widths plus a fixed 77 (54 + 5 + 18). For example, default
    /// columns totalling 400 give a minimum width of 477.
    /// </summary>
    public override double                         MinWidth      => FillsSettings.DefaultGridSettings.columns.Sum(gcs => gcs.width) + 54 + 5 + 18;
    public string                                  thread_id     { get; }

    public void thread_init()
    {
      _init_guard.check_access();
      Log.notnull(_state);

      _menu_display_vm = new SparkMenuDisplayVM();
      _menu_display_vm.load_from(_state.menu_display ?? SparkMenuDisplaySettings.Default);
      _vm              = new FillsVM(_bus, _orders_model, _state, _settings_manager);
      _view            = new FillsView
      {
        DataContext = _vm
      };

      _commands        = new List<SparkCommand>
      {
        SparkCommands.window_settings_command(new DialogCommand(() =>
        {
          // A new dialog view model is built each time the command runs. It edits the fills_grid
          // section under the "grid" key. Before a settings VM is created, the settings are merged
          // with the window's current columns, so the dialog shows the live column set.
          ShellSettingsDialogVM<GridSettings, SimpleGridSettingsVM> vm = new ShellSettingsDialogVM<GridSettings, SimpleGridSettingsVM>(_settings_manager,
            us => us.fills_grid, "grid",
            s =>
            {
              s = s.with(_vm.columns.Select(c => c.create()));
              return _vm.grid_settings_manager.create_vm(s);
            });

          // The dialog title follows literal_title_source on the dispatcher. The subscription is
          // tied to the dialog VM and ends when that VM is disposed.
          vm.SubscribeDisposed(literal_title_source.OnDispatcher().Subscribe(t => vm.title = t));
          ShellSettingsDialog dialog = new ShellSettingsDialog
          {
            DataContext = vm
          };
          // A close request from the view model force-closes the dialog.
          vm.RequestClose += delegate
          {
            dialog.force_close();
          };
          return dialog;
        })),

        _menu_display_vm.spark_cmd
      };
    }

    public override void Dispose()
    {
      Disposable.dispose(ref _vm);
      // Only the commands that implement IDisposable are disposed.
      Commands.OfType<IDisposable>().DisposeAll();
    }

    protected override void OnParentViewCreated(SparkWindowView parent_view)
    {
      // Needs thread_init to have run first, since _menu_display_vm is created there.
      _menu_display_vm.safe_bind_to_view(parent_view);
    }
  }
}
