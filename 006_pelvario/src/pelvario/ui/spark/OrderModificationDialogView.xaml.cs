/*
 * Code-behind for the order modification control and dialog. The control adds a nullable bool
 * attached IsDirty property, and the dialog hooks into close requests after loading its XAML.
 */
namespace pelvario.ui.spark;

using pelvario.spark;
using pelvario.ui.converters;
using pelvario.ui.utility;
using System.Windows;
using static briribex.api.Side;

/// <summary>
/// OrderModificationControl.xaml の相互作用ロジック
/// </summary>

public partial class OrderModificationControl {
    #region Dependency Properties
    /// <summary>
    /// The default is null, so the property has three states: null, true and false; GetIsDirty uses
    /// as to read null back.
    /// </summary>
    static public readonly DependencyProperty IsDirtyProperty =
        DependencyProperty.RegisterAttached("IsDirty", typeof(bool?), typeof(OrderModificationControl), new PropertyMetadata(null));
    static public bool? GetIsDirty(DependencyObject d) => d.GetValue(IsDirtyProperty) as bool?;
    static public void SetIsDirty(DependencyObject d, bool? value) { d.SetValue(IsDirtyProperty, value); }
    #endregion
    public OrderModificationControl() {
        InitializeComponent();
    }
}

public partial class OrderModificationDialog {
    public OrderModificationDialog() {
        InitializeComponent();
        // Called after InitializeComponent, so the window's XAML is already loaded.
        this.listen_for_close_requests();
    }
}
