/*
 * Builds the order book view around an OrderBookVM passed to the constructor. The constructor sets
 * the view model as data context and routes grid selection and sorting to it through join_grid. It
 * binds the right panel toggle's margin once the grid has loaded and attaches a revert/modify
 * context menu to the algo editor. It also hands the vertical splitter wiring and a
 * ladder-centering handler to vm.SubscribeDisposed. Static converters turn view model values into
 * the state names in VisualStateNames or into sizes.
 */
using System;
using System.Collections.Generic;
using System.Reactive.Linq;
using System.Windows;
using System.Windows.Data;
using System.Windows.Input;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using briribex.api.orderman;
using briribex.utils;
using pelvario.ui;
using pelvario.ui.controls;
using pelvario.ui.converters;
using pelvario.ui.extensions;
using pelvario.ui.spark;
using pelvario.ui.utilities;
using pelvario.ui.utility;
using Binding = System.Windows.Data.Binding;

namespace pelvario.spark
{
    /// <summary>
    /// Interaction logic for OrderBookView.xaml
    /// </summary>
	
    partial class OrderBookView
    {
        public static class CommandDescriptions
        {
            public static readonly string ShowRightPanel = "Show Details Panel";
            public static readonly string HideRightPanel = "Hide Details Panel";
            public static readonly string ModifyOrders = "Modify selected orders";
            public static readonly string RevertOrders = "Revert modifications to selected orders";
        }

        /// <summary>
        /// The gestures are Ctrl+Shift+M, Ctrl+Shift+S and Ctrl+R; the last two are formatted into
        /// the context menu headers built in the constructor.
        /// </summary>
        public static class KeyboardShortcuts
        {
            public static readonly KeyGesture ToggleShowRightPanel = new KeyGesture(Key.M, ModifierKeys.Control | ModifierKeys.Shift);
            public static readonly KeyGesture ModifyOrders = new KeyGesture(Key.S, ModifierKeys.Control | ModifierKeys.Shift);
            public static readonly KeyGesture RevertOrders = new KeyGesture(Key.R, ModifierKeys.Control);
        }

        public static readonly IValueConverter RightPanelVisualStateConverter =
            ValueConverter.create((bool show_panel) => show_panel
                                                           ? VisualStateNames.RightPanel.Active
                                                           : VisualStateNames.RightPanel.Inactive);

        /// <summary>
        /// Any non-null row selects the active order description state; no row gives the inactive
        /// one.
        /// </summary>
        public static readonly IValueConverter OrderParamsVisualStateConverter =
            ValueConverter.create((OrderBookRowVM row) => row == null
                                                              ? VisualStateNames.OrderDescription.Inactive
                                                              : VisualStateNames.OrderDescription.Active);

        /// <summary>
        /// Adds a fixed 22 to the vertical padding: padding of 4 on top and bottom gives a height
        /// of 30.
        /// </summary>
        public static readonly IValueConverter ToolBarMenuItemHeightConverter =
            ValueConverter.create((Thickness padding) => padding.Top + 22 + padding.Bottom);

        /// <summary>
        /// Only None, One and Many have a state name; any other Plurality value gives null.
        /// </summary>
        public static readonly IValueConverter LadderVisualStateConverter =
            ValueConverter.create((Plurality security_plurality) =>
                                  {
                                      switch (security_plurality)
                                      {
                                          case Plurality.None:
                                              return VisualStateNames.Ladder.NoSecuritySelected;
                                          case Plurality.One:
                                              return VisualStateNames.Ladder.OneSecuritySelected;
                                          case Plurality.Many:
                                              return VisualStateNames.Ladder.ManySecuritiesSelected;
                                          default:
                                              return null;
                                      }
                                  });

        /// <summary>
        /// Puts the skirt's left edge one splitter width right of where a right-aligned skirt would
        /// start: a canvas of 800 and a skirt of 300 give 800 - 300 + 5 = 505.
        /// </summary>
        public static readonly IMultiValueConverter RightPanelDialogSkirtLeftAnchorConverter =
            ValueConverter.create((double canvas_width, double skirt_width) =>
                                  canvas_width - skirt_width + GridSplitterWidth);

        /// <summary>
        /// Builds a flag set from the three panel switches and lets fmt_name turn it into a
        /// SlaveData state name. With ladder and fills shown and order params hidden, d is Ladder |
        /// Fills, value 6. With all three off, d stays 0.
        /// </summary>
        public static readonly IMultiValueConverter SlaveDataVisualStateConverter =
            ValueConverter.create((bool show_order_params, bool show_fills, bool show_ladder) =>
                                  {
                                      VisualStateNames.SlaveData.Data d = 0;

                                      if (show_order_params) {d |= VisualStateNames.SlaveData.Data.OrderParams;}
                                      if (show_fills) { d |= VisualStateNames.SlaveData.Data.Fills;}
                                      if (show_ladder) { d |= VisualStateNames.SlaveData.Data.Ladder;}

                                      return VisualStateNames.SlaveData.fmt_name(d);
                                  });

