using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Reactive.Linq;
using System.Windows.Media;
using briribex.collections;
using pelvario.ui;
using pelvario.ui.controls;

namespace briribex.shell.pnl
{
    // More of PNLVM (PNLVM.cs): loading settings and observing the sort order.
    internal partial class PNLVM
    {
        /// <summary>
        /// The sort order after each change (see sorting_hierarchy).
        /// </summary>
        public IObservable<IReadOnlyList<(PNLView.Columns, ListSortDirection)>> sorting_hierarchy_changed =>
            Observable.FromEvent<IReadOnlyList<(PNLView.Columns, ListSortDirection)>>(h => sorting_changed += h, h => sorting_changed -= h);

        /// <summary>
        /// Applies settings: anchors, sort order, filters, calculation type, header rows, grid
        /// colours, the cell looks of rows, groups and header rows and their animation rules. Rows,
        /// groups and header rows already shown take the new looks at once.
        /// </summary>
        public void load_from(PNLSettings settings)
        {
            if (!anchors.SequenceEqual(settings.anchors))
            {
                anchors.Clear();
                foreach (var a in settings.anchors) anchors.Add(a);
            }
            sorting_hierarchy = DIYGridSortHelper.convert_sorting_criterion<PNLView.Columns>(settings.sorting_criterion).ToList();
            calculation_type = settings.calculation_type;
            header_row_display = settings.header_row_display;
            selection_highlight = settings.grid.selection_highlight.to_brush();
            grid_background_color = settings.grid.enable_background_color ? settings.grid.background : Colors.Transparent;
            if (settings.group_background_colors.Count > 0)
            {
                _group_background_converter.Values.Clear();
                foreach (var c in settings.group_background_colors) _group_background_converter.Values.Add(c.argb_color());
            }

            if (settings.filters != null)
                using (_refresh_filter.defer_execution())
                    _load_filters(settings.filters);

            apply_column_appearances(ref _default_appearances, settings.grid.columns, settings.grid_defaults);
            apply_column_appearances(ref _default_group_appearances, settings.group_columns, settings.group_defaults);
            apply_column_appearances(ref _default_header_appearances, settings.header_columns, settings.header_defaults);
            _triggers = settings.triggers();
            _group_triggers = settings.group_triggers();
            _header_triggers = settings.header_triggers();

            foreach (var row in rows)
                row.on_settings(_default_appearances, _triggers);
            _rows_view.on_settings(_default_group_appearances, _group_triggers);
            total_aggregate.on_settings(settings.header_background_color, _default_header_appearances, _header_triggers);
            selected_aggregate.on_settings(settings.header_background_color, _default_header_appearances, _header_triggers);
        }

        void _load_filters(FilterStates f)
        {
            account_filter.load_state(f.account);
            exchange_filter.load_state(f.exchange);
            symbol_filter.load_state(f.symbol);
            security_type_filter.load_state(f.security_type);
            security_filter.load_state(f.security);
            security_key_filter.load_state(f.security_key);
            cpp_filter.load_state(f.cpp);
            sod_pnl_filter.load_state(f.sod_pnl);
            sod_long_pos_filter.load_state(f.sod_long_pos);
            sod_long_avg_price_filter.load_state(f.sod_long_avg_price);
            sod_short_pos_filter.load_state(f.sod_short_pos);
            sod_short_avg_price_filter.load_state(f.sod_short_avg_price);
            sod_net_pos_filter.load_state(f.sod_net_pos);
            day_pnl_filter.load_state(f.day_pnl);
            day_long_pos_filter.load_state(f.day_long_pos);
            day_long_avg_price_filter.load_state(f.day_long_avg_price);
            day_short_pos_filter.load_state(f.day_short_pos);
            day_short_avg_price_filter.load_state(f.day_short_avg_price);
            day_net_pos_filter.load_state(f.day_net_pos);
            has_day_trades_filter.load_state(f.has_day_trades);
            raw_day_long_pos_filter.load_state(f.raw_day_long_pos);
            raw_day_short_pos_filter.load_state(f.raw_day_short_pos);
            raw_day_net_pos_filter.load_state(f.raw_day_net_pos);
            total_pnl_filter.load_state(f.total_pnl);
            total_long_pos_filter.load_state(f.total_long_pos);
            total_long_avg_price_filter.load_state(f.total_long_avg_price);
            total_short_pos_filter.load_state(f.total_short_pos);
            total_short_avg_price_filter.load_state(f.total_short_avg_price);
            total_net_pos_filter.load_state(f.total_net_pos);
            working_long_pos_filter.load_state(f.working_long_pos);
            working_long_avg_price_filter.load_state(f.working_long_avg_price);
            working_short_pos_filter.load_state(f.working_short_pos);
            working_short_avg_price_filter.load_state(f.working_short_avg_price);
            working_net_pos_filter.load_state(f.working_net_pos);
            bid_price_filter.load_state(f.bid_price);
            ask_price_filter.load_state(f.ask_price);
            mid_price_filter.load_state(f.mid_price);
            last_price_filter.load_state(f.last_price);
            settlement_price_filter.load_state(f.settlement_price);
            pnl_price_filter.load_state(f.pnl_price);
        }
    }
}
