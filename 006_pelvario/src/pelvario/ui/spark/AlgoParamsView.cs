using System.Windows.Controls;
using System.Windows.Data;

namespace pelvario.ui.spark
{
    /// <summary>
    /// The parameters of the algo selected in a ladder's order properties (DataContext: the
    /// LadderVM), shown in the ladder's parameterized order popup before the order is sent.
    /// </summary>
    internal class AlgoParamsView : ContentControl
    {
        public AlgoParamsView()
        {
            var grid = new AlgoEditorGridView();
            BindingOperations.SetBinding(grid, AlgoEditorGridView.AlgoRootsProperty, new Binding("order_properties_vm.selected_algo_definition.algos_view"));
            Content = grid;
        }
    }
}
