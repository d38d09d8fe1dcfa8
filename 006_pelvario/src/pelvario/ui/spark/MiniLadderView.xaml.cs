/*
 * Code-behind for the mini ladder. It registers Settings and CanUserSendOrders through
 * WPFHelper.create_dp and wraps each in a CLR property.
 */
namespace pelvario.ui.spark;

using pelvario.spark;
using System.Windows;

/// <summary>
/// MiniLadderView.xaml の相互作用ロジック
/// </summary>
internal partial class MiniLadderView {
    static public readonly DependencyProperty SettingsProperty = WPFHelper.create_dp<LadderSettings, MiniLadderView>(nameof(Settings));
    static public readonly DependencyProperty CanUserSendOrdersProperty = WPFHelper.create_dp<bool, MiniLadderView>(nameof(CanUserSendOrders), false);

    /// <summary>
    /// The as cast makes the getter return null when no LadderSettings is stored.
    /// </summary>
    public LadderSettings? Settings { get => GetValue(SettingsProperty) as LadderSettings; set => SetValue(SettingsProperty, value); }

    /// <summary>
    /// The unboxing cast relies on a bool always being stored; the registered default is false.
    /// </summary>
    public bool CanUserSendOrders { get => (bool)GetValue(CanUserSendOrdersProperty); set => SetValue(CanUserSendOrdersProperty, value); }

    public MiniLadderView() {
        InitializeComponent();
    }
}
