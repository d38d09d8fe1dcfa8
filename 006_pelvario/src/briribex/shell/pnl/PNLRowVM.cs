/*
 * Holds the view model for one P&L grid row, identified by its PNLKey. The constructor registers
 * one cell per column in a cell index, each with a getter over PNLRowData, then feeds the row to
 * the cells and to an animation model and copies the resulting appearances onto the cells. A
 * subscription to the cell index's animation model rebuilds the animations list on the dispatcher.
 * update swaps in new data, refreshes cells, animator and appearances in that order, marks the
 * normalized snapshot stale and raises invalidated; the snapshot is recomputed lazily on its next
 * read and raises updated only when it changed.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Collections.Immutable;
using System.Reactive.Linq;
using briribex.api;
using briribex.spark;
using briribex.utils;
using pelvario.spark;
using pelvario.ui;
using pelvario.ui.controls;
using pelvario.ui.shell;
using pelvario.ui.spark;
using pelvario.utils;
using CellAnimation = pelvario.ui.spark.CellAnimation;

namespace briribex.shell.pnl {
    class PNLRowVM : DisposableViewModelBase, IEquatable<PNLRowVM>, DIYGrid.IRowVM {
        /// <summary>
        /// Maps each PNLView.Columns value to its cell; all cells are added in the constructor, and
        /// every on_row call hands them the same row.
        /// </summary>
        readonly PNLCellIndexBuilder<PNLRowData> _cell_map = new PNLCellIndexBuilder<PNLRowData>();
        /// <summary>
        /// Works out per-cell appearances from the current row, the default appearances and the
        /// triggers; its result is pushed into _cell_map after every row or settings change.
        /// </summary>
        readonly PNLCellEmbeddedAnimationModel<PNLRowData> _animator;
        bool _is_selected;

        /// <summary>
        /// Raised from inside the normalized_data getter, and only when a recomputed snapshot
        /// differs from the stored one, so nothing fires until the property is read after an
        /// update.
        /// </summary>
        public event Action<PNLNormalizedData> updated;
        public event Action<bool> is_selected_changed;
        /// <summary>
        /// Raised at the end of update and on_settings, after the cells and their appearances
        /// already reflect the change.
        /// </summary>
        public event Action invalidated;
        public void raise_invalidated() => invalidated?.Invoke();

        /// <summary>
        /// The cell of the column, null for a column without one.
        /// </summary>
        public IPNLCellVM cell(PNLView.Columns column) => _cell_map.cell(column);

        public PNLKey key => data.key;
        public PNLRowData data { get; private set; }

        /// <summary>
        /// Recomputes only when update has marked the data stale, so repeated reads between updates
        /// return the stored snapshot. The PNL figures come from the day_pnl and sod_pnl cell
        /// values, so they reflect the row last passed to _cell_map.on_row.
        /// </summary>
        public PNLNormalizedData normalized_data {
            get
            {
                if (_refresh_normalized_data)
                {
                    // The flag is cleared before computing, so one update causes at most one
                    // recomputation, on the next read.
                    _refresh_normalized_data = false;
                    decimal day_net_pos, day_sod_pos, sod_long_pos, sod_short_pos;
                    // With no security or a future, the day and SOD long and short positions come
                    // from the row; any other contract case sets all four to 0, while the raw day
                    // and working positions are always taken from the row.
                    if (!security.HasValue || security.Value.ContractCase == Security.ContractOneofCase.Future)
                    {
                        day_net_pos = data.day.long_pos.round_to_decimal(9);
                        day_sod_pos = data.day.short_pos.round_to_decimal(9);
                        sod_long_pos = data.sod.long_pos.round_to_decimal(9);
                        sod_short_pos = data.sod.short_pos.round_to_decimal(9);
                    }
                    else
                    {
                        day_net_pos = 0;
                        day_sod_pos = 0;
                        sod_long_pos = 0;
                        sod_short_pos = 0;
                    }
                    // Every value passes through round_to_decimal(9) before the snapshot is built,
                    // and the comparison below is made on these values.
                    var new_data = new PNLNormalizedData(
                        day_pnl.value.round_to_decimal(9),
                        day_net_pos,
                        day_sod_pos,
                        data.raw_day.long_pos.round_to_decimal(9),
                        data.raw_day.short_pos.round_to_decimal(9),

                        sod_pnl.value.round_to_decimal(9),
                        sod_long_pos, 
                        sod_short_pos,

                        data.working_long_pos.round_to_decimal(9),
                        data.working_short_pos.round_to_decimal(9));

                    // On the first read the stored snapshot still holds its initial unset value,
                    // so a computed snapshot that differs from it raises updated.
                    if (_normalized_data != new_data)
                    {
                        _normalized_data = new_data;
                        updated?.Invoke(new_data);
                    }
                }
                return _normalized_data;
            }
        }
        PNLNormalizedData _normalized_data;
        bool _refresh_normalized_data = true;

        public string account_name => data.account_name;

        /// <summary>
        /// Falls back to 0 when the row has no security, as security_type does below.
        /// </summary>
        public Venue exchange => security?.Exchange ?? 0;

        public string symbol => security.symbol_or_default();

        public Security.ContractOneofCase security_type => security?.ContractCase ?? 0;

        public SecurityImmutable? security => data.security;

        public PNLCellVM<PNLRowData, string> account_name_cell { get; }
        public PNLCellVM<PNLRowData, Venue> exchange_cell { get; }
        public PNLCellVM<PNLRowData, string> symbol_cell { get; }
        public PNLCellVM<PNLRowData, Security.ContractOneofCase> security_type_cell { get; }
        public PNLCellVM<PNLRowData, SecurityImmutable?> security_cell { get; }
        public PNLCellVM<PNLRowData, uint> security_key { get; }
        public PNLCellVM<PNLRowData, double> cpp { get; }

        public PNLCellVM<PNLRowData, double> sod_pnl { get; }
        public PNLCellVM<PNLRowData, double> sod_net_pos { get; }
        public PNLCellVM<PNLRowData, double> sod_long_pos { get; }
        public PNLCellVM<PNLRowData, double> sod_long_avg_price { get; }
        public PNLCellVM<PNLRowData, double> sod_short_pos { get; }
        public PNLCellVM<PNLRowData, double> sod_short_avg_price { get; }

        public PNLCellVM<PNLRowData, double> day_pnl { get; }
        public PNLCellVM<PNLRowData, double> day_net_pos { get; }
        public PNLCellVM<PNLRowData, double> day_long_pos { get; }
        public PNLCellVM<PNLRowData, double> day_long_avg_price { get; }
        public PNLCellVM<PNLRowData, double> day_short_pos { get; }
        public PNLCellVM<PNLRowData, double> day_short_avg_price { get; }
        public PNLCellVM<PNLRowData, bool> has_day_trades { get;}
        public PNLCellVM<PNLRowData, double> raw_day_net_pos { get; }
        public PNLCellVM<PNLRowData, double> raw_day_long_pos { get; }
        public PNLCellVM<PNLRowData, double> raw_day_short_pos { get; }

        public PNLCellVM<PNLRowData, double> working_net_pos { get; }
        public PNLCellVM<PNLRowData, WorkingOrderSideData> working_long_pos { get; }
        public PNLCellVM<PNLRowData, double> working_long_avg_price { get; }
        public PNLCellVM<PNLRowData, WorkingOrderSideData> working_short_pos { get; }
        public PNLCellVM<PNLRowData, double> working_short_avg_price { get; }

        public PNLCellVM<PNLRowData, double> total_pnl { get; }
        public PNLCellVM<PNLRowData, double> total_net_pos { get; }
        public PNLCellVM<PNLRowData, double> total_long_pos { get; }
        public PNLCellVM<PNLRowData, double> total_long_avg_price { get; }
        public PNLCellVM<PNLRowData, double> total_short_pos { get; }
        public PNLCellVM<PNLRowData, double> total_short_avg_price { get; }

        public PNLCellVM<PNLRowData, double> bid_price { get; }
        public PNLCellVM<PNLRowData, double> mid_price { get; }
        public PNLCellVM<PNLRowData, double> ask_price { get; }
        public PNLCellVM<PNLRowData, double> last_price { get; }
        public PNLCellVM<PNLRowData, double> settlement_price { get; }

        public PNLCellVM<PNLRowData, double> pnl_price { get;}

        /// <summary>
        /// The animator is seeded with the row before any cell exists; the cells are registered
        /// next, filled together by one on_row call, and only then given the animator's
        /// appearances.
        /// </summary>
        public PNLRowVM(PNLRowData data, 
            ImmutableDictionary<PNLView.Columns, PNLCellAppearance> default_appearances, 
            IReadOnlyList<IPNLAnimationTrigger<PNLRowData>> triggers
        ) {
            this.data = data;

            _animator = new PNLCellEmbeddedAnimationModel<PNLRowData>(default_appearances, triggers);
            _animator.on_row(data);

            pnl_price = _cell_map.add_price_double(
                PNLView.Columns.PNLPrice, d => d.pnl_price
            );

            account_name_cell = _cell_map.add(
                PNLView.Columns.Account,
                d => d.account_name
            );

            // Each fallback (None, default(Venue), empty string) gives the cell a value when the
            // row has no security.
            security_type_cell = _cell_map.add(
                PNLView.Columns.SecurityType,
                d => d.security?.ContractCase ?? Security.ContractOneofCase.None
            );

            exchange_cell = _cell_map.add(
                PNLView.Columns.Exchange,
                d => d.security?.Exchange ?? default(Venue)
            );

            symbol_cell = _cell_map.add(
                PNLView.Columns.Symbol,
                d => d.security?.Symbol ?? ""
            );

            // Keeps the nullable security as its value; null is passed where has_day_trades passes
            // its formatting function, and the comparer is wrapped with to_nullable so rows with
            // and without a security can be ordered together.
            security_cell = _cell_map.add(
                PNLView.Columns.Security,
                d => d.security,
                null,
                EqualityComparer<SecurityImmutable?>.Default,
                pelvario.utils.CompareUtils.to_nullable(Comparer<SecurityImmutable>.Default)
            );

            // Reads the security id from the row key rather than from the security itself.
            security_key = _cell_map.add(PNLView.Columns.SecurityKey,
                d => d.key.security_id
            );

            cpp = _cell_map.add(
                PNLView.Columns.CPP,
                d => d.cpp);

            #region Sod

            sod_pnl = _cell_map.add_pnl_double(PNLView.Columns.SODPNL, d => d.sod_pnl);
            sod_net_pos = _cell_map.add_net_pos(PNLView.Columns.SODNetPos, d => d.sod_net_pos);
            sod_long_pos = _cell_map.add_long_pos(PNLView.Columns.SODLongPos, d => d.sod_long_pos);
            sod_long_avg_price = _cell_map.add_long_price(PNLView.Columns.SODLongAvgPrice, d => d.sod_long_avg_price_raw);
            sod_short_pos = _cell_map.add_short_pos(PNLView.Columns.SODShortPos, d => d.sod_short_pos);
            sod_short_avg_price = _cell_map.add_short_price(PNLView.Columns.SODShortAvgPrice, d => d.sod_short_avg_price_raw);

            #endregion

            day_pnl = _cell_map.add_pnl_double(PNLView.Columns.DayPNL, d => d.day_pnl);
            day_net_pos = _cell_map.add_net_pos(PNLView.Columns.DayNetPos, d => d.day_net_pos);
            day_long_pos = _cell_map.add_long_pos(PNLView.Columns.DayLongPos, d => d.day_long_pos);
            day_long_avg_price = _cell_map.add_long_price(PNLView.Columns.DayLongAvgPrice, d => d.day_long_avg_price_raw);
            day_short_pos = _cell_map.add_short_pos(PNLView.Columns.DayShortPos, d => d.day_short_pos);
            day_short_avg_price = _cell_map.add_short_price(PNLView.Columns.DayShortAvgPrice, d => d.day_short_avg_price_raw);
            has_day_trades = _cell_map.add(PNLView.Columns.HasDayTrades, d => d.has_day_trades, _fmt_has_day_trades);
            raw_day_net_pos = _cell_map.add_net_pos(PNLView.Columns.RawDayNetPos, d => d.raw_day_net_pos);
            raw_day_long_pos = _cell_map.add_long_pos(PNLView.Columns.RawDayLongPos, d => d.raw_day_long_pos);
            raw_day_short_pos = _cell_map.add_short_pos(PNLView.Columns.RawDayShortPos, d => d.raw_day_short_pos);

            working_net_pos = _cell_map.add_net_pos(PNLView.Columns.WorkingNetPos, d => d.working_net_pos);
            // The working long and short cells take a second getter besides the side's working
            // data: bid price for the long side and ask price for the short side.
            working_long_pos = _cell_map.add_working_long(PNLView.Columns.WorkingLongPos, d => d.working.long_data, d => d.bid_price);
            working_long_avg_price = _cell_map.add_long_price(PNLView.Columns.WorkingLongAvgPrice, d => d.working_long_avg_price_raw);
            working_short_pos = _cell_map.add_working_short(PNLView.Columns.WorkingShortPos, r => r.working.short_data, r => r.ask_price);
            working_short_avg_price = _cell_map.add_short_price(PNLView.Columns.WorkingShortAvgPrice, d => d.working_short_avg_price_raw);

            total_pnl = _cell_map.add_pnl_double(PNLView.Columns.TotalPNL, d => d.total_pnl);
            total_net_pos = _cell_map.add_net_pos(PNLView.Columns.TotalNetPos, d => d.total_net_pos);
            total_long_pos = _cell_map.add_long_pos(PNLView.Columns.TotalLongPos, d => d.total_long_pos);
            total_long_avg_price = _cell_map.add_long_price(PNLView.Columns.TotalLongAvgPrice, d => d.total_long_avg_price_raw);
            total_short_pos = _cell_map.add_short_pos(PNLView.Columns.TotalShortPos, d => d.total_short_pos);
            total_short_avg_price = _cell_map.add_short_price(PNLView.Columns.TotalShortAvgPrice, d => d.total_short_avg_price_raw);

            bid_price = _cell_map.add_price_double(PNLView.Columns.BidPrice, d => d.bid_price);
            ask_price = _cell_map.add_price_double(PNLView.Columns.AskPrice, d => d.ask_price);
            mid_price = _cell_map.add_price_double(PNLView.Columns.MidPrice, d => d.mid_price);
            last_price = _cell_map.add_price_double(PNLView.Columns.LastPrice, d => d.last_price);
            settlement_price = _cell_map.add_price_double(PNLView.Columns.SettlementPrice, d => d.settlement_price);

            // Filling happens only once every cell is registered, so each cell starts from the
            // same row.
            _cell_map.on_row(data);
            _cell_map.set_appearances(_animator.cell_appearances);

            // Each emission of the animation model, observed on the dispatcher, becomes a fresh
            // list of CellAnimation entries with a brush per color; the whole list is replaced
            // before PropertyChanged is raised. The subscription handle is stored in _dispose.
            _dispose = _cell_map.animation_model.OnDispatcher().Subscribe(
                new_animations => {
                    animations = new_animations.Select(
                        kv => new CellAnimation(kv.Key.column, kv.Key.type, kv.Value.color.to_brush())
                    ).ToList();
                    RaisePropertyChanged(nameof(animations));
                }
            );
        }

        /// <summary>
        /// Static so every row shares one formatter for the HasDayTrades column.
        /// </summary>
        private static readonly Func<bool, string> _fmt_has_day_trades = (hdt) => hdt ? "Yes" : "No";

        /// <summary>
        /// Stays null until the subscription delivers its first set of animations.
        /// </summary>
        public IList<CellAnimation> animations { get; private set; } 

        public bool is_selected {
            get { return _is_selected; }
            set {
                // is_selected_changed fires only when Set reports that the stored value changed.
                if (Set(ref _is_selected, value))
                {
                    is_selected_changed?.Invoke(value);
                }
            }
        }

        /// <summary>
        /// Marks the normalized snapshot stale instead of recomputing it; appearances are copied
        /// only after both the cells and the animator have seen the new row, and invalidated is
        /// raised last.
        /// </summary>
        public void update(PNLRowData data) {
            _refresh_normalized_data = true;
            this.data = data;
            _cell_map.on_row(data);
            _animator.on_row(data);
            _cell_map.set_appearances(_animator.cell_appearances);
            raise_invalidated();
        }

        /// <summary>
        /// Settings change only appearances, not row data, so the normalized snapshot is left as it
        /// is.
        /// </summary>
        public void on_settings(ImmutableDictionary<PNLView.Columns, PNLCellAppearance> defaults, IReadOnlyList<IPNLAnimationTrigger<PNLRowData>> triggers) {
            _animator.on_settings(defaults, triggers);
            _cell_map.set_appearances(_animator.cell_appearances);
            raise_invalidated();
        }

        /// <summary>
        /// Two rows are equal when their keys match, whatever their data, and GetHashCode uses the
        /// same key, so hash lookups agree with this equality.
        /// </summary>
        public bool Equals(PNLRowVM other) => other != null && key == other.key;

        public override int GetHashCode() => key.GetHashCode();

        public override string ToString() => $"account: {account_name} exchange: {exchange} symbol: {symbol} security: {security} buy_quantity: {day_long_pos} sell_quantity: {day_short_pos} pnl: {total_pnl}";

        /// <summary>
        /// Orders rows by their PNLKey using the default comparer for PNLKey.
        /// </summary>
        public static readonly IComparer<PNLRowVM> key_comparer = briribex.utils.CompareUtils.wrap(Comparer<PNLKey>.Default, (PNLRowVM r) => r.key);
    }
}
