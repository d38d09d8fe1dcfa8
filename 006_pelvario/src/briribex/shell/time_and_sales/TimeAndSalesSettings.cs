using System.Collections.Generic;
using System.Linq;
using System.Windows;
using briribex.shell;
using pelvario.spark;
using pelvario.ui;
using pelvario.ui.settings;
using ProtoBuf;

namespace briribex.shell.time_and_sales
{
    /// <summary>
    /// The saved state of one time-and-sales window. The ProtoMember numbers identify fields in
    /// saved layouts; changing one misplaces or drops stored values.
    /// </summary>
    [ProtoContract]
    class TimeAndSalesSettings
    {
        [ProtoMember(1)]
        public SecurityCriteria security_criteria;

        [ProtoMember(2)]
        public FilterStates filters;

        [ProtoMember(3)]
        public GridSettings grid;

        [ProtoMember(4)]
        private List<SortingCriteria> _sorting_criteria;

        /// <summary>
        /// True when the window follows the shared time-and-sales grid settings instead of its own.
        /// </summary>
        [ProtoMember(5)]
        public bool use_defaults;

        [ProtoMember(6)]
        public SparkMenuDisplaySettings menu_display;

        /// <summary>
        /// protobuf-net creates instances through this constructor.
        /// </summary>
        public TimeAndSalesSettings() { }

        public TimeAndSalesSettings(SecurityCriteria security_criteria)
            : this(security_criteria, new FilterStates(), null, null)
        {
            use_defaults = true;
        }

        public TimeAndSalesSettings(SecurityCriteria security_criteria, FilterStates filters, GridSettings grid, List<SortingCriteria> sorting_criteria)
        {
            this.security_criteria = security_criteria;
            this.filters = filters;
            this.grid = grid;
            _sorting_criteria = sorting_criteria;
        }

        public static TimeAndSalesSettings Default(SecurityCriteria security_criteria) => new TimeAndSalesSettings(security_criteria);

        /// <summary>
        /// A copy on other securities; the rest of the state is kept.
        /// </summary>
        public TimeAndSalesSettings with(SecurityCriteria security_criteria) =>
            new TimeAndSalesSettings(security_criteria, filters, grid, _sorting_criteria)
            {
                use_defaults = use_defaults,
                menu_display = menu_display
            };

        /// <summary>
        /// Reading this stores the default sort (newest trade first) when none was saved.
        /// </summary>
        public IReadOnlyList<SortingCriteria> sorting_criterion => _sorting_criteria ??= DefaultColumns.default_sorting_criterion.ToList();

        public static GridSettings DefaultGridSettings =>
            GridSettings.Default.with(DefaultColumns.all, DefaultColumns.default_sorting_criterion);

        internal static class DefaultColumns
        {
            static GridColumnSettings _col(TimeAndSalesView.Columns col, string name, double width, bool is_visible = true,
                                           HorizontalAlignment alignment = HorizontalAlignment.Left) =>
                new GridColumnSettings(col.col_id(), name, is_visible, width: width, horizontal_alignment: alignment);

            public static IEnumerable<SortingCriteria> default_sorting_criterion
            {
                get { yield return new SortingCriteria(TimeAndSalesView.Columns.Time.col_id(), false); }
            }

            /// <summary>
            /// The widths are those the view model gives its columns; the security key starts hidden.
            /// </summary>
            public static IEnumerable<GridColumnSettings> all
            {
                get
                {
                    yield return _col(TimeAndSalesView.Columns.Security, "Security", 80);
                    yield return _col(TimeAndSalesView.Columns.Time, "Time", 112);
                    yield return _col(TimeAndSalesView.Columns.Price, "Price", 68, alignment: HorizontalAlignment.Right);
                    yield return _col(TimeAndSalesView.Columns.Size, "Qty", 48, alignment: HorizontalAlignment.Right);
                    yield return _col(TimeAndSalesView.Columns.Aggressor, "Aggressor", 80);
                    yield return _col(TimeAndSalesView.Columns.SecurityKey, "Security Key", 90, false);
                }
            }
        }
    }
}
