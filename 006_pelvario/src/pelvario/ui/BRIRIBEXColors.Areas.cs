/*
 * Defines the application's colours, grouped by screen area into static classes nested in the
 * partial BRIRIBEXColors, each exposing read-only properties. Most properties forward to
 * BRIRIBEXCoreColors or to another property, or build a new BRIRIBEXColor from literal components
 * on every read. A few are auto-properties or static fields fixed once at type initialization.
 * BRIRIBEXColor converts implicitly from WPF Color, int and uint and to Color and Brush, so one
 * value serves as colour, brush or stored field. Areas chain to each other (MarketData reads Grid;
 * ComboBox, Button and LauncherColors read UI), so changing one property can recolour several
 * places.
 */
using System.Collections.Generic;
using System.Windows.Media;

// ReSharper disable once CheckNamespace
namespace pelvario.ui
{
    public static partial class BRIRIBEXColors
    {
        /// <summary>
        /// Security has two default background/text pairs, a plain one and a "future" one, plus a
        /// visible strike range background. Every value is read from BRIRIBEXCoreColors on each
        /// access, so repointing a core colour recolours this area at once.
        /// </summary>
        public static class Security
        {
            /// <summary>
            /// Only default_background carries a DisplayInfo name here; default_text and the future
            /// pair sit beside it without one.
            /// </summary>
            [DisplayInfo(name = "Security")]
            public static BRIRIBEXColor default_background { get { return BRIRIBEXCoreColors.blue_dark; } }
            public static BRIRIBEXColor default_text { get { return BRIRIBEXCoreColors.white; } }

            /// <summary>
            /// The future pair differs from the default pair only in background: both text
            /// properties read the same core white, so a change to that core colour moves both
            /// texts together.
            /// </summary>
            public static BRIRIBEXColor default_future_background { get { return BRIRIBEXCoreColors.green_dark_light; } }
            public static BRIRIBEXColor default_future_text { get { return BRIRIBEXCoreColors.white; } }

            /// <summary>
            /// Shares BRIRIBEXCoreColors.blue_bright with Grid.grid_selection_border,
            /// Grid.input_grid_line_focused and UI.menu_expander_mouseover, each read separately,
            /// so any one can be repointed without moving the others.
            /// </summary>
            public static BRIRIBEXColor visible_strike_range_background { get { return BRIRIBEXCoreColors.blue_bright; } }
        }

        /// <summary>
        /// Greeks holds a default pair, the theo colour with delta chained to it, and four alert
        /// backgrounds: cross and proximity for buy and for sell. Each proximity alert reads a
        /// different core entry from its cross partner (blue_light_alternate_light against
        /// blue_light_alternate, red_lighter against red_light).
        /// </summary>
        public static class Greeks
        {
            [DisplayInfo(name = "Greeks")]
            public static BRIRIBEXColor default_background { get { return BRIRIBEXCoreColors.blue_bright_light; } }
            public static BRIRIBEXColor default_text { get { return BRIRIBEXCoreColors.black; } }

            /// <summary>
            /// live_theo reads the one core colour whose name reserves it for theos and deltas;
            /// delta below returns live_theo, so the two always match.
            /// </summary>
            [DisplayInfo(name = "Theo")]
            public static BRIRIBEXColor live_theo { get { return BRIRIBEXCoreColors.unrelated_green_for_theos_and_deltas_and_nothing_else; } }

            /// <summary>
            /// Chained to live_theo rather than to the core colour directly, so repointing
            /// live_theo recolours delta as well.
            /// </summary>
            [DisplayInfo(name = "Delta")]
            public static BRIRIBEXColor delta { get { return live_theo; } }

            [DisplayInfo(name = "Cross Buy Alert")]
            public static BRIRIBEXColor cross_buy { get { return BRIRIBEXCoreColors.blue_light_alternate; } }

            [DisplayInfo(name = "Proximity Buy Alert")]
            public static BRIRIBEXColor proximity_buy { get { return BRIRIBEXCoreColors.blue_light_alternate_light; } }

            [DisplayInfo(name = "Cross Sell Alert")]
            public static BRIRIBEXColor cross_sell { get { return BRIRIBEXCoreColors.red_light; } }

            [DisplayInfo(name = "Proximity Sell Alert")]
            public static BRIRIBEXColor proximity_sell { get { return BRIRIBEXCoreColors.red_lighter; } }
        }

        /// <summary>
        /// MarketData holds the area defaults, bid, ask and their alternates, cached bid/ask
        /// brushes, column backgrounds, session colours and trade alerts. bid, ask and the three
        /// session colours are auto-properties with initializers, fixed once when MarketData is
        /// first initialised; the rest compute on every read.
        /// </summary>
        public static class MarketData
        {
            [DisplayInfo(name = "Market Data")]
            public static BRIRIBEXColor default_background { get { return BRIRIBEXCoreColors.blue_light_lighter; } }
            public static BRIRIBEXColor default_text { get { return BRIRIBEXCoreColors.black; } }

            /// <summary>
            /// Stored once from literals at type initialization; the brush fields below read it, so
            /// it has to stay declared above them. The outer BRIRIBEXColors.blue holds the same
            /// triple as a separate literal, so editing one leaves the other unchanged.
            /// </summary>
            public static BRIRIBEXColor bid { get; } = new BRIRIBEXColor(22, 126, 211);
            public static BRIRIBEXColor bid_alt { get { return BRIRIBEXCoreColors.blue_light; } }

            /// <summary>
            /// Reads BRIRIBEXCoreColors.red_darker once, at type initialization, and keeps that
            /// value instead of re-reading the core colour on each access as the computed getters
            /// do.
            /// </summary>
            public static BRIRIBEXColor ask { get; } = BRIRIBEXCoreColors.red_darker;
            /// <summary>
            /// ask_alt builds a new BRIRIBEXColor from literals on each read, while bid_alt
            /// forwards to a core colour; neither is cached.
            /// </summary>
            public static BRIRIBEXColor ask_alt { get { return new BRIRIBEXColor(255, 180, 180); } }

            public static BRIRIBEXColor last { get { return BRIRIBEXCoreColors.black; } }

            /// <summary>
            /// A fixed core colour, not computed from bid_alt and ask_alt.
            /// </summary>
            public static BRIRIBEXColor bid_ask_alt_blend { get { return BRIRIBEXCoreColors.purple_light; } }

