/*
 * Marks a row insertion point during drag and drop with a horizontal line across the top or bottom
 * edge of an element, capped by two filled triangles. get_target_side picks the edge from the
 * pointer position. The adorner shows the line until Detach is called. get_drop_index_offset turns
 * a source index, a target index and a side into the adjustment for where the dragged item lands.
 */
using System.Collections.Generic;
using System.Windows;
using System.Windows.Documents;
using System.Windows.Media;

namespace pelvario.ui
{
   class VerticalInsertionAdorner : Adorner
	{
      /// <summary>
      /// The upper half gives Top; the exact middle and anything below give Bottom. With height 20,
      /// Y = 9.9 is Top and Y = 10 is Bottom.
      /// </summary>
      public static TargetSide get_target_side(FrameworkElement container, Point p)
      {
         return p.Y < container.ActualHeight / 2 ? TargetSide.Top : TargetSide.Bottom;
      }

		AdornerLayer _adornerLayer;

		private TargetSide _side;
		/// <summary>
		/// A changed side asks for a redraw; the value is stored before the deferred render runs.
		/// </summary>
		public TargetSide Side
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
		/// The points (5,0), (0,5) and (0,-5) form a triangle 10 tall with its tip pointing right;
		/// it is frozen and shared, like the pen.
		/// </summary>
		static VerticalInsertionAdorner()
		{
			pen = new Pen()
			{
				Brush = Brushes.Navy,
				Thickness = 2
			};
			pen.Freeze();

			var seg = new LineSegment(new Point(0, 5), false);
			seg.Freeze();

			var seg2 = new LineSegment(new Point(0, -5), false);
			seg2.Freeze();

			var figure = new PathFigure() { StartPoint = new Point(5, 0) };
			figure.Segments.Add(seg);
			figure.Segments.Add(seg2);
			figure.Freeze();

			triangle = new PathGeometry();
			triangle.Figures.Add(figure);
			triangle.Freeze();
		}

		public VerticalInsertionAdorner(UIElement adornedElement, TargetSide side)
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
			renderPoint1.X = 0;
			renderPoint2.X = AdornedElement.RenderSize.Width;

			// Top draws the line at y = 0, and Bottom draws it at the element's height.
			renderPoint1.Y = renderPoint2.Y = _side == TargetSide.Top ? 0 : AdornedElement.RenderSize.Height;

			drawingContext.DrawLine(
				pen,
				renderPoint1,
				renderPoint2);

			// The left triangle points right, into the element; the right one is rotated 180
			// degrees so it points left.
			DrawTriangle(drawingContext, renderPoint1, 0);
			DrawTriangle(drawingContext, renderPoint2, 180);
		}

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

      public enum TargetSide
      {
         Top,
         Bottom
      }

      /// <returns><0 if dropped above the target (row that is the target of the drop),
      /// 0 if not dropped either above or below the target,
      /// >0 if dropped below the target.</returns>
      public static int get_drop_index_offset(int source_index, int drop_index, VerticalInsertionAdorner.TargetSide target_side)
      {
         // Moving down onto a target's top edge gives -1, and moving up onto its bottom edge gives
         // +1; every other case gives 0. Source 2, drop 5, Top gives -1; source 5, drop 2, Bottom
         // gives +1; source 2, drop 5, Bottom gives 0; equal indices always give 0.
         int offset = 0;

         if (source_index < drop_index)
         {
            if (target_side == VerticalInsertionAdorner.TargetSide.Top)
               offset -= 1;
         }
         else if (source_index > drop_index)
         {
            if (target_side == VerticalInsertionAdorner.TargetSide.Bottom)
               offset += 1;
         }
         return offset;
      }
   }
}
