/*
 * Defines serializable color palettes, each a group name, a list of named colors and an edit flag,
 * with factory methods for the preset palettes. A view model wraps one palette for display and
 * selection. ColorPaletteVM is built from a palette by wrapping each NamedColor in a NamedColorVM
 * that carries the palette's edit flag. to_palette turns the current entries back into a new
 * ColorPalette, which protobuf can serialize through the numbered members.
 */
#nullable enable

using System;
using System.Diagnostics.CodeAnalysis;
using System.Windows;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Media;
using System.Collections.ObjectModel;
using pelvario.spark.utilities;
using pelvario.ui.shell;
using pelvario.utils;
using ProtoBuf;

namespace pelvario.ui.controls.color_picker
{
    /// <summary>
    /// The ProtoMember numbers identify fields in serialized data; data written under different
    /// numbers would not map back onto these properties.
    /// </summary>
    [ProtoContract]
    internal class ColorPalette
    {
        [ProtoMember(1)]
        public string? group { get; set; }
        
        [ProtoMember(2)]
        public List<NamedColor>? colors { get; set; }

        [ProtoMember(3)] 
        public bool can_user_edit { get; set; }
        
        /// <summary>
        /// Lazy iterator that builds a fresh palette for each yield in a fixed order. The Orders
        /// palette appears only when an order factory is given, placed between Trading and
        /// Application.
        /// </summary>
        public static IEnumerable<ColorPalette> all_presets(OrderFactory? order_factory = null)
        {
            yield return market_palette();

            yield return trading_palette();

            if (order_factory != null)
                yield return factory_order_colors_palette(order_factory);

            yield return application_palette();

            yield return briribex_palette();

            yield return blank_palette();
        }

        /// <summary>
        /// Each call builds a new list, so callers may modify the result without affecting other
        /// palettes.
        /// </summary>
        public static ColorPalette market_palette()
        {
            return new ColorPalette
            {
                group = "Market",
                colors = new List<NamedColor>
                {
                    new NamedColor(BRIRIBEXColors.MarketData.bid, "Bid"),
                    new NamedColor(BRIRIBEXColors.MarketData.ask, "Ask"),
                    new NamedColor(BRIRIBEXColors.MarketData.trade_alert, "Trade Alert"),
                    new NamedColor(BRIRIBEXColors.MarketData.settlement_background, "Settlement"),
                    new NamedColor(BRIRIBEXColors.MarketData.atm_background, "ATM"),
                    new NamedColor(BRIRIBEXColors.Position.default_background, "Position"),
                }
            };
        }
    
        /// <summary>
        /// Reuses the market bid and ask colors, labelled Buy and Ask here.
        /// </summary>
        public static ColorPalette trading_palette()
        {
            return new ColorPalette
            {
                group = "Trading",
                colors = new List<NamedColor>
                {
                    new NamedColor(BRIRIBEXColors.MarketData.bid, "Buy"),
                    new NamedColor(BRIRIBEXColors.MarketData.ask, "Ask"),
                    new NamedColor(BRIRIBEXColors.Orders.sent, "Order Sent"),
                    new NamedColor(BRIRIBEXColors.Orders.filled, "Order Filled"),
                    new NamedColor(BRIRIBEXColors.Orders.filled_dark, "Order Filled (Dark)"),
                    new NamedColor(BRIRIBEXColors.Orders.price_background, "Price"),
                    new NamedColor(BRIRIBEXColors.Orders.size_background, "Size"),
                }
            };
        }

        /// <summary>
        /// Mixes WPF named colors with application colors.
        /// </summary>
        public static ColorPalette grid_palette()
        {
            return new ColorPalette
            {
                group = "Grid",
                colors = new List<NamedColor>
                {
                    new NamedColor(Colors.MediumSlateBlue, "Grid Selection"),
                    new NamedColor(BRIRIBEXColors.header, "Header Background"),
                    new NamedColor(BRIRIBEXColors.header_text, "Header Foreground"),
                    new NamedColor(Colors.PaleGreen, "Filter Active"),
                    new NamedColor(Colors.Red, "Filter Error"),
                }
            };
        }

        public static ColorPalette application_palette()
        {
            return new ColorPalette
            {
                group = "Application",
                colors = new List<NamedColor>
                {
                    new NamedColor(BRIRIBEXColors.accent_dark, "Shell Accent Dark"),
                    new NamedColor(BRIRIBEXColors.accent_light, "Shell Accent Light"),
                    new NamedColor(BRIRIBEXColors.success, "Success"),
                    new NamedColor(BRIRIBEXColors.warning, "Warning"),
                    new NamedColor(BRIRIBEXColors.danger, "Danger"),
                    new NamedColor(BRIRIBEXColors.logo, "Logo"),
                    new NamedColor(BRIRIBEXColors.brand_lightest, "Brand Lightest"),
                    new NamedColor(BRIRIBEXColors.brand_lighter, "Brand Lighter"),
                    new NamedColor(BRIRIBEXColors.brand_light, "Brand Light"),
                    new NamedColor(BRIRIBEXColors.brand_medium, "Brand Medium"),
                    new NamedColor(BRIRIBEXColors.brand_dark, "Brand Dark"),
                    new NamedColor(BRIRIBEXColors.brand_darker, "Brand Darker"),
                    new NamedColor(BRIRIBEXColors.brand_darkest, "Brand Darkest"),
                }
            };
        }
        
