/*
 * Moves tab documents between floating windows by drag and drop, and offers reusable drag helpers.
 * attach_dragdrop_events routes a container's mouse and drag events to static handlers that share
 * one drag session in static fields. A press on a tab records it, and a move past the system
 * threshold hides it and runs DragDrop.DoDragDrop. The enter, over, leave and drop handlers of
 * every attached container pick a target tab and side, and draw adorners. A drop moves the
 * document to the target window, while a drag with no effect shows it again at the mouse.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;
using System.Reactive.Disposables;
using System.Reactive.Linq;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Documents;
using System.Windows.Input;
using System.Windows.Media;
using System.Windows.Media.Imaging;

using pelvario.ui.extensions;
using pelvario.ui.shell;

using briribex.utils;

namespace pelvario.ui {
  /// <summary>
  /// Drag state lives in static fields, so all attached containers share one session; the mouse-up
  /// handler and the end of the mouse-move handler reset it.
  /// </summary>
  public static class DragDropHelper {
    private static TabDocument _source;
    private static FloatingWindow _source_window;
    /// <summary>
    /// Mouse-down point relative to the source window; later positions in that same window are
    /// compared with it to detect the drag threshold.
    /// </summary>
    private static Point _mouse_start;
    /// <summary>
    /// The start point in the source tab's own coordinates, so the drag image keeps the grabbed
    /// spot under the cursor horizontally.
    /// </summary>
    private static Point _mouse_offset;
    /// <summary>
    /// Snapshot of the source tab, taken before the tab is hidden; the drag adorner draws it.
    /// </summary>
    private static ImageSource _source_image;

    private static TabDocument _target;
    /// <summary>
    /// Which half of _target the cursor is over; RIGHT means insert after the target.
    /// </summary>
    private static TargetSide _target_side;

    private static SimpleDragAdorner _drag_adorner;
    private static HorizontalInsertionAdorner _insertion_adorner;

    /// <summary>
    /// Set only while DoDragDrop runs, and the mouse-move handler starts no drag while it is set.
    /// </summary>
    private static DragDropDocumentPreview _dddp;

    /// <summary>
    /// Emits one point each time the mouse passes the system drag distance after a press on
    /// element; that emission consumes the press, so the next point needs a new press. Subscribing
    /// attaches the handlers and disposing detaches them. With a minimum distance of 4, a press at
    /// (10,10) then a move to (12,11) emits nothing, and a move to (14,10) emits (14,10).
    /// </summary>
    public static IObservable<Point> subscribe_drag_start(FrameworkElement element) {
      return Observable.Create<Point>((IObserver<Point> o) => {
        Point? mouse_down = null;
        Point? drag_start = null;
        var unsub = Disposable.Create(() => {
          element.MouseDown -= mouse_down_;
          element.MouseMove -= mouse_move;
          element.MouseUp -= mouse_up;
        });
        element.MouseDown += mouse_down_;
        element.MouseMove += mouse_move;
        element.MouseUp += mouse_up;
        // The local functions declared after this return are in scope across the whole lambda, so
        // the handlers above can name them.
        return unsub;
        
        void mouse_up(object sender, MouseButtonEventArgs e) {
          mouse_down = null;
          drag_start = null;
        }
        
        void mouse_down_(object sender, MouseButtonEventArgs e) {
          drag_start = null;
          mouse_down = e.GetPosition(element);
        }

        void mouse_move(object sender, MouseEventArgs e) {
          if (mouse_down.HasValue) {
            var point = e.GetPosition(element);
            if (is_sufficient_delta(mouse_down.Value, point)) {
              // Only the move that crosses the threshold is marked handled.
              e.Handled = true;
              drag_start = point;
              mouse_down = null;
              o.OnNext(point);
            }
          }
        }
      });
    }

    // drag start => drag stop
    public static IObservable<Point?> subscribe_drag_coordinates(FrameworkElement element) {
      // Emits the crossing point, then each position while the left button stays pressed, then
      // null when the drag ends. Subscribers can read a run of points followed by null as one
      // drag.
      return Observable.Create<Point?>((IObserver<Point?> o) => {
        Point? mouse_down = null;
        Point? drag_start = null;
        var unsub = Disposable.Create(() => {
          element.MouseDown -= mouse_down_;
          element.MouseMove -= mouse_move_;
          element.MouseUp -= mouse_up_;
        });
        element.MouseDown += mouse_down_;
        element.MouseMove += mouse_move_;
        element.MouseUp += mouse_up_;
        return unsub;
        
        void mouse_up_(object sender, MouseButtonEventArgs e) {
          mouse_down = null;
          if (drag_start.HasValue) {
            // Assigns and emits null in one step, so the end is reported once and a later mouse up
            // emits nothing.
            o.OnNext(drag_start = null);
          }
        }
        
        void mouse_down_(object sender, MouseButtonEventArgs e) {
          drag_start = null;
          mouse_down = e.GetPosition(element);
        }

        void mouse_move_(object sender, MouseEventArgs e) {
          if (drag_start.HasValue) {
            // A release outside element sends no mouse up here, so the next move with the button
            // up ends the drag by emitting null.
            o.OnNext(Mouse.LeftButton == MouseButtonState.Pressed ? e.GetPosition(element) : (Point?)(drag_start = null));
            e.Handled = true;
          }
          else if (mouse_down.HasValue) {
            var point = e.GetPosition(element);
            if (is_sufficient_delta(mouse_down.Value, point)) {
              e.Handled = true;
              drag_start = point;
              mouse_down = null;
              o.OnNext(point);
            }
          }
        }
      });
    }
    
    /// <summary>
    /// While anything is dragged over root, marks the left or right half of the container item
    /// under the cursor; no data format is checked. The returned disposable combines the four
    /// subscriptions with detaching any marker still shown.
    /// </summary>
    public static IDisposable connect_horizontal_insertion_adorner(ItemsControl container, FrameworkElement root = null) {
      HorizontalInsertionAdorner insertion_adorner = null;

      UIElement target = null;
      TargetSide target_side = TargetSide.LEFT;
      
      // The events may be caught on a larger root, while hit testing and item lookup stay on the
      // container.
      root = root ?? container;
      return Disposable.Create(
        root.SubscribePreviewDragEnter(drag_enter),
        root.SubscribePreviewDragLeave(drag_leave),
        root.SubscribePreviewDragOver(drag_over),
        root.SubscribePreviewDrop(drop),
        Disposable.Create(drag_or_drop_on_window)
      );

      void drop(object s, DragEventArgs e) => drag_or_drop_on_window();
      void drag_leave(object s, DragEventArgs e) => drag_or_drop_on_window();

      void drag_over(object sender, DragEventArgs e) {
        get_target(e);
        hide_show();
        // Drag over always offers Move and is marked handled, even with no item under the cursor.
        e.Effects = DragDropEffects.Move;
        e.Handled = true;
      }
      void drag_enter(object sender, DragEventArgs e) {
        get_target(e);
        hide_show();
        e.Effects = e.AllowedEffects;
      }
      
      void hide_show() {
        if (target == null) {
          drag_or_drop_on_window();
        } else if (insertion_adorner == null) {
          // The adorner is created for the first target found. Until drag leave, drop or a point
          // over no item detaches it, later calls only change its side.
          insertion_adorner = new HorizontalInsertionAdorner(target, target_side);
        } else {
          insertion_adorner.Side = target_side;
        }
      }
      
      void get_target(DragEventArgs e) {
        target = null;
        var point = e.GetPosition(container);
        // Bounds the point to 0 through the size less 2, so a cursor past an edge still hits the
        // nearest item.
        point.X = MathUtils.within_range(0, container.ActualWidth - 2, point.X);
        point.Y = MathUtils.within_range(0, container.ActualHeight - 2, point.Y);
        if (container.InputHitTest(point) is DependencyObject dependency_object_at_point) {
          // Maps the hit element up to the item container holding it; null when the hit lies
          // outside every item.
          target = container.ContainerFromElement(dependency_object_at_point) as UIElement;
          if (target != null) {
            var pos = e.GetPosition(target);
            // Splits at the midpoint: for a 120 wide item, X 59 gives LEFT and X 60 gives RIGHT.
            target_side = pos.X < target.RenderSize.Width/2 ? TargetSide.LEFT : TargetSide.RIGHT;
          }
        }
      }
      
      void drag_or_drop_on_window() {
        if (insertion_adorner != null) {
          insertion_adorner.Detach();
          insertion_adorner = null;
        }
      }
    }


    /// <summary>
    /// Calls are dropped from builds without the DEBUG symbol.
    /// </summary>
    [Conditional("DEBUG")]
    private static void log(string message, params object[] args) {
      Console.WriteLine(message, args);
    }
    
    public static void attach_dragdrop_events(ItemsControl container) {
      // The window is read once, at attach time, and captured for every later mouse down, so the
      // container should already sit in its FloatingWindow.
      var window = Window.GetWindow(container) as FloatingWindow;
      container.PreviewMouseDown += (s, e) => container_PreviewMouseDown(container, window, e);
      container.PreviewMouseUp += (s, e) => container_PreviewMouseUp(container, e);
      container.PreviewMouseMove += (s, e) => container_PreviewMouseMove(container, e);
      
      container.PreviewDragEnter += (s, e) => container_PreviewDragEnter(container, e);
      container.PreviewDragLeave += (s, e) => container_PreviewDragLeave(container, e);
      container.PreviewDragOver += (s, e) => container_PreviewDragOver(container, e);
      container.Drop += (s, e) => container_Drop(container, e);
    }

    private static void container_PreviewMouseDown(ItemsControl container, Window window, MouseButtonEventArgs e) {
      // A press outside any tab sets _source to null, so later moves start no drag.
      _source = container.ContainerFromElement(e.OriginalSource as DependencyObject) as TabDocument;
      _source_window = window as FloatingWindow;
      if (_source != null) {
        _mouse_start = e.GetPosition(window);
        // Presses on buttons or text boxes inside the tab get no capture, so those controls keep
        // their clicks.
        if (!is_clickable_descendant(e.OriginalSource as DependencyObject)) {
          // we are not over a button/slider/textblock when clicking so we just
          // capture the mouse and wait until later to see why
          Mouse.Capture(_source);
        }
      }
    }

    /// <summary>
    /// Only ancestors are tested, not the pressed element itself; the walk stops at the enclosing
    /// TabDocument or the tree root.
    /// </summary>
    private static bool is_clickable_descendant(DependencyObject target) {
      while (target != null && !(target is TabDocument)) {
        target = VisualTreeHelper.GetParent(target);
        if (target is Button || target is System.Windows.Controls.TextBox) {
          return true;
        }
      }

      return false;
    }

    /// <summary>
    /// Ends any pending press by releasing capture and clearing source, source window and target.
    /// </summary>
    private static void container_PreviewMouseUp(ItemsControl container, MouseButtonEventArgs e) {
      if (_source != null && _source.IsMouseCaptured) {
        _source.ReleaseMouseCapture();
      }
      
      _source = null;
      _source_window = null;
      _target = null;
    }

    /// <summary>
    /// DoDragDrop blocks in a nested message loop, during which the drag enter, over and drop
    /// handlers run against these same static fields; show_document is awaited afterwards.
    /// </summary>
    private static async void container_PreviewMouseMove(ItemsControl container, MouseEventArgs e) {
      if (e.LeftButton == MouseButtonState.Pressed && _dddp == null && _source != null) {
        if (is_sufficient_delta(_mouse_start, e.GetPosition(_source_window))) {
          if (_source.IsMouseCaptured) {
            // This prevents a DragException under certain circumstances (http://support.microsoft.com/kb/2119275/en-us)
            _source.ReleaseMouseCapture();
            if (_source == null) {
              return;
            }
          }
          // The payload is the TabDocument itself, under a named custom format.
          var dataObject = new DataObject(DataFormats.GetDataFormat("DragDropItemsControl").Name, _source);

          _mouse_offset = _source_window.TranslatePoint(_mouse_start, _source);
          // Disposed at the end of this block, after any show_document.
          using var dddp = new DragDropDocumentPreview(_source);
          _dddp = dddp;
          _source_image = SimpleDragAdorner.CaptureImage(_source);
          // A single-tab window is hidden whole; otherwise only the tab is hidden.
          hide(_source_window, _source);

          Mouse.SetCursor(Cursors.Arrow);

          // Stays None if DoDragDrop throws, so a failed drag is handled like one dropped nowhere.
          var e_effects = DragDropEffects.None;
          try {
            e_effects = DragDrop.DoDragDrop(_source, dataObject, DragDropEffects.Move);
          } catch (Exception ex) {
            briribex.Log.Ui.Warn("Dragdrop failed: " + ex);
          }

          _source_image = null;
          _dddp = null;
          // Copied to locals before the shared fields are cleared, because show_document is
          // awaited after that.
          TabDocument document = _source;
          FloatingWindow window = _source_window;
          _source = null;
          _source_window = null;
          _target = null;
          // None means no container accepted the drop, so the document reappears at the mouse.
          if (e_effects == DragDropEffects.None) {
            await show_document(document, window, true);
          }
        }
      }
    }

    /// <summary>
    /// The event is marked handled in every case, but effects are set only during this helper's own
    /// drag.
    /// </summary>
    private static void container_PreviewDragEnter(ItemsControl container, DragEventArgs e) {
      if (_source != null) {
        determine_drop_target(container, e);
        update_drag_adorner(container, e.GetPosition(container));
        update_insertion_adorner();
        e.Effects = e.AllowedEffects;
      }
      e.Handled = true;
    }

    private static void container_PreviewDragOver(ItemsControl container, DragEventArgs e) {
      if (_source != null) {
        determine_drop_target(container, e);
        update_drag_adorner(container, e.GetPosition(container));
        update_insertion_adorner();
        // The cursor shows no-drop unless a target tab is under it.
        e.Effects = _target != null ? DragDropEffects.Move : DragDropEffects.None;
      }
    }

    private static void container_PreviewDragLeave(ItemsControl container, DragEventArgs e) {
      // Removing the drag adorner also shows the preview again.
      remove_drag_adorner(container);
      remove_insertion_adorner();
    }

    /// <summary>
    /// Removes the tab from its current window and inserts it into this container's window beside
    /// the target, then selects it, activates that window and shows it.
    /// </summary>
    private static async void container_Drop(ItemsControl container, DragEventArgs e) {
      remove_drag_adorner(container);
      remove_insertion_adorner();

      if (_source != null && _target != null) {
        TabDocument source = _source;
        // remove the document from the old container
        if (Window.GetWindow(source) is FloatingWindow old_window) {
          old_window.remove_document(source);
        }

        if (Window.GetWindow(container) is FloatingWindow new_window) {
          var insertion_index = -1;
          if (_target != null) {
            insertion_index = new_window.document_index(_target.ViewModel.Model);
            if (_target_side == TargetSide.RIGHT) {
              insertion_index++;
            }
          }

          await new_window.add_document(source, insertion_index, false);
          if (container is Selector selector) {
            await selector.Dispatcher.BeginInvoke(new Action(() => {
              selector.SelectedItem = source;
            }));
          }

          new_window.Activate();
          await show_document(source, new_window, false);
          // Clearing _source does not touch the other shared fields.
          _source = null;
        }
      }
    }

    /// <summary>
    /// An origin coordinate of -1 never counts as a drag. Otherwise either axis reaching the system
    /// minimum is enough: with minimums of 4, (10,10) to (14,10) qualifies and (10,10) to (13,13)
    /// does not.
    /// </summary>
    public static bool is_sufficient_delta(Point origin, Point current) {
      return origin.X != -1 && origin.Y != -1 && (
        Math.Abs(current.X - origin.X) >= SystemParameters.MinimumHorizontalDragDistance
        || Math.Abs(current.Y - origin.Y) >= SystemParameters.MinimumVerticalDragDistance
      );
    }

    public enum TargetSide {
      LEFT,
      RIGHT
    }

    private static void hide(FloatingWindow window, TabDocument document) {
      if (window.SingleChild) {
        window.Hide();
      } else {
        document.hide();
      }
    }

    /// <summary>
    /// With new_location, the document opens at the mouse. A single-tab window is moved as a whole;
    /// otherwise the tab leaves its window for a new window sized like the old one.
    /// </summary>
    private static async Task show_document(TabDocument document, FloatingWindow window, bool new_location) {
      if (document != null) {
        document.show();
        if (new_location) {
          var new_window = (Window)window;
          if (!window.SingleChild) {
            window.remove_document(document);
            // If the document still has a parent in another FloatingWindow, it is removed there
            // too before a window is created for it.
            if (document.Parent != null) {
              if (Window.GetWindow(document) is FloatingWindow container_window) {
                container_window.remove_document(document);
              }
            }

            new_window = await document.WindowManager.CreateWindow(document, null);
            new_window.Width = window.ActualWidth;
            new_window.Height = window.ActualHeight;
          }

          new_window.move_to_mouse();
          new_window.Visibility = Visibility.Visible;
        }
      }
    }

    /// <summary>
    /// Places the snapshot at the cursor X less the grab offset and at the target tab's top edge,
    /// and hides the preview while over a target. A cursor X of 200 with a grab offset of 30 puts
    /// the image at 170.
    /// </summary>
    private static void update_drag_adorner(ItemsControl container, Point p) {
      if (_target == null) {
        remove_drag_adorner(container);
      } else {
        if (_drag_adorner == null) {
          _drag_adorner = new SimpleDragAdorner(_source_image, container);
        }

        _dddp?.Hide();

        double y = 0;
        if (_target != null) {
          y = _target.TranslatePoint(new Point(0, 0), container).Y;
        }
        _drag_adorner.SetPosition(p.X - _mouse_offset.X, y);
      }
    }

    private static void remove_drag_adorner(ItemsControl container) {
      if (_drag_adorner != null) {
        _drag_adorner.Detach();
        _drag_adorner = null;
      }

      // The preview returns whenever the drag adorner is removed, that is off any target or on
      // leaving the container.
      _dddp?.Show();
    }

    private static void update_insertion_adorner() {
      // Created for the first target seen and attached to that tab; later calls only set its side
      // until it is removed on leave or drop.
      if (_insertion_adorner == null && _target != null) {
        _insertion_adorner = new HorizontalInsertionAdorner(_target, _target_side);
      }

      if (_insertion_adorner != null) {
        _insertion_adorner.Side = _target_side;
      }
    }

    private static void remove_insertion_adorner() {
      if (_insertion_adorner != null) {
        _insertion_adorner.Detach();
        _insertion_adorner = null;
      }
    }

    /// <summary>
    /// Over a tab, the target is that tab. Over the items panel itself, the loop keeps the last
    /// item other than the source, so dropping past the tabs targets the last one.
    /// </summary>
    private static void determine_drop_target(ItemsControl container, DragEventArgs e) {
      _target = null;
      if (e.OriginalSource is DependencyObject) {
        _target = container.ContainerFromElement(e.OriginalSource as DependencyObject) as TabDocument;
        if (e.OriginalSource is Panel) {
          foreach (var item in container.Items) {
            if (!ReferenceEquals(item, _source)) {
              _target = item as TabDocument;
            }
          }
        }

        if (_target != null) {
          _target_side = e.GetPosition(_target).X < _target.ActualWidth / 2 ? TargetSide.LEFT : TargetSide.RIGHT;
        }
      }
    }
  }

  /// <summary>
  /// Draws a fixed image over a faint backdrop in the adorned element's layer, joining the layer
  /// when constructed. SetPosition moves it by changing the transform, not by redrawing.
  /// </summary>
  public class SimpleDragAdorner : Adorner {
    private ImageSource _image;
    private Rect _bounds;
    private AdornerLayer _adornerLayer;
    private double _x;
    private double _y;

    public SimpleDragAdorner(ImageSource source, UIElement adornedElement) : base(adornedElement) {
      // At the 96 DPI used by CaptureImage, the bitmap's Width in device-independent units equals
      // its pixel width.
      _bounds = new Rect(0, 0, source.Width, source.Height);
      _image = source;
      Width = _bounds.Width;
      Height = _bounds.Height;
      _adornerLayer = AdornerLayer.GetAdornerLayer(adornedElement);
      _adornerLayer.Add(this);
      // Not hit-testable, so drag events reach the elements under the image.
      IsHitTestVisible = false;
    }

    public SimpleDragAdorner(FrameworkElement source, UIElement adornedElement) : base(adornedElement) {
      _bounds = new Rect(0, 0, source.ActualWidth, source.ActualHeight);
      _image = CaptureImage(source);
      Width = source.ActualWidth;
      Height = source.ActualHeight;
      _adornerLayer = AdornerLayer.GetAdornerLayer(adornedElement);
      _adornerLayer.Add(this);
      IsHitTestVisible = false;
    }

    public static ImageSource CaptureImage(FrameworkElement source) {
      // The added pixel keeps fractional sizes from being cut off: a width of 120.5 gives a 121
      // pixel bitmap.
      RenderTargetBitmap renderTarget = new RenderTargetBitmap((int)source.ActualWidth + 1, (int)source.ActualHeight + 1, 96, 96, PixelFormats.Pbgra32);
      DrawingVisual visual = new DrawingVisual();
      Rect bounds = new Rect(0, 0, source.ActualWidth, source.ActualHeight);
      using (DrawingContext context = visual.RenderOpen()) {
        // The brush paints the source as currently rendered into a drawing, which is then
        // rasterized.
        VisualBrush brush = new VisualBrush(source);
        context.DrawRectangle(brush, null, bounds);
      }

      renderTarget.Render(visual);
      return renderTarget;
    }

    public void SetPosition(double x, double y) {
      _x = x;
      _y = y;
      // Update makes the layer ask GetDesiredTransform again, which picks up the new offset.
      _adornerLayer.Update(AdornedElement);
    }

    public void Detach() {
      _adornerLayer.Remove(this);
    }

    protected override void OnRender(DrawingContext drawingContext) {
      // Ghost-white backdrop at 30% opacity, under the image at 90%.
      drawingContext.PushOpacity(0.3);
      drawingContext.DrawRectangle(Brushes.GhostWhite, null, _bounds);
      drawingContext.Pop();
      drawingContext.PushOpacity(0.9);
      drawingContext.DrawImage(_image, _bounds);
    }

    /// <summary>
    /// Appends the SetPosition offset to the transform the layer supplies.
    /// </summary>
    public override GeneralTransform GetDesiredTransform(GeneralTransform transform) {
      GeneralTransformGroup result = new GeneralTransformGroup();
      result.Children.Add(base.GetDesiredTransform(transform));
      result.Children.Add(new TranslateTransform(_x, _y));
      return result;
    }
  }
}
