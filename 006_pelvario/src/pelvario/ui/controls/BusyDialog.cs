using System;
using System.Windows;
using System.Windows.Controls;

namespace pelvario.ui.controls
{
    /// <summary>
    /// A small window telling the user to wait while Text is done; disposing it closes it.
    /// </summary>
    public class BusyDialog : Window, IDisposable
    {
        public BusyDialog()
        {
            SizeToContent = SizeToContent.WidthAndHeight;
            ResizeMode = ResizeMode.NoResize;
            WindowStartupLocation = WindowStartupLocation.CenterScreen;
            ShowInTaskbar = false;
            var text = new TextBlock { Margin = new Thickness(0, 0, 0, 8) };
            text.SetBinding(TextBlock.TextProperty, new System.Windows.Data.Binding(nameof(Text)) { Source = this });
            Content = new StackPanel
            {
                Margin = new Thickness(16),
                Children = { text, new ProgressBar { IsIndeterminate = true, Height = 6, Width = 240 } }
            };
        }

        public static readonly DependencyProperty TextProperty = WPFHelper.create_dp<string, BusyDialog>("Text", "");

        public string Text
        {
            get => (string)GetValue(TextProperty);
            set => SetValue(TextProperty, value);
        }

        public void Dispose() => Close();
    }
}
