/*
 * Registers one cell view model per PNL column and pairs most of them with change triggers in a
 * shared animation model. Callers use the add_* helpers, which pick rise and fall colors, a
 * comparer and a formatter, then fall through to add_delta and add, which store the cell in an
 * index keyed by column. Each row is then pushed with on_row, which updates every indexed cell
 * before the animation model sees it. set_appearances copies column appearances onto the matching
 * cells. Working-order columns also get a top-of-book trigger that outlines the cell border.
 */
using pelvario.ui.spark;
using System;
using System.Collections.Generic;
using System.Collections.Immutable;
using System.Windows.Media;
using briribex.utils;
using pelvario.spark;
using pelvario.spark.utilities;
using pelvario.ui;
using pelvario.utils;
using CellAnimation = pelvario.ui.spark.CellAnimation;

namespace briribex.shell.pnl
{
    /// <summary>
    /// Builds up a map of PNL Cells. 
    /// </summary>
    internal class PNLCellIndexBuilder<TRow>
    {
        /// <summary>
        /// Plain cell with no animation trigger; when fmt is omitted, the cell's text falls back to
        /// the value's own ToString in PNLCellVM.
        /// </summary>
        public PNLCellVM<TRow, T> add<T>(
            PNLView.Columns key, Func<TRow, T> get, Func<T, string> fmt = null)
        {
            return add(key, get, fmt, EqualityComparer<T>.Default, Comparer<T>.Default);
        }
        /// <summary>
        /// The change animation uses the type's default comparer, unlike add_pnl_decimal and
        /// add_pnl_double, which animate through the price comparers.
        /// </summary>
        public PNLCellVM<TRow, T> add_pnl<T>(PNLView.Columns key, Func<TRow, T> get) where T : struct, IComparable<T>, IFormattable
        {
            return add_delta(key, BRIRIBEXColors.PNL.profit_color, BRIRIBEXColors.PNL.loss_color, get, FormattingDelegates.Price<T>.Value);
        }
        public PNLCellVM<TRow, decimal> add_pnl_decimal(PNLView.Columns key, Func<TRow, decimal> get)
        {
            return add_delta(
                key, BRIRIBEXColors.PNL.profit_color, BRIRIBEXColors.PNL.loss_color,
                OrderDataHelper.PriceComparerDecimal, get, FormattingDelegates.Price<decimal>.Value);
        }
        public PNLCellVM<TRow, double> add_pnl_double(PNLView.Columns key, Func<TRow, double> get)
        {
            return add_delta(
                key, BRIRIBEXColors.PNL.profit_color, BRIRIBEXColors.PNL.loss_color,
                OrderDataHelper.PriceComparer, get, FormattingDelegates.Price<double>.Value);
        }
        public PNLCellVM<TRow, double> add_net_price(PNLView.Columns key, Func<TRow, double> get)
        {
            return add_delta(
                key, BRIRIBEXColors.MarketData.bid, BRIRIBEXColors.MarketData.ask,
                OrderDataHelper.PriceComparer, get, FormattingDelegates.Price<double>.Value);
        }
        /// <summary>
        /// Rises get the bid color and falls the ask color, the same pairing as add_long_pos and
        /// the reverse of add_short_pos.
        /// </summary>
        public PNLCellVM<TRow, T> add_net_pos<T>(PNLView.Columns key, Func<TRow, T> get, Func<T, string> fmt = null) where T : struct, IComparable<T>
        {
            return add_delta(
                key, BRIRIBEXColors.MarketData.bid, BRIRIBEXColors.MarketData.ask,
                get, fmt);
        }
        /// <summary>
        /// The bid color is passed for both rise and fall, so the delta trigger gets the same color
        /// whichever way the price moves.
        /// </summary>
        public PNLCellVM<TRow, double> add_long_price(PNLView.Columns key, Func<TRow, double> get)
        {
            return add_delta(
                key, BRIRIBEXColors.MarketData.bid, BRIRIBEXColors.MarketData.bid,
                OrderDataHelper.PriceComparer, get, FormattingDelegates.Price<double>.Value);
        }
        public PNLCellVM<TRow, T> add_long_pos<T>(PNLView.Columns key, Func<TRow, T> get, Func<T, string> fmt = null) where T : struct, IComparable<T>
        {
            return add_delta(
                key, BRIRIBEXColors.MarketData.bid, BRIRIBEXColors.MarketData.ask,
                get, fmt);
        }
        /// <summary>
        /// The ask color is passed for both rise and fall, matching add_long_price's single-color
        /// pattern on the other side.
        /// </summary>
        public PNLCellVM<TRow, double> add_short_price(PNLView.Columns key, Func<TRow, double> get)
        {
            return add_delta(
                key, BRIRIBEXColors.MarketData.ask, BRIRIBEXColors.MarketData.ask,
                OrderDataHelper.PriceComparer, get, FormattingDelegates.Price<double>.Value);
        }
        /// <summary>
        /// The colors are swapped relative to add_long_pos: a rise gets the ask color and a fall
        /// gets the bid color.
        /// </summary>
        public PNLCellVM<TRow, T> add_short_pos<T>(PNLView.Columns key, Func<TRow, T> get, Func<T, string> fmt = null) where T : struct, IComparable<T>
        {
            return add_delta(
                key, BRIRIBEXColors.MarketData.ask, BRIRIBEXColors.MarketData.bid,
                get, fmt);
        }
        public PNLCellVM<TRow, T> add_price<T>(PNLView.Columns key, Func<TRow, T> get) where T : struct, IComparable<T>, IFormattable
        {
            return add_delta(key, BRIRIBEXColors.PNL.profit_color, BRIRIBEXColors.PNL.loss_color, get, FormattingDelegates.Price<T>.Value);
        }
        public PNLCellVM<TRow, double> add_price_double(PNLView.Columns key, Func<TRow, double> get)
        {
            return add_delta(key, BRIRIBEXColors.PNL.profit_color, BRIRIBEXColors.PNL.loss_color, 
                OrderDataHelper.PriceComparer, get, FormattingDelegates.Price<double>.Value);
        }
        public PNLCellVM<TRow, WorkingOrderSideData> add_working_long(PNLView.Columns key, Func<TRow, WorkingOrderSideData> get, Func<TRow, double> get_market)
        {
            return _add_working(key, BRIRIBEXColors.MarketData.bid, BRIRIBEXColors.MarketData.ask, get, get_market, OrderDataHelper.PriceComparer);
        }
        public PNLCellVM<TRow, WorkingOrderSideData> add_working_short(PNLView.Columns key, Func<TRow, WorkingOrderSideData> get, Func<TRow, double> get_market)
        {
            // The price comparer is wrapped in ReverseComparer, so TopOfBookTrigger's "price below
            // market" test runs through the reversed ordering on the short side.
            return _add_working(key, BRIRIBEXColors.MarketData.ask, BRIRIBEXColors.MarketData.bid, get, get_market, new pelvario.ReverseComparer<double>(OrderDataHelper.PriceComparer));
        }
        /// <summary>
        /// Working cells display a summary built from the side's top price, top volume and working
        /// total.
        /// </summary>
        private static readonly Func<WorkingOrderSideData, string> _fmt_working_order_data = d => OrderUtils.order_collection_summary(d.top_price, d.top_volume, d.working_total);
        /// <summary>
        /// Sorting compares working cells by working_total alone, so two sides with equal totals
        /// but different prices sort as equal.
        /// </summary>
        private static readonly IComparer<WorkingOrderSideData> _working_total_comparer = briribex.utils.CompareUtils.wrap(Comparer<long>.Default, (WorkingOrderSideData d) => d.working_total);
        /// <summary>
        /// Trigger that outlines one column's border when there is a position and the top price is
        /// not below the market under the given comparer.
        /// </summary>
        private class TopOfBookTrigger<TPosition, TPrice> : ITriggerAnimation<TRow, PNLView.Columns>
            where TPosition : struct, IComparable<TPosition>
            where TPrice : struct, IComparable<TPrice>
        {
            private readonly PNLView.Columns _column;
            private readonly Func<TRow, TPosition> _get_pos;
            private readonly Func<TRow, TPrice> _get_price;
            private readonly Func<TRow, TPrice> _get_market;
            private readonly IComparer<TPrice> _comparer;
            private readonly Color _border_color;

            public TopOfBookTrigger(PNLView.Columns column, Color border_color, Func<TRow, TPosition> get_pos, Func<TRow, TPrice> get_price, Func<TRow, TPrice> get_market, IComparer<TPrice> comparer)
            {
                _column = column;
                _border_color = border_color;
                _get_pos = get_pos;
                _get_price = get_price;
                _get_market = get_market;
                _comparer = comparer;
            }

            /// <summary>
            /// Yields at most one frame, at zero delay, holding a border animation keyed by this
            /// column. Example with the plain price comparer: position 5, top price 100.25 and
            /// market 100.25 compare as 0, so the frame is yielded; at a top price of 100.00 the
            /// compare is negative and nothing is yielded.
            /// </summary>
            public IEnumerable<AnimationFrame<PNLView.Columns>> on_data(TRow value)
            {
                var pos = _get_pos(value);
                // default(TPosition) is zero for numeric types, so both zero and negative
                // positions stop here.
                if (pos.CompareTo(default(TPosition)) <= 0) // pos <= 0
                    yield break; // we have no pos, we may still have working, but we dont highlight
                var price = _get_price(value);
                var market = _get_market(value);
                if (_comparer.Compare(price, market) < 0) // px < market
                    yield break;

                yield return new AnimationFrame<PNLView.Columns>(TimeSpan.Zero,
                    ImmutableDictionary<SymbolKey<PNLView.Columns>, Animation>.Empty.Add(new SymbolKey<PNLView.Columns>(_column, CellAnimation.Type.Border), new Animation(CellAnimation.Type.Border, _border_color)));
            }
        }
        /// <summary>
        /// Combines two triggers on one column: a delta trigger on working_total using the increase
        /// and decrease colors, and a top-of-book trigger whose border uses the increase color.
        /// </summary>
        private PNLCellVM<TRow, WorkingOrderSideData> _add_working(PNLView.Columns key, Color increase, Color decrease, Func<TRow, WorkingOrderSideData> get, Func<TRow, double> get_market, IComparer<double> price_comparer)
        {
            var total_anim = DIYGridTriggerAnimations.delta_trigger<long, PNLView.Columns>(key, increase, decrease).wrap((TRow r) => get(r).working_total);
            var top_of_book_trig = new TopOfBookTrigger<long, double>(key, increase, r=>get(r).working_total, r=>get(r).top_price, get_market, price_comparer);
            // Attaches the top-of-book result to the delta trigger. For each row it returns the
            // animation of the first border frame, or null when the trigger yields nothing.
            total_anim.zip_indefinite_frame(r =>
            {
                AnimationFrame<PNLView.Columns> frame;
                if (!top_of_book_trig.on_data(r).TryGetFirst(out frame))
                    return null;
                return frame.animation;
            });

            // The cell holds the whole side data, compares for equality with the default comparer
            // and sorts by working total.
            var working_cell = add(key, get, _fmt_working_order_data, EqualityComparer<WorkingOrderSideData>.Default, _working_total_comparer);
            // Both triggers are also added to the animation model on their own.
            animation_model.add_trigger(total_anim);
            animation_model.add_trigger(top_of_book_trig);
            return working_cell;
        }
        /// <summary>
        /// A single model is shared by every trigger added through this builder, and it receives
        /// each row after the cells do.
        /// </summary>
        public readonly DIYGridAnimationModel<PNLView.Columns, TRow> animation_model = new DIYGridAnimationModel<PNLView.Columns, TRow>(TimeSpan.FromSeconds(0.3));
        public PNLCellVM<TRow, T> add_delta<T>(PNLView.Columns key, Color increase, Color decrease, Func<TRow, T> get, Func<T, string> fmt = null) where T : struct, IComparable<T>
        {
            return add_delta(key, increase, decrease, Comparer<T>.Default, get, fmt);
        }
        /// <summary>
        /// The passed comparer only drives the delta trigger. The cell is still registered with the
        /// default comparer, so sorting by this column uses the type's natural order.
        /// </summary>
        public PNLCellVM<TRow, T> add_delta<T>(PNLView.Columns key, Color increase, Color decrease, IComparer<T> comparer, Func<TRow, T> get, Func<T, string> fmt = null) where T : struct
        {
            var v = add(key, get, fmt, EqualityComparer<T>.Default, Comparer<T>.Default);
            // wrap(get) feeds the trigger the column value taken from each row, not the whole row.
            animation_model.add_trigger(DIYGridTriggerAnimations.delta_trigger(
                key,
                increase,
                decrease, 
                comparer
                ).wrap(get));
            return v;
        }

