/*
 * Holds the settings for the PNL grid, serialized with ProtoBuf: sorting, filters, anchored
 * columns, calculation type, header-row mode, per-area cell appearance, column lists and
 * conditional animations. Each list-valued member lives in a private nullable field that ProtoBuf
 * fills on load. Its public property stores a default into that field on first read, so an
 * instance built empty or loaded without that field still presents complete lists. Group and
 * header cell appearance fall back to an appearance derived from grid, which is cached until grid
 * is replaced. New instances come from Default or from with, and Equals compares through the
 * defaulting properties, while the nested DefaultColumns class supplies the column and sorting
 * defaults.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Media;
using ProtoBuf;
using briribex.api;
using briribex.proto;
using briribex.shell.fills;
using pelvario;
using pelvario.ui;
using pelvario.ui.settings;
using Color = System.Windows.Media.Color;
using DIYGrid = pelvario.ui.controls.DIYGrid;

namespace briribex.shell.pnl
{
    using Columns = PNLView.Columns;

    /// <summary>
    /// Equality is by value through Equals. The ProtoMember tags below identify fields in stored
    /// data, so changing or reusing a tag number breaks previously saved settings.
    /// </summary>
    [ProtoContract] internal class PNLSettings : IEquatable<PNLSettings>
    {
        /// <summary>
        /// All four header-row display modes, None through All, as one array shared by every caller
        /// through the read-only interface.
        /// </summary>
        public static readonly IReadOnlyList<PNLHeaderRowDisplay> header_row_display_options =
            new[] {
                 PNLHeaderRowDisplay.None,
                 PNLHeaderRowDisplay.Total,
                 PNLHeaderRowDisplay.SelectedTotal,
                 PNLHeaderRowDisplay.All
            };

        /// <summary>
        /// The five identifying columns that may be anchored; Default anchors two of them, Account
        /// and Symbol.
        /// </summary>
        public static readonly IReadOnlyList<Columns> anchorable_columns = new[] {
            Columns.Account,
            Columns.Exchange,
            Columns.Symbol,
            Columns.SecurityType,
            Columns.Security,
        };

        const double _default_group_font_size = double.NaN;

        const int _default_group_font_weight = 700;


        /// <summary>
        /// Builds a fresh instance on every read, so callers may change it without affecting other
        /// users of the defaults. It sorts by Account then Security (both with flag true, matching
        /// DefaultColumns.default_sorting_criterion), starts the filters at security type Future
        /// and has-day-trades true, uses Mid, hides the header row, and anchors Account and Symbol.
        /// Group cells are bold, size 11, on transparent; header cells are bold, size 12, on the
        /// header row color. Column and animation lists are left null for their properties to fill.
        /// </summary>
        public static PNLSettings Default => new PNLSettings {
            _sorting_criterion = new[] {
                new SortingCriteria(DefaultColumns.account.id, true),
                new SortingCriteria(DefaultColumns.security.id, true),
            },
            filters = new FilterStates {
                security_type = new[] {Security.ContractOneofCase.Future},
                has_day_trades = new[] {true},
            },
            grid = DefaultGridSettings,
            calculation_type = PNLCalculationType.Mid,
            header_row_display = PNLHeaderRowDisplay.None,
            _anchors = new[] { Columns.Account, Columns.Symbol },
            _group_background_colors = BRIRIBEXColors.PNL.group_alternating_background_colors.Select(c => c.rgb_color()).ToList(),
            _group_cell_appearance = new PNLCellAppearanceProto {
                font_params = new FontParamsProto {
                    typeface = new TypefaceProto(GridSettings.Default.font_family, FontWeights.Bold.ToOpenTypeWeight()),
                    font_color = Colors.Black.rgb_color(),
                    font_size = 11
                },
                background = Colors.Transparent.rgb_color()
            },
            _header_cell_appearance = new PNLCellAppearanceProto {
                font_params = new FontParamsProto {
                    typeface = new TypefaceProto(GridSettings.Default.font_family, FontWeights.Bold.ToOpenTypeWeight()),
                    font_color = Colors.Black.rgb_color(),
                    font_size = 12
                },
                background = BRIRIBEXColors.PNL.header_row_background_color.rgb_color()
            },
        };


        /// <summary>
        /// Starts from GridSettings.Default and swaps in every default column and the default
        /// sorting; a new GridSettings is produced on each read.
        /// </summary>
        public static GridSettings DefaultGridSettings => GridSettings.Default.
            with(DefaultColumns.all, DefaultColumns.default_sorting_criterion, null, double.NaN, null, true);

        /// <summary>
        /// Fills settings for an auxiliary fills grid: the mini-grid layout with its Side column
        /// hidden, placed into otherwise default FillsSettings.
        /// </summary>
        public static FillsSettings DefaultAuxiliaryFills
        {
            get
            {
                var grid = FillsSettings.MiniGridSettings;

                // Looks for the first column whose id is "Side" together with its index; when
                // there is none, the mini-grid layout is used unchanged.
                if (grid.columns.TryGetFirst(c => c.id == "Side", out var side, out var idx))
                {
                    // The columns are copied into a new list so the replacement does not edit
                    // grid's own column collection, and grid.with then builds new settings from
                    // the copy.
                    var cols = grid.columns.ToList();
                    // Only visibility changes and the index is reused, so a Side column found at
                    // index 2 stays at index 2, now hidden.
                    cols[idx] = side.with(is_visible: false);
                    grid = grid.with(cols);
                }

                // The grid is replaced after Default() builds the settings, so every other fills
                // setting keeps its default value.
                var set = FillsSettings.Default();
                set.grid = grid;

                return set;
            }
        }


        #region calculated properties

        /// <summary>
        /// Sixteen conditional styles for ordinary rows, each pairing an expression over a row
        /// value with one column animation. Positive PNL values use the profit color and negative
        /// ones the loss color, both bold. Positive net positions use the bid color and negative
        /// ones the ask color. A value of exactly 0 satisfies neither expression of its pair. As an
        /// iterator, each enumeration builds new trigger objects.
        /// </summary>
        public static IEnumerable<PNLAnimationTriggerData> default_animations
        {
            get
            {
                // The expression names a row value in snake case, and the column passed to
                // _animation is the column showing that same value, here SODPNL for sod_pnl.
                yield return _trigger("sod_pnl > 0", _animation(Columns.SODPNL, foreground: BRIRIBEXColors.PNL.profit_color, font_weight: FontWeights.Bold));
                yield return _trigger("sod_pnl < 0", _animation(Columns.SODPNL, foreground: BRIRIBEXColors.PNL.loss_color, font_weight: FontWeights.Bold));
                yield return _trigger("sod_net_pos > 0", _animation(Columns.SODNetPos, foreground: BRIRIBEXColors.MarketData.bid_color));
                yield return _trigger("sod_net_pos < 0", _animation(Columns.SODNetPos, foreground: BRIRIBEXColors.MarketData.ask_color));

                yield return _trigger("day_pnl > 0", _animation(Columns.DayPNL, foreground: BRIRIBEXColors.PNL.profit_color, font_weight: FontWeights.Bold));
                yield return _trigger("day_pnl < 0", _animation(Columns.DayPNL, foreground: BRIRIBEXColors.PNL.loss_color, font_weight: FontWeights.Bold));
                yield return _trigger("day_net_pos > 0", _animation(Columns.DayNetPos, foreground: BRIRIBEXColors.MarketData.bid_color));
                yield return _trigger("day_net_pos < 0", _animation(Columns.DayNetPos, foreground: BRIRIBEXColors.MarketData.ask_color));

                // Raw day values get only a net-position pair here; there is no raw day PNL
                // trigger.
                yield return _trigger("raw_day_net_pos > 0", _animation(Columns.RawDayNetPos, foreground: BRIRIBEXColors.MarketData.bid_color));
                yield return _trigger("raw_day_net_pos < 0", _animation(Columns.RawDayNetPos, foreground: BRIRIBEXColors.MarketData.ask_color));

                yield return _trigger("total_pnl > 0", _animation(Columns.TotalPNL, foreground: BRIRIBEXColors.PNL.profit_color, font_weight: FontWeights.Bold));
                yield return _trigger("total_pnl < 0", _animation(Columns.TotalPNL, foreground: BRIRIBEXColors.PNL.loss_color, font_weight: FontWeights.Bold));
                yield return _trigger("total_net_pos > 0", _animation(Columns.TotalNetPos, foreground: BRIRIBEXColors.MarketData.bid_color));
                yield return _trigger("total_net_pos < 0", _animation(Columns.TotalNetPos, foreground: BRIRIBEXColors.MarketData.ask_color));

                yield return _trigger("working_net_pos > 0", _animation(Columns.WorkingNetPos, foreground: BRIRIBEXColors.MarketData.bid_color));
                yield return _trigger("working_net_pos < 0", _animation(Columns.WorkingNetPos, foreground: BRIRIBEXColors.MarketData.ask_color));
            }
        }

        /// <summary>
        /// The same sixteen expressions and colors as default_animations, used for group header
        /// rows, but every animation leaves font_weight null.
        /// </summary>
        public static IEnumerable<PNLAnimationTriggerData> default_group_header_animations
        {
            get
            {
                yield return _trigger("sod_pnl > 0", _animation(Columns.SODPNL, foreground: BRIRIBEXColors.PNL.profit_color));
                yield return _trigger("sod_pnl < 0", _animation(Columns.SODPNL, foreground: BRIRIBEXColors.PNL.loss_color));
                yield return _trigger("sod_net_pos > 0", _animation(Columns.SODNetPos, foreground: BRIRIBEXColors.MarketData.bid_color));
                yield return _trigger("sod_net_pos < 0", _animation(Columns.SODNetPos, foreground: BRIRIBEXColors.MarketData.ask_color));

                yield return _trigger("day_pnl > 0", _animation(Columns.DayPNL, foreground: BRIRIBEXColors.PNL.profit_color));
                yield return _trigger("day_pnl < 0", _animation(Columns.DayPNL, foreground: BRIRIBEXColors.PNL.loss_color));
                yield return _trigger("day_net_pos > 0", _animation(Columns.DayNetPos, foreground: BRIRIBEXColors.MarketData.bid_color));
                yield return _trigger("day_net_pos < 0", _animation(Columns.DayNetPos, foreground: BRIRIBEXColors.MarketData.ask_color));

                yield return _trigger("raw_day_net_pos > 0", _animation(Columns.RawDayNetPos, foreground: BRIRIBEXColors.MarketData.bid_color));
                yield return _trigger("raw_day_net_pos < 0", _animation(Columns.RawDayNetPos, foreground: BRIRIBEXColors.MarketData.ask_color));

                yield return _trigger("total_pnl > 0", _animation(Columns.TotalPNL, foreground: BRIRIBEXColors.PNL.profit_color));
                yield return _trigger("total_pnl < 0", _animation(Columns.TotalPNL, foreground: BRIRIBEXColors.PNL.loss_color));
                yield return _trigger("total_net_pos > 0", _animation(Columns.TotalNetPos, foreground: BRIRIBEXColors.MarketData.bid_color));
                yield return _trigger("total_net_pos < 0", _animation(Columns.TotalNetPos, foreground: BRIRIBEXColors.MarketData.ask_color));

                yield return _trigger("working_net_pos > 0", _animation(Columns.WorkingNetPos, foreground: BRIRIBEXColors.MarketData.bid_color));
                yield return _trigger("working_net_pos < 0", _animation(Columns.WorkingNetPos, foreground: BRIRIBEXColors.MarketData.ask_color));
            }
        }

        /// <summary>
        /// Yields the same triggers as default_group_header_animations but feeds a separate field,
        /// so editing header-row animations leaves group-header animations untouched.
        /// </summary>
        public static IEnumerable<PNLAnimationTriggerData> default_header_row_animations
        {
            get
            {
                yield return _trigger("sod_pnl > 0", _animation(Columns.SODPNL, foreground: BRIRIBEXColors.PNL.profit_color));
                yield return _trigger("sod_pnl < 0", _animation(Columns.SODPNL, foreground: BRIRIBEXColors.PNL.loss_color));
                yield return _trigger("sod_net_pos > 0", _animation(Columns.SODNetPos, foreground: BRIRIBEXColors.MarketData.bid_color));
                yield return _trigger("sod_net_pos < 0", _animation(Columns.SODNetPos, foreground: BRIRIBEXColors.MarketData.ask_color));

                yield return _trigger("day_pnl > 0", _animation(Columns.DayPNL, foreground: BRIRIBEXColors.PNL.profit_color));
                yield return _trigger("day_pnl < 0", _animation(Columns.DayPNL, foreground: BRIRIBEXColors.PNL.loss_color));
                yield return _trigger("day_net_pos > 0", _animation(Columns.DayNetPos, foreground: BRIRIBEXColors.MarketData.bid_color));
                yield return _trigger("day_net_pos < 0", _animation(Columns.DayNetPos, foreground: BRIRIBEXColors.MarketData.ask_color));

                yield return _trigger("raw_day_net_pos > 0", _animation(Columns.RawDayNetPos, foreground: BRIRIBEXColors.MarketData.bid_color));
                yield return _trigger("raw_day_net_pos < 0", _animation(Columns.RawDayNetPos, foreground: BRIRIBEXColors.MarketData.ask_color));

                yield return _trigger("total_pnl > 0", _animation(Columns.TotalPNL, foreground: BRIRIBEXColors.PNL.profit_color));
                yield return _trigger("total_pnl < 0", _animation(Columns.TotalPNL, foreground: BRIRIBEXColors.PNL.loss_color));
                yield return _trigger("total_net_pos > 0", _animation(Columns.TotalNetPos, foreground: BRIRIBEXColors.MarketData.bid_color));
                yield return _trigger("total_net_pos < 0", _animation(Columns.TotalNetPos, foreground: BRIRIBEXColors.MarketData.ask_color));

                yield return _trigger("working_net_pos > 0", _animation(Columns.WorkingNetPos, foreground: BRIRIBEXColors.MarketData.bid_color));
                yield return _trigger("working_net_pos < 0", _animation(Columns.WorkingNetPos, foreground: BRIRIBEXColors.MarketData.ask_color));
            }
        }


        /// <summary>
        /// Reading this writes an empty array into _anchors when it is null. After that the field
        /// is non-null and is included when the settings are serialized.
        /// </summary>
        public IReadOnlyList<Columns> anchors
            => _anchors ?? (_anchors = Array.Empty<Columns>());

        /// <summary>
        /// With nothing stored, falls back to Account then Security, written back to the field as a
        /// new array. The with method copies the raw field, not this property.
        /// </summary>
        public IReadOnlyList<SortingCriteria> sorting_criterion
            => _sorting_criterion ??
               (_sorting_criterion = DefaultColumns.default_sorting_criterion.ToArray());


        /// <summary>
        /// Header and group column lists default to every column in DefaultColumns.all made bold,
        /// with SODPNL and DayPNL given a font color override; see DefaultColumns.header_columns.
        /// </summary>
        public IReadOnlyList<GridColumnSettings> header_columns
            => _header_columns ?? (_header_columns = DefaultColumns.header_columns.ToArray());

        public IReadOnlyList<GridColumnSettings> group_columns
            => _group_columns ?? (_group_columns = DefaultColumns.group_columns.ToArray());

        /// <summary>
        /// Each animation list defaults to an array built from its iterator. The array is stored on
        /// first read, so later reads return that same array rather than new triggers.
        /// </summary>
        public IReadOnlyList<PNLAnimationTriggerData> animations
            => _animations ?? (_animations = default_animations.ToArray());

        public IReadOnlyList<PNLAnimationTriggerData> header_row_animations
            => _header_row_animations ?? (_header_row_animations = default_header_row_animations.ToArray());

        public IReadOnlyList<PNLAnimationTriggerData> group_header_animations
            => _group_header_animations ?? (_group_header_animations = default_group_header_animations.ToArray());

        /// <summary>
        /// Tag 1. It stays null when nothing was stored, and sorting_criterion then supplies the
        /// default criteria.
        /// </summary>
        [ProtoMember(1)] SortingCriteria[] _sorting_criterion;

        /// <summary>
        /// May be null; Equals compares it with safe_equals, and with keeps it when no filters are
        /// passed.
        /// </summary>
        [ProtoMember(2)] public FilterStates filters { get; set; }

        [ProtoMember(3)] public PNLCalculationType calculation_type { get; set; }

        /// <summary>
        /// Backing store for grid. It is not serialized itself: tag 4 sits on the grid property, so
        /// loading also goes through the setter and clears the cached appearance.
        /// </summary>
        GridSettings _grid_backing;

        /// <summary>
        /// Tag 5 although declared after tag 3; protobuf matches members by tag number, not by
        /// declaration order.
        /// </summary>
        [ProtoMember(5)] Columns[] _anchors;

        /// <summary>
        /// Assigning grid, including through the with method, discards the cached cell appearance
        /// so the next read rebuilds it from the new grid.
        /// </summary>
        [ProtoMember(4)]
        public GridSettings grid
        {
            get => _grid_backing;
            set
            {
                _grid_backing = value;
                // Without this reset, group and header appearances that fall back to the grid
                // would keep the previous grid's colors and fonts.
                _grid_cell_appearance_backing = null;
            }
        }


        [ProtoMember(6)] public PNLHeaderRowDisplay header_row_display { get; set; }

        /// <summary>
        /// Null means follow the grid: the getter below then returns the appearance built from
        /// grid.
        /// </summary>
        [ProtoMember(7)] PNLCellAppearanceProto _group_cell_appearance;

        /// <summary>
        /// Cell appearance for group header rows. 
        /// </summary>
        public PNLCellAppearanceProto group_cell_appearance
        {
            // A settings object with no group appearance of its own therefore follows later grid
            // changes through the cache reset in the grid setter.
            get => _group_cell_appearance ?? _grid_cell_appearance;
            set => _group_cell_appearance = value;
        }

        [ProtoMember(8)] PNLCellAppearanceProto _header_cell_appearance;

        /// <summary>
        /// Cell appearance for the header row.
        /// </summary>
        public PNLCellAppearanceProto header_cell_appearance
        {
            // Same fallback as group_cell_appearance, applied to the header row.
            get => _header_cell_appearance ?? _grid_cell_appearance;
            set => _header_cell_appearance = value;
        }


        /// <summary>
        /// Tags 9 to 13 hold the animation and column lists; each stays null until its property
        /// supplies a default or with passes a list in.
        /// </summary>
        [ProtoMember(9)] PNLAnimationTriggerData[] _animations;

        [ProtoMember(10)] PNLAnimationTriggerData[] _group_header_animations;

        [ProtoMember(11)] GridColumnSettings[] _group_columns;

        [ProtoMember(12)] GridColumnSettings[] _header_columns;

        [ProtoMember(13)] PNLAnimationTriggerData[] _header_row_animations;

        /// <summary>
        /// Colors are stored as rgb_color values; Default fills this from the alternating group
        /// palette.
        /// </summary>
        [ProtoMember(14)] List<uint> _group_background_colors;


        /// <summary>
        /// Built from the current grid's background, font color, family, weight and size, with the
        /// weight stored as its OpenType number as in Default's typefaces. The result is cached in
        /// _grid_cell_appearance_backing until grid is set again.
        /// </summary>
        PNLCellAppearanceProto _grid_cell_appearance
        {
            get
            {
                return _grid_cell_appearance_backing ??
                       (_grid_cell_appearance_backing = new PNLCellAppearanceProto {
                           background = grid.background.rgb_color(),
                           font_params = new FontParamsProto {
                               font_color = grid.font_color,
                               typeface = new TypefaceProto(grid.font_family, grid.font_weight.ToOpenTypeWeight()),
                               font_size = grid.font_size,
                           },
                       });
            }
        }

        /// <summary>
        /// Not serialized; rebuilt from grid whenever it has been cleared.
        /// </summary>
        PNLCellAppearanceProto _grid_cell_appearance_backing;



        /// <summary>
        /// Unlike _grid_cell_appearance, this creates a new PNLCellAppearance on every read with no
        /// caching. It supplies the grid values that header_defaults and group_defaults merge with.
        /// </summary>
        public PNLCellAppearance grid_defaults
            => new PNLCellAppearance(
                font_color: grid.font_color.rgb_color(),
                background: grid.background,
                font_weight: grid.font_weight,
                font_family: new FontFamily(grid.font_family),
                font_size: grid.font_size);


        /// <summary>
        /// Transparent when the header appearance has no background set.
        /// </summary>
        public Color header_background_color => header_cell_appearance.background?.argb_color() ?? Colors.Transparent;


        /// <summary>
        /// When _header_cell_appearance is null, both sides of the merge derive from the same grid.
        /// </summary>
        public PNLCellAppearance header_defaults => header_cell_appearance.to_appearance().merge(grid_defaults);

        public PNLCellAppearance group_defaults => group_cell_appearance.to_appearance().merge(grid_defaults);

        [ProtoMember(15)] public SparkMenuDisplaySettings menu_display { get; set; }



        /// <summary>
        /// Returns the stored list itself, so adding or removing entries changes these settings
        /// directly. A zero-capacity empty list is stored on first read when none was set.
        /// </summary>
        public List<uint> group_background_colors => _group_background_colors ?? (_group_background_colors = new List<uint>(0));



        /// <summary>
        /// Each argument left null keeps this instance's current value. Anchors and sorting are
        /// always copied into new arrays through the raw fields with empty_if_null, and group
        /// background colors into a new list. Column and animation arrays that are not supplied,
        /// and both cell appearances, are reused by reference, so the two instances share them. The
        /// appearance cache is not carried over, and grid is assigned through its setter.
        /// </summary>
        public PNLSettings with(
            IEnumerable<SortingCriteria> sorting_criterion = null,
            IEnumerable<Columns> anchors = null,
            FilterStates filters = null,
            GridSettings grid = null,
            PNLCalculationType? calculation_type = null,
            PNLHeaderRowDisplay? header_row_display = null,
            IEnumerable<GridColumnSettings> group_columns = null,
            IEnumerable<PNLAnimationTriggerData> animations = null,
            IEnumerable<PNLAnimationTriggerData> group_header_animations = null,
            IEnumerable<PNLAnimationTriggerData> header_row_animations = null,
            IEnumerable<GridColumnSettings> header_columns = null,
            SparkMenuDisplaySettings? menu_display = null)
            => new PNLSettings {
                calculation_type = calculation_type ?? this.calculation_type,
                header_row_display = header_row_display ?? this.header_row_display,
                _anchors = (anchors ?? _anchors.empty_if_null()).ToArray(),
                _sorting_criterion = (sorting_criterion ?? _sorting_criterion.empty_if_null()).ToArray(),
                filters = filters ?? this.filters,
                _group_background_colors = _group_background_colors?.ToList(),
                _group_cell_appearance = _group_cell_appearance,
                _header_cell_appearance = _header_cell_appearance,
                _group_columns = group_columns?.ToArray() ?? _group_columns,
                _header_columns = header_columns?.ToArray() ?? _header_columns,
                _animations = animations?.ToArray() ?? _animations,
                _group_header_animations = group_header_animations?.ToArray() ?? _group_header_animations,
                _header_row_animations = header_row_animations?.ToArray() ?? _header_row_animations,
                grid = grid ?? this.grid,
                menu_display = menu_display ?? this.menu_display
                
            };

        #endregion

        #region IEquatable<PNLSettings>

        /// <summary>
        /// Compares through the public properties, so for list members a null field equals a field
        /// holding the same default. Reading those properties also stores defaults into both
        /// instances' null fields. Lists must match element by element in order: sorting [Account,
        /// Security] is not equal to [Security, Account]. menu_display is not part of the
        /// comparison.
        /// </summary>
        public bool Equals(PNLSettings other)
        {
            return other != null
                   && calculation_type == other.calculation_type
                   && header_row_display == other.header_row_display
                   && anchors.SequenceEqual(other.anchors)
                   && sorting_criterion.SequenceEqual(other.sorting_criterion)
                   && filters.safe_equals(other.filters)
                   && group_background_colors.SequenceEqual(other.group_background_colors)
                   && group_cell_appearance.safe_equals(other.group_cell_appearance)
                   && header_cell_appearance.safe_equals(other.header_cell_appearance)
                   && group_columns.SequenceEqual(other.group_columns)
                   && header_columns.SequenceEqual(other.header_columns)
                   && animations.SequenceEqual(other.animations)
                   && group_header_animations.SequenceEqual(other.group_header_animations)
                   && header_row_animations.SequenceEqual(other.header_row_animations)
                   && grid.safe_equals(other.grid);
        }

        #endregion

        #region private members

        /// <summary>
        /// params lets a trigger carry several animations, though each default above passes exactly
        /// one.
        /// </summary>
        static PNLAnimationTriggerData _trigger(string expression, params PNLAnimation[] animations)
            => new PNLAnimationTriggerData {
                expression = expression,
                animations = animations
            };


        /// <summary>
        /// Optional styles that are not given stay null in the animation. Colors become rgb_color
        /// values and the weight becomes its OpenType number, so FontWeights.Bold gives 700.
        /// </summary>
        static PNLAnimation _animation(Columns column, Color? foreground = null, Color? background = null, FontWeight? font_weight = null)
            => new PNLAnimation {
                column = column,
                foreground = foreground?.rgb_color(),
                background = background?.rgb_color(),
                font_weight = font_weight?.ToOpenTypeWeight()
            };

        #endregion



        /// <summary>
        /// Each property builds a new GridColumnSettings per read, so callers can modify results
        /// without affecting later defaults. Arguments left out, such as is_visible and width on
        /// several position columns, take GridColumnSettings' own defaults. The id strings are what
        /// SortingCriteria refer to, as default_sorting_criterion shows.
        /// </summary>
        private static class DefaultColumns
        {
            /// <summary>
            /// Of the identifying columns, Account, Symbol, Type and Security start visible, while
            /// Exchange, Security Key and CPP start hidden.
            /// </summary>
            public static GridColumnSettings account => new GridColumnSettings(
                id: "Account",
                display_name: "Account",
                is_visible: true,
                width: 100.0,
                horizontal_alignment: HorizontalAlignment.Left);


            public static GridColumnSettings exchange => new GridColumnSettings(
                id: "Exchange",
                display_name: "Exchange",
                is_visible: false,
                width: 85.0,
                horizontal_alignment: HorizontalAlignment.Left);


            public static GridColumnSettings symbol => new GridColumnSettings(
                id: "Symbol",
                display_name: "Symbol",
                is_visible: true,
                width: 72.0,
                horizontal_alignment: HorizontalAlignment.Left);


            public static GridColumnSettings security_type => new GridColumnSettings(
                id: "SecurityType",
                display_name: "Type",
                is_visible: true,
                width: 64.0,
                horizontal_alignment: HorizontalAlignment.Left);


            public static GridColumnSettings security => new GridColumnSettings(
                id: "Security",
                display_name: "Security",
                is_visible: true,
                width: 87.0,
                horizontal_alignment: HorizontalAlignment.Left);


            public static GridColumnSettings security_key => new GridColumnSettings(
                id: "SecurityKey",
                display_name: "Security Key",
                is_visible: false,
                width: 90.0,
                horizontal_alignment: HorizontalAlignment.Left);

            /// <summary>
            /// The only column here explicitly set to right alignment.
            /// </summary>
            public static GridColumnSettings cpp => new GridColumnSettings(
                id: "CPP",
                display_name: "CPP",
                is_visible: false,
                width: 50.0,
                horizontal_alignment: HorizontalAlignment.Right);


            /// <summary>
            /// From here on, most display names come from DIYGrid.DefaultColumnHeaders.PNLHeaders,
            /// grouped by SOD, Day, RawDay, Working and Total.
            /// </summary>
            public static GridColumnSettings sod_pnl => new GridColumnSettings(
                id: "SODPNL",
                display_name: DIYGrid.DefaultColumnHeaders.PNLHeaders.SOD.PNL,
                width: 92.0);


            public static GridColumnSettings sod_long_pos => new GridColumnSettings(
                id: "SODLongPos",
                display_name: DIYGrid.DefaultColumnHeaders.PNLHeaders.SOD.Long);


            public static GridColumnSettings sod_long_avg_price => new GridColumnSettings(
                id: "SODLongAvgPrice",
                display_name: DIYGrid.DefaultColumnHeaders.PNLHeaders.SOD.LongAvg,
                width: 64);


            public static GridColumnSettings sod_short_pos => new GridColumnSettings(
                id: "SODShortPos",
                display_name: DIYGrid.DefaultColumnHeaders.PNLHeaders.SOD.Short);

            public static GridColumnSettings sod_short_avg_price => new GridColumnSettings(
                id: "SODShortAvgPrice",
                display_name: DIYGrid.DefaultColumnHeaders.PNLHeaders.SOD.ShortAvg,
                width: 64);


            public static GridColumnSettings sod_net_pos => new GridColumnSettings(
                id: "SODNetPos",
                display_name: DIYGrid.DefaultColumnHeaders.PNLHeaders.SOD.Net);


            public static GridColumnSettings day_pnl => new GridColumnSettings(
                id: "DayPNL",
                display_name: DIYGrid.DefaultColumnHeaders.PNLHeaders.Day.PNL,
                is_visible: true,
                width: 92);


            public static GridColumnSettings day_long_pos => new GridColumnSettings(
                id: "DayLongPos",
                display_name: DIYGrid.DefaultColumnHeaders.PNLHeaders.Day.Long);


            public static GridColumnSettings day_long_avg_price => new GridColumnSettings(
                id: "DayLongAvgPrice",
                display_name: DIYGrid.DefaultColumnHeaders.PNLHeaders.Day.LongAvg,
                width: 64);


            public static GridColumnSettings day_short_pos => new GridColumnSettings(
                id: "DayShortPos",
                display_name: DIYGrid.DefaultColumnHeaders.PNLHeaders.Day.Short);

            public static GridColumnSettings day_short_avg_price => new GridColumnSettings(
                id: "DayShortAvgPrice",
                display_name: DIYGrid.DefaultColumnHeaders.PNLHeaders.Day.ShortAvg,
                width: 64);


            public static GridColumnSettings day_net_pos => new GridColumnSettings(
                id: "DayNetPos",
                display_name: DIYGrid.DefaultColumnHeaders.PNLHeaders.Day.Net,
                is_visible: true);

            /// <summary>
            /// Explicitly visible, like Day PNL, Day net position, working net position and PnL
            /// Price among the value columns.
            /// </summary>
            public static GridColumnSettings has_day_trades => new GridColumnSettings(
                id: "HasDayTrades",
                display_name: "Traded Today",
                is_visible: true,
                width: 74.0);

            public static GridColumnSettings raw_day_long_pos => new GridColumnSettings(
                id: "RawDayLongPos",
                display_name: DIYGrid.DefaultColumnHeaders.PNLHeaders.RawDay.Long,
                width: 51);


            public static GridColumnSettings raw_day_short_pos => new GridColumnSettings(
                id: "RawDayShortPos",
                display_name: DIYGrid.DefaultColumnHeaders.PNLHeaders.RawDay.Short,
                width: 51);

            public static GridColumnSettings raw_day_net_pos => new GridColumnSettings(
                id: "RawDayNetPos",
                display_name: DIYGrid.DefaultColumnHeaders.PNLHeaders.RawDay.Net,
                width: 51);


            /// <summary>
            /// Working long and short positions carry fixed bid and ask font color overrides, as do
            /// the Bid and Ask price columns.
            /// </summary>
            public static GridColumnSettings working_long_pos => new GridColumnSettings(
                id: "WorkingLongPos",
                display_name: DIYGrid.DefaultColumnHeaders.PNLHeaders.Working.Long,
                width: 54,
                font_color_override: BRIRIBEXColors.MarketData.bid);


            public static GridColumnSettings working_long_avg_price => new GridColumnSettings(
                id: "WorkingLongAvgPrice",
                display_name: DIYGrid.DefaultColumnHeaders.PNLHeaders.Working.LongAvg,
                width: 64);


            public static GridColumnSettings working_short_pos => new GridColumnSettings(
                id: "WorkingShortPos",
                display_name: DIYGrid.DefaultColumnHeaders.PNLHeaders.Working.Short,
                width: 54,
                font_color_override: BRIRIBEXColors.MarketData.ask);

            public static GridColumnSettings working_short_avg_price => new GridColumnSettings(
                id: "WorkingShortAvgPrice",
                display_name: DIYGrid.DefaultColumnHeaders.PNLHeaders.Working.ShortAvg,
                width: 64);


            public static GridColumnSettings working_net_pos => new GridColumnSettings(
                id: "WorkingNetPos",
                display_name: DIYGrid.DefaultColumnHeaders.PNLHeaders.Working.Net,
                is_visible: true,
                width: 54);


            public static GridColumnSettings total_pnl => new GridColumnSettings(
                id: "TotalPNL",
                display_name: DIYGrid.DefaultColumnHeaders.PNLHeaders.Total.PNL,
                width: 92);


            public static GridColumnSettings total_long_pos => new GridColumnSettings(
                id: "TotalLongPos",
                display_name: DIYGrid.DefaultColumnHeaders.PNLHeaders.Total.Long);


            public static GridColumnSettings total_long_avg_price => new GridColumnSettings(
                id: "TotalLongAvgPrice",
                display_name: DIYGrid.DefaultColumnHeaders.PNLHeaders.Total.LongAvg,
                width: 64);


            public static GridColumnSettings total_short_pos => new GridColumnSettings(
                id: "TotalShortPos",
                display_name: DIYGrid.DefaultColumnHeaders.PNLHeaders.Total.Short);

            public static GridColumnSettings total_short_avg_price => new GridColumnSettings(
                id: "TotalShortAvgPrice",
                display_name: DIYGrid.DefaultColumnHeaders.PNLHeaders.Total.ShortAvg,
                width: 64);


            public static GridColumnSettings total_net_pos => new GridColumnSettings(
                id: "TotalNetPos",
                display_name: DIYGrid.DefaultColumnHeaders.PNLHeaders.Total.Net);


            /// <summary>
            /// Price columns are 68 wide, except Settlement at 82.
            /// </summary>
            public static GridColumnSettings bid_price => new GridColumnSettings(
                id: "BidPrice",
                display_name: "Bid",
                width: 68,
                font_color_override: BRIRIBEXColors.MarketData.bid);


            public static GridColumnSettings ask_price => new GridColumnSettings(
                id: "AskPrice",
                display_name: "Ask",
                width: 68,
                font_color_override: BRIRIBEXColors.MarketData.ask);


            public static GridColumnSettings mid_price => new GridColumnSettings(
                id: "MidPrice",
                display_name: "Mid",
                width: 68);

            public static GridColumnSettings last_price => new GridColumnSettings(
                id: "LastPrice",
                display_name: "Last",
                width: 68);


            public static GridColumnSettings settlement_price => new GridColumnSettings(
                id: "SettlementPrice",
                display_name: "Settlement",
                width: 82);


            public static GridColumnSettings pnl_price => new GridColumnSettings(
                id: "PNLPrice",
                display_name: "PnL Price",
                is_visible: true,
                width: 68);


            /// <summary>
            /// The same two criteria as Default's _sorting_criterion; both take their ids from the
            /// column properties, so they match the column ids.
            /// </summary>
            public static IEnumerable<SortingCriteria> default_sorting_criterion
            {
                get
                {
                    yield return new SortingCriteria(account.id, true);
                    yield return new SortingCriteria(security.id, true);
                }
            }

            /// <summary>
            /// Forty columns in the sequence handed to DefaultGridSettings and used to build the
            /// group and header lists. A column missing here is missing from all three defaults.
            /// </summary>
            public static IEnumerable<GridColumnSettings> all
            {
                get
                {
                    yield return account;
                    yield return exchange;
                    yield return symbol;
                    yield return security_type;
                    yield return security;
                    yield return security_key;
                    yield return total_pnl;
                    yield return sod_pnl;
                    yield return day_pnl;
                    yield return total_net_pos;
                    yield return total_long_pos;
                    yield return total_long_avg_price;
                    yield return total_short_pos;
                    yield return total_short_avg_price;
                    yield return sod_net_pos;
                    yield return sod_long_pos;
                    yield return sod_long_avg_price;
                    yield return sod_short_pos;
                    yield return sod_short_avg_price;
                    yield return day_net_pos;
                    yield return day_long_pos;
                    yield return day_long_avg_price;
                    yield return day_short_pos;
                    yield return day_short_avg_price;
                    yield return raw_day_long_pos;
                    yield return raw_day_short_pos;
                    yield return raw_day_net_pos;
                    yield return has_day_trades;
                    yield return working_net_pos;
                    yield return working_long_pos;
                    yield return working_long_avg_price;
                    yield return working_short_pos;
                    yield return working_short_avg_price;
                    yield return bid_price;
                    yield return ask_price;
                    yield return mid_price;
                    yield return last_price;
                    yield return settlement_price;
                    yield return pnl_price;
                    yield return cpp;
                }
            }

            /// <summary>
            /// Every column from all is made bold, then SODPNL and DayPNL go through
            /// _override_color, which sets a font color override of 0. The list is materialized
            /// first because try_replace_column is called on ret itself and its result is not used.
            /// </summary>
            public static IEnumerable<GridColumnSettings> group_columns
            {
                get
                {
                    var ret = all
                        .Select(cs => cs.with(font_weight_override: new NullableFontWeightProto(FontWeights.Bold)))
                        .ToList();
                    ret.try_replace_column(Columns.SODPNL, _override_color);
                    ret.try_replace_column(Columns.DayPNL, _override_color);
                    return ret;
                }
            }

            /// <summary>
            /// Built exactly like group_columns but as a separate list, so header and group column
            /// settings are distinct objects.
            /// </summary>
            public static IEnumerable<GridColumnSettings> header_columns
            {
                get
                {
                    var ret = all
                        .Select(cs => cs.with(font_weight_override: new NullableFontWeightProto(FontWeights.Bold)))
                        .ToList();
                    ret.try_replace_column(Columns.SODPNL, _override_color);
                    ret.try_replace_column(Columns.DayPNL, _override_color);
                    return ret;
                }
            }

            /// <summary>
            /// Matches the single-argument replacer that try_replace_column receives, and forwards
            /// a color of 0.
            /// </summary>
            static pelvario.ui.settings.GridColumnSettings _override_color(pelvario.ui.settings.GridColumnSettings col_settings)
                => _override_color(col_settings, 0);

            /// <summary>
            /// Returns a copy of the column, made through with, that replaces only its font color
            /// override.
            /// </summary>
            static pelvario.ui.settings.GridColumnSettings _override_color(pelvario.ui.settings.GridColumnSettings col_settings, uint color)
                => col_settings.with(font_color_override: new NullableColorProto(color));
        }
    }
}
