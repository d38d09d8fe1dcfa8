/*
 * Dynamic column that shows each cell's view model in a ContentControl. CellTemplateSelector picks
 * the display template and CellEditingTemplateSelector picks the editing template.
 */
namespace pelvario.ui.controls
{
    using System.Windows;
    using System.Windows.Controls;
    using System.Windows.Data;

    internal class DataGridDynamicTemplateColumn : DataGridDynamicColumn
    {
        public DataTemplateSelector CellTemplateSelector { get; set; }
        public DataTemplateSelector CellEditingTemplateSelector { get; set; }

        protected override FrameworkElement generate_element_internal()
        {
            var el = new ContentControl
            {
                ContentTemplateSelector = CellTemplateSelector
            };
            // An empty Binding sets Content to the element's own DataContext. The base class sets
            // that to the cell view model, so the selector chooses its template from that view
            // model.
            el.SetBinding(ContentControl.ContentProperty, new Binding());
            return el;
        }

        protected override FrameworkElement generate_editing_element_internal()
        {
            var el = new ContentControl
            {
                ContentTemplateSelector = CellEditingTemplateSelector
            };
            el.SetBinding(ContentControl.ContentProperty, new Binding());
            return el;
        }
    }
}
