/*
 * Code-behind for the ladder settings editor. It supplies multi-value converters for XAML bindings
 * (column toggle tooltip, market-break line brush, volume bar width), string template keys, and an
 * attached uint property for volume component values.
 */
namespace pelvario.ui.spark;

using pelvario.spark;
using pelvario.ui.converters;
using System.Windows;
using System.Windows.Data;
using System.Windows.Media;

/// <summary>
/// 板モジュールの設定エディタ
/// </summary>
internal partial class LadderSettingsView {

    /// <summary>
    /// For example, can_toggle_show false, show true, col_name "Volume" gives "Volume cannot be
    /// hidden."; can_toggle_show true with show false gives "Show Volume".
    /// </summary>
    public static readonly IMultiValueConverter LadderColumnToggleShowToolTipConverter = 
        ValueConverter.create((bool can_toggle_show, bool show, string col_name) => (can_toggle_show) switch {
            false => $"{col_name} cannot be {(show ? "hidden" : "shown")}.",
            true => $"{(show ? "Hide" : "Show")} {col_name}"
        });

    /// <summary>
    /// A new brush is built on each conversion while shown; the cast gives both branches the common
    /// Brush type.
    /// </summary>
    public static IMultiValueConverter MktBreakLineBrushConverter = 
        ValueConverter.create((Color color, bool show) => show ? new SolidColorBrush(color) 
                                                               : Brushes.Transparent as Brush);

    /// <summary>
    /// Being expression-bodied, this property creates a new converter on every get, unlike the
    /// fields above.
    /// </summary>
    public static IMultiValueConverter VolumeBarWidthConverter
        => ValueConverter.create((uint value, uint max, double container_width) => {
                // Example: value 30, max 120, width 200 gives 200*30/120 = 50. The arithmetic is
                // double, so max 0 yields infinity, or NaN when value is also 0, rather than
                // throwing.
                return container_width * value / max;
            });

    /// <summary>
    /// nameof makes each key's string equal its own identifier, so XAML and code refer to the same
    /// text.
    /// </summary>
    public const string OrdersColumnTemplateKey = nameof(OrdersColumnTemplateKey);
    public const string VolumeColumnTemplateKey = nameof(VolumeColumnTemplateKey);
    public const string LastColumnTemplateKey = nameof(LastColumnTemplateKey);
    public const string FavoriteAlgoAddButtonTemplateKey = nameof(FavoriteAlgoAddButtonTemplateKey);

    #region Dependency Properties

    /// <summary>
    /// The default is written as 0u because WPF requires the default value's type to match the
    /// registered uint type.
    /// </summary>
    static public readonly DependencyProperty VolumeComponentValueProperty =
        DependencyProperty.RegisterAttached("VolumeComponentValue", typeof(uint), typeof(LadderSettingsView), new PropertyMetadata(0u));
    static public uint GetVolumeComponentValue(DependencyObject d) => (uint)d.GetValue(VolumeComponentValueProperty);
    static public void SetVolumeComponentValue(DependencyObject d, uint value) { d.SetValue(VolumeComponentValueProperty, value); }
    #endregion

    public LadderSettingsView() {
        InitializeComponent();
    }
}
