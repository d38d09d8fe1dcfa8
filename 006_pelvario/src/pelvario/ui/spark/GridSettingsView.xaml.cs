/*
 * Code-behind for a grid settings user control. It exposes a section content object, a template
 * for that content and a cell template as dependency properties for markup to fill and bind.
 * Static converters map a boolean "can override" flag to visual state names. A multi-value
 * converter hides a column's display name when it matches the column id.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;
using pelvario.ui.converters;

namespace pelvario.ui.spark
{
    // Interaction logic for GridSettingsView.xaml
    public partial class GridSettingsView : UserControl
    {
        /// <summary>
        /// Like the two template properties below, this wraps a dependency property so it can be
        /// the target of a XAML binding; the template getters use "as", so a stored value of
        /// another type reads back as null.
        /// </summary>
        public object GridSectionContent { get { return GetValue (GridSectionContentProperty); } set { SetValue (GridSectionContentProperty, value); } }
        public DataTemplate GridSectionContentTemplate { get { return GetValue (GridSectionContentTemplateProperty) as DataTemplate; } set { SetValue (GridSectionContentTemplateProperty, value); } }

        public DataTemplate CellContentTemplate { get { return GetValue (CellContentTemplateProperty) as DataTemplate; } set { SetValue (CellContentTemplateProperty, value); } }

        public static readonly DependencyProperty GridSectionContentProperty =
            WPFHelper.create_dp<object?, GridSettingsView> ("GridSectionContent", (object?)null);

        public static readonly DependencyProperty GridSectionContentTemplateProperty =
            WPFHelper.create_dp<DataTemplate?, GridSettingsView> ("GridSectionContentTemplate", (DataTemplate?)null);

        public static readonly DependencyProperty CellContentTemplateProperty =
            WPFHelper.create_dp<DataTemplate?, GridSettingsView> ("CellContentTemplate", (DataTemplate?)null);

        /// <summary>
        /// A true input yields the Active state name and false yields the Inactive name, taken from
        /// the nested name classes below.
        /// </summary>
        public static readonly IValueConverter DisplayNameVisualStateConverter =
            ValueConverter.create ((bool can_override) => can_override ? VisualStateNames.DisplayName.Active : VisualStateNames.DisplayName.Inactive);

        public static readonly IValueConverter ColumnVisibilityToggleVisualStateConverter =
            ValueConverter.create ((bool can_override) => can_override ? VisualStateNames.ColumnVisibilityToggle.Active : VisualStateNames.ColumnVisibilityToggle.Inactive);

        /// <summary>
        /// The converters return these strings as visual state names, and GroupName names the group
        /// each Active/Inactive pair belongs to.
        /// </summary>
        public static class VisualStateNames
        {
            public static class DisplayName
            {
                public const string GroupName = "DisplayName";
                public static readonly string Active = "DisplayNameActive";
                public static readonly string Inactive = "DisplayNameInactive";
            }

            public static class ColumnVisibilityToggle
            {
                public const string GroupName = "ColumnVisibilityToggle";
                public static readonly string Active = "ColumnVisibilityToggleActive";
                public static readonly string Inactive = "ColumnVisibilityToggleInactive";
            }
        }

        public GridSettingsView ()
        {
            InitializeComponent ();
        }

        /// <summary>
        /// Each read of this property builds a new converter instance.
        /// </summary>
        public static IMultiValueConverter ColumnDisplayNameVisibilityConverter
        {
            get
            {
                // For example, id "Bid" with header "Bid" gives Collapsed, while header "Best Bid"
                // gives Visible, so a display name is only shown when it adds something beyond the
                // id.
                return ValueConverter.create ((string id, string header) => id == header ? Visibility.Collapsed : Visibility.Visible);
            }
        }

        /// <summary>
        /// This is a plain CLR property, not a dependency property, so it cannot be the target of a
        /// XAML binding.
        /// </summary>
        public bool EnableSoundTriggers { get; set; }
    }
}
