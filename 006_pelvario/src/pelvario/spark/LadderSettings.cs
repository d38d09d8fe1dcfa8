/*
 * Holds the persisted settings of a price ladder window: column colors and widths, break lines,
 * visibility toggles, order entry defaults, zoom and the mini order book. Instances are serialized
 * with protobuf-net under fixed ProtoMember numbers. Default builds a fully populated baseline,
 * and sanitize patches missing pieces of stored data from fresh Default instances, then
 * re-measures the row height. Equality comes in two strengths: profile_equals compares the
 * profile-defining fields, while Equals also compares default_algo and the left panel scroll
 * position. WindowSpecifics snapshots per-window sizing, which the extension methods read from
 * settings and write back onto a cloned copy.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;

using briribex.api.orderman;
using briribex.shell.orderbook;
using briribex.utils;

using pelvario.ui;
using pelvario.ui.spark;

using ProtoBuf;

namespace pelvario.spark
{
    [ProtoContract]
    internal class LadderSettings
        : IEquatable<LadderSettings>
    {
        /// <summary>
        /// The ProtoMember attribute sits on this private field, not on piq_column, so
        /// serialization reads and writes the raw value and bypasses the lazy fallback in the
        /// property getter; a null here is written as absent.
        /// </summary>
        [ProtoMember(49)]
        private LadderColumnSettings _piq_column;

        /// <summary>
        /// These constants are used both in the constructor and in the matching [DefaultValue]
        /// attributes, which keeps the initial value and the declared default in step.
        /// </summary>
        private const double _default_order_entry_panel_width = 110;
        private const double _default_zoom_factor = 1.0;
        private const bool _default_show_warn_on_cross = true;
        private const bool _default_enforce_max_clip = false;

        /// <summary>
        /// Initialized inline rather than in the constructor; it has no [DefaultValue], so its
        /// value is written explicitly.
        /// </summary>
        [ProtoMember(16)]
        public bool animate_recenter { get; set; } = true;

        /// <summary>
        /// protobuf-net leaves out members whose value equals their [DefaultValue], and it runs
        /// this parameterless constructor before it reads the stored fields. Every such member must
        /// therefore start here at its declared default, or an omitted true would read back as
        /// false.
        /// </summary>
        public LadderSettings()
        {
            day_visible = true;
            high_visible = true;
            low_visible = true;
            open_visible = true;
            settle_visible = true;
            volume_visible = true;
            account_visible = true;
            tif_visible = true;
            order_type_visible = true;
            account_position_visible = true;
            day_position_visible = true;
            size_presets_visible = true;
            cancel_buys_visible = true;
            cancel_sells_visible = true;
            cancel_all_visible = true;
            auto_clear_visible = true;
            clear_visible = true;
            order_entry_panel_initial_width = _default_order_entry_panel_width;
            zoom_factor = _default_zoom_factor;
            use_defaults = true;
            favorite_algos = new LadderFavoriteAlgosSettings(null);
            show_warn_on_cross = _default_show_warn_on_cross;
            enforce_max_clip = _default_enforce_max_clip;
            status_message_visible = true;
        }

        /// <summary>
        /// Each access builds and measures a brand-new instance, so callers may mutate the result
        /// freely. sanitize uses several of its parts as fallbacks, one fresh instance per missing
        /// part.
        /// </summary>
        public static LadderSettings Default
        {
            get
            {
                var orders = LadderColumnSettings.DefaultOrderColumnSettings;
                orders.background = (uint)BRIRIBEXColors.LadderSpecial.default_column_background;

                // Bid and ask share a foreground and differ only in their market-data background.
                var bid = LadderColumnSettings.Default;
                bid.foreground = 0xFFFFFF;
                bid.background = (uint)BRIRIBEXColors.MarketData.bid;

                var ask = LadderColumnSettings.Default;
                ask.foreground = 0xFFFFFF;
                ask.background = (uint)BRIRIBEXColors.MarketData.ask;

                var price = LadderColumnSettings.Default;
                price.background = (uint)BRIRIBEXColors.LadderSpecial.default_column_background;

                var last = LadderColumnSettings.Default;
                last.background = 0xFFFFFF;

                var piq = LadderColumnSettings.DefaultPiqColumnSettings;
                piq.background = (uint)BRIRIBEXColors.LadderSpecial.default_column_background;

                // raw_day_position_visible, default_account and size are not set here, so they
                // keep the values the constructor and type defaults give them.
                var settings = new LadderSettings()
                {
                    row_height = 22,
                    grid_line_color = 0x535353,
                    orders_column = orders,
                    bid_column = bid,
                    ask_column = ask,
                    price_column = price,
                    last_column = last,
                    piq_column = piq,
                    volume_column = VolumeColumnSettings.Default,
                    calculator_buttons = new[] { 1, 5, 10, 25, 50, 100 },
                    scroll_bar_visible = false,
                    default_time_in_force = TimeInForce.Day,
                    default_algo = AlgoID.from_order_type(OrderTypes.Limit),
                    animate_recenter = true,
                    badge_style = BadgeStyle.Normal,
                    bid_break_line = new LadderMarketBreakLine
                    {
                        color = 0,
                        show = true,
                    },
                    ask_break_line = new LadderMarketBreakLine
                    {
                        color = 0,
                        show = false,
                    },
                    mid_break_line = new LadderMarketBreakLine
                    {
                        color = 0,
                        show = false,
                    },
                    session_low_line = new LadderMarketBreakLine
                    {
                        color = (uint)BRIRIBEXColors.MarketData.session_low,
                        show = true,
                    },
                    session_high_line = new LadderMarketBreakLine
                    {
                        color = (uint)BRIRIBEXColors.MarketData.session_high,
                        show = true,
                    },
                    session_range_fill = new LadderMarketBreakLine
                    {
                        color = (uint)BRIRIBEXColors.MarketData.session_range_fill,
                        show = true,
                    },
                    alternate_order_size = 0,

                    size_display = MarketSizeDisplay.get_default(),

                    day_visible = true,
                    high_visible = true,
                    low_visible = true,
                    open_visible = true,
                    settle_visible = true,
                    volume_visible = true,
                    account_visible = true,
                    tif_visible = true,
                    order_type_visible = true,
                    account_position_visible = true,
                    day_position_visible = true,
                    size_presets_visible = true,
                    cancel_buys_visible = true,
                    cancel_sells_visible = true,
                    cancel_all_visible = true,
                    auto_clear_visible = true,
                    clear_visible = true,
                    order_entry_panel_initial_width = _default_order_entry_panel_width,
                    zoom_slider_visible = false,
                    zoom_factor = 1.0,
                    net_change = NetChangeTerms.None,

                    mini_ob = new LadderMiniOrderBookSettings(OrderBookStartupData.default_mini_grid.general),

                    max_clip = 0,
                    price_display_format = PriceDisplayFormat.Default,

                    status_message_visible = true,
                };
                // The 22 set above is only provisional; the stored height is whatever
                // measure_row_height returns for these fully populated settings.
                settings.row_height = LadderRender.measure_row_height(settings);
                return settings;
            }
        }

        /// <summary>
        /// Overwritten by measure_row_height both in Default and at the end of sanitize, so a value
        /// read from storage does not survive sanitizing.
        /// </summary>
        [ProtoMember(1)]
        public double row_height { get; set; }

        [ProtoMember(2)]
        public uint grid_line_color { get; set; }


        [ProtoMember(4)]
        public LadderColumnSettings orders_column { get; set; }

        [ProtoMember(5)]
        public LadderColumnSettings bid_column { get; set; }

        [ProtoMember(6)]
        public LadderColumnSettings ask_column { get; set; }

        [ProtoMember(7)]
        public LadderColumnSettings price_column { get; set; }

        [ProtoMember(8)]
        public LadderColumnSettings last_column { get; set; }


        [ProtoMember(9)]
        public int[] calculator_buttons { get; set; }

        [ProtoMember(10)]
        public bool scroll_bar_visible { get; set; }


        /// <summary>
        /// Compared in profile_equals, unlike default_algo.
        /// </summary>
        [ProtoMember(51)]
        public uint default_account { get; set; }

        /// <summary>
        /// Left out of profile_equals and compared only by Equals, so two profiles that differ only
        /// in this algo are profile-equal.
        /// </summary>
        [ProtoMember(52)]
        public AlgoID default_algo { get; set; }

        [ProtoMember(14)]
        public TimeInForce default_time_in_force { get; set; }

        /// <summary>
        /// Not set by Default, so it starts at zero.
        /// </summary>
        [ProtoMember(15)]
        public long size { get; set; }


        [ProtoMember(17)]
        public BadgeStyle badge_style { get; set; }


        [ProtoMember(53)]
        public bool auto_clear { get; set; }

        [ProtoMember(18)]
        public LadderMarketBreakLine bid_break_line { get; set; }

        [ProtoMember(19)]
        public LadderMarketBreakLine ask_break_line { get; set; }

        [ProtoMember(20)]
        public LadderMarketBreakLine mid_break_line { get; set; }

        /// <summary>
        /// Default sets this to zero.
        /// </summary>
        [ProtoMember(21)]
        public long alternate_order_size { get; set; }

        [ProtoMember(22)]
        public LadderMarketBreakLine session_low_line { get; set; }

        [ProtoMember(23)]
        public LadderMarketBreakLine session_high_line { get; set; }

        [ProtoMember(24)]
        public LadderMarketBreakLine session_range_fill { get; set; }

        [ProtoMember(25)]
        public VolumeColumnSettings volume_column { get; set; }

        [ProtoMember(26)]
        public MarketSizeDisplay size_display { get; set; }


        #region Visibility Settings

        [ProtoMember(27)]
        [DefaultValue(true)]
        public bool day_visible { get; set; }

        [ProtoMember(28)]
        [DefaultValue(true)]
        public bool high_visible { get; set; }

        [ProtoMember(29)]
        [DefaultValue(true)]
        public bool low_visible { get; set; }

        [ProtoMember(30)]
        [DefaultValue(true)]
        public bool open_visible { get; set; }

        [ProtoMember(31)]
        [DefaultValue(true)]
        public bool settle_visible { get; set; }

        [ProtoMember(32)]
        [DefaultValue(true)]
        public bool volume_visible { get; set; }

        [ProtoMember(33)]
        [DefaultValue(true)]
        public bool account_visible { get; set; }

        [ProtoMember(34)]
        [DefaultValue(true)]
        public bool tif_visible { get; set; }

        [ProtoMember(35)]
        [DefaultValue(true)]
        public bool order_type_visible { get; set; }

        [ProtoMember(36)]
        [DefaultValue(true)]
        public bool account_position_visible { get; set; }

        [ProtoMember(50)]
        [DefaultValue(true)]
        public bool day_position_visible { get; set; }

        /// <summary>
        /// Carries no [DefaultValue] and is not set in the constructor, so it starts false and a
        /// false value is still written out.
        /// </summary>
        [ProtoMember(56)]
        public bool raw_day_position_visible { get; set; }

        [ProtoMember(37)]
        [DefaultValue(true)]
        public bool size_presets_visible { get; set; }

        [ProtoMember(38)]
        [DefaultValue(true)]
        public bool cancel_buys_visible { get; set; }

        [ProtoMember(39)]
        [DefaultValue(true)]
        public bool cancel_sells_visible { get; set; }

        [ProtoMember(40)]
        [DefaultValue(true)]
        public bool cancel_all_visible { get; set; }

        [ProtoMember(41)]
        [DefaultValue(true)]
        public bool auto_clear_visible { get; set; }

        [ProtoMember(42)]
        [DefaultValue(true)]
        public bool clear_visible { get; set; }

        #endregion Visibility Settings


        #region Window Size & Layout Settings

        /// <summary>
        /// Also carried per window through WindowSpecifics.order_entry_panel_width.
        /// </summary>
        [ProtoMember(43)]
        [DefaultValue(_default_order_entry_panel_width)]
        public double order_entry_panel_initial_width { get; set; }

        #endregion Window Size & Layout Settings


        #region Window Embellishments

        /// <summary>
        /// Set true by the constructor, which the Default initializer inherits.
        /// </summary>
        [ProtoMember(44)]
        [DefaultValue(true)]
        public bool use_defaults { get; set; }

        [ProtoMember(45)]
        public bool zoom_slider_visible { get; set; }

        /// <summary>
        /// Also carried per window through WindowSpecifics.zoom_factor.
        /// </summary>
        [ProtoMember(46)]
        [DefaultValue(_default_zoom_factor)]
        public double zoom_factor { get; set; }

        #endregion Window Embellishments


        [ProtoMember(47)]
        public LadderFavoriteAlgosSettings favorite_algos { get; set; }

        [ProtoMember(48)]
        public NetChangeTerms net_change { get; set; }


        /// <summary>
        /// A null backing field is filled from a freshly built Default on first read, so the getter
        /// never returns null. Because Default assigns piq_column explicitly, reading
        /// Default.piq_column does not recurse.
        /// </summary>
        public LadderColumnSettings piq_column
        {
            get
            {
                return _piq_column ?? (_piq_column = Default.piq_column); 
            }
            set
            {
                _piq_column = value; 
            }
        }

        [ProtoMember(54)]
        [DefaultValue(_default_show_warn_on_cross)]
        public bool show_warn_on_cross { get; set; }

        [ProtoMember(55)]
        public LadderMiniOrderBookSettings mini_ob { get; set; }

        /// <summary>
        /// Left out of profile_equals and compared only by Equals.
        /// </summary>
        [ProtoMember(57)]
        public double left_panel_scroll_position { get; set; }

        /// <summary>
        /// Starts false through the constructor; max_clip is zero in Default.
        /// </summary>
        [ProtoMember(58)]
        [DefaultValue(_default_enforce_max_clip)]
        public bool enforce_max_clip { get; set; }

        [ProtoMember(59)]
        public long max_clip { get; set; }

        [ProtoMember(60)]
        public PriceDisplayFormat price_display_format { get; set; }

        [ProtoMember(61)]
        [DefaultValue(true)]
        public bool status_message_visible { get; set; }

        /// <summary>
        /// Mutates this instance in place; the returned reference is the same object and is
        /// ignored.
        /// </summary>
        public void sanitize()
        {
            sanitize(this);
        }

        /// <summary>
        /// Returns null for null input, otherwise repairs s in place and returns it. Column
        /// settings such as orders_column are not patched here.
        /// </summary>
        public static LadderSettings sanitize(LadderSettings s)
        {
            if (s is null)
                return null;

            // Each fallback reads Default anew, so every missing line or column builds and
            // measures a complete LadderSettings.
            if (s.bid_break_line is null)
                s.bid_break_line = Default.bid_break_line;

            if (s.ask_break_line is null)
                s.ask_break_line = Default.ask_break_line;

            if (s.mid_break_line is null)
                s.mid_break_line = Default.mid_break_line;

            if (s.session_low_line is null)
                s.session_low_line = Default.session_low_line;

            if (s.session_high_line is null)
                s.session_high_line = Default.session_high_line;

            if (s.session_range_fill is null)
                s.session_range_fill = Default.session_range_fill;

            if (s.volume_column is null)
                s.volume_column = Default.volume_column;

            if (s.size_display is null)
                s.size_display = MarketSizeDisplay.get_default();

            // A display that exists but lacks its normal part keeps its other values; only normal
            // is replaced through with.
            if (s.size_display.normal is null)
                s.size_display = s.size_display.with(MarketSizeDisplay.get_default().normal, null);

            // This check must come before the sorting check below, which dereferences
            // mini_ob.value.
            if (s.mini_ob.value is null)
                s.mini_ob = new LadderMiniOrderBookSettings(OrderBookStartupData.default_mini_grid.general);

            // An empty sorting list is replaced by the default mini grid's criteria, and the other
            // mini order book values are kept.
            if (s.mini_ob.value.sorting_criterion.Count == 0)
                s.mini_ob = new LadderMiniOrderBookSettings(
                    s.mini_ob.value.with(
                        sorting_criterion: OrderBookStartupData.default_mini_grid.general.sorting_criterion));

            // Measured last, so the height reflects every field patched above.
            s.row_height = LadderRender.measure_row_height(s);

            return s;
        }

        /// <summary>
        /// Every instance returns this same hash. The hash therefore stays consistent with Equals
        /// even though the settings are mutable, and hashed collections fall back on Equals to tell
        /// instances apart.
        /// </summary>
        private static readonly int _type_hash = typeof (LadderSettings).GetHashCode();

        /// <summary>
        /// Two references to the same object, or two nulls, are equal; exactly one null is unequal.
        /// Composite members go through safe_equals, calculator_buttons through SequenceEqual, so
        /// {1, 5} and {5, 1} differ. favorite_algos and mini_ob use whatever == their types define,
        /// and doubles are compared exactly.
        /// </summary>
        public static bool profile_equals(LadderSettings a, LadderSettings b)
        {
            return ReferenceEquals(a, b) || (a is object && b is object &&
                                             a.row_height == b.row_height &&
                                             a.grid_line_color == b.grid_line_color &&
                                             a.orders_column.safe_equals(b.orders_column) &&
                                             a.bid_column.safe_equals(b.bid_column) &&
                                             a.ask_column.safe_equals(b.ask_column) &&
                                             a.price_column.safe_equals(b.price_column) &&
                                             a.last_column.safe_equals(b.last_column) &&
                                             a.piq_column.safe_equals(b.piq_column) &&

                                             a.calculator_buttons.safe_equals(b.calculator_buttons, Enumerable.SequenceEqual) &&
                                             a.scroll_bar_visible == b.scroll_bar_visible &&

                                             a.default_account == b.default_account &&
                                             a.default_time_in_force == b.default_time_in_force &&
                                             a.size == b.size &&
                                             a.animate_recenter == b.animate_recenter &&

                                             a.badge_style == b.badge_style &&

                                             a.auto_clear == b.auto_clear &&

                                             a.bid_break_line.safe_equals(b.bid_break_line) &&
                                             a.ask_break_line.safe_equals(b.ask_break_line) &&
                                             a.mid_break_line.safe_equals(b.mid_break_line) &&
                                             a.alternate_order_size == b.alternate_order_size &&
                                             a.session_low_line.safe_equals(b.session_low_line) &&
                                             a.session_high_line.safe_equals(b.session_high_line) &&
                                             a.session_range_fill.safe_equals(b.session_range_fill) &&
                                             a.volume_column.safe_equals(b.volume_column) &&

                                             a.size_display.safe_equals(b.size_display) &&

                                             // embellishments
                                             a.day_visible == b.day_visible &&
                                             a.high_visible == b.high_visible &&
                                             a.low_visible == b.low_visible &&
                                             a.open_visible == b.open_visible &&
                                             a.settle_visible == b.settle_visible &&
                                             a.volume_visible == b.volume_visible &&
                                             a.account_visible == b.account_visible &&
                                             a.tif_visible == b.tif_visible &&
                                             a.order_type_visible == b.order_type_visible &&
                                             a.account_position_visible == b.account_position_visible &&
                                             a.day_position_visible == b.day_position_visible &&
                                             a.raw_day_position_visible == b.raw_day_position_visible &&
                                             a.size_presets_visible == b.size_presets_visible &&
                                             a.cancel_buys_visible == b.cancel_buys_visible &&
                                             a.cancel_sells_visible == b.cancel_sells_visible &&
                                             a.cancel_all_visible == b.cancel_all_visible &&
                                             a.auto_clear_visible == b.auto_clear_visible &&
                                             a.clear_visible == b.clear_visible &&

                                             a.order_entry_panel_initial_width == b.order_entry_panel_initial_width &&
                                             a.zoom_slider_visible == b.zoom_slider_visible &&
                                             a.zoom_factor == b.zoom_factor &&

                                             a.use_defaults == b.use_defaults &&

                                             a.favorite_algos == b.favorite_algos &&

                                             a.net_change == b.net_change &&

                                             a.show_warn_on_cross == b.show_warn_on_cross &&

                                             a.mini_ob == b.mini_ob &&

                                             a.enforce_max_clip == b.enforce_max_clip &&

                                             a.max_clip == b.max_clip &&

                                             a.price_display_format == b.price_display_format &&

                                             a.status_message_visible == b.status_message_visible);
        }

        /// <summary>
        /// Lets collections and LINQ compare settings by profile, ignoring default_algo and scroll
        /// position.
        /// </summary>
        public static readonly IEqualityComparer<LadderSettings> profile_equality_comparer =
            EqualityComparer.Create<LadderSettings>(profile_equals);

        /// <summary>
        /// When other is null, profile_equals returns false for this non-null instance, and the
        /// short-circuit keeps other.default_algo from being read.
        /// </summary>
        public bool Equals(LadderSettings other)
        {
            return profile_equals(this, other) && default_algo.Equals(other.default_algo) &&
                   left_panel_scroll_position == other.left_panel_scroll_position;
        }

        /// <summary>
        /// Any object that is not a LadderSettings becomes null and so compares unequal.
        /// </summary>
        public override bool Equals(object obj)
        {
            return Equals(obj as LadderSettings);
        }

        public override int GetHashCode()
        {
            return _type_hash;
        }

        /// <summary>
        /// An immutable snapshot of the sizing that belongs to one window rather than to the shared
        /// profile: panel width, zoom and the widths of all seven columns.
        /// </summary>
        public struct WindowSpecifics
        {
            public readonly double order_entry_panel_width;
            public readonly double zoom_factor;

            public readonly uint orders_column_width;
            public readonly uint bid_column_width;
            public readonly uint price_column_width;
            public readonly uint ask_column_width;
            public readonly uint last_column_width;
            public readonly uint volume_column_width;
            public readonly uint piq_column_width;

            /// <summary>
            /// The chained call passes zoom_factor before piq_column width, matching the positional
            /// order of the main constructor rather than the field order. The volume width comes
            /// from volume_column.general, and every column must be non-null.
            /// </summary>
            public WindowSpecifics(LadderSettings s)
                : this(
                    s.order_entry_panel_initial_width, s.orders_column.width, s.bid_column.width,
                    s.price_column.width, s.ask_column.width, s.last_column.width, s.volume_column.general.width, s.zoom_factor, s.piq_column.width)
            {
            }

            public WindowSpecifics(double order_entry_panel_width,
                uint orders_column_width, uint bid_column_width, uint price_column_width,
                uint ask_column_width, uint last_column_width, uint volume_column_width, double zoom_factor, uint piq_column_width)
            {
                this.order_entry_panel_width = order_entry_panel_width;
                this.orders_column_width = orders_column_width;
                this.bid_column_width = bid_column_width;
                this.price_column_width = price_column_width;
                this.ask_column_width = ask_column_width;
                this.last_column_width = last_column_width;
                this.volume_column_width = volume_column_width;
                this.zoom_factor = zoom_factor;
                this.piq_column_width = piq_column_width;
            }
        }

        /// <summary>
        /// Selects between two badge presentations; Default uses Normal.
        /// </summary>
        public enum BadgeStyle
        {
            Normal,
            Alternate,
        }

        /// <summary>
        /// The Description texts are the user-facing labels, so None is labeled as standard ticks.
        /// </summary>
        public enum NetChangeTerms
        {
            [Description("Standard Ticks")]
            None,

            [Description("Net Change Dollars")]
            Dollars,

            [Description("Net Change Ticks")]
            Ticks,
        }

        /// <summary>
        /// Default uses Default; the Description texts give the displayed names.
        /// </summary>
        public enum PriceDisplayFormat
        {
            [Description("Default")]
            Default,

            [Description("Integer")]
            Integer,
        }
    }

    internal static class LadderSettingsExtensions
    {
        /// <summary>
        /// Lazily yields the seven columns in display order, with the volume column's general part
        /// in fifth place. Values are read during enumeration, so later changes to the settings are
        /// seen, and reading piq_column may fill in its default.
        /// </summary>
        public static IEnumerable<LadderColumnSettings> all_columns(this LadderSettings settings)
        {
            yield return settings.orders_column;
            yield return settings.bid_column;
            yield return settings.price_column;
            yield return settings.ask_column;
            yield return settings.volume_column.general;
            yield return settings.last_column;
            yield return settings.piq_column;
        }
        /// <summary>
        /// Keeps only the columns whose show flag is set, in the same order as all_columns.
        /// </summary>
        public static IEnumerable<LadderColumnSettings> visible_columns(this LadderSettings settings)
        {
            return all_columns(settings).Where(c => c.show);
        }

        /// <summary>
        /// Together with with_window_specifics this forms a round trip: applying the snapshot taken
        /// here reproduces the same widths, panel width and zoom.
        /// </summary>
        public static LadderSettings.WindowSpecifics get_window_specifics(
            this LadderSettings settings)
        {
            return new LadderSettings.WindowSpecifics(settings);
        }

        /// <summary>
        /// Writes onto the copy returned by clone_proto rather than the caller's instance, then
        /// copies every WindowSpecifics field back, including the volume width into
        /// volume_column.general.
        /// </summary>
        public static LadderSettings with_window_specifics(this LadderSettings source,
            LadderSettings.WindowSpecifics specifics)
        {
            source = pelvario.utils.MiscUtils.clone_proto(source);
            source.order_entry_panel_initial_width = specifics.order_entry_panel_width;
            source.orders_column.width = specifics.orders_column_width;
            source.bid_column.width = specifics.bid_column_width;
            source.price_column.width = specifics.price_column_width;
            source.ask_column.width = specifics.ask_column_width;
            source.last_column.width = specifics.last_column_width;
            // Reading piq_column on the clone fills a missing column from Default before its width
            // is set.
            source.piq_column.width = specifics.piq_column_width;
            source.volume_column.general.width = specifics.volume_column_width;
            source.zoom_factor = specifics.zoom_factor;

            return source;
        }
    }
}
