using System.Diagnostics.CodeAnalysis;
using System.Windows;
using System.Windows.Controls.Primitives;

namespace pelvario.ui.controls {

class ExpanderToggleButton : ToggleButton {
    /// <summary>
    /// Extra padding for the arrow button
    /// </summary>
    public static readonly DependencyProperty ArrowPaddingProperty = WPFHelper.create_dp<
        Thickness,
        ExpanderToggleButton>("ArrowPadding", default);

    /// <summary>
    /// Overriding the default style key makes WPF look up the theme style for this type instead of
    /// reusing ToggleButton's.
    /// </summary>
    static ExpanderToggleButton() {
        // Check http://msdn.microsoft.com/en-us/library/ms753192.aspx [Lookless Controls] for details regarding Themes and how WPF loads them
        DefaultStyleKeyProperty.OverrideMetadata(typeof(ExpanderToggleButton), new FrameworkPropertyMetadata(typeof(ExpanderToggleButton)));
    }

    public Thickness ArrowPadding {
        get { return (Thickness)GetValue(ArrowPaddingProperty); }
        set { SetValue(ArrowPaddingProperty, value); }
    }
}

} // eof namespace pelvario.ui.controls