            /// <summary>
            /// Static field initializers run in textual order, so these fields see bid and ask only
            /// because those auto-properties are declared above; moved higher, they would convert
            /// an uninitialised value. Each conversion to Brush happens once and the same instance
            /// is then handed out by bid_brush and ask_brush.
            /// </summary>
            private static readonly Brush _bid_brush = bid;
            private static readonly Brush _ask_brush = ask;
            /// <summary>
            /// BRIRIBEXColors._one_third_opacity_strength is 84 (84 / 255 ≈
            /// 0.33).
            /// </summary>
            private static readonly Brush _semi_transparent_bid_brush = new BRIRIBEXColor(_one_third_opacity_strength, bid);
            /// <summary>
            /// Takes the same alpha, _one_third_opacity_strength, as the bid brush, so both
            /// semi-transparent brushes share one opacity and changing that constant in
            /// BRIRIBEXColors.cs changes both.
            /// </summary>
            private static readonly Brush _semi_transparent_ask_brush = new BRIRIBEXColor(_one_third_opacity_strength, ask);

            /// <summary>
            /// These getters return the cached fields, so every caller receives the same Brush
            /// instance; no brush is built per read.
            /// </summary>
            public static Brush bid_brush { get { return _bid_brush; } }
            public static Brush ask_brush { get { return _ask_brush; } }
            public static Brush semi_transparent_bid_brush { get { return _semi_transparent_bid_brush; } }
            public static Brush semi_transparent_ask_brush { get { return _semi_transparent_ask_brush; } }

            /// <summary>
            /// Convert the stored bid and ask to WPF Color on every read through BRIRIBEXColor's
            /// implicit conversion; they follow bid and ask, not the brushes.
            /// </summary>
            public static Color bid_color { get { return bid; } }
            public static Color ask_color { get { return ask; } }

            /// <summary>
            /// Chained to Grid.default_column_background, so the settlement background follows the
            /// grid default and changes whenever that Grid property does.
            /// </summary>
            [DisplayInfo(name = "Settlement")]
            public static BRIRIBEXColor settlement_background { get { return Grid.default_column_background; } }

            /// <summary>
            /// Same core colour as MarketData.default_background, Orders.default_background and
            /// Grid.alternate_row_background, each read separately, so each can be repointed alone.
            /// </summary>
            [DisplayInfo(name = "Driver")]
            public static BRIRIBEXColor driver_background { get { return BRIRIBEXCoreColors.blue_light_lighter; } }

            [DisplayInfo(name = "ATM")]
            public static BRIRIBEXColor atm_background { get { return BRIRIBEXCoreColors.gray_dark; } }

            /// <summary>
            /// session_low, session_high and session_range_fill are set once at type
            /// initialization; session_range_fill is a WPF Color converted implicitly into
            /// BRIRIBEXColor. The 00 in session_high is the literal 0.
            /// </summary>
            public static BRIRIBEXColor session_low { get; } = new BRIRIBEXColor(89, 89, 107);
            public static BRIRIBEXColor session_high { get; } = new BRIRIBEXColor(35, 155, 00);
            public static BRIRIBEXColor session_range_fill { get; } = System.Windows.Media.Colors.Black;

            /// <summary>
            /// trade_alert and trade_price_over_theo both read BRIRIBEXCoreColors.red_pale_dark, so
            /// they render identically until one of them is repointed.
            /// </summary>
            [DisplayInfo(name = "Trade Alert")]
            public static BRIRIBEXColor trade_alert { get { return BRIRIBEXCoreColors.red_pale_dark; } }

            [DisplayInfo(name = "Trade price over Theo Alert")]
            public static BRIRIBEXColor trade_price_over_theo { get { return BRIRIBEXCoreColors.red_pale_dark; } }

            /// <summary>
            /// Reads a blue core colour, against the red core colour of trade_price_over_theo.
            /// </summary>
            [DisplayInfo(name = "Trade price under Theo Alert")]
            public static BRIRIBEXColor trade_price_under_theo { get { return BRIRIBEXCoreColors.blue_bright_dark; } }
        }

        /// <summary>
        /// Tasking has a text colour and two states, eye_on and eye_cross, each read from a core
        /// colour on every access; only eye_on has a display name.
        /// </summary>
        public static class Tasking
        {
            public static BRIRIBEXColor default_text { get { return BRIRIBEXCoreColors.black; } }

            [DisplayInfo(name = "Task On")]
            public static BRIRIBEXColor eye_on { get { return BRIRIBEXCoreColors.green_p_light; } }

            public static BRIRIBEXColor eye_cross { get { return BRIRIBEXCoreColors.orange_light; } }
        }

        /// <summary>
        /// The background shares BRIRIBEXCoreColors.blue_light_dark with Orders.price_background,
        /// Orders.size_background and AW2.collapsed.
        /// </summary>
        public static class Position
        {
            [DisplayInfo(name = "Position")]
            public static BRIRIBEXColor default_background { get { return BRIRIBEXCoreColors.blue_light_dark; } }
            public static BRIRIBEXColor default_text { get { return BRIRIBEXCoreColors.black; } }
        }

        /// <summary>
        /// PNL exposes WPF Color rather than BRIRIBEXColor. anchor and profit are named WPF
        /// colours, loss reads the outer BRIRIBEXColors.red rather than a core colour, and the row
        /// backgrounds come from packed literals through the argb_color extension.
        /// </summary>
        public static class PNL
        {
            public static Color anchor_color { get { return System.Windows.Media.Colors.Gold; } }
            public static Color profit_color { get { return System.Windows.Media.Colors.Green; } }
            public static Color loss_color { get { return BRIRIBEXColors.red; } }

            /// <summary>
            /// Each packed literal is converted by argb_color on every read; no Color is cached.
            /// </summary>
            public static Color header_row_background_color { get { return 0xFFAAAAAA.argb_color(); } }
            public static Color group_row_background_color1 { get { return 0xFFE9E9E9.argb_color(); } }
            public static Color group_row_background_color2 { get { return 0xFFCACACA.argb_color(); } }
            public static Color group_row_background_color3 { get { return 0xFF9DB0C1.argb_color(); } }
            /// <summary>
            /// Chained to the first group colour, so a four-step cycle starts and ends on the same
            /// colour, and changing group_row_background_color1 changes both ends.
            /// </summary>
            public static Color group_row_background_color4 { get { return group_row_background_color1; } }
            // ReSharper disable once InconsistentNaming
            public static IEnumerable<Color> group_alternating_background_colors
            {
                // An iterator: nothing runs until enumeration, and each enumeration calls the four
                // getters again and yields exactly four colours, in order 1, 2, 3, 4. Example: a
                // caller picking item i % 4 gets colour1 for i = 0 and again for i = 3.
                get
                {
                    yield return group_row_background_color1;
                    yield return group_row_background_color2;
                    yield return group_row_background_color3;
                    yield return group_row_background_color4;
                }
            }
        }

