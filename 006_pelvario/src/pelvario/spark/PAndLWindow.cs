/*
 * Hosts the P&L grid as a shared spark window. The constructor only stores its dependencies. The
 * view model, view and settings command are created in thread_init, which may run on a dedicated
 * thread named by thread_id, so Content, Commands and SaveState depend on thread_init having run
 * first. SaveState snapshots the view model's sorting, filters, calculation type and grid layout
 * and keeps that snapshot as the startup data.
 */
using briribex.shell;
using briribex.spark;
using briribex.config;
using GridSettings = pelvario.ui.settings.GridSettings;
using pelvario.config;
using pelvario.persist;
using pelvario.ui;
using pelvario.ui.settings;
using pelvario.ui.spark;
using pelvario.ui.utility;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reactive.Linq;
using System.Windows;
using System.Windows.Controls;

namespace pelvario.spark
{
    class PAndLWindow : SparkWindow<PAndLWindowFactory.PAndLStartupData>,
                        ISharedWindow
    {
        /// <summary>
        /// Returned by window_type to identify this kind of window.
        /// </summary>
        private const string _window_type = "PAndL";

        private readonly IWindowSettingsManager<GridSettings> _settings_manager;

        /// <summary>
        /// Replaced on every SaveState read, so a later thread_init starts from the most recent
        /// snapshot.
        /// </summary>
        private PAndLWindowFactory.PAndLStartupData _startup_data;

        private OrdersModel _orders_model;
        private PAndLView _view;
        private PAndLVM _vm;
        private PAndLWindowFactory _factory;
        private IReadOnlyList<SparkCommand> _commands;

        public PAndLWindow(
                OrdersModel orders_model,
                PAndLWindowFactory factory, 
                briribex.api.IBus bus, 
                PAndLWindowFactory.PAndLStartupData startup_data,
                System.Windows.Media.ImageSource Icon,
                IWindowSettingsManager<GridSettings> settings_manager) 
            : base("P&L", bus, factory, SparkCommands.ShowPAndL.icon)
        {
            _orders_model = orders_model;
            _factory = factory;
            _startup_data = startup_data;
            _settings_manager = settings_manager;
            // Freezing the image lets it be used from threads other than the one that created it.
            Icon.Freeze();
            // Names the dedicated "PnL" thread when the multi-threaded windows setting enables it
            // for P&L; otherwise the id is null.
            thread_id = Configuration.get<MultiThreadedWindows>().pnl ? "PnL" : default;
        }

        public override string window_type { get { return _window_type; }}

        public override PAndLWindowFactory.PAndLStartupData 
                    SaveState 
                { get { return _startup_data = new PAndLWindowFactory.PAndLStartupData(
                                            _vm.get_sorting_states(),
                                            _vm.get_filters_states(),
                                            _vm.selected_pnl_calc_type,
                                            this._vm.get_grid_save_state()); }}

        public override UIElement Content => _view;

        public override IEnumerable<SparkCommand> Commands => _commands;

        /// <summary>
        /// The sum of the default column widths plus a fixed 77.
        /// </summary>
        public override double MinWidth => PAndLWindowFactory.PAndLStartupData.DefaultGridSettings.columns.Sum(gcs => gcs.width)
                                            + 54
                                            + 5 
                                            + 18;

        public string thread_id { get; }
        public void thread_init()
        {
            // Built here rather than in the constructor, so the view model and view are created by
            // whichever thread runs thread_init.
            _vm = new PAndLVM(_bus, _orders_model, _startup_data, _settings_manager);
            _view = new PAndLView(_vm)
                  { DataContext = _vm };

            _commands = new List<SparkCommand>
                        { SparkCommands.window_settings_command(
                            new DialogCommand(() =>
                            {
                                // The dialog edits the pnl_grid section of the settings and offers
                                // saving as defaults; its editor view model is built from the
                                // chosen settings combined with the current columns.
                                var vm = new ShellSettingsDialogVM<GridSettings, SimpleGridSettingsVM>(
                                        this._settings_manager,
                                        us => us.pnl_grid,
                                        "grid",
                                        s => this._vm.grid_settings_manager.create_vm(
                                                            s.with(this._vm.columns.Select(c => c.create()))),
                                        show_save_as_defaults: true);

                                // Keeps the dialog title in step with the window title; the
                                // subscription is disposed along with the dialog view model.
                                vm.SubscribeDisposed(literal_title_source.OnDispatcher()
                                                                         .Subscribe(t => vm.title = t));

                                var dialog = new ShellSettingsDialog
                                    { DataContext = vm };

                                // A close request from the view model closes the dialog through
                                // force_close.
                                vm.RequestClose += (s, e) => dialog.force_close();
                                return dialog;
                            }))
                        };
        }

        public override void Dispose()
        {
            // Disposes the view model through the ref helper, then every command that implements
            // IDisposable.
            Disposable.dispose(ref _vm);
            Commands.OfType<IDisposable>().DisposeAll();
        }
    }
}
