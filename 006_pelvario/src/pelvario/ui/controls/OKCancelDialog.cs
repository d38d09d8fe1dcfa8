using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;

namespace pelvario.ui.controls
{
    /// <summary>A small dialog: CoreContent above OK and Cancel; OK runs OKCommand and closes.</summary>
    internal class OKCancelDialog : Window
    {
        readonly ContentControl _core = new ContentControl();

        public ICommand OKCommand { get; set; }
        public object CoreContent { get => _core.Content; set => _core.Content = value; }

        public OKCancelDialog()
        {
            SizeToContent = SizeToContent.WidthAndHeight;
            var ok = new Button { Content = "OK", IsDefault = true, Width = 70, Margin = new Thickness(4) };
            ok.Click += (s, e) => { if (OKCommand?.CanExecute(null) != false) OKCommand?.Execute(null); Close(); };
            var cancel = new Button { Content = "Cancel", IsCancel = true, Width = 70, Margin = new Thickness(4) };
            var buttons = new StackPanel { Orientation = Orientation.Horizontal, HorizontalAlignment = HorizontalAlignment.Right };
            buttons.Children.Add(ok);
            buttons.Children.Add(cancel);
            var root = new DockPanel();
            DockPanel.SetDock(buttons, Dock.Bottom);
            root.Children.Add(buttons);
            root.Children.Add(_core);
            Content = root;
        }
    }
}
