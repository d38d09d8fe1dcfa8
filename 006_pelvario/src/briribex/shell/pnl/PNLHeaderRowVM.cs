/*
 * Holds one summary row of PNL data and the cell view models that display it. The constructor
 * registers eighteen decimal cells through a PNLCellIndexBuilder, each with its column's color
 * rule. A separate embedded animation model computes per-column appearances from default
 * appearances and triggers. Setting data pushes the row through the cell index, then through the
 * embedded model, then applies the resulting appearances and raises data_changed. on_settings
 * swaps the defaults and triggers and reapplies appearances computed against the last row.
 */
using System;
using briribex.utils;
using System.Collections.Generic;
using System.Collections.Immutable;
using System.Windows.Media;
using briribex.spark;
using pelvario.ui;
using pelvario.ui.shell;

namespace briribex.shell.pnl
{
    internal class PNLHeaderRowVM : ViewModelBase
    {
        private static readonly IPropertyChangedDetector<PNLHeaderRowVM> _change_detector =
            ObjectSnapshot.build_detector_except<PNLHeaderRowVM>("data");

        private readonly PNLCellEmbeddedAnimationModel<PNLNormalizedData> _animator;
        private ImmutableDictionary<PNLView.Columns, PNLCellAppearance> _default_appearances;
        private IReadOnlyList<IPNLAnimationTrigger<PNLNormalizedData>> _triggers;
        private readonly PNLCellIndexBuilder<PNLNormalizedData> _cell_map = new PNLCellIndexBuilder<PNLNormalizedData>();
        private Color _background_color;
        /// <summary>
        /// Starts at PNLNormalizedData.zero, so a first row that compares equal to zero leaves the
        /// cells untouched.
        /// </summary>
        private PNLNormalizedData _data = PNLNormalizedData.zero;

        public PNLHeaderRowVM(Color background_color,
            ImmutableDictionary<PNLView.Columns, PNLCellAppearance> default_appearances,
            IReadOnlyList<IPNLAnimationTrigger<PNLNormalizedData>> triggers)
        {
            _background_color = background_color;
            _default_appearances = default_appearances; // need this for init since on_settings changes the values of both but only triggers that the settings have changed

            _triggers = triggers;
            _animator = new PNLCellEmbeddedAnimationModel<PNLNormalizedData>(default_appearances, triggers);

            _cell_map.set_appearances(default_appearances);
            // SOD PNL and total PNL animate through the decimal price comparer, while day_pnl uses
            // add_pnl with the default decimal comparer.
            sod_pnl = _cell_map.add_pnl_decimal(PNLView.Columns.SODPNL, d => d.sod_pnl);
            sod_net_pos = _cell_map.add_net_pos(PNLView.Columns.SODNetPos, d => d.sod_net_pos);
            sod_long_pos = _cell_map.add_long_pos(PNLView.Columns.SODLongPos, d => d.sod_long_pos);
            sod_short_pos = _cell_map.add_short_pos(PNLView.Columns.SODShortPos, d => d.sod_short_pos);
            day_pnl = _cell_map.add_pnl(PNLView.Columns.DayPNL, d => d.day_pnl);
            day_net_pos = _cell_map.add_net_pos(PNLView.Columns.DayNetPos, d => d.day_net_pos);
            day_long_pos = _cell_map.add_long_pos(PNLView.Columns.DayLongPos, d => d.day_long_pos);
            day_short_pos = _cell_map.add_short_pos(PNLView.Columns.DayShortPos, d => d.day_short_pos);

            raw_day_net_pos = _cell_map.add_net_pos(PNLView.Columns.RawDayNetPos, d => d.raw_day_net_pos);
            raw_day_long_pos = _cell_map.add_long_pos(PNLView.Columns.RawDayLongPos, d => d.raw_day_long_pos);
            raw_day_short_pos = _cell_map.add_short_pos(PNLView.Columns.RawDayShortPos, d => d.raw_day_short_pos);

            working_net_pos = _cell_map.add_net_pos(PNLView.Columns.WorkingNetPos, d => d.working_net_pos);
            working_long_pos = _cell_map.add_long_pos(PNLView.Columns.WorkingLongPos, d => d.working_long_pos);
            working_short_pos = _cell_map.add_short_pos(PNLView.Columns.WorkingShortPos, r => r.working_short_pos);

            total_pnl = _cell_map.add_pnl_decimal(PNLView.Columns.TotalPNL, d => d.total_pnl);
            total_net_pos = _cell_map.add_net_pos(PNLView.Columns.TotalNetPos, d => d.total_net_pos);
            total_long_pos = _cell_map.add_long_pos(PNLView.Columns.TotalLongPos, d => d.total_long_pos);
            total_short_pos = _cell_map.add_short_pos(PNLView.Columns.TotalShortPos, d => d.total_short_pos);
        }

