/*
 * Draws drag-and-drop feedback as WPF adorners. BoxAdorner outlines a whole element.
 * HorizontalInsertionAdorner marks an insertion point with a vertical line on the element's left
 * or right edge, capped by two filled triangles. Each adorner adds itself to the adorned element's
 * adorner layer in its constructor and stays visible until Detach removes it, so a caller creates
 * one when a drag reaches a target and detaches it when the drag leaves or drops. Both turn hit
 * testing off, so the overlay never takes mouse or drag events from the element beneath it.
 */
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Windows.Media;

namespace pelvario.ui
{
   /// <summary>
   /// Can't use the WPF drop adorners because they always draw using
   /// the default "error" template and force the mouse cursor
   /// shape to be the circle with a slash through it, even
   /// if the target UI element allows the drop.
   /// 
   /// Solution is to use our own homebrew adorners (here).
   ///
   /// Actual "database-client specific" drag/drop logic is performed via IDragDropManager.
   /// </summary>

   class BoxAdorner : Adorner
   {
      AdornerLayer _adorner_layer;
      Pen pen;

      /// <summary>
      /// Registers itself with the element's adorner layer right away, so constructing the object
      /// is enough to show it; Update makes the layer take in the new adorner.
      /// </summary>
      public BoxAdorner(UIElement adorned_element, System.Windows.Media.Brush border_brush)
         : base(adorned_element)
      {
         _adorner_layer = AdornerLayer.GetAdornerLayer(adorned_element);
         _adorner_layer.Add(this);
         _adorner_layer.Update();
         IsHitTestVisible = false;

         pen = new Pen() { Thickness = 2, Brush = border_brush };
         pen.Brush = border_brush;
      }

      /// <summary>
      /// Strokes a 2-pixel rectangle over the element's full actual size with no fill, so the
      /// element stays visible; adorner coordinates share the adorned element's origin, so (0,0) is
      /// its top-left corner.
      /// </summary>
      protected override void OnRender(System.Windows.Media.DrawingContext drawingContext)
      {
         var element = (FrameworkElement)AdornedElement;
         drawingContext.DrawRectangle(null, pen,
            new Rect(0, 0, element.ActualWidth, element.ActualHeight));
      }

      public void Detach()
      {
         _adorner_layer.Remove(this);
      }
   }

   class HorizontalInsertionAdorner : Adorner
   {
      AdornerLayer _adornerLayer;

      private DragDropHelper.TargetSide _side;
      /// <summary>
      /// Setting a different side asks WPF for a redraw; rendering happens later, so the new value
      /// is already stored when OnRender runs.
      /// </summary>
      public DragDropHelper.TargetSide Side
      {
         get
         {
            return _side;
         }
         set
         {
            if (_side != value)
            {
               InvalidateVisual();
            }
            _side = value;
         }
      }

      static Pen pen;
      static PathGeometry triangle;

      /// <summary>
      /// The pen and triangle are frozen and shared by every instance. The points (0,5), (5,0) and
      /// (-5,0) form a triangle 10 wide and 5 tall whose tip points along +Y; its segments are not
      /// stroked, because only the fill is drawn.
      /// </summary>
      static HorizontalInsertionAdorner()
      {
         pen = new Pen()
         {
            Brush = System.Windows.Media.Brushes.Navy,
            Thickness = 2
         };
         pen.Freeze();

         var seg = new LineSegment(new Point(5, 0), false);
         seg.Freeze();

         var seg2 = new LineSegment(new Point(-5, 0), false);
         seg2.Freeze();

         var figure = new PathFigure() { StartPoint = new Point(0, 5) };
         figure.Segments.Add(seg);
         figure.Segments.Add(seg2);
         figure.Freeze();

         triangle = new PathGeometry();
         triangle.Figures.Add(figure);
         triangle.Freeze();
      }

      public HorizontalInsertionAdorner(UIElement adornedElement, DragDropHelper.TargetSide side)
         : base(adornedElement)
      {
         _side = side;
         _adornerLayer = AdornerLayer.GetAdornerLayer(adornedElement);
         _adornerLayer.Add(this);
         _adornerLayer.Update();
         IsHitTestVisible = false;
      }

      protected override void OnRender(System.Windows.Media.DrawingContext drawingContext)
      {
         drawingContext.PushOpacity(.5);
         var renderPoint1 = new Point();
         var renderPoint2 = new Point();
         renderPoint1.Y = 0;
         renderPoint2.Y = AdornedElement.RenderSize.Height;

         // LEFT puts the line at x = 0; any other side puts it at the right edge, e.g. x = 120 for
         // an element 120 wide.
         renderPoint1.X = renderPoint2.X = _side == DragDropHelper.TargetSide.LEFT ? 0 : AdornedElement.RenderSize.Width;

         drawingContext.DrawLine(
            pen,
            renderPoint1,
            renderPoint2);

         // The top triangle is unrotated, so it points down into the element; the bottom one is
         // turned 180 degrees so it points up, and both aim along the line.
         DrawTriangle(drawingContext, renderPoint1, 0);
         DrawTriangle(drawingContext, renderPoint2, 180);
      }

      /// <summary>
      /// Moves the origin to the given point and rotates around it, fills the shared triangle in
      /// the pen's colour, then pops both transforms so later drawing is not shifted.
      /// </summary>
      void DrawTriangle(System.Windows.Media.DrawingContext drawingContext, Point origin, double angle)
      {
         drawingContext.PushTransform(new TranslateTransform(origin.X, origin.Y));
         drawingContext.PushTransform(new RotateTransform(angle));

         drawingContext.DrawGeometry(pen.Brush, null, triangle);

         drawingContext.Pop();
         drawingContext.Pop();
      }

      public void Detach()
      {
         _adornerLayer.Remove(this);
      }
   }
}
