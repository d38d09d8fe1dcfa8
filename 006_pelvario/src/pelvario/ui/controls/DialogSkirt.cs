using System.Collections;
using System.Windows;
using System.Windows.Controls;

namespace pelvario.ui.controls
{
    /// <summary>
    /// The strip of buttons along the bottom of a dialog, right-aligned. Its items are buttons, or
    /// DialogSkirtItems it makes buttons for.
    /// </summary>
    public class DialogSkirt : ItemsControl
    {
        public DialogSkirt()
        {
            HorizontalAlignment = HorizontalAlignment.Right;
            var panel = new FrameworkElementFactory(typeof(StackPanel));
            panel.SetValue(StackPanel.OrientationProperty, Orientation.Horizontal);
            ItemsPanel = new ItemsPanelTemplate(panel);
        }

        public IEnumerable RightItems
        {
            get => ItemsSource;
            set => ItemsSource = value;
        }

        /// <summary>
        /// Picks the style of each button.
        /// </summary>
        public StyleSelector RightItemContainerStyleSelector
        {
            get => ItemContainerStyleSelector;
            set => ItemContainerStyleSelector = value;
        }

        protected override bool IsItemItsOwnContainerOverride(object item) => item is UIElement;

        protected override DependencyObject GetContainerForItemOverride() => new Button();

        protected override void PrepareContainerForItemOverride(DependencyObject element, object item)
        {
            base.PrepareContainerForItemOverride(element, item);
            if (element is Button button && item is DialogSkirtItem skirt_item)
            {
                button.Content = skirt_item.header;
                // An item without a command leaves the button to a command its style sets.
                if (skirt_item.command != null) button.Command = skirt_item.command;
                button.IsDefault = skirt_item.is_default;
                button.IsCancel = skirt_item.is_cancel;
            }
        }
    }
}