        public event Action data_changed;

        public PNLNormalizedData data
        {
            get
            {
                return _data;
            }
            set
            {
                // Only a row that compares different runs the update. Cells take the new values
                // first, the embedded model then computes appearances for the same row, and
                // data_changed fires last so listeners see both.
                if (value != _data)
                {
                    _data = value;
                    _cell_map.on_row(value);
                    // The embedded model starts from the defaults and merges each trigger's result
                    // over them. For example, a trigger returning a background for DayPNL has that
                    // background merged over the DayPNL default before it reaches the day_pnl
                    // cell.
                    _animator.on_row(value);
                    // Only properties set in the computed appearances are copied, so a property
                    // left unset keeps whatever an earlier row applied.
                    _cell_map.set_appearances(_animator.cell_appearances);
                    data_changed?.Invoke();
                }
            }
        }

        public PNLCellVM<PNLNormalizedData, decimal> day_pnl { get; }
        public PNLCellVM<PNLNormalizedData, decimal> day_long_pos { get; }
        public PNLCellVM<PNLNormalizedData, decimal> day_short_pos { get; }
        public PNLCellVM<PNLNormalizedData, decimal> day_net_pos { get; }
        public PNLCellVM<PNLNormalizedData, decimal> raw_day_long_pos { get; }
        public PNLCellVM<PNLNormalizedData, decimal> raw_day_short_pos { get; }
        public PNLCellVM<PNLNormalizedData, decimal> raw_day_net_pos { get; }
        public PNLCellVM<PNLNormalizedData, decimal> sod_pnl { get; }
        public PNLCellVM<PNLNormalizedData, decimal> sod_long_pos { get; }
        public PNLCellVM<PNLNormalizedData, decimal> sod_short_pos { get; }
        public PNLCellVM<PNLNormalizedData, decimal> sod_net_pos { get; }
        public PNLCellVM<PNLNormalizedData, decimal> total_pnl { get; }
        public PNLCellVM<PNLNormalizedData, decimal> total_net_pos { get; }
        public PNLCellVM<PNLNormalizedData, decimal> total_long_pos { get; }
        public PNLCellVM<PNLNormalizedData, decimal> total_short_pos { get; }
        public PNLCellVM<PNLNormalizedData, decimal> working_long_pos { get; }
        public PNLCellVM<PNLNormalizedData, decimal> working_short_pos { get; }
        public PNLCellVM<PNLNormalizedData, decimal> working_net_pos { get; }

        public Color background_color
        {
            get
            {
                return _background_color;
            }
            set
            {
                Set(ref _background_color, value);
            }
        }

        /// <summary>
        /// The embedded model recomputes appearances from its cached last row, so new defaults and
        /// triggers take effect without waiting for new data. The cell values themselves are not
        /// refreshed here.
        /// </summary>
        public void on_settings(Color background_color, 
            ImmutableDictionary<PNLView.Columns, PNLCellAppearance> default_appearances, 
            IReadOnlyList<IPNLAnimationTrigger<PNLNormalizedData>> triggers)
        {
            this.background_color = background_color;
            this._default_appearances = default_appearances;
            this._triggers = triggers;
            _animator.on_settings(_default_appearances, triggers);
            _cell_map.set_appearances(_animator.cell_appearances);
        }
    }
}
