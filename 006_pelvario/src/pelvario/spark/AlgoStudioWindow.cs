using System.Windows;
using briribex.spark;
using briribex.api;
using briribex.shell;
using pelvario.ui.spark;
using StartupData = briribex.shell.AlgoStudioWindowFactory.StartupData;

namespace pelvario.spark
{
    /// <summary>
    /// The algo studio window: AlgoStudioView over an AlgoStudioVM, which lists the user's algo
    /// definitions (AlgoDefinitionService through OrdersModel.algo_model) and edits, saves and
    /// removes them.
    /// </summary>
    internal class AlgoStudioWindow : SparkWindow<StartupData>
    {
        const string _window_type = "Algo Studio";

        readonly AlgoStudioVM _vm;
        AlgoStudioView _view;

        public AlgoStudioWindow(OrdersModel model, AlgoStudioWindowFactory factory, IBus bus, StartupData state, ErrorReporter error_reporter)
            : base(_window_type, bus, factory, pelvario.ui.Icons.Tetris)
        {
            _vm = new AlgoStudioVM(model);
            _vm.load_from(state);
        }

        public override string window_type => _window_type;

        public override UIElement Content => _view ?? (_view = new AlgoStudioView { DataContext = _vm });

        public override StartupData SaveState => _vm.create();

        public override void Dispose() => _vm.Dispose();
    }
}