        public static ColorPalette briribex_palette()
        {
            return new ColorPalette
            {
                group = "BRIRIBEX",
                colors = new List<NamedColor>
                {
                    new NamedColor(BRIRIBEXColors.red_orange, "Red Orange"),
                    new NamedColor(BRIRIBEXColors.blue, "Blue"),
                    new NamedColor(BRIRIBEXColors.yellow, "Yellow"),
                    new NamedColor(BRIRIBEXColors.green, "Green"),
                    new NamedColor(BRIRIBEXColors.orange, "Orange"),
                    new NamedColor(BRIRIBEXColors.pale_blue, "Pale Blue"),
                    new NamedColor(BRIRIBEXColors.red, "Red"),
                    new NamedColor(BRIRIBEXColors.pale_green, "Pale Green"),
                    new NamedColor(BRIRIBEXColors.purple, "Purple"),
                    new NamedColor(BRIRIBEXColors.teal, "Teal"),
                    new NamedColor(BRIRIBEXColors.olive, "Olive")
                }
            };
        }
        
        /// <summary>
        /// The only preset marked editable: Range(1, 30) gives 1 through 30, so it holds 30 white
        /// slots named Custom1 to Custom30 for the user to fill.
        /// </summary>
        public static ColorPalette blank_palette()
        {
            return new ColorPalette
            {
                group = "Custom",
                can_user_edit = true,
                colors = Enumerable.Range(1, 30)
                                   .Select(i => new NamedColor(Colors.White, $"Custom{i}"))
                                   .ToList(),
            };
        }

        /// <summary>
        /// One entry per algo order the factory lists, in the factory's order, colored by the
        /// metadata color of its order type and named after the order type.
        /// </summary>
        public static ColorPalette factory_order_colors_palette(OrderFactory factory) =>
            new ColorPalette
            {
                group = "Orders",
                colors = factory.all_algo_orders()
                    .Select(e => new NamedColor(factory.get_metadata(e.Value.order_type).Color.rgb_color(),
                                                e.Value.order_type))
                    .ToList()
            };
    }

    internal class ColorPaletteVM : ViewModelBase
    {
        /// <summary>
        /// Wraps each stored color with the palette's edit flag; palette.colors must not be null,
        /// since Select throws on a null source.
        /// </summary>
        public ColorPaletteVM(ColorPalette palette) : this(
            palette.group,
            new ObservableCollection<NamedColorVM>(palette.colors.Select(nc =>
                new NamedColorVM(nc, palette.can_user_edit))),
            palette.can_user_edit)
        {
        }

        /// <summary>
        /// backing creates the storage behind group and selected_named_color, keyed by their public
        /// names; the selection starts unset.
        /// </summary>
        public ColorPaletteVM(string? group, ObservableCollection<NamedColorVM> named_colors, bool can_user_edit)
        {
            _group = backing(nameof(group), group);
            _selected_named_color = backing<NamedColorVM>(nameof(selected_named_color));
            this.named_colors = named_colors;
            this.can_user_edit = can_user_edit;
        }

        #region Public

        public string group
        {
            get => _group.Value;
            set => _group.Value = value;
        }
        
        /// <summary>
        /// Unlike group, a plain auto-property with no backing Property.
        /// </summary>
        public bool can_user_edit { get; set; }
        
        /// <summary>
        /// Keeps the collection it was given rather than a copy, so edits through either reference
        /// are visible to both.
        /// </summary>
        public ObservableCollection<NamedColorVM> named_colors { get; }
        
        public NamedColorVM selected_named_color
        {
            get => _selected_named_color.Value;
            set => _selected_named_color.Value = value;
        }

        /// <summary>
        /// Selects nc only if Contains finds it among this palette's entries; otherwise, including
        /// when nc is null, the selection is cleared. The early return skips reassigning the
        /// current selection.
        /// </summary>
        public void try_select(NamedColorVM? nc)
        {
            if (selected_named_color == nc) return;
            
            if (nc != null && named_colors.Contains(nc))
            {
                selected_named_color = nc;
            }
            else
            {
                selected_named_color = null;
            }
        }

        /// <summary>
        /// Builds a new palette from each entry's current color and name; the selection is not
        /// stored.
        /// </summary>
        public ColorPalette to_palette() =>
            new ColorPalette
            {
                colors = named_colors.Select(nc => new NamedColor(nc.color, nc.name)).ToList(),
                group = group,
                can_user_edit = can_user_edit
            };
        
        #endregion

        #region Fields
        
        /// <summary>
        /// Storage behind the group property.
        /// </summary>
        private readonly Property<string> _group;
        /// <summary>
        /// Storage behind selected_named_color, set through try_select or the property setter.
        /// </summary>
        private readonly Property<NamedColorVM> _selected_named_color;

        #endregion
    }
}
