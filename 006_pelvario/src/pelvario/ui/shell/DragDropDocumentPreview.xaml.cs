/*
 * Shows a small floating window with a snapshot of a tab document while it is dragged, and moves
 * the window to follow the mouse. The constructor renders the snapshot into the DataContext,
 * places the window at the pointer and starts a timer that moves it to an offset from the pointer
 * about 30 times a second. A native hosted window is captured from the screen with GDI calls, and
 * WPF content is rendered through RenderTargetBitmap. Dispose stops the timer and closes the
 * window.
 */
using System;
using System.Windows;
using System.Windows.Interop;
using System.Windows.Media;
using System.Windows.Media.Imaging;
using System.Windows.Threading;
using System.Runtime.InteropServices;
using briribex;
using pelvario.ui.native;
using pelvario.ui.utility;

namespace pelvario.ui.shell
{
  /// <summary> Interaction logic for DragDropDocumentPreview.xaml </summary>
  public partial class DragDropDocumentPreview : System.Windows.Window, System.IDisposable
  {
    System.Windows.Threading.DispatcherTimer _timer = new System.Windows.Threading.DispatcherTimer();
    public DragDropDocumentPreview(TabDocument document)
    {
      InitializeComponent();
      try
      {
        DataContext = create_preview(document);
      }
      catch (System.Exception)
      {
        // On this path the timer is never started, so the window does not track the mouse.
        Hide(); // If we hide now it then "shows" when Show() method is called.
        return;
      }
      this.move_to_mouse(0, 0);
      _timer.Interval = TimeSpan.FromSeconds(1.0 / 30);
      _timer.Tick += timer_Tick;
      _timer.Start();
      Show();
    }

    void timer_Tick(object sender, EventArgs e)
    {
      this.move_to_mouse(7,7);
    }

    ImageSource create_preview(TabDocument document)
    {
      if (document.Content == null)
        return null;

      var framework = (System.Windows.FrameworkElement)document.Content;
      // Keeps the content's aspect ratio at this window's width. For example, content that is 800
      // by 600 in a window 200 wide gives a scale of 4 and a height of 150.
      var scale 	  = framework.ActualWidth/this.Width;
      var w = (int)this.Width;
      var h = (int)(framework.ActualHeight / scale);

      if (document.ViewModel.AppContent is HwndContentHost)
      {
        System.Console.WriteLine("Begin drag of HwndContentHost");
        // The capture copies the screen pixels under the host's top-left corner, so it shows
        // whatever is visible there at the moment of the drag.
        var host_xy 	= ((HwndContentHost)document.ViewModel.AppContent).PointToScreen(new System.Windows.Point(0,0));
        var dc 			= NativeMethods.GetDC(System.IntPtr.Zero);
        var memDC		= NativeMethods.CreateCompatibleDC(dc);
        var bitmap 		= NativeMethods.CreateCompatibleBitmap(dc,w,h);

        // The previous bitmap is saved so it can be put back into the memory DC before the new
        // bitmap is deleted.
        var old_bitmap = NativeMethods.SelectObject(memDC, bitmap);
        // Halftone stretching keeps the downscaled copy readable instead of dropping rows and
        // columns.
        NativeMethods.SetStretchBltMode( dc, NativeMethods.STRETCH_HALFTONE);
        NativeMethods.StretchBlt(memDC, 0, 0, w, h, dc, (int)host_xy.X, (int)host_xy.Y, (int)framework.ActualWidth, (int)framework.ActualHeight, NativeMethods.TernaryRasterOperations.SRCCOPY);

        // The BitmapSource is created before the GDI bitmap and the DCs are released.
        var source 		= System.Windows.Interop.Imaging.CreateBitmapSourceFromHBitmap(bitmap, System.IntPtr.Zero, System.Windows.Int32Rect.Empty, BitmapSizeOptions.FromEmptyOptions());
        NativeMethods.SelectObject(memDC, old_bitmap);
        NativeMethods.DeleteObject(bitmap);
        NativeMethods.ReleaseDC(System.IntPtr.Zero, dc);
        DeleteDC(memDC);
        return source;
      }
      else if(document.Content is System.Windows.FrameworkElement)
      {
        // Renders at 96 DPI into a w by h target in premultiplied BGRA format.
        var renderer = new System.Windows.Media.Imaging.RenderTargetBitmap(w, h, 96, 96, System.Windows.Media.PixelFormats.Pbgra32);
        renderer.Render(framework);
        return renderer;
      }
      else
      {
        Log.Ui.Warn($"Unexpected document type in TabDocument: {document.Content.GetType()}");
        return Icons.Logo; // fallback to the application logo.
      }
    }

    [DllImport("gdi32.dll")]
    private static extern bool DeleteDC(System.IntPtr hdc);

    public void Dispose()
    {
      try
      {
        // The timer is stopped before Close so that no further tick moves a closed window.
        // Exceptions are swallowed so that disposing after a failed construction does not throw.
        _timer.Stop();
        Close();
      }
      catch { }
    }
  }
}
