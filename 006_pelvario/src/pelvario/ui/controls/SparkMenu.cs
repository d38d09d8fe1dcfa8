using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;
using briribex.api;
using briribex.spark;

namespace pelvario.ui.controls
{
    /// <summary>
    /// A bar of buttons, one per command shown in toolbars (show_in_toolbar), each running its
    /// command on the given bus. Orientation lays the buttons out; ShowText adds each title to its
    /// icon.
    /// </summary>
    public class SparkMenu : ItemsControl
    {
        public static readonly DependencyProperty ShowTextProperty = WPFHelper.create_dp<bool, SparkMenu>("ShowText", true);

        public static readonly DependencyProperty OrientationProperty =
            WPFHelper.create_dp<Orientation, SparkMenu>("Orientation", Orientation.Vertical);

        public SparkMenu(IEnumerable<SparkCommand> commands, IBus bus)
        {
            var items = new ListCollectionView(commands.Select(c => new SparkCommandVM(c, bus)).ToList())
            {
                Filter = item => ((SparkCommandVM)item).show_in_toolbar,
                IsLiveFiltering = true
            };
            items.LiveFilteringProperties.Add(nameof(SparkCommandVM.show_in_toolbar));
            ItemsSource = items;

            var panel = new FrameworkElementFactory(typeof(StackPanel));
            panel.SetBinding(StackPanel.OrientationProperty, new Binding(nameof(Orientation)) { Source = this });
            ItemsPanel = new ItemsPanelTemplate(panel);
            ItemTemplate = item_template();
        }

        public bool ShowText
        {
            get => (bool)GetValue(ShowTextProperty);
            set => SetValue(ShowTextProperty, value);
        }

        public Orientation Orientation
        {
            get => (Orientation)GetValue(OrientationProperty);
            set => SetValue(OrientationProperty, value);
        }

        DataTemplate item_template()
        {
            var icon = new FrameworkElementFactory(typeof(Image));
            icon.SetBinding(Image.SourceProperty, new Binding(nameof(SparkCommandVM.icon)));
            icon.SetValue(WidthProperty, 16.0);
            icon.SetValue(HeightProperty, 16.0);
            var title = new FrameworkElementFactory(typeof(TextBlock));
            title.SetBinding(TextBlock.TextProperty, new Binding(nameof(SparkCommandVM.title)));
            title.SetValue(MarginProperty, new Thickness(4, 0, 0, 0));
            title.SetBinding(VisibilityProperty, new Binding(nameof(ShowText)) { Source = this, Converter = new BooleanToVisibilityConverter() });
            var content = new FrameworkElementFactory(typeof(StackPanel));
            content.SetValue(StackPanel.OrientationProperty, Orientation.Horizontal);
            content.AppendChild(icon);
            content.AppendChild(title);
            var button = new FrameworkElementFactory(typeof(Button));
            button.SetBinding(Button.CommandProperty, new Binding(nameof(SparkCommandVM.command)));
            button.SetBinding(ToolTipProperty, new Binding(nameof(SparkCommandVM.title)));
            button.SetValue(HorizontalContentAlignmentProperty, HorizontalAlignment.Left);
            button.AppendChild(content);
            return new DataTemplate { VisualTree = button };
        }
    }
}
