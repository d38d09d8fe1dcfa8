/*
 * Provides DPI scaling for WinForms controls and images, and pixel snapping for WPF drawing. The
 * scaling helpers multiply sizes, positions and button images by dpi_ratio, and they return early
 * when that ratio is 1.0. The rounding helpers snap doubles, points, sizes, rects and thicknesses
 * to a grid of 1/dpi_ratio. The drawing helpers combine that rounding with guideline sets or
 * half-pen offsets, so strokes land on device pixels. Every method reads the same static ratio
 * fields.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using briribex.api;
using briribex.utils;
using pelvario.ui.controls;
using Control = System.Windows.Forms.Control;
using Brush = System.Windows.Media.Brush;
using Image = System.Drawing.Image;
using Pen = System.Windows.Media.Pen;
using Point = System.Windows.Point;
using Size = System.Windows.Size;

namespace pelvario.ui.dpi
{
  public static class HighDpiExtensions
  {
    /// <summary>
    /// Only the static constructor assigns these; pixel_unit is the reciprocal of dpi_ratio and
    /// fdpi_ratio is its float copy.
    /// </summary>
    public static readonly double dpi_ratio;
    public static readonly double pixel_unit;
    public static readonly float fdpi_ratio;
		
    static HighDpiExtensions()
    {
      // With the ratio at 1.0, pixel_unit is 1.0 and the scaling methods below that check DPIIsOne
      // or dpi_ratio == 1.0 return without changing anything.
      dpi_ratio = 1.0;
      pixel_unit = 1.0 / dpi_ratio;
      fdpi_ratio = (float)dpi_ratio;
    }
    
    public static bool DPIIsOne()
    {
      return dpi_ratio == 1.0;
    }
    /// <summary>
    /// Walks the control tree depth first and swaps each button's image for a stretched copy. It
    /// returns the new images, which the caller owns and must dispose.
    /// </summary>
    public static IEnumerable<IDisposable> AdjustControlsThroughDPI(this Control.ControlCollection controls)
    {
      // At ratio 1.0 the result is an empty array and no control is touched.
      if (dpi_ratio == 1.0)
        return new IDisposable[0];
      var _stretched_images = new List<IDisposable>();
      foreach(Control c in controls)
      {
        if (c == null)
          continue;
        // A button's image is stretched, but its child controls are not visited; only non-button
        // controls recurse.
        if (c is System.Windows.Forms.ButtonBase button)
        {
          AdjustControlsThroughDPI(button, _stretched_images);
        }
        else
        {
          var children = c.Controls;
          if(children.Count > 0)
          {
            _stretched_images.AddRange(AdjustControlsThroughDPI(children));
          }
        }
      }
      return _stretched_images;
    }
    /// <summary>
    /// A button with no image is left alone; otherwise the stretched image is assigned and added to
    /// list for later disposal.
    /// </summary>
    private static void AdjustControlsThroughDPI(this System.Windows.Forms.ButtonBase button, IList<IDisposable> list)
    {
      Image? i0 = button.Image;
      if (i0 == null)
        return;
      Image i1 = GetImageStretchedDPI(i0);
      button.Image = i1;
      list.Add(i1);
    }
    /// <summary>
    /// Dimensions are truncated by MultipliedByDPIRatio, so at a ratio of 1.25 a 15-pixel side
    /// becomes (int)18.75 = 18 pixels.
    /// </summary>
    public static Image GetImageStretchedDPI(this Image imageIn)
    {
      int width = imageIn.Width.MultipliedByDPIRatio(), height = imageIn.Height.MultipliedByDPIRatio();
      Bitmap bm = new Bitmap(width, height);
      using (var gfxc = Graphics.FromImage(bm))
      {
        InterpolationMode mode = InterpolationMode.HighQualityBicubic;
        // At 2x or more, nearest-neighbour keeps hard pixel edges; below that, bicubic smooths
        // fractional scaling.
        if(dpi_ratio >= 2.0)
          mode = InterpolationMode.NearestNeighbor;
        gfxc.InterpolationMode = mode;
        gfxc.DrawImage(imageIn, new System.Drawing.Rectangle(0, 0, width, height));
      }
      // The source image is disposed, so callers must stop using imageIn and keep only the
      // returned bitmap.
      imageIn.Dispose();
      return bm;
    }
    public static int MultipliedByDPIRatio(this int i)
    {
      // The cast truncates toward zero, so at a ratio of 1.5 both 7 and 7.9 give 10 and 11.
      return (int)(i * dpi_ratio);
    }
    public static double MultipliedByDPIRatio(this double d)
    {
      return d * dpi_ratio;
    }
    /// <summary>
    /// Scales the size and position of c and, recursively, of every descendant; it does nothing at
    /// ratio 1.0.
    /// </summary>
    public static void adjust_dpi(this Control c)
    {
      if (DPIIsOne())
        return;
      c.Height = c.Height.MultipliedByDPIRatio();
      c.Width = c.Width.MultipliedByDPIRatio();
      c.Top = c.Top.MultipliedByDPIRatio();
      c.Left = c.Left.MultipliedByDPIRatio();
      foreach(var ch in c.Controls)
      {
        // ControlCollection enumerates as object, so non-Control items are skipped.
        if (!(ch is Control control))
          continue;
        control.adjust_dpi();
      }
    }
    
    //visuals
    public static System.Windows.Point PointToScreenPixels(this Visual visual, double x, double y)
    {
      return visual.PointToScreenPixels(new System.Windows.Point(x, y));
    }
    public static System.Windows.Point PointToScreenPixels(this Visual visual, System.Windows.Point point)
    {
      // Takes the screen point that WPF returns and multiplies both coordinates by pixel_unit, the
      // reciprocal of dpi_ratio.
      System.Windows.Point p = visual.PointToScreen(point);
      return new System.Windows.Point(p.X * pixel_unit, p.Y * pixel_unit);
    }

    /// <summary>
    /// Rounds on the grid set by the current dpi_ratio.
    /// </summary>
    public static double RoundLayoutValue(this double value)
    {
      return RoundLayoutValue(value, dpi_ratio);
    }
    
    /// <summary>
    /// Applies rounding to a value so that it fits into a coordinate system with
    /// dpiScale unit length.  If the scale were 96, for example, this would round
    /// value into space where one unit represents 1/96th of an inch.
    /// </summary>
    public static double RoundLayoutValue(double value, double dpiScale)
    {
      // If we're at 100% scaling, then we'll round to a whole number, this avoids
      // some rounding errors that can happen when using floating point numbers
      if (DoubleUtil.AreClose(dpiScale, 1.0))
      {
        return Math.Round(value);
      }
      else
      {
        // At dpiScale 1.5, a value of 10.3 gives Math.Round(15.45) = 15, then 15 / 1.5 = 10.0; a
        // value of 10.5 gives 16 / 1.5 ≈ 10.667.
        double newValue = Math.Round(value * dpiScale) / dpiScale;
        // If the scaled value overflows or ends up at double.MaxValue, the unrounded input is
        // returned instead.
        if (DoubleHelper.IsNaNOrInfinity(newValue) || DoubleUtil.AreClose(newValue, double.MaxValue))
          return value;
        return newValue;
      }
    }
    
    /// <summary>
    /// Applies rounding to a Point to align it
    /// so it fits into a device-pixel space.
    /// </summary>
    public static Point RoundToLayout(this Point point)
    {
      return new Point(point.X.RoundLayoutValue(),
        point.Y.RoundLayoutValue());
    }

    /// <summary>
    /// Applies rounding to a Rect to align it
    /// so it fits into a device-pixel space.
    /// </summary>
    public static Rect RoundToLayout(this Rect rect)
    {
      // The origin and the size are rounded separately, so the right edge is the rounded left plus
      // the rounded width, which can differ from rounding Right directly.
      return new Rect(RoundToLayout(rect.TopLeft),
        RoundToLayout(rect.Size));
    }
    /// <summary>
    /// Applies rounding to a Size to align it
    /// so it fits into a device-pixel space.
    /// </summary>
    public static Size RoundToLayout(this Size size)
    {
      return new Size(size.Width.RoundLayoutValue(),
        size.Height.RoundLayoutValue());
    }
    /// <summary>
    /// Applies rounding to a Thickness to align it
    /// so it fits into a device-pixel space.
    /// </summary>
    public static Thickness RoundToLayout(this Thickness thickness)
    {
      return new Thickness(thickness.Left.RoundLayoutValue(), 
        thickness.Top.RoundLayoutValue(), 
        thickness.Right.RoundLayoutValue(), 
        thickness.Bottom.RoundLayoutValue());
    }

    /// <summary>
    /// The pen thickness defaults to dpi_ratio.
    /// </summary>
    public static GuidelineSet AntiAliasGuidelines(this Rect rect)
    {
      return rect.AntiAliasGuidelines(pen_thickness: dpi_ratio);
    }
   
    public static GuidelineSet AntiAliasGuidelines(this Rect rect, double pen_thickness)
    {
      // The guidelines sit on the rounded edges, pushed outward by half the pen width: at ratio 1,
      // a rect from 10.4 to 20.6 with pen 1 gives x guidelines 9.5 and 21.5.
      double shift = pen_thickness / 2; 
      return new GuidelineSet(
        new double[]
        {
          rect.Left.RoundLayoutValue() - shift, 
          rect.Right.RoundLayoutValue() + shift
        },
        new double[]
        {
          rect.Top.RoundLayoutValue() - shift, 
          rect.Bottom.RoundLayoutValue() + shift
        });
    }
    
    public static void DrawHorizontalLine(this DrawingContext drawing_context, Pen pen, Point start, double length, bool snap_to_device_pixels)
    {
      // Draws nothing when pen is null or when length fails DoubleHelper.IsRealNonZero.
      if(pen == null || !DoubleHelper.IsRealNonZero(length))
        return;
      if (snap_to_device_pixels)
      {
        // Start and end are both rounded to the layout grid, so the end is the rounded sum start.X
        // + length rather than start plus a rounded length.
        start = start.RoundToLayout();
        double shift = pen.Thickness / 2;
        var end = new Point((start.X + length).RoundLayoutValue(), start.Y);
        var range = MathUtils.get_outliers(start.X, end.X);
        var x0 = range.min;
        var x1 = range.max;
        // The x guidelines are taken from the range's min and max, moved inward by half the pen
        // width; the single y guideline sits half a pen above the line. Push and Pop must stay
        // paired around the DrawLine call.
        var gs = new GuidelineSet
        (
          new double[]{x0 + shift, x1 - shift},
          new double[]{start.Y - shift}
        );
        drawing_context.PushGuidelineSet(gs);
        drawing_context.DrawLine(pen, start, end);
        drawing_context.Pop();
      }
      else
      {
        drawing_context.DrawLine(pen, start, new Point(start.X + length, start.Y));
      }
    }
    /// <summary>
    /// Same snapping as DrawHorizontalLine, on both axes: the endpoints are rounded and the
    /// guideline bounds come from each axis's min and max, moved inward by half the pen width.
    /// </summary>
    public static void DrawLine(this DrawingContext drawing_context, Pen pen, Point point0, Point point1, bool snap_to_device_pixels)
    {
      if (pen == null)
        return;
      if (snap_to_device_pixels)
      {
        point0 = point0.RoundToLayout();
        point1 = point1.RoundToLayout();
        var range_x = MathUtils.get_outliers(point0.X, point1.X);
        double x0 = range_x.min, x1 = range_x.max;
        var range_y = MathUtils.get_outliers(point0.Y, point1.Y);
        double y0 = range_y.min, y1 = range_y.max;
        var thickness = pen.Thickness;
        double shift = thickness / 2;
        drawing_context.PushGuidelineSet(new GuidelineSet(new double[]{x0 + shift, x1 - shift}, new double[]{y0 + shift, y1 - shift}));
        drawing_context.DrawLine(pen, point0, point1);
        drawing_context.Pop();
      }
      else
      {
        drawing_context.DrawLine(pen, point0, point1);
      }
    }
			
    public static void DrawRectangle(this DrawingContext drawing_context, Brush brush, Pen pen, Rect rectangle, bool snap_to_device_pixels)
    {
      // && binds tighter than ||, so this skips drawing when both brush and pen are null, or when
      // the rectangle is empty.
      if (brush == null && pen == null || rectangle.IsEmpty)
        return;
      if (snap_to_device_pixels)
      {
        if (pen != null)
        {
          // When snapping with a pen, a rectangle not wider and taller than the pen thickness is
          // not drawn at all, not even its fill.
          if (rectangle.Width > pen.Thickness && rectangle.Height > pen.Thickness)
          {
            double shift = pen.Thickness / 2;
            rectangle = rectangle.RoundToLayout();
            // Insetting by half the pen on each side keeps the stroke inside the rounded bounds:
            // with rect (0,0,10,10) and pen 2 the result is (1,1,8,8), whose stroke covers 0 to
            // 10.
            rectangle = new Rect(rectangle.Left + shift, rectangle.Top + shift, rectangle.Width - pen.Thickness, rectangle.Height - pen.Thickness);
            drawing_context.DrawRectangle(brush, pen, rectangle);
          }
        }
        else
        {
          // With no pen there is no stroke to offset, so the guidelines use zero shift on the rect
          // edges.
          drawing_context.PushGuidelineSet(rectangle.AntiAliasGuidelines(pen_thickness: 0));
          drawing_context.DrawRectangle(brush, pen, rectangle);
          drawing_context.Pop();
        }
      }
      else
      {
        drawing_context.DrawRectangle(brush, pen, rectangle);
      }
    }
  }
}
