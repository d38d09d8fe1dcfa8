/*
 * Holds a shared drag handler for ladder column-header thumbs and a settings dialog window that
 * exposes two resource key strings.
 */
namespace pelvario.ui.spark;

using System.Collections.Immutable;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;

static internal class LadderViewHelper {
    static public readonly DragDeltaEventHandler ColumnHeaderThumb_DragDeltaHandler = (s, e) => {
        // For example, ActualWidth 50, MinWidth 40 and HorizontalChange -15 give 35 < 40, so the
        // event is marked handled; a thumb with no Canvas ancestor never marks it.
        e.Handled = s is Thumb thumb && thumb.try_find_ancestor_of_type(out Canvas? canvas)
                 && (canvas.ActualWidth + e.HorizontalChange < canvas.MinWidth);
    };
}

/// <summary>
/// 板の設定に使うダイアログ
/// </summary>
public partial class LadderSettingsDialog : Window {

    public LadderSettingsDialog() {
        InitializeComponent();
    }

    public const string ResetToFactoryKey = "Reset";
    public const string CopyFromOtherKey = "Copy";
}