        /// <summary>
        /// Orders holds status backgrounds, state brushes, order-type colours and buy/sell pairs.
        /// Five private fields are built once from literals; each is exposed both as a
        /// BRIRIBEXColor getter and as a public readonly Brush field converted once.
        /// </summary>
        public static class Orders
        {
            /// <summary>
            /// These private fields must stay declared above the Brush fields, which read them
            /// during the same textual-order initialization.
            /// </summary>
            private static readonly BRIRIBEXColor _sent = new BRIRIBEXColor(146, 91, 190);
            /// <summary>
            /// The four background fields pass one packed unsigned value instead of separate
            /// components; the u suffix selects the uint argument.
            /// </summary>
            private static readonly BRIRIBEXColor _working_order_background = new BRIRIBEXColor(16772557u);
            private static readonly BRIRIBEXColor _completed_order_background = new BRIRIBEXColor(14080992u);
            private static readonly BRIRIBEXColor _error_order_background = new BRIRIBEXColor(16766678u);
            private static readonly BRIRIBEXColor _canceled_order_background = new BRIRIBEXColor(16770226u);

            /// <summary>
            /// Converted once at type initialization. The order works because each private source
            /// field is declared above, and working_cancel, filled_dark and modified are computed
            /// getters that read their colour when called. Being fields, these brushes keep the
            /// value converted then and do not re-read the getters.
            /// </summary>
            public static readonly Brush sent_brush = _sent;
            public static readonly Brush working_cancel_brush = working_cancel;
            public static readonly Brush working_order_background_brush = _working_order_background;
            public static readonly Brush completed_order_background_brush = _completed_order_background;
            public static readonly Brush error_order_background_brush = _error_order_background;
            public static readonly Brush canceled_order_background_brush = _canceled_order_background;
            public static readonly Brush filled_dark_brush = filled_dark;
            public static readonly Brush modified_brush = modified;

            [DisplayInfo(name = "Orders")]
            public static BRIRIBEXColor default_background { get { return BRIRIBEXCoreColors.blue_light_lighter; } }
            public static BRIRIBEXColor default_text { get { return BRIRIBEXCoreColors.black; } }

            public static BRIRIBEXColor sent { get { return _sent; } }

            /// <summary>
            /// price_background and size_background read the same core colour, so the two columns
            /// match unless one is repointed.
            /// </summary>
            [DisplayInfo(name = "Price")]
            public static BRIRIBEXColor price_background { get { return BRIRIBEXCoreColors.blue_light_dark; } }
            [DisplayInfo(name = "Size")]
            public static BRIRIBEXColor size_background { get { return BRIRIBEXCoreColors.blue_light_dark; } }

            public static BRIRIBEXColor working_status_summary { get { return BRIRIBEXCoreColors.green; } }
            /// <summary>
            /// working_cancel_brush above holds the Brush form of this red, paired with white text
            /// in working_cancel_text.
            /// </summary>
            public static BRIRIBEXColor working_cancel { get { return BRIRIBEXCoreColors.red; } }
            public static BRIRIBEXColor working_cancel_text { get { return BRIRIBEXCoreColors.white; } }

            /// <summary>
            /// These getters return the cached private fields, and the *_background_brush fields
            /// hold their Brush conversions; both come from the same single initialization.
            /// </summary>
            public static BRIRIBEXColor working_order_background { get { return _working_order_background; } }
            public static BRIRIBEXColor completed_order_background { get { return _completed_order_background; } }
            public static BRIRIBEXColor error_order_background { get { return _error_order_background; } }
            public static BRIRIBEXColor canceled_order_background { get { return _canceled_order_background; } }
            /// <summary>
            /// filled reads green_light_light_saturated, while filled_dark reads the core green,
            /// which filled_dark_brush converted once at initialization.
            /// </summary>
            public static BRIRIBEXColor filled { get { return BRIRIBEXCoreColors.green_light_light_saturated; } }
            public static BRIRIBEXColor filled_dark { get { return BRIRIBEXCoreColors.green; } }
            /// <summary>
            /// Reads the outer BRIRIBEXColors.orange, not a core colour.
            /// </summary>
            public static BRIRIBEXColor modified { get { return BRIRIBEXColors.orange; } }

            /// <summary>
            /// Buy and sell text both read core black; only the backgrounds differ, a
            /// red_light_dark_saturated entry for buy and a blue_light_dark_saturated one for sell.
            /// </summary>
            [DisplayInfo(name = "Order Buy Text")]
            public static BRIRIBEXColor order_buy_text { get { return BRIRIBEXCoreColors.black; } }
            [DisplayInfo(name = "Order Sell Text")]
            public static BRIRIBEXColor order_sell_text { get { return BRIRIBEXCoreColors.black; } }

            [DisplayInfo(name = "Order Buy Background")]
            public static BRIRIBEXColor order_buy_background { get { return BRIRIBEXCoreColors.red_light_dark_saturated; } }
            [DisplayInfo(name = "Order Sell Background")]
            public static BRIRIBEXColor order_sell_background { get { return BRIRIBEXCoreColors.blue_light_dark_saturated; } }

            /// <summary>
            /// The straddle pair gives negative a core red and positive a core green.
            /// </summary>
            public static BRIRIBEXColor straddle_theovsmarket_negative { get { return BRIRIBEXCoreColors.red_light; } }
            public static BRIRIBEXColor straddle_theovsmarket_positive { get { return BRIRIBEXCoreColors.green_light; } }

            /// <summary>
            /// Each order-type getter builds a new BRIRIBEXColor from literals on every read,
            /// except tick_order, which passes the outer BRIRIBEXColors.purple through rgb_color().
            /// </summary>
            public static BRIRIBEXColor glbx_iceberg_order { get { return new BRIRIBEXColor(85, 85, 196); } }
            public static BRIRIBEXColor tick_order { get { return BRIRIBEXColors.purple.rgb_color(); } }
            public static BRIRIBEXColor lean_order { get { return new BRIRIBEXColor(255, 170, 210); } }
            public static BRIRIBEXColor join_order { get { return new BRIRIBEXColor(200, 171, 232); } }
            public static BRIRIBEXColor cover_order { get { return new BRIRIBEXColor(134, 232, 224); } }
            public static BRIRIBEXColor oco_order { get { return new BRIRIBEXColor(110, 94, 11); } }
            public static BRIRIBEXColor pricer_order { get { return new BRIRIBEXColor(170, 132, 150); } }
            public static BRIRIBEXColor trigger_order { get { return new BRIRIBEXColor(172, 255, 179); } }
            public static BRIRIBEXColor off_order { get { return new BRIRIBEXColor(138, 0, 95); } }
            public static BRIRIBEXColor top_order { get { return new BRIRIBEXColor(221, 122, 39); } }
            public static BRIRIBEXColor spreader_order { get { return new BRIRIBEXColor(255, 255, 128); } }
            public static BRIRIBEXColor default_order { get { return new BRIRIBEXColor(114, 156, 205); } }
        }

