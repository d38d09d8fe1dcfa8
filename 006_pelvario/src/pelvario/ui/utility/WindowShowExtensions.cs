using System.Windows;
using System.Windows.Input;

namespace pelvario.ui.utility
{
    static class WindowShowExtensions
    {
        /// <summary>
        /// Shows the window with its top-left corner offset by (dx, dy) from the mouse pointer
        /// (negative offsets put the pointer inside the window); keep_on_screen moves it back
        /// inside the work area when it would stick out.
        /// </summary>
        public static void Show(this Window window, double dx, double dy, bool keep_on_screen = true)
        {
            var mouse = Application.Current?.MainWindow is Window main ? main.PointToScreen(Mouse.GetPosition(main)) : new Point();
            window.WindowStartupLocation = WindowStartupLocation.Manual;
            window.Left = mouse.X + dx;
            window.Top = mouse.Y + dy;
            if (keep_on_screen)
            {
                var area = SystemParameters.WorkArea;
                var width = double.IsNaN(window.Width) ? window.MinWidth : window.Width;
                var height = double.IsNaN(window.Height) ? window.MinHeight : window.Height;
                window.Left = System.Math.Max(area.Left, System.Math.Min(window.Left, area.Right - width));
                window.Top = System.Math.Max(area.Top, System.Math.Min(window.Top, area.Bottom - height));
            }
            window.Show();
        }
    }
}
