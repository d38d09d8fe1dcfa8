using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;

namespace pelvario.ui.controls
{
    /// <summary>
    /// A grid cell shown as a link: a click on its text (or anywhere in it, with ClickMode
    /// Anywhere) runs Command with CommandParameter, a routed command targeting the cell.
    /// </summary>
    internal class HyperlinkCell : ContentControl
    {
        public static readonly DependencyProperty CommandProperty = WPFHelper.create_dp<ICommand, HyperlinkCell>(nameof(Command));
        public static readonly DependencyProperty CommandParameterProperty = WPFHelper.create_dp<object, HyperlinkCell>(nameof(CommandParameter));

        public ICommand Command { get => (ICommand)GetValue(CommandProperty); set => SetValue(CommandProperty, value); }
        public object CommandParameter { get => GetValue(CommandParameterProperty); set => SetValue(CommandParameterProperty, value); }
        public HyperlinkCellClickMode ClickMode { get; set; }

        public HyperlinkCell() => Cursor = Cursors.Hand;

        protected override void OnMouseLeftButtonUp(MouseButtonEventArgs e)
        {
            base.OnMouseLeftButtonUp(e);
            if (ClickMode != HyperlinkCellClickMode.Anywhere && !(e.OriginalSource is TextBlock)) return;
            if (Command is RoutedCommand routed) { if (routed.CanExecute(CommandParameter, this)) routed.Execute(CommandParameter, this); }
            else Command.TryExecuteIfCan(CommandParameter);
            e.Handled = true;
        }
    }
}