        /// <summary>
        /// Only a collapsed panel over a visible vertical scroll bar gets a top margin of 30 and a
        /// right margin equal to the system vertical scroll bar width; every other combination gets
        /// zero margin.
        /// </summary>
        private static readonly IMultiValueConverter _right_panel_expander_margin_converter =
            ValueConverter.create((bool is_expanded, Visibility scrollbar_vis) => 
                                  !is_expanded && scrollbar_vis == Visibility.Visible
                                      ? new Thickness(0, 30, SystemParameters.VerticalScrollBarWidth, 0)
                                      : new Thickness(0));

        /// <summary>
        /// The width also offsets the right panel dialog skirt in the converter above.
        /// </summary>
        public const double GridSplitterWidth = 5;
        public const double GridSplitterHeight = 5;

        public OrderBookView(OrderBookVM vm) 
        { 
            InitializeComponent(); 
 
            // Goes through the typed DataContext property declared below, which stores the value
            // in the base DataContext.
            DataContext = vm; 

            join_grid(orders_grid, vm);
                 
            // The async lambda is stored as an Action. When called, it runs synchronously up to
            // its first await. If the grid is not loaded yet, the constructor carries on and the
            // rest finishes after LoadedAsync completes.
            Action bind_right_panel_expander_margin = async () => 
            { 
                if (!this.orders_grid.IsLoaded)
                {
                    await FrameworkElementHelper.LoadedAsync(this.orders_grid);
                }

                // The rows presenter and its ScrollViewer are found by walking the visual tree,
                // which is why this waits for the grid to load. If either is not found, no binding
                // is made and the toggle keeps its current margin.
                DIYGridRowsPresenter p;
                ScrollViewer sv;
                if (this.orders_grid.try_find_descendent_of_type(out p) &&
                    p.try_find_descendent_of_type(out sv))
                {
                    // The margin is re-evaluated whenever vm.show_right_panel or the scroll
                    // viewer's computed vertical scroll bar visibility reports a change.
                    var right_panel_expander_margin = new MultiBinding
                                                      {
                                                          Converter = _right_panel_expander_margin_converter
                                                      };

                    right_panel_expander_margin
                        .Bindings.Add(new Binding("show_right_panel") { Source = vm });

                    right_panel_expander_margin
                        .Bindings.Add(new Binding("ComputedVerticalScrollBarVisibility") { Source = sv });

                    this.right_panel_expander_toggle
                        .SetBinding(FrameworkElement.MarginProperty, right_panel_expander_margin); 
                } 
            }; 

            bind_right_panel_expander_margin();

            // The menu headers show the matching keyboard shortcut through CommandHelper.fmt.
            var context_menu = new ContextMenu();

            context_menu.Items.AddRange(
                        new object[]
                        {
                            new MenuItem
                            {
                                Header = CommandHelper.fmt("Revert All", KeyboardShortcuts.RevertOrders),
                                Command = vm.revert_selected_orders_cmd
                            },
                            new Separator(),
                            new MenuItem
                            {
                                Header = CommandHelper.fmt("Modify Orders", KeyboardShortcuts.ModifyOrders),
                                Command = vm.modify_selected_orders_cmd.wrap(algo_editor.commit_edit)
                            }
                        });

            // Replaces any context menu the editor had. The Modify item uses the view model's
            // command wrapped with algo_editor.commit_edit, not the bare command.
            algo_editor.ContextMenu = context_menu;

            // connect_vertical_splitter_components returns an action. Disposable.Create wraps it
            // so the action runs when the disposable handed to vm.SubscribeDisposed is disposed.
            // Each tuple pairs a panel element with a property name and an observable of whether
            // that panel is shown.
            vm.SubscribeDisposed(
                Disposable.Create
                (
                    WPFHelper.connect_vertical_splitter_components
                    (
                        vm,
                        right_panel_content_root.RowDefinitions, 
                        2,
                        new (FrameworkElement, string, IObservable<bool>)[]
                        {
                            (order_params_root, "order_params_height", vm.subscribe_show_order_params()),
                            (ladder, "ladder_height", vm.subscribe_show_ladder()),
                            (fills_grid, "fills_height", vm.subscribe_show_fills())
                        }
                    )
                )
            );

            // A handler is attached only for a true value. A false value returns null instead of a
            // disposable; for true, the returned disposable detaches the handler again.
            vm.SubscribeDisposed(
                vm.subscribe_show_ladder()
                .SubscribeEach(show =>
                               {
                                   if (!show) {return null;}

                                   // This flag is captured per subscription and shared by every
                                   // call of the handler, so selection changes that arrive while
                                   // one centering is waiting are dropped.
                                   bool is_busy = false;

                                   Action<OrderRecordImmutable?> center_ladder_on_current_order =
                                       async order =>
                                       {
                                           // A null order returns before the busy flag is set, so
                                           // it never blocks a later call.
                                           if (order == null) return;
                                           if (is_busy) return;
                                           is_busy = true;

                                           // The 200 ms wait collapses bursts of selection
                                           // changes: three quick down-arrow presses run one
                                           // centering, which then reads vm.current_order rather
                                           // than the order passed in.
                                           await System.Threading.Tasks.Task.Delay(200);

                                           // The user may have useed the arrow keys to move down through the orders grid
                                           // while we were waiting
                                           if (vm.current_order != null)
                                           {
                                               // Scrolls only when the current order is on the
                                               // security the ladder shows and is active; otherwise
                                               // the ladder stays where it is.
                                               if (OrderUtils.security_key(vm.current_order.Value) ==
                                                            this.ladder.ladder_grid_host.security.Id)
                                               {
                                                   if (OrderUtils.is_active(vm.current_order.Value))
                                                   {
                                                       this.ladder
                                                           .ladder_grid_host
                                                           .scroll_to_price(OrderUtils.price(vm.current_order.Value));
                                                   }
                                               }
                                           }

                                           // Every path after the delay reaches this line, so the
                                           // next selection change can start a new centering.
                                           is_busy = false;
                                       };

                                   vm.selected_order_changed += center_ladder_on_current_order;

                                   return Disposable.Create(() => vm.selected_order_changed -= center_ladder_on_current_order);
                               }));
        }