        /// <summary>
        /// Indexer assignment replaces any cell already stored for the key, so only the latest cell
        /// per column is updated by on_row and styled by set_appearances. Triggers added for an
        /// earlier cell stay in the animation model.
        /// </summary>
        public PNLCellVM<TRow, T> add<T>(PNLView.Columns key, Func<TRow, T> get, Func<T, string> fmt, IEqualityComparer<T> eq_comparer, IComparer<T> comparer)
        {
            var value = new PNLCellVM<TRow, T>(key, get, fmt, eq_comparer, comparer);
            _cell_index[key] = value;
            return value;
        }
        private readonly Dictionary<PNLView.Columns, IPNLCellVM<TRow>> _cell_index = new Dictionary<PNLView.Columns, IPNLCellVM<TRow>>();

        /// <summary>
        /// Returns null for a column that was never added.
        /// </summary>
        public IPNLCellVM<TRow> cell(PNLView.Columns key) => _cell_index.TryGetValue(key, out var c) ? c : null;


        /// <summary>
        /// Cells take their new values before the animation model sees the row.
        /// </summary>
        public void on_row(TRow row)
        {
            foreach (var cell in _cell_index.Values)
                cell.on_row(row);
            animation_model.on_row(row);
        }

        /// <summary>
        /// Columns without a registered cell are skipped. For matched columns, only the appearance
        /// properties that have values are copied.
        /// </summary>
        public void set_appearances(IReadOnlyDictionary<PNLView.Columns, PNLCellAppearance> appearances)
        {
            foreach (var animation in appearances)
            {
                IPNLCellVM<TRow> cell;
                if (_cell_index.TryGetValue(animation.Key, out cell))
                    cell.apply_appearance(animation.Value);
            }
        }
    }
}
