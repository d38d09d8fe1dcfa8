using System.Windows.Controls;
using System.Windows.Data;

namespace pelvario.spark
{
    /// <summary>The algo parameters of the ladder's parameterized-order popup: its view model's order properties, in their templates.</summary>
    internal class AlgoParamsView : UserControl
    {
        public AlgoParamsView()
        {
            var content = new ContentControl();
            content.SetBinding(ContentControl.ContentProperty, new Binding("order_properties_vm"));
            Content = content;
        }
    }
}
