using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Reactive.Linq;
using briribex.utils;
using pelvario.ui;
using pelvario.ui.utility;

namespace briribex.shell.pnl
{
    // More of PNLSettingsVM (PNLSettingsVM.cs): loading settings into the dialog and observing them.
    partial class PNLSettingsVM
    {
        static readonly IReadOnlyDictionary<string, PNLAnimation> _no_triggers = new Dictionary<string, PNLAnimation>();

        /// <summary>
        /// Shows settings in the dialog: calculation type, header rows, anchors in their order, the
        /// grid columns with their group and header looks and their animation rules, and the header
        /// and group row looks. get_result keeps what the dialog does not edit from these settings.
        /// </summary>
        public void load(PNLSettings settings)
        {
            _last_loaded = settings;
            calculation_type = settings.calculation_type;
            header_row_display = settings.header_row_display;

            using (_sync_anchors.defer_execution())
            {
                foreach (var item in anchor_items.ToList())
                    _append_or_remove_anchor(item.key, false);
                foreach (var key in settings.anchors.Where(_anchor_cache.ContainsKey))
                    _append_or_remove_anchor(key, true);
            }

            core_settings_vm.load_from(settings.grid);
            var rows = _map_column_data(settings.grid.columns, settings.animations);
            var groups = _map_column_data(settings.group_columns, settings.group_header_animations);
            var headers = _map_column_data(settings.header_columns, settings.header_row_animations);
            foreach (var col in core_settings_vm.columns.OfType<PNLColumnVM>())
            {
                var key = EnumHelper.parse<PNLView.Columns>(col.id);
                if (!rows.TryGetValue(key, out var row))
                    continue;
                groups.TryGetValue(key, out var group);
                headers.TryGetValue(key, out var header);
                col.load_from(row.Item1, row.Item2, group.Item1, group.Item2 ?? _no_triggers, header.Item2 ?? _no_triggers, header.Item1);
            }

            header_row_defaults.load(settings.header_defaults);
            group_row_defaults.load_from((settings.group_defaults, settings.group_background_colors.Select(c => c.argb_color()).ToList()));
        }

        /// <summary>
        /// Gives the dialog's settings now and again after each change of the dialog's own
        /// properties.
        /// </summary>
        public IDisposable Subscribe(IObserver<PNLSettings> observer) =>
            Observable.FromEventPattern<PropertyChangedEventHandler, PropertyChangedEventArgs>(h => PropertyChanged += h, h => PropertyChanged -= h)
                .Select(_ => get_result())
                .StartWith(get_result())
                .Subscribe(observer);
    }
}
