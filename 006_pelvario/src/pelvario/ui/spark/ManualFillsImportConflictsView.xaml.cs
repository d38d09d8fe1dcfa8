/*
 * Code-behind for the manual fills import conflicts view. It names six fill components in an enum
 * and mirrors their names as static string fields so XAML bindings can refer to them.
 */
namespace pelvario.ui.spark;

using pelvario.utils;
using System.Diagnostics.CodeAnalysis;
using System.Windows.Controls;
using System.Windows.Data;
using static System.Windows.Data.Binding;
using static System.Windows.Data.RelativeSource;
using static System.Windows.Media.Brushes;

/// <summary>
/// ManualFillsImportConflictsView.xaml の相互作用ロジック
/// </summary>
internal partial class ManualFillsImportConflictsView : UserControl {

    public ManualFillsImportConflictsView() {
        InitializeComponent();
    }

    public enum ManualFillComponent {
        Security,
        Account,
        User,
        Side,
        Size,
        Price
    }

    /// <remarks> Allow for use in XAML bindings. </remarks>
    [SuppressMessage("Style", "IDE1006", Justification = "Allow for use in XAML bindings.")]
    [SuppressMessage("Design", "CA1707", Justification = "Allow for use in XAML bindings.")]
    static public class ManualFillComponentNames {
        /// <summary>
        /// Enum ToString yields the member's identifier, so each field equals its own name, such as
        /// "Security"; each value is computed once when the class is initialised, and a new enum
        /// member needs a matching field here.
        /// </summary>
        public static readonly string Security = ManualFillComponent.Security.ToString();
        public static readonly string Account = ManualFillComponent.Account.ToString();
        public static readonly string User = ManualFillComponent.User.ToString();
        public static readonly string Side = ManualFillComponent.Side.ToString();
        public static readonly string Size = ManualFillComponent.Size.ToString();
        public static readonly string Price = ManualFillComponent.Price.ToString();
    }
}