        /// <summary>
        /// The grid's row selection goes to the view model, current row first, so the selection
        /// change (its event, the custom state) sees the new current row; a header click goes to
        /// its sorting. The mini order book joins its grid the same way.
        /// </summary>
        internal static void join_grid(DIYGrid grid, OrderBookVM vm)
        {
            // A handler added on the grid receives SelectionChanged as it bubbles up from any
            // selector inside the grid; the OriginalSource test keeps only changes from the grid's
            // own rows presenter.
            grid.AddHandler(Selector.SelectionChangedEvent, new SelectionChangedEventHandler((s, e) =>
            {
                if (e.OriginalSource is DIYGridRowsPresenter rows)
                {
                    // The as cast leaves current_row null when nothing is selected or the item is
                    // not an OrderBookRowVM.
                    vm.current_row = rows.SelectedItem as OrderBookRowVM;
                    vm.row_selection_changed(e);
                }
            }));
            grid.Sorting += vm.on_sorting;
        }

        /// <summary>
        /// Hides the base DataContext with a typed one; the getter returns null when the base value
        /// is anything other than an OrderBookVM.
        /// </summary>
        public new OrderBookVM DataContext
        {
            get { return base.DataContext as OrderBookVM; }
            set { base.DataContext = value; }
        }

        /// <summary>
        /// State names grouped by visual state group; the converters above return these strings.
        /// </summary>
        public static class VisualStateNames
        {
            public static class RightPanel
            {
                public const string GroupName = "RightPanel";

                public static readonly string Active = "RightPanelActive";
                public static readonly string Inactive = "RightPanelInactive";
            }

            public static class OrderDescription
            {
                public const string GroupName = "OrderDescription";

                public static readonly string Active = "OrderDescriptionActive";
                public static readonly string Inactive = "OrderDescriptionInactive";
            }

            public static class Ladder
            {
                public const string GroupName = "Ladder";

                public static readonly string NoSecuritySelected = "LadderNoSecuritySelected";
                public static readonly string OneSecuritySelected = "LadderOneSecuritySelected";
                public static readonly string ManySecuritiesSelected = "LadderManySecuritiesSelected";
            }

            /// <summary>
            /// State names for combinations of the order params, ladder and fills sections; each
            /// one is GroupName followed by the names of the shown sections.
            /// </summary>
            public static class SlaveData
            {
                public const string GroupName = "SlaveData";

                public enum Data
                {
                    OrderParams = 1 << 0,
                    Ladder = 1 << 1,
                    Fills = 1 << 2
                }

                /// <summary>
                /// Joins the names from split_flags with no separator and prefixes GroupName; when
                /// the joined string is empty, None is returned.
                /// </summary>
                public static string fmt_name(Data d)
                {
                    var s = String.Join("", d.split_flags(false));
                    return s != String.Empty
                               ? GroupName + s
                               : None;
                }

                /// <summary>
                /// One name exists for each of the eight combinations of the three bits, including
                /// none, listed in the bit order of Data.
                /// </summary>
                public static readonly string None = GroupName + "None";
                public static readonly string OrderParams = GroupName + "OrderParams";
                public static readonly string OrderParamsLadder = GroupName + "OrderParamsLadder";
                public static readonly string OrderParamsFills = GroupName + "OrderParamsFills";
                public static readonly string OrderParamsLadderFills = GroupName + "OrderParamsLadderFills";
                public static readonly string LadderFills = GroupName + "LadderFills";
                public static readonly string Ladder = GroupName + "Ladder";
                public static readonly string Fills = GroupName + "Fills";
            }
        }
    }
}