        /// <summary>
        /// Holds one colour, collapsed, which reads the same core entry as
        /// Position.default_background.
        /// </summary>
        public static class AW2
        {
            public static BRIRIBEXColor collapsed { get { return BRIRIBEXCoreColors.blue_light_dark; } }
        }

        /// <summary>
        /// Quoter holds default and set backgrounds, bid and ask text, and three quoting-security
        /// states. Its bid and ask text read the same core colours as Quoteset's, each separately.
        /// </summary>
        public static class Quoter
        {
            [DisplayInfo(name = "Quoter")]
            public static BRIRIBEXColor default_background { get { return BRIRIBEXCoreColors.blue_grey_lighter; } }
            public static BRIRIBEXColor default_text { get { return BRIRIBEXCoreColors.black; } }

            [DisplayInfo(name = "Quoter Set Background")]
            public static BRIRIBEXColor set_background { get { return BRIRIBEXCoreColors.blue_grey_light; } }

            public static BRIRIBEXColor ask_text { get { return BRIRIBEXCoreColors.red_dark; } }
            public static BRIRIBEXColor bid_text { get { return BRIRIBEXCoreColors.blue; } }

            /// <summary>
            /// The three quoting-security states read distinct core colours: yellow_lighter for on,
            /// green_bright for streaming and green_bright_dark for on BBO.
            /// </summary>
            [DisplayInfo(name = "Quoting Security On")]
            public static BRIRIBEXColor quoting_security_on { get { return BRIRIBEXCoreColors.yellow_lighter; } }

            [DisplayInfo(name = "Quoting Security Streaming")]
            public static BRIRIBEXColor quoting_security_streaming { get { return BRIRIBEXCoreColors.green_bright; } }

            [DisplayInfo(name = "Quoting Security On BBO")]
            public static BRIRIBEXColor quoting_security_on_bbo { get { return BRIRIBEXCoreColors.green_bright_dark; } }
        }

        /// <summary>
        /// Quoteset holds a default pair, bid and ask text, the mid price and mid straddle
        /// backgrounds, and two override colours.
        /// </summary>
        public static class Quoteset
        {
            [DisplayInfo(name = "Quoteset")]
            public static BRIRIBEXColor default_background { get { return BRIRIBEXCoreColors.gray_dc; } }
            public static BRIRIBEXColor default_text { get { return BRIRIBEXCoreColors.black; } }

            public static BRIRIBEXColor ask_text { get { return BRIRIBEXCoreColors.red_dark; } }
            public static BRIRIBEXColor bid_text { get { return BRIRIBEXCoreColors.blue; } }

            /// <summary>
            /// Builds a new colour from literals on each read; mid_straddle_background returns it,
            /// so the two always match.
            /// </summary>
            [DisplayInfo(name = "Quoteset Price")]
            public static BRIRIBEXColor mid_price_background { get { return new BRIRIBEXColor(255, 218, 185); } }

            [DisplayInfo(name = "Quoteset Mid Straddle")]
            public static BRIRIBEXColor mid_straddle_background { get { return mid_price_background; } }

            /// <summary>
            /// The override reads a core gray, while the input override shares blue_grey_light with
            /// Quoter.set_background.
            /// </summary>
            [DisplayInfo(name = "Quoteset Override")]
            public static BRIRIBEXColor quoteset_override { get { return BRIRIBEXCoreColors.gray_8c; } }

            [DisplayInfo(name = "Quoteset Input Override")]
            public static BRIRIBEXColor quoteset_input_override { get { return BRIRIBEXCoreColors.blue_grey_light; } }
        }

        /// <summary>
        /// Presave default pair, read from core yellow_light and black.
        /// </summary>
        public static class Presave
        {
            [DisplayInfo(name = "Presave")]
            public static BRIRIBEXColor default_background { get { return BRIRIBEXCoreColors.yellow_light; } }
            public static BRIRIBEXColor default_text { get { return BRIRIBEXCoreColors.black; } }
        }

        /// <summary>
        /// Grid holds line, selection, column and input-cell colours. The grid lines step through
        /// the core grays from black down to gray_lightest_light. The separators chain to
        /// grid_line_dark, and MarketData.settlement_background chains to
        /// default_column_background, so changing those two moves other colours too.
        /// </summary>
        public static class Grid
        {
            [DisplayInfo(name = "Grid Line")]
            public static BRIRIBEXColor grid_line_dark { get { return BRIRIBEXCoreColors.black; } }
            public static BRIRIBEXColor grid_line { get { return BRIRIBEXCoreColors.gray; } }
            public static BRIRIBEXColor grid_line_light { get { return BRIRIBEXCoreColors.gray_light; } }
            public static BRIRIBEXColor grid_line_lighter { get { return BRIRIBEXCoreColors.gray_lighter; } }
            public static BRIRIBEXColor grid_line_lightest { get { return BRIRIBEXCoreColors.gray_lightest; } }
            public static BRIRIBEXColor grid_line_lightest_light { get { return BRIRIBEXCoreColors.gray_lightest_light; } }

            /// <summary>
            /// The overlay and the plain selection background read different core grays, gray and
            /// gray_lighter, and the selection border reads blue_bright.
            /// </summary>
            public static BRIRIBEXColor grid_selection_background_overlay { get { return BRIRIBEXCoreColors.gray; } }
            public static BRIRIBEXColor grid_selection_background { get { return BRIRIBEXCoreColors.gray_lighter; } }
            public static BRIRIBEXColor grid_selection_border { get { return BRIRIBEXCoreColors.blue_bright; } }

            /// <summary>
            /// Both separators return grid_line_dark and follow it; expiration_seperator keeps that
            /// spelling as its name.
            /// </summary>
            public static BRIRIBEXColor grid_vertical_group_separator { get { return grid_line_dark; } }
            public static BRIRIBEXColor expiration_seperator { get { return grid_line_dark; } }

            /// <summary>
            /// Also read by MarketData.settlement_background, so a change here recolours the
            /// settlement column as well.
            /// </summary>
            [DisplayInfo(name = "Grid Default Background")]
            public static BRIRIBEXColor default_column_background { get { return BRIRIBEXCoreColors.blue_light; } }
            public static BRIRIBEXColor light_column_background { get { return BRIRIBEXCoreColors.white; } }
            /// <summary>
            /// Input cells have an unfocused pair, a black line on white, and a focused pair, a
            /// blue_bright line on gray_lightest_light.
            /// </summary>
            public static BRIRIBEXColor input_grid_line { get { return BRIRIBEXCoreColors.black; } }
            public static BRIRIBEXColor input_cell_background { get { return BRIRIBEXCoreColors.white; } }
            public static BRIRIBEXColor input_grid_line_focused { get { return BRIRIBEXCoreColors.blue_bright; } }
            public static BRIRIBEXColor input_cell_background_focused { get { return BRIRIBEXCoreColors.gray_lightest_light; } }

