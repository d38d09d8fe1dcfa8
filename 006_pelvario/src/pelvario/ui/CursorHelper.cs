using System.Windows.Input;

namespace pelvario.ui
{
    internal static class FontWeightExtensions
    {
        /// <summary>The weight of an OpenType weight (1-999); values outside that range are clamped.</summary>
        public static System.Windows.FontWeight from_open_type_weight_safe(this int weight) =>
            System.Windows.FontWeight.FromOpenTypeWeight(System.Math.Clamp(weight, 1, 999));
    }

    internal static class CursorHelper
    {
        /// <summary>A cursor showing the visual (size in device-independent units), hot spot at its top left.</summary>
        public static Cursor create_cursor(System.Windows.Media.Visual visual, System.Windows.Size size)
        {
            var bitmap = new System.Windows.Media.Imaging.RenderTargetBitmap(System.Math.Max(1, (int)size.Width), System.Math.Max(1, (int)size.Height), 96, 96, System.Windows.Media.PixelFormats.Pbgra32);
            bitmap.Render(visual);
            var png = new System.IO.MemoryStream();
            var encoder = new System.Windows.Media.Imaging.PngBitmapEncoder();
            encoder.Frames.Add(System.Windows.Media.Imaging.BitmapFrame.Create(bitmap));
            encoder.Save(png);
            // A .cur file of one PNG image: header (type 2 = cursor), one directory entry, the image.
            var cur = new System.IO.MemoryStream();
            var w = new System.IO.BinaryWriter(cur);
            w.Write((short)0); w.Write((short)2); w.Write((short)1);
            w.Write((byte)(bitmap.PixelWidth & 0xFF)); w.Write((byte)(bitmap.PixelHeight & 0xFF)); w.Write((byte)0); w.Write((byte)0);
            w.Write((short)0); w.Write((short)0); w.Write((int)png.Length); w.Write(22);
            w.Write(png.ToArray());
            cur.Position = 0;
            return new Cursor(cur);
        }
    }
}
