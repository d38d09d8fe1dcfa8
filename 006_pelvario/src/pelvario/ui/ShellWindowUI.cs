using System.Runtime.InteropServices;
using System.Windows;

namespace pelvario.ui
{
    /// <summary>
    /// The content of a shell window: a WPF element, or else the handle of a native window.
    /// </summary>
    public class ShellWindowUI
    {
        /// <summary>
        /// Key-downs in the content go to its DataContext when that is an IKeyListener (the ladder's
        /// space and algo hotkeys), on whichever window and thread the content is hosted.
        /// </summary>
        public ShellWindowUI(UIElement content)
        {
            Content = content;
            if (content is FrameworkElement fe)
                fe.KeyDown += (s, e) => (fe.DataContext as IKeyListener)?.key_down(e);
        }

        public ShellWindowUI(HandleRef hwnd_content) => HWNDContent = hwnd_content;

        public UIElement Content { get; }

        public HandleRef HWNDContent { get; }
    }
}