            public static BRIRIBEXColor wacky_strike_atm_color { get { return new BRIRIBEXColor(130, 147, 175); } }
            /// <summary>
            /// Reads the same core colour as MarketData.driver_background and the MarketData and
            /// Orders defaults.
            /// </summary>
            public static BRIRIBEXColor alternate_row_background { get { return BRIRIBEXCoreColors.blue_light_lighter; } }

            /// <summary>
            /// Built from literals on each read.
            /// </summary>
            public static BRIRIBEXColor grid_cell_change_flash { get { return new BRIRIBEXColor(255, 255, 17); } }
        }

        /// <summary>
        /// Graph holds one grid_line colour, built on each read from four components with the same
        /// four-argument constructor that UI.transparent uses.
        /// </summary>
        public static class Graph
        {
            public static BRIRIBEXColor grid_line { get { return new BRIRIBEXColor(64, 0, 0, 0); } }
        }

        /// <summary>
        /// UI holds shell-wide colours and the nested ComboBox and Button state sets.
        /// LauncherColors and many outer BRIRIBEXColors members (brand, success, danger, warning,
        /// accent, text) forward to these, so UI is the source they read.
        /// </summary>
        public static class UI
        {
            /// <summary>
            /// Read by LauncherColors.default_background and by the outer common_background, whose
            /// brush is built from it once at type initialization.
            /// </summary>
            [DisplayInfo(name = "Shell Background")]
            public static BRIRIBEXColor default_background { get { return new BRIRIBEXColor(246, 246, 246); } }
            /// <summary>
            /// default_text flows into input_text, black, ComboBox.normal_text and so every
            /// ComboBox text and glyph, Button.normal_foreground and the foregrounds chained to it,
            /// LauncherColors.default_text and the outer text_default.
            /// </summary>
            [DisplayInfo(name = "Shell Text")]
            public static BRIRIBEXColor default_text { get { return new BRIRIBEXColor(34); } }

            public static BRIRIBEXColor alternate_text { get { return BRIRIBEXCoreColors.white; } }

            public static BRIRIBEXColor menu_expander_mouseover { get { return BRIRIBEXCoreColors.blue_bright; } }
            public static BRIRIBEXColor spark_menu_background { get { return new BRIRIBEXColor(233); } }

            /// <summary>
            /// The input_* literals repeat across states: the border triple (126,180,234) for
            /// mouseover, selected, disabled and invalid, and the background triple (171,173,179)
            /// for those four and for input_border. Each is its own literal, so editing one state
            /// leaves the others unchanged.
            /// </summary>
            public static BRIRIBEXColor input_background { get { return new BRIRIBEXColor(255); } }
            public static BRIRIBEXColor input_text { get { return default_text; } }
            public static BRIRIBEXColor input_border { get { return new BRIRIBEXColor(171, 173, 179); } }

            public static BRIRIBEXColor input_mouseover_border { get { return new BRIRIBEXColor(126, 180, 234); } }
            public static BRIRIBEXColor input_mouseover_background { get { return new BRIRIBEXColor(171, 173, 179); } }

            public static BRIRIBEXColor input_selected_border { get { return new BRIRIBEXColor(126, 180, 234); } }
            public static BRIRIBEXColor input_selected_background { get { return new BRIRIBEXColor(171, 173, 179); } }

            /// <summary>
            /// Built once at UI's type initialization from text_prompt_foreground_color, declared
            /// below; the order is harmless because that member is a computed getter, not a field.
            /// to_brush() and frozen() run once, so every caller gets the same Brush.
            /// </summary>
            private static readonly Brush _text_prompt_foreground_brush = text_prompt_foreground_color.to_brush().frozen();
            public static Brush text_prompt_foreground_brush { get { return _text_prompt_foreground_brush; } }
            /// <summary>
            /// The uint literal converts implicitly to BRIRIBEXColor on each read.
            /// </summary>
            public static BRIRIBEXColor text_prompt_foreground_color { get { return 0x99999999; } }

            /// <summary>
            /// Same pattern as the prompt brush: cached once from the input_disabled_text getter
            /// declared below.
            /// </summary>
            private static readonly Brush _input_disabled_text_brush = input_disabled_text.to_brush().frozen();
            public static Brush input_disabled_text_brush { get { return _input_disabled_text_brush; } }

            public static BRIRIBEXColor input_disabled_text { get { return new BRIRIBEXColor(135); } }
            /// <summary>
            /// A second disabled text value with no cached brush; only input_disabled_text has one.
            /// </summary>
            public static BRIRIBEXColor input_disabled_text_dark { get { return new BRIRIBEXColor(102); } }

            public static BRIRIBEXColor input_disabled_border { get { return new BRIRIBEXColor(126, 180, 234); } }
            public static BRIRIBEXColor input_disabled_background { get { return new BRIRIBEXColor(171, 173, 179); } }

            public static BRIRIBEXColor input_invalid_border { get { return new BRIRIBEXColor(126, 180, 234); } }
            public static BRIRIBEXColor input_invalid_background { get { return new BRIRIBEXColor(171, 173, 179); } }

            /// <summary>
            /// Unqualified, this resolves to UI.warning, not BRIRIBEXColors.warning, because the
            /// nested class's own member is found first.
            /// </summary>
            public static BRIRIBEXColor input_dirty_border { get { return warning; } }

            /// <summary>
            /// Resolves to UI.gray for the same reason, which reads BRIRIBEXCoreColors.gray.
            /// </summary>
            public static BRIRIBEXColor freeze { get { return gray; } }

            /// <summary>
            /// ComboBox defines twelve states of six entries each: border, background, text, glyph,
            /// button border and button background. Every text and glyph except normal_text returns
            /// normal_text, and every button border and background returns UI.transparent. Borders
            /// and backgrounds come from UI.input_* or repeat the normal pair, so states differ
            /// only where the UI.input_* colour they read differs.
            /// </summary>
            public static class ComboBox
            {
                /// <summary>
                /// UI members are written fully qualified, while the unqualified normal_text,
                /// normal_border and normal_background used below bind to ComboBox's own members.
                /// </summary>
                public static BRIRIBEXColor normal_background { get { return BRIRIBEXColors.UI.input_background; } }
                public static BRIRIBEXColor normal_border { get { return BRIRIBEXColors.UI.input_border; } }
                public static BRIRIBEXColor normal_text { get { return BRIRIBEXColors.UI.default_text; } }
                /// <summary>
                /// normal_text is the hub: changing UI.default_text recolours every ComboBox text
                /// and glyph.
                /// </summary>
                public static BRIRIBEXColor normal_glyph { get { return normal_text; } }
                public static BRIRIBEXColor normal_button_border { get { return BRIRIBEXColors.UI.transparent; } }
                public static BRIRIBEXColor normal_button_background { get { return BRIRIBEXColors.UI.transparent; } }

