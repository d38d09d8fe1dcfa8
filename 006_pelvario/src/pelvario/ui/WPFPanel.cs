/*
 * Hosts WPF content in a Windows Forms panel through a child HwndSource window parented to the
 * panel's handle. The panel may take the content's explicit size at construction; afterwards each
 * panel resize converts its pixel size to WPF units with the device transform captured when the
 * panel becomes visible, and writes it onto the content.
 */
using System;
using System.Runtime.InteropServices;
using System.Windows;
using System.Windows.Forms;
using System.Windows.Interop;
using System.Windows.Media;

namespace pelvario.ui
{
    public 
    class WPFPanel : Panel
    {
        private const int CS_VREDRAW = 0x0001;
        private const int CS_HREDRAW = 0x0002;
        private const int WS_CHILD = 0x40000000;
        private const int WS_EX_NOPARENTNOTIFY = 0x00000004;

        private HwndSource _src;

        [DllImport("user32.dll", SetLastError = true)]
        [return: MarshalAs(UnmanagedType.Bool)]
        private static extern bool ShowWindow(HandleRef hwnd, int nCmdShow);

        public WPFPanel(UIElement child)
        {
            // Reading this.Handle creates the panel's window if needed, so the child window has a
            // parent; it sits at 0,0.
            _src = new HwndSource(CS_VREDRAW | CS_HREDRAW,
                                  WS_CHILD,
                                  WS_EX_NOPARENTNOTIFY, 0, 0, 
                                  "WPF Content Host",
                                  this.Handle);
            (int Width, int Height)? size_to_use = null;
            // Only a FrameworkElement with both Width and Height set seeds the size; values
            // truncate to int, e.g. 300.7 by 150 gives 300 by 150.
            if (child is FrameworkElement fe && !double.IsNaN(fe.Width) && !double.IsNaN(fe.Height))
            {
                // Default the panel size to the child's original size
                size_to_use = ((int)fe.Width, (int)fe.Height);
            }

            _src.RootVisual = child;

            if (size_to_use is { } record)
            {
                // Hypothetically we want the host (this) windows forms
                // panel to take the default size of the child instead of its own
                // size when first initialized.
                Width = record.Width;
                Height = record.Height;
            }
        }

        public Visual RootVisual { get { return _src.RootVisual; } }

        private Matrix _transform_from_device = Matrix.Identity;

        protected override void OnVisibleChanged(EventArgs e)
        {
            base.OnVisibleChanged(e);
            if (Visible)
            {
                ShowWindow(_src.CreateHandleRef(), 1);


                //This appears to be necessary after transitioning 
                //To per monitor dpi awareness. See link below for details.
                //https://docs.microsoft.com/en-us/dotnet/framework/winforms/advanced/per-monitor-v2-dpi-awareness
                var source = PresentationSource.FromVisual(_src.RootVisual);
                // Without a presentation source the old transform is kept; otherwise it is
                // refreshed and the size reapplied so the content matches the monitor's DPI.
                if (source != null)
                {
                    _transform_from_device = source.CompositionTarget.TransformFromDevice;
                    OnSizeChanged(EventArgs.Empty);
                }
            }
        }

        protected override void OnSizeChanged(EventArgs e)
        {
            base.OnSizeChanged(e);
            if (_src.RootVisual is FrameworkElement fe)
            {
                // E.g. at 144 DPI the transform scales by 96/144, so a 300 by 150 panel sizes the
                // content 200 by 100; before the first capture it is identity.
                var device_to_visual = _transform_from_device.Transform(new Point(Width, Height));
                fe.Width = device_to_visual.X;
                fe.Height = device_to_visual.Y;
            }
        }
    }
}
