using System.Collections.ObjectModel;
using System.Windows.Controls;
using System.Windows.Data;
using pelvario.spark;
using pelvario.ui.converters;

namespace pelvario.ui.spark
{
    /// <summary>
    /// The parameters of the algo selected in a ladder's order properties (DataContext: the
    /// LadderVM), shown in the ladder's parameterized order popup before the order is sent.
    /// </summary>
    internal class AlgoParamsView : ContentControl
    {
        /// <summary>
        /// The parameter groups of an algo definition (first value); its algo root (second value)
        /// is bound alongside, so a new root gives new groups.
        /// </summary>
        public static readonly IMultiValueConverter AlgoParamsConverter = ValueConverter.create((AlgoDefinitionVM definition, IAlgoVM algo_root) =>
        {
            var groups = new ObservableCollection<AlgoParamsGroupVM>();
            definition?.get_algo_params(groups);
            return groups;
        });

        public AlgoParamsView()
        {
            var grid = new AlgoEditorGridView();
            grid.SetBinding(DataContextProperty, new Binding("order_properties_vm.selected_algo_definition"));
            grid.SetBinding(AlgoEditorGridView.AlgoRootsProperty, new Binding(nameof(AlgoDefinitionVM.algo_roots)));
            grid.SetBinding(AlgoEditorGridView.SelectedAlgoRootProperty, new Binding(nameof(AlgoDefinitionVM.algo_root)));
            grid.SetBinding(AlgoEditorGridView.AlgoParamsProperty,
                BindingHelper.create_multi(AlgoParamsConverter, new Binding(), new Binding(nameof(AlgoDefinitionVM.algo_root))));
            Content = grid;
        }
    }
}