                public static BRIRIBEXColor mouseover_border { get { return BRIRIBEXColors.UI.input_mouseover_border; } }
                public static BRIRIBEXColor mouseover_background { get { return BRIRIBEXColors.UI.input_mouseover_background; } }
                public static BRIRIBEXColor mouseover_text { get { return normal_text; } }
                public static BRIRIBEXColor mouseover_glyph { get { return normal_text; } }
                public static BRIRIBEXColor mouseover_button_border { get { return BRIRIBEXColors.UI.transparent; } }
                public static BRIRIBEXColor mouseover_button_background { get { return BRIRIBEXColors.UI.transparent; } }

                public static BRIRIBEXColor focused_border { get { return BRIRIBEXColors.UI.input_selected_border; } }
                public static BRIRIBEXColor focused_background { get { return BRIRIBEXColors.UI.input_selected_background; } }
                public static BRIRIBEXColor focused_text { get { return normal_text; } }
                public static BRIRIBEXColor focused_glyph { get { return normal_text; } }
                public static BRIRIBEXColor focused_button_border { get { return BRIRIBEXColors.UI.transparent; } }
                public static BRIRIBEXColor focused_button_background { get { return BRIRIBEXColors.UI.transparent; } }

                public static BRIRIBEXColor focused_dropdown_border { get { return BRIRIBEXColors.UI.input_selected_border; } }
                public static BRIRIBEXColor focused_dropdown_background { get { return BRIRIBEXColors.UI.input_selected_background; } }
                public static BRIRIBEXColor focused_dropdown_text { get { return normal_text; } }
                public static BRIRIBEXColor focused_dropdown_glyph { get { return normal_text; } }
                public static BRIRIBEXColor focused_dropdown_button_border { get { return BRIRIBEXColors.UI.transparent; } }
                public static BRIRIBEXColor focused_dropdown_button_background { get { return BRIRIBEXColors.UI.transparent; } }

                /// <summary>
                /// unfocused, and below it valid, editable and uneditable, repeat the normal pair,
                /// so those states look the same as normal.
                /// </summary>
                public static BRIRIBEXColor unfocused_border { get { return normal_border; } }
                public static BRIRIBEXColor unfocused_background { get { return normal_background; } }
                public static BRIRIBEXColor unfocused_text { get { return normal_text; } }
                public static BRIRIBEXColor unfocused_glyph { get { return normal_text; } }
                public static BRIRIBEXColor unfocused_button_border { get { return BRIRIBEXColors.UI.transparent; } }
                public static BRIRIBEXColor unfocused_button_background { get { return BRIRIBEXColors.UI.transparent; } }

                public static BRIRIBEXColor selected_border { get { return BRIRIBEXColors.UI.input_selected_border; } }
                public static BRIRIBEXColor selected_background { get { return BRIRIBEXColors.UI.input_selected_background; } }
                public static BRIRIBEXColor selected_text { get { return normal_text; } }
                public static BRIRIBEXColor selected_glyph { get { return normal_text; } }
                public static BRIRIBEXColor selected_button_border { get { return BRIRIBEXColors.UI.transparent; } }
                public static BRIRIBEXColor selected_button_background { get { return BRIRIBEXColors.UI.transparent; } }

                /// <summary>
                /// Disabled text and glyph still return normal_text; only border and background
                /// come from the UI.input_disabled_* pair.
                /// </summary>
                public static BRIRIBEXColor disabled_border { get { return BRIRIBEXColors.UI.input_disabled_border; } }
                public static BRIRIBEXColor disabled_background { get { return BRIRIBEXColors.UI.input_disabled_background; } }
                public static BRIRIBEXColor disabled_text { get { return normal_text; } }
                public static BRIRIBEXColor disabled_glyph { get { return normal_text; } }
                public static BRIRIBEXColor disabled_button_border { get { return BRIRIBEXColors.UI.transparent; } }
                public static BRIRIBEXColor disabled_button_background { get { return BRIRIBEXColors.UI.transparent; } }

                public static BRIRIBEXColor valid_background { get { return normal_background; } }
                public static BRIRIBEXColor valid_border { get { return normal_border; } }
                public static BRIRIBEXColor valid_text { get { return normal_text; } }
                public static BRIRIBEXColor valid_glyph { get { return normal_text; } }
                public static BRIRIBEXColor valid_button_border { get { return BRIRIBEXColors.UI.transparent; } }
                public static BRIRIBEXColor valid_button_background { get { return BRIRIBEXColors.UI.transparent; } }

                /// <summary>
                /// Both invalid states read the UI.input_invalid_* pair whatever the focus.
                /// </summary>
                public static BRIRIBEXColor invalid_focused_border { get { return BRIRIBEXColors.UI.input_invalid_border; } }
                public static BRIRIBEXColor invalid_focused_background { get { return BRIRIBEXColors.UI.input_invalid_background; } }
                public static BRIRIBEXColor invalid_focused_text { get { return normal_text; } }
                public static BRIRIBEXColor invalid_focused_glyph { get { return normal_text; } }
                public static BRIRIBEXColor invalid_focused_button_border { get { return BRIRIBEXColors.UI.transparent; } }
                public static BRIRIBEXColor invalid_focused_button_background { get { return BRIRIBEXColors.UI.transparent; } }

                public static BRIRIBEXColor invalid_unfocused_border { get { return BRIRIBEXColors.UI.input_invalid_border; } }
                public static BRIRIBEXColor invalid_unfocused_background { get { return BRIRIBEXColors.UI.input_invalid_background; } }
                public static BRIRIBEXColor invalid_unfocused_text { get { return normal_text; } }
                public static BRIRIBEXColor invalid_unfocused_glyph { get { return normal_text; } }
                public static BRIRIBEXColor invalid_unfocused_button_border { get { return BRIRIBEXColors.UI.transparent; } }
                public static BRIRIBEXColor invalid_unfocused_button_background { get { return BRIRIBEXColors.UI.transparent; } }

                public static BRIRIBEXColor editable_background { get { return normal_background; } }
                public static BRIRIBEXColor editable_border { get { return normal_border; } }
                public static BRIRIBEXColor editable_text { get { return normal_text; } }
                public static BRIRIBEXColor editable_glyph { get { return normal_text; } }
                public static BRIRIBEXColor editable_button_border { get { return BRIRIBEXColors.UI.transparent; } }
                public static BRIRIBEXColor editable_button_background { get { return BRIRIBEXColors.UI.transparent; } }

