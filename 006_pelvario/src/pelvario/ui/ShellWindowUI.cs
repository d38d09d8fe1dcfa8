using System.Runtime.InteropServices;
using System.Windows;

namespace pelvario.ui
{
    /// <summary>
    /// The content of a shell window: a WPF element, or else the handle of a native window.
    /// </summary>
    public class ShellWindowUI
    {
        public ShellWindowUI(UIElement content) => Content = content;

        public ShellWindowUI(HandleRef hwnd_content) => HWNDContent = hwnd_content;

        public UIElement Content { get; }

        public HandleRef HWNDContent { get; }
    }
}
