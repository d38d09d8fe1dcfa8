/*
 * Supplies the order book grid's row template: each row is an OrderBookRowView whose background
 * comes from one shared multi-binding on the row's order status and the selection state of its
 * enclosing ListBoxItem. RowBackgroundHelper builds that binding once and picks its converter from
 * the configured selected-row opacity. The constructor plugs the binding into a DataTemplate after
 * InitializeComponent. ColumnKeys gives each grid column its own bit.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;
using System.Windows.Media;
using briribex.api.orderman;
using pelvario.config;
using briribex.config;
using pelvario.ui;
using pelvario.ui.controls;
using pelvario.ui.converters;
using pelvario.ui.spark;
using DIYDataGrid = pelvario.ui.controls.DIYGrid;

namespace pelvario.spark
{
    partial class OrderBookGridView
    {
        /// <summary>
        /// Holds one binding shared by every row. The static constructor runs once, so the opacity
        /// setting is read on first use and later configuration changes do not reach it.
        /// </summary>
        static class RowBackgroundHelper
        {
            public static readonly BindingBase row_background_binding;

            static RowBackgroundHelper()
            {
                MultiBinding b = new MultiBinding();
                b.Bindings.Add(new Binding("status"));
                // AncestorLevel 1 picks the nearest enclosing ListBoxItem, so the brush follows
                // that item's selection state.
                b.Bindings.Add(new Binding("IsSelected")
                               {
                                   RelativeSource = new RelativeSource(RelativeSourceMode.FindAncestor,
                                                                       typeof(ListBoxItem),
                                                                       1)
                               });

                var status_colors = Configuration.get<OrderBookOptions>()
                                                 .status_color_opacity_when_selected;

                // Only an opacity strictly between 0.1 and 0.9 is used. With 0.5, a selected
                // canceled row gets the canceled color at half opacity and an unselected one gets
                // it at full opacity. With 0.95 or 0.05 the else branch applies.
                if (status_colors > .1 && status_colors < .9)
                {
                    b.Converter =
                        ValueConverter.create((OrderStatus status, bool is_selected) =>
                                              {
                                                  var c = _status_color(status);

                                                  // A status without a color gives a null brush, so
                                                  // such rows get no status background.
                                                  return c == null
                                                             ? null
                                                             : new SolidColorBrush(c.Value)
                                                               {
                                                                   Opacity = is_selected ? status_colors : 1.0
                                                               };
                                              });
                }
                else
                {
                    b.Converter =
                        ValueConverter.create((OrderStatus status, bool is_selected) =>
                                              {
                                                  // Outside the usable range, selected rows drop the
                                                  // status color entirely and only unselected rows are
                                                  // tinted.
                                                  if (is_selected) {return null;}

                                                  var c = _status_color(status);

                                                  return c == null ? null : new SolidColorBrush(c.Value);
                                              });
                }

                row_background_binding = b;
            }

            /// <summary>
            /// Only Canceled, Completed and Error map to a configured background color; every other
            /// status returns null.
            /// </summary>
            private static Color? _status_color(OrderStatus status)
            {
                switch (status)
                {
                    case OrderStatus.Canceled:
                        return BRIRIBEXColors.Orders.canceled_order_background;
                    case OrderStatus.Completed:
                        return BRIRIBEXColors.Orders.completed_order_background;
                    case OrderStatus.Error:
                        return BRIRIBEXColors.Orders.error_order_background;
                    default:
                        return null;
                }
            }
        }

        /// <summary>
        /// Each key is a distinct bit from 1 up to 1 &lt;&lt; 29, so keys can be OR'ed into one int
        /// mask and tested one by one; 1 &lt;&lt; 30 is the last bit that would still keep the
        /// value positive.
        /// </summary>
        public enum ColumnKeys
        {
            Security = 1 << 0,
            Symbol = 1 << 1,
            Time = 1 << 2,
            LastChange = 1 << 3,
            User = 1 << 4,
            Account = 1 << 5,
            Exchange = 1 << 6,
            TimeInForce = 1 << 7,
            OrderType = 1 << 8,
            SubType = 1 << 9,
            Side = 1 << 10,
            Size = 1 << 11,
            Price = 1 << 12,
            Filled = 1 << 13,
            AvgFilled = 1 << 14,
            LastPrice = 1 << 15,
            Status = 1 << 16,
            LastMessage = 1 << 17,
            SecurityKey = 1 << 18,
            OrderKey = 1 << 19,
            ParentKey = 1 << 20,
            Cancel = 1 << 21,
            EditableQty = 1 << 22,
            EditablePrice = 1 << 23,
            Detach = 1 << 24,
            Update = 1 << 25,
            Commit = 1 << 26,
            RootAlgoType = 1 << 27,
            Piq = 1 << 28,
            Check = 1 << 29,
        }

        public const string SubTypeFilterTemplateKey = "SubTypeFilterTemplate";
        public const string ExpandCollapseToggleStyleKey = "ExpandCollapseToggleStyle";
        public const string RowStyleKey = "RowStyle";
        public const string RowTemplateKey = "RowTemplateKey";
        public const string CVRowStyleKey = "CVRowStyle";
        public const string CVRowTemplateKey = "CVRowTemplateKey";

        public OrderBookGridView()
        {
            InitializeComponent();

            // The factory applies the shared background binding to each OrderBookRowView it
            // creates, so one binding object serves all rows of all grids.
            var row_template = new FrameworkElementFactory(typeof(OrderBookRowView));
            row_template.SetValue(DIYDataGrid.HighPerformanceRow<OrderBookRowVM>.BackgroundProperty,
                                  RowBackgroundHelper.row_background_binding);

            // Assigned after InitializeComponent, so this template replaces any RowTemplate set in
            // XAML.
            RowTemplate = new DataTemplate
                          {
                              VisualTree = row_template
                          };
        }
    }
}