                public static BRIRIBEXColor uneditable_background { get { return normal_background; } }
                public static BRIRIBEXColor uneditable_border { get { return normal_border; } }
                public static BRIRIBEXColor uneditable_text { get { return normal_text; } }
                public static BRIRIBEXColor uneditable_glyph { get { return normal_text; } }
                public static BRIRIBEXColor uneditable_button_border { get { return BRIRIBEXColors.UI.transparent; } }
                public static BRIRIBEXColor uneditable_button_background { get { return BRIRIBEXColors.UI.transparent; } }
            }

            /// <summary>
            /// Button states each have background, border and foreground. focused and pressed
            /// follow mouseover (pressed keeps its own background), and unfocused, valid and both
            /// invalid states follow normal, so most edits belong in normal_* or mouseover_*.
            /// </summary>
            public static class Button
            {
                public static BRIRIBEXColor normal_background { get { return new BRIRIBEXColor(225); } }
                public static BRIRIBEXColor normal_border { get { return new BRIRIBEXColor(172); } }
                public static BRIRIBEXColor normal_foreground { get { return BRIRIBEXColors.UI.default_text; } }

                public static BRIRIBEXColor mouseover_background { get { return new BRIRIBEXColor(203, 220, 236); } }
                public static BRIRIBEXColor mouseover_border { get { return new BRIRIBEXColor(126, 180, 234); } }
                public static BRIRIBEXColor mouseover_foreground { get { return normal_foreground; } }

                /// <summary>
                /// pressed_background is a literal; border and foreground chain to mouseover, whose
                /// foreground chains on to normal_foreground.
                /// </summary>
                public static BRIRIBEXColor pressed_background { get { return new BRIRIBEXColor(170); } }
                public static BRIRIBEXColor pressed_border { get { return mouseover_border; } }
                public static BRIRIBEXColor pressed_foreground { get { return mouseover_foreground; } }

                /// <summary>
                /// disabled reuses the normal background and border and sets only its foreground, a
                /// literal built the same way as UI.input_disabled_text.
                /// </summary>
                public static BRIRIBEXColor disabled_background { get { return normal_background; } }
                public static BRIRIBEXColor disabled_border { get { return normal_border; } }
                public static BRIRIBEXColor disabled_foreground { get { return new BRIRIBEXColor(135); } }

                public static BRIRIBEXColor focused_background { get { return mouseover_background; } }
                public static BRIRIBEXColor focused_border { get { return mouseover_border; } }
                public static BRIRIBEXColor focused_foreground { get { return mouseover_foreground; } }

                public static BRIRIBEXColor unfocused_background { get { return normal_background; } }
                public static BRIRIBEXColor unfocused_border { get { return normal_border; } }
                public static BRIRIBEXColor unfocused_foreground { get { return normal_foreground; } }

                public static BRIRIBEXColor valid_background { get { return normal_background; } }
                public static BRIRIBEXColor valid_border { get { return normal_border; } }
                public static BRIRIBEXColor valid_foreground { get { return normal_foreground; } }

                public static BRIRIBEXColor invalid_focused_background { get { return normal_background; } }
                public static BRIRIBEXColor invalid_focused_border { get { return normal_border; } }
                public static BRIRIBEXColor invalid_focused_foreground { get { return normal_foreground; } }

                public static BRIRIBEXColor invalid_unfocused_background { get { return normal_background; } }
                public static BRIRIBEXColor invalid_unfocused_border { get { return normal_border; } }
                public static BRIRIBEXColor invalid_unfocused_foreground { get { return normal_foreground; } }

                /// <summary>
                /// Neither Button nor UI defines accent1, so this reads BRIRIBEXColors.accent1,
                /// which returns UI.accent_light.
                /// </summary>
                public static BRIRIBEXColor IsDefault_background { get { return accent1; } }
                /// <summary>
                /// The border is built from a single zero argument on each read; the foreground
                /// follows normal_foreground.
                /// </summary>
                public static BRIRIBEXColor IsDefault_border { get { return new BRIRIBEXColor(0); } }
                public static BRIRIBEXColor IsDefault_foreground { get { return normal_foreground; } }
            }

            /// <summary>
            /// Returns the outer BRIRIBEXColors.logo converted from Color, and the outer
            /// accent_dark returns this property, so the chain runs outer accent_dark, then
            /// UI.accent_dark, then the logo literal.
            /// </summary>
            [DisplayInfo(name = "Shell Accent Dark")]
            public static BRIRIBEXColor accent_dark { get { return BRIRIBEXColors.logo; } }
            /// <summary>
            /// Read by the outer accent1 and accent_light, and through accent1 by
            /// Button.IsDefault_background.
            /// </summary>
            [DisplayInfo(name = "Shell Accent Light")]
            public static BRIRIBEXColor accent_light { get { return new BRIRIBEXColor(143, 169, 190); } }

            public static BRIRIBEXColor form_border { get { return new BRIRIBEXColor(80, 80, 90); } }

            public static BRIRIBEXColor form_content_border { get { return new BRIRIBEXColor(204, 204, 204); } }

            [DisplayInfo(name = "Shell Dialog Skirt")]
            public static BRIRIBEXColor dialog_skirt { get { return new BRIRIBEXColor(225, 231, 235); } }

            /// <summary>
            /// success, danger and the warning set feed the outer Color properties of the same
            /// names, which convert them to WPF Color on each read.
            /// </summary>
            [DisplayInfo(name = "BRIRIBEX Success")]
            public static BRIRIBEXColor success { get { return new BRIRIBEXColor(67, 172, 106); } }
            [DisplayInfo(name = "BRIRIBEX Danger")]
            public static BRIRIBEXColor danger { get { return new BRIRIBEXColor(240, 65, 36); } }

            /// <summary>
            /// The outer warning_brush repeats this triple as its own literal instead of reading
            /// warning, so editing one leaves the other unchanged. The 000 is the literal 0.
            /// </summary>
            [DisplayInfo(name = "BRIRIBEX Warning")]
            public static BRIRIBEXColor warning { get { return new BRIRIBEXColor(191, 102, 000); } }
            public static BRIRIBEXColor warning_dark { get { return new BRIRIBEXColor(114, 61, 0); } }
            /// <summary>
            /// Wraps the WPF named colour through the BRIRIBEXColor constructor that takes a Color.
            /// </summary>
            public static BRIRIBEXColor warning_light { get { return new BRIRIBEXColor(Colors.LightYellow); } }

            /// <summary>
            /// Each outer brand_* Color and brand_*_brush reads its UI counterpart here.
            /// brand_primary holds the same triple as the outer logo, each as its own literal.
            /// </summary>
            public static BRIRIBEXColor brand_lightest { get { return new BRIRIBEXColor(230, 243, 249); } }
            public static BRIRIBEXColor brand_lighter { get { return new BRIRIBEXColor(191, 225, 239); } }

