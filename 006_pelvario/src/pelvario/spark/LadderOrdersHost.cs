/*
 * Lays out order badges on a Canvas column of a price ladder. Each price gets one horizontal
 * StackPanel, placed at that price's row index times the row height. update_settings must supply
 * the price list, comparer and row height before any panel can be created; after that it
 * repositions the existing panels and rebuilds every badge. Orders are kept in a set and are moved
 * to a new row when their price property changes. A nested agent, created on Loaded and disposed
 * on Unloaded, starts a move drag from a right-clicked badge and sends drops inside this column to
 * drop, which reprices the order's root orders. BadgeRender formats badge text and works out badge
 * height from the line count.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Input;
using System.Windows.Media;
using briribex;
using briribex.api;
using briribex.api.orderman;
using pelvario.ui;
using pelvario.ui.controls;
using pelvario.ui.extensions;
namespace pelvario.spark
{
    class LadderOrdersHost : Canvas
    {
        /// <summary>
        /// On construction it hooks the host's right-button and feedback events and the grid's
        /// PreviewDrop. Dispose cancels any pending drag start and unhooks all three, so the
        /// handlers stay attached until it is disposed.
        /// </summary>
        class DragDropAgent : IDisposable
        {
            private readonly LadderOrdersHost _orders_host;
            private readonly LadderGridHost _grid_host;
            /// <summary>
            /// Holds the mouse-move and mouse-up subscriptions of a pending drag, plus a cleanup
            /// that clears _drag_view and _drag_cursor. Disposing it ends the pending drag.
            /// </summary>
            private IDisposable _drag_init;
            /// <summary>
            /// Built lazily from _drag_view on the first Move feedback and cleared by the cleanup
            /// in _drag_init.
            /// </summary>
            private Cursor _drag_cursor;
            private Badge _drag_view;

            public DragDropAgent(LadderOrdersHost orders_host, LadderGridHost grid_host)
            {
                _orders_host = orders_host;
                _grid_host = grid_host;

                _orders_host.MouseRightButtonDown += _orders_MouseRightButtonDown;
                _orders_host.PreviewGiveFeedback += _orders_PreviewGiveFeedback;
                _grid_host.PreviewDrop += _grid_PreviewDrop;
            }

            public void Dispose()
            {
                Disposable.dispose(ref _drag_init);

                _orders_host.MouseRightButtonDown -= _orders_MouseRightButtonDown;
                _orders_host.PreviewGiveFeedback -= _orders_PreviewGiveFeedback;
                _grid_host.PreviewDrop -= _grid_PreviewDrop;
            }

            #region Adorner
            class DropIndicatorAdorner : DropIndicatorAdornerBase<LadderOrdersHost, Badge>
            {
                public DropIndicatorAdorner(LadderOrdersHost adorned_element)
                    : base(adorned_element)
                {
                }

                /// <summary>
                /// The drop zone is the dragged badge's bounds in the host's own coordinates.
                /// </summary>
                protected override Rect get_drop_inidicator_zone(Badge drop_target)
                {
                    return AdornedElement.GetChildBounds(drop_target);
                }
            }
            #endregion

            #region Drag, Drop
            /// <summary>
            /// Paints the badge through a VisualBrush into a rounded rectangle of its rendered
            /// size, using the corner radius for both radii, and turns that drawing into a cursor
            /// of the same size.
            /// </summary>
            private static Cursor _create_cursor(Badge badge)
            {
                var badge_size = badge.RenderSize;
                var db = new DrawingVisual();
                using (var dc = db.RenderOpen())
                {
                    dc.DrawRoundedRectangle(
                        new VisualBrush(badge)
                        {
                            Stretch = Stretch.Uniform,
                        },
                        null,
                        new Rect(badge_size),
                        badge.CornerRadius,
                        badge.CornerRadius);
                }
                return CursorHelper.create_cursor(db, badge_size);
            }

            private void _log(string msg)
            {
                Log.Ui.Trace(string.Format("{0} {1}", typeof(LadderGridHost), msg));
            }

            /// <summary>
            /// A right press only arms a drag, and only when it lands on a badge. The drag itself
            /// starts later, once the mouse has moved far enough.
            /// </summary>
            private void _orders_MouseRightButtonDown(object sender, MouseButtonEventArgs e)
            {
                var pt = e.GetPosition(_orders_host);
                var order_view = _orders_host.ChildAtPoint<Badge>(pt);
                if (order_view != null)
                {
                    _begin_drag(order_view, pt);
                }
            }

            /// <summary>
            /// During a Move, the system cursor is replaced by an image of the dragged badge; any
            /// other effect falls back to the default cursors. The event is marked handled in both
            /// cases.
            /// </summary>
            private void _orders_PreviewGiveFeedback(object sender, GiveFeedbackEventArgs e)
            {
                if (e.Effects == DragDropEffects.Move)
                {
                    if (_drag_cursor == null)
                    {
                        _drag_cursor = _create_cursor(_drag_view);
                    }
                    // If no cursor could be made, UseDefaultCursors is left untouched.
                    if (_drag_cursor != null)
                    {
                        e.UseDefaultCursors = false;
                        Mouse.SetCursor(_drag_cursor);
                    }
                }
                else
                {
                    e.UseDefaultCursors = true;
                }
                e.Handled = true;
            }

            /// <summary>
            /// Drops arrive through the grid. Only points inside this host's rectangle, edges
            /// included, go to drop and are marked handled; the rest pass on to the grid. For
            /// example, with ActualWidth 80, X = 80 is accepted and X = 81 is not.
            /// </summary>
            private void _grid_PreviewDrop(object sender, DragEventArgs e)
            {
                var pt = e.GetPosition(_orders_host);
                if (pt.X >= 0 && pt.X <= _orders_host.ActualWidth && pt.Y >= 0 && pt.Y <= _orders_host.ActualHeight)
                {
                    _orders_host.drop(e);
                    e.Handled = true;
                }
            }

            /// <summary>
            /// Disposes any earlier pending drag first, so only one set of subscriptions is live. A
            /// move past the threshold starts DoDragDrop, which returns only when the drag ends. A
            /// mouse-up with both buttons released cancels the pending drag.
            /// </summary>
            private void _begin_drag(Badge order_view, Point drag_start)
            {
                Disposable.dispose(ref _drag_init);
                _drag_init = Disposable.Create(
                    _orders_host.SubscribeMouseMove((s, e) =>
                    {
                        if (DragDropHelper.is_sufficient_delta(drag_start, e.GetPosition(_orders_host)))
                        {
                            Disposable.dispose(ref _drag_init);

                            // Must come after the dispose above, because that dispose runs the
                            // cleanup that nulls _drag_view.
                            _drag_view = order_view;
                            var vm = _drag_view.DataContext as LadderOrderVM;
                            // Without an order view model no drag starts, and the subscriptions
                            // are already gone.
                            if (vm != null)
                            {
                                using (new DropIndicatorAdorner(_orders_host))
                                {
                                    DragDrop.DoDragDrop(_orders_host, vm, DragDropEffects.Move);
                                }
                            }
                        }
                    }),
                    _orders_host.SubscribeMouseUp((s, e) =>
                    {
                        if (e.LeftButton == MouseButtonState.Released &&
                            e.RightButton == MouseButtonState.Released)
                        {
                            Disposable.dispose(ref _drag_init);
                            _log("Mouse Up (L/R)");
                        }
                    }),
                    Disposable.Create(() =>
                    {
                        _drag_view = null;
                        _drag_cursor = null;
                    }));
            }

            #endregion
        }

        /// <summary>
        /// Ordering that LadderRender.index_of uses to turn a price into a row index.
        /// </summary>
        private System.Collections.Generic.IComparer<double> _price_comparer;

        private class PriceCellComponents
        {
            public readonly Panel panel;
            public PriceCellComponents(Panel panel)
            {
                this.panel = panel;
            }
        }

        private LadderGridHost _parent;
        private DragDropAgent _drag_drop_agent;

        private double[] _price_list;
        /// <summary>
        /// While this is NaN, get_panel creates no panels.
        /// </summary>
        private double _row_height;
        private double _col_width;
        private Popup _currently_open_popup;

        /// <summary>
        /// Keyed by the exact double price. Panels are only ever added here, so a panel stays even
        /// after its last badge is removed.
        /// </summary>
        private Dictionary<double, PriceCellComponents> _stacks = new Dictionary<double, PriceCellComponents>();
        /// <summary>
        /// Every order in this set has its PropertyChanged hooked to this host; adding the same
        /// order twice is a no-op.
        /// </summary>
        private HashSet<LadderOrderVM> _orders = new HashSet<LadderOrderVM>();

        public LadderOrdersHost(LadderGridHost parent)
        {
            _parent = parent;
            AllowDrop = true;
            // The drag and drop agent exists only while the control is loaded.
            Loaded += _loaded;
            Unloaded += _unloaded;
        }

        private void _loaded(object sender, RoutedEventArgs e)
        {
            _drag_drop_agent = new DragDropAgent(this, _parent);
        }

        private void _unloaded(object sender, RoutedEventArgs e)
        {
            Disposable.dispose(ref _drag_drop_agent);
        }

        /// <summary>
        /// Compared against the dragged order's key in drop, so orders from another security are
        /// ignored.
        /// </summary>
        private uint security_key { get { return _parent.security.Id; } }

        /// <summary>
        /// Stores the layout inputs, moves every existing panel to its row under the new prices,
        /// and then rebuilds all badges through _refresh_orders.
        /// </summary>
        public void update_settings(double[] prices, IComparer<double> price_comparer, double row_height, LadderColumnSettings settings)
        {
            _price_list = prices;
            _price_comparer = price_comparer;
            _row_height = row_height;
            Background = Brushes.Transparent; // itemHost Fill binding... breaks, and then Canvas drag/drop doesn't work
            set_col_width(settings.width);
            foreach (var pair in _stacks)
            {
                _position_panel(pair.Value.panel, pair.Key);
            }
            _refresh_orders();
        }

        public void set_col_width(double width)
        {
            // Does nothing when the width is unchanged. Panels created later take MaxWidth from
            // _col_width in get_panel.
            if (_col_width != width)
            {
                Width = _col_width = width;
                foreach (var viewbox in this.Children.OfType<Viewbox>())
                {
                    viewbox.Width = _col_width;
                }
                foreach (var panel in _stacks.Values)
                {
                    panel.panel.MaxWidth = _col_width;
                }
            }
        }

        public void add_order(LadderOrderVM order)
        {
            _add_order(order, order.price);
        }

        public void remove_order(LadderOrderVM order)
        {
            // Searches every panel, not just the one for order.price, because the price may have
            // changed since the badge was placed. ToList avoids changing Children while
            // enumerating it.
            if (_orders.Remove(order))
            {
                order.PropertyChanged -= _order_PropertyChanged;
                foreach (var panel in _stacks.Values.Select(pc => pc.panel))
                {
                    foreach (var view in panel.Children.OfType<Badge>().Where(b => b.DataContext == order).ToList())
                    {
                        panel.Children.Remove(view);
                    }
                }
            }
        }

        public void clear_orders()
        {
            // Works on a copy, because remove_order removes entries from _orders.
            foreach (var order in _orders.ToList())
            {
                remove_order(order);
            }
        }

        private void _refresh_orders()
        {
            // Takes a snapshot before clearing, because clear_orders empties the set. Re-adding
            // then creates fresh badges in panels at each order's current price.
            var orders = _orders.ToList();
            clear_orders();
            foreach (var order in orders)
            {
                add_order(order);
            }
        }

        private void _add_order(LadderOrderVM order, double price)
        {
            // A duplicate order adds nothing. When get_panel returns null because no settings have
            // been applied yet, the order is still recorded and hooked but gets no badge; a later
            // update_settings places it.
            if (_orders.Add(order))
            {
                order.PropertyChanged += _order_PropertyChanged;

                var panel = get_panel(price);
                if (panel != null)
                {
                    panel.Children.Add(mkbadge(order, panel));
                }
            }
        }

        /// <summary>
        /// Gets the element's top-left corner on screen and, unless relativeToScreen is set,
        /// subtracts the main window's screen origin. For example, an element at (500, 300) in a
        /// window at (100, 50) gives (400, 250).
        /// </summary>
        public static Rect GetAbsolutePlacement(FrameworkElement element, bool relativeToScreen = false)
        {
            var absolutePos = element.PointToScreen(new Point(0, 0));
            if (relativeToScreen)
            {
                return new Rect(absolutePos.X, absolutePos.Y, element.ActualWidth, element.ActualHeight);
            }
            var posMW = Application.Current.MainWindow.PointToScreen(new Point(0, 0));
            absolutePos = new Point(absolutePos.X - posMW.X, absolutePos.Y - posMW.Y);
            return new Rect(absolutePos.X, absolutePos.Y, element.ActualWidth, element.ActualHeight);
        }

        private void _order_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            // On a price change, the badge is removed and a new one is added under the new price's
            // panel, which is created if needed.
            if (e.PropertyName == "price")
            {
                var order = (LadderOrderVM)sender;
                remove_order(order);
                _add_order(order, order.price);
            }
        }

        /// <summary>
        /// A middle click opens a mini order book popup under the price panel passed as
        /// popup_placement_target. A left click runs the order's cancel command when it can
        /// execute.
        /// </summary>
        private Badge mkbadge(LadderOrderVM order, UIElement popup_placement_target)
        {
            var b = new Badge();
            b.DataContext = order;
            b.Style = this.TryFindResource(typeof(Badge)) as Style;
        
            b.MouseUp += async (s, e) =>
                {
                    var _badge = b.DataContext as LadderOrderVM;
                    if (e.ChangedButton == MouseButton.Middle)
                    {
                        var vm = order.create_orderbook_vm();
                        await Task.Delay(100);
                        var orderbook = new MiniOrderBookView(vm);
                        var popup = new Popup()
                                {
                                    DataContext = vm,
                                    Child = orderbook,
                                    StaysOpen = false,
                                    PlacementTarget = popup_placement_target,
                                    Placement = System.Windows.Controls.Primitives.PlacementMode.Bottom,
                                    VerticalOffset = 5
                                };
                        PopupAllowKeyboardInputBehavior.SetIsEnabled(popup, true);
                        popup.CommandBindings.Add(new CommandBinding(
                            ApplicationCommands.Close,
                            delegate(object o, ExecutedRoutedEventArgs ex_routed_ea)
                            {
                                popup.IsOpen = false;
                            }));
                        popup.InputBindings.Add(new KeyBinding(
                            ApplicationCommands.Close, // use Escape key to close popup (need keyboard focus)
                            Key.Escape,
                            ModifierKeys.None
                            ));
                        // IsOpen follows the order book view model's is_row_collection_populated.
                        // The popup appears once rows are populated and, since StaysOpen is false,
                        // closes on a click outside it.
                        popup.SetBinding(Popup.IsOpenProperty, "is_row_collection_populated");
                        // On close, reports vm.create() to the ladder view model when the parent's
                        // DataContext is a LadderVM, then disposes the popup's view model if it is
                        // disposable.
                        popup.Closed += (sender, event_args) =>
                        {
                            (_parent.DataContext as LadderVM)?.on_mini_orderbook_closed(vm.create());
                            (popup.DataContext as IDisposable)?.Dispose();
                        };
                        popup.MouseUp += (sender, event_args) =>
                        {
                            if (event_args.ChangedButton == MouseButton.Middle )
                            {
                                popup.IsOpen = false;
                            }
                        };
                        // Only the latest popup is remembered, so close_open_popup can close only
                        // that one.
                        b.Popup = _currently_open_popup = popup;
                    }
                    else if ((e.ChangedButton == MouseButton.Left) && (_badge != null))
                    {
                        // This is null when there is no cancel command, so only an explicit true
                        // leads to Execute.
                        var did_cancel = _badge.cancel_command?.CanExecute(null);
                        if (did_cancel == true)
                        {
                            _badge.cancel_command.Execute(null);
                        }
                    }
                };
            return b;
        }

        public void close_open_popup()
        {
            if (_currently_open_popup != null)
            {
                _currently_open_popup.IsOpen = false;
            }
        }

        /// <summary>
        /// Reuses the panel already stored for this price. Otherwise it makes one only when a price
        /// list is set and the row height is not NaN, and returns null before update_settings has
        /// supplied these.
        /// </summary>
        private Panel get_panel(double price)
        {
            PriceCellComponents cell;
            if (_stacks.TryGetValue(price, out cell))
            {
                return cell.panel;
            }
            if (_price_list != null && !double.IsNaN(_row_height))
            {
                var panel = new StackPanel
                {
                    Margin = Badge.DefaultMargin,
                    Orientation = System.Windows.Controls.Orientation.Horizontal,
                    MaxWidth = _col_width
                };
                _position_panel(panel, price);
                _stacks[price] = new PriceCellComponents(panel);
                Children.Add(panel);
                return panel;
            }
            return null;
        }

        /// <summary>
        /// Every panel sits at the left edge; its top is the row index times the row height. For
        /// example, index 3 with a row height of 18 gives Top = 54.
        /// </summary>
        private void _position_panel(Panel panel, double price)
        {
            int idx = LadderRender.index_of(_price_list, price, _price_comparer);
            SetLeft(panel, 0);
            SetTop(panel, idx * _row_height);
        }

        /// <summary>
        /// Accepts only a LadderOrderVM of the same security. It reads the target price from the
        /// drop point in the grid's coordinates; an unchanged price does nothing, and any other
        /// price is applied to each root order.
        /// </summary>
        private void drop(DragEventArgs e)
        {
            if (e.Data.GetDataPresent(typeof(LadderOrderVM)))
            {
                LadderOrderVM order_vm = e.Data.GetData(typeof(LadderOrderVM)) as LadderOrderVM;
                if (order_vm != null && order_vm.security_key == security_key)
                {
                    Log.Ui.Info("Drop - " + order_vm.summary);
                    var price = _parent.price_for_point(e.GetPosition(_parent));
                    if (price != order_vm.price)
                    {
                        foreach (var order in order_vm.root_orders)
                        {
                            order_vm.try_set_price(order, price);
                        }
                    }
                }
            }
        }
    }

    static class BadgeRender
    {
        /// <summary>
        /// Alternate badges show two lines; every other style shows one.
        /// </summary>
        private static int _line_count_for_style(LadderSettings.BadgeStyle badge_style)
        {
            switch (badge_style)
            {
                case LadderSettings.BadgeStyle.Alternate: return 2;
                default: return 1;
            }
        }

        /// <summary>
        /// For quantity 10 with 4 filled, Alternate gives the side abbreviation with 4 on the first
        /// line and "W:6" (the remaining quantity) on the second, while other styles give the
        /// single line "4/10".
        /// </summary>
        public static IReadOnlyList<string> format(Side side, long quantity, long filled, LadderSettings.BadgeStyle style)
        {
            switch (style)
            {
                case LadderSettings.BadgeStyle.Alternate:
                    return new string[]
                    {
                        string.Format("{0}:{1}", OrderUtils.abbreviate(side), filled),
                        string.Format("W:{0}", quantity - filled)
                    };
                default:
                    return new string[]
                    {
                        string.Format("{0}/{1}", filled, quantity)
                    };
            }
        }

        public static double measure_height(LadderSettings.BadgeStyle badge_style, Thickness border_thickness, Thickness padding, double font_size)
        {
            var line_count = _line_count_for_style(badge_style);
            return measure_height(line_count, border_thickness, padding, font_size);
        }

        /// <summary>
        /// Adds the border and padding height to one font height per line plus one unit for each
        /// gap between lines. For example, font 12 with 2 lines gives 12 * 2 + 1 = 25 on top of the
        /// control base height.
        /// </summary>
        public static double measure_height(int line_count, Thickness border_thickness, Thickness padding, double font_size)
        {
            var control_height = WPFHelper.control_base_height(border_thickness, padding);
            var text_height = font_size * line_count + 1.0 * (line_count - 1);
            return control_height + text_height;
        }
    }
}
