/*
 * Captures the whole virtual screen through GDI, at native size or stretched to a given size, and
 * returns it encoded as JPEG or PNG. capture_encoded picks the encoder first, so a bad format
 * throws before any capture, then takes a BitmapSource from one of the two capture methods and
 * saves it into a MemoryStream. Both capture methods take the screen DC, draw into a compatible
 * memory bitmap, build a BitmapSource from it and then release the GDI objects.
 */
using System;
using System.Windows.Interop;
using System.Windows.Media.Imaging;
using pelvario.ui.native;
using System.IO;
using System.Windows;
using briribex;

namespace pelvario.ui.utility
{
    /// <summary>
    /// Place holder class for future consideration of screen capture mechanism.
    /// </summary>
    public class ScreenCapture
    {
        /// <summary>
        /// Memory DCs made with CreateCompatibleDC are freed with DeleteDC, while the screen DC
        /// from GetDC goes back through ReleaseDC.
        /// </summary>
        [System.Runtime.InteropServices.DllImport("gdi32.dll")]
        private static extern bool DeleteDC(System.IntPtr hdc);

        static BitmapEncoder get_encoder(string format)
        {
            BitmapEncoder encoder = null;

            // Only the exact lower-case names are accepted; anything else, including JPEG or jpg,
            // throws ArgumentException.
            if (format == "jpeg")
                encoder = new JpegBitmapEncoder();
            else if (format == "png")
                encoder = new PngBitmapEncoder();
            else
                throw new ArgumentException("format");

            return encoder;
        }

        public static Stream capture_encoded(string format)
        {
            return capture_encoded(format, 0, 0);
        }

        /// <summary>
        /// Captures the screen and returns the encoded stream 
        /// </summary>
        /// <param name="format">"jpeg" or "png"</param>
        /// <param name="width">destination width  (if the value is zero, height value is ignored)</param>
        /// <param name="height">destination height</param>
        /// <returns>encoded bitmap stream</returns>
        public static Stream capture_encoded(string format, int width, int height)
        {
            Log.Ui.Info($"Capturing screenshot ({format})");
            
            BitmapEncoder encoder = get_encoder(format);

            // A zero or negative value in either dimension gives a native-size capture, e.g. 800
            // by 0 is not scaled.
            var bitmap = (width <= 0 || height <= 0) ? capture() : capture(width, height);

            if (bitmap != null)
            {
                BitmapFrame frame = BitmapFrame.Create(bitmap);
                encoder.Frames.Add(frame);

                MemoryStream ms = new MemoryStream();
                encoder.Save(ms);
                // Rewound so the caller reads from the start; nothing here disposes the stream.
                ms.Position = 0;
                return ms;
            }

            return null;
        }

        static System.Windows.Int32Rect screen_size()
        {
            int factor = 1;
            // The virtual screen spans all monitors, so Left and Top can be negative when a
            // monitor sits left of or above the primary one; a factor of 1 leaves the values
            // unscaled.
            return new System.Windows.Int32Rect((int)(SystemParameters.VirtualScreenLeft * factor), (int)(SystemParameters.VirtualScreenTop * factor),
                (int)(SystemParameters.VirtualScreenWidth * factor), (int)(SystemParameters.VirtualScreenHeight * factor));
        }

        static BitmapSource capture()
        {
            var screen = screen_size();
            System.IntPtr data_window = native.NativeMethods.GetDC(System.IntPtr.Zero);
            System.IntPtr mem_dc = native.NativeMethods.CreateCompatibleDC(data_window);
            
            // A zero window handle passed to GetDC selects the whole screen; the bitmap is sized
            // to the virtual screen and BitBlt copies from its origin to 0,0.
            System.IntPtr bmp_data = native.NativeMethods.CreateCompatibleBitmap(data_window, screen.Width, screen.Height);
            native.NativeMethods.SelectObject(mem_dc, bmp_data);
            native.NativeMethods.BitBlt(mem_dc, 0, 0, screen.Width, screen.Height, data_window, screen.X, screen.Y, (int)native.TernaryRasterOperations.SRCCOPY);

            BitmapSource bitmapSource = Imaging.CreateBitmapSourceFromHBitmap(
                bmp_data, System.IntPtr.Zero, Int32Rect.Empty, BitmapSizeOptions.FromEmptyOptions());

            // The handles are released only after the BitmapSource has been built from bmp_data.
            native.NativeMethods.ReleaseDC(System.IntPtr.Zero, data_window);
            DeleteDC(mem_dc);
            native.NativeMethods.DeleteObject(bmp_data);
            return bitmapSource;
        }

        static BitmapSource capture(int width_dest, int height_dest)
        {
            var screen = screen_size();
            System.IntPtr data_window = native.NativeMethods.GetDC(System.IntPtr.Zero);
            System.IntPtr mem_dc = native.NativeMethods.CreateCompatibleDC(data_window);
            
            System.IntPtr bmp_data = native.NativeMethods.CreateCompatibleBitmap(data_window, width_dest, height_dest);
            native.NativeMethods.SelectObject(mem_dc, bmp_data);
            native.NativeMethods.SetStretchBltMode(mem_dc, 4);

            // The whole virtual screen is squeezed into width_dest by height_dest without keeping
            // the aspect ratio, e.g. 3840 by 1080 into 800 by 600 stretches it vertically.
            native.NativeMethods.StretchBlt(mem_dc, 0, 0, width_dest, height_dest, 
                data_window, screen.X, screen.Y, screen.Width, screen.Height, (int)native.TernaryRasterOperations.SRCCOPY);


            BitmapSource bitmapSource = Imaging.CreateBitmapSourceFromHBitmap(
                bmp_data, System.IntPtr.Zero, Int32Rect.Empty, BitmapSizeOptions.FromEmptyOptions());

            native.NativeMethods.ReleaseDC(System.IntPtr.Zero, data_window);
            DeleteDC(mem_dc);
            native.NativeMethods.DeleteObject(bmp_data);
            return bitmapSource;
        }
    }
}