            [DisplayInfo(name = "BRIRIBEX Brand Light")]
            public static BRIRIBEXColor brand_light { get { return new BRIRIBEXColor(128, 195, 224); } } 
            [DisplayInfo(name = "BRIRIBEX Brand Info")]
            public static BRIRIBEXColor brand_info { get { return new BRIRIBEXColor(25, 187, 255); } }
            public static BRIRIBEXColor brand_medium { get { return new BRIRIBEXColor(60, 165, 207); } }
            [DisplayInfo(name = "BRIRIBEX Brand Primary")]
            public static BRIRIBEXColor brand_primary { get { return new BRIRIBEXColor(0, 134, 191); } }
            [DisplayInfo(name = "BRIRIBEX Brand Dark")]
            public static BRIRIBEXColor brand_dark { get { return new BRIRIBEXColor(0, 101, 143); } }
            public static BRIRIBEXColor brand_darker { get { return new BRIRIBEXColor(0, 67, 96); } }
            public static BRIRIBEXColor brand_darkest { get { return new BRIRIBEXColor(0, 13, 19); } }

            /// <summary>
            /// Returns the shell text colour, so it moves with default_text rather than with
            /// BRIRIBEXCoreColors.black.
            /// </summary>
            public static BRIRIBEXColor black { get { return default_text; } }
            /// <summary>
            /// Reads core white directly, unlike black above, which follows default_text.
            /// </summary>
            public static BRIRIBEXColor white { get { return BRIRIBEXCoreColors.white; } }

            /// <summary>
            /// The gray scale forwards one-to-one to the core grays; an unqualified gray inside UI
            /// resolves to these members.
            /// </summary>
            [DisplayInfo(name = "Darkest Gray")]
            public static BRIRIBEXColor gray_darkest { get { return BRIRIBEXCoreColors.gray_darkest; } }
            [DisplayInfo(name = "Darker Gray")]
            public static BRIRIBEXColor gray_darker { get { return BRIRIBEXCoreColors.gray_darker; } }
            [DisplayInfo(name = "Dark Gray")]
            public static BRIRIBEXColor gray_dark { get { return BRIRIBEXCoreColors.gray_dark; } }
            [DisplayInfo(name = "Gray")]
            public static BRIRIBEXColor gray { get { return BRIRIBEXCoreColors.gray; } }
            [DisplayInfo(name = "Light Gray")]
            public static BRIRIBEXColor gray_light { get { return BRIRIBEXCoreColors.gray_light; } }
            [DisplayInfo(name = "Lighter Gray")]
            public static BRIRIBEXColor gray_lighter { get { return BRIRIBEXCoreColors.gray_lighter; } }
            [DisplayInfo(name = "Lightest Gray")]
            public static BRIRIBEXColor gray_lightest { get { return BRIRIBEXCoreColors.gray_lightest; } }

            /// <summary>
            /// All four components are zero, and a new value is built on each read; ComboBox uses
            /// it for every button border and background.
            /// </summary>
            public static BRIRIBEXColor transparent { get { return new BRIRIBEXColor(0, 0, 0, 0); } }
        }

        /// <summary>
        /// Background and both texts forward to UI, so the launcher follows the shell; only
        /// separator is a local literal.
        /// </summary>
        public static class LauncherColors
        {
            public static BRIRIBEXColor default_background { get { return UI.default_background; } }
            public static BRIRIBEXColor default_text { get { return UI.default_text; } }
            public static BRIRIBEXColor alternate_text { get { return UI.alternate_text; } }
            public static BRIRIBEXColor separator { get { return new BRIRIBEXColor(153); } }
        }

        /// <summary>
        /// Each vol surface colour is read from a core colour on every access. The main curve and
        /// implied ATM share core black, puts use blue entries and calls red entries, and the ATM
        /// curve uses green.
        /// </summary>
        public static class VolSurfaceGraph
        {
            [DisplayInfo(name = "Vol Surface Curve")]
            public static BRIRIBEXColor main_curve { get { return BRIRIBEXCoreColors.black; } }
            [DisplayInfo(name = "Vol Surface Wing")]
            public static BRIRIBEXColor wing { get { return BRIRIBEXCoreColors.gray; } }
            [DisplayInfo(name = "Vol Surface Put Special")]
            public static BRIRIBEXColor put_special { get { return BRIRIBEXCoreColors.blue; } }
            [DisplayInfo(name = "Vol Surface ATM")]
            public static BRIRIBEXColor main_curve_atm { get { return BRIRIBEXCoreColors.green; } }
            [DisplayInfo(name = "Vol Surface Call Special")]
            public static BRIRIBEXColor call_special { get { return BRIRIBEXCoreColors.red; } }
            [DisplayInfo(name = "Vol Surface Put Implied Vol")]
            public static BRIRIBEXColor implied_put { get { return BRIRIBEXCoreColors.blue_bright_light; } }
            [DisplayInfo(name = "Vol Surface ATM Implied Vol")]
            public static BRIRIBEXColor implied_atm { get { return BRIRIBEXCoreColors.black; } }
            [DisplayInfo(name = "Vol Surface Call Implied Vol")]
            public static BRIRIBEXColor implied_call { get { return BRIRIBEXCoreColors.red_light; } }
            [DisplayInfo(name = "Vol Path")]
            public static BRIRIBEXColor vol_path { get { return BRIRIBEXCoreColors.cyan_green_dark; } }
        }
        
        /// <summary>
        /// The negative, no-change and positive diff colours are WPF Colors converted implicitly
        /// into BRIRIBEXColor on each read.
        /// </summary>
        public static class Heatmap
        {
            public static BRIRIBEXColor negative_diff { get { return Color.FromRgb(155, 0, 16); } }
            public static BRIRIBEXColor no_diff { get { return System.Windows.Media.Colors.White; } }
            public static BRIRIBEXColor positive_diff { get { return Color.FromRgb(0, 90, 50); } }
        }

        /// <summary>
        /// All three ladder colours are auto-properties with initializers, fixed once when
        /// LadderSpecial is first initialised.
        /// </summary>
        public static class LadderSpecial
        {
            /// <summary>
            /// Initialised once at type initialization, from a WPF colour and two integer literals,
            /// through BRIRIBEXColor conversions.
            /// </summary>
            public static BRIRIBEXColor passive_volume_bar { get; } = System.Windows.Media.Colors.SlateBlue;
            /// <summary>
            /// The int literals convert implicitly to BRIRIBEXColor; how an integer maps to
            /// channels is decided by that conversion.
            /// </summary>
            public static BRIRIBEXColor total_volume_bar { get; } = 39785;
            public static BRIRIBEXColor default_column_background { get; } = 12237498;
        }
    }
}
