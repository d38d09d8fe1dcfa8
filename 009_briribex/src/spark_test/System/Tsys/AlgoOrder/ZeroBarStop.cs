/*
 * Algo order whose child is priced from a bar's low or high and which completes once the filled
 * quantity reaches Size and the bar is closed. The child's complete and cancel callbacks share one
 * flow: an error status reports a single cancel, a completed status records trades and verifies,
 * and otherwise trades are recorded and the fill and bar checks decide completion. A cancel while
 * waiting for a fill resends the rest as a market order.
 */
using System;
using briribex.api;
using briribex.api.core;
using briribex.api.orderman;
using briribex.history;
using spark_test.System.Tsys.MarketData;
using spark_test.System.Tsys.Strategy;
using Object = System.Object;

namespace spark_test.System.Tsys.AlgoOrder
{
    class ZeroBarStop : AlgoOrderBase
    {
        private readonly double               _price_shift;
        private bool                          _should_wait;
        private readonly bool                 _mandatory_execution;

        public override event EventHandler<AlgoOrderChangedEventArgs> on_order_changed;
        private readonly OrderDefinition _child_market_order_def;

        /// <summary>
        /// With low 100, high 101 and shift 0.25, a buy is priced 100.25 and a sell 100.75; any
        /// other side gives NaN.
        /// </summary>
        private double get_price(Bar bar)
        {
            switch (Side)
            {
                case Side.Buy:
                    return bar.Low + _price_shift;
                case Side.Sell:
                    return bar.High - _price_shift;
                default:
                    return double.NaN;
            }
        }

        /// <summary>
        /// _order_reported makes this raise on_order_changed at most once, even when both callbacks
        /// reach the error branch.
        /// </summary>
        protected override void report_cancel_once(AlgoOrderCancelReason cancel_reason)
        {
            if (!_order_reported)
            {
                _order_reported = true;
                var ex = prepare_cancel_report(cancel_reason);
                on_order_changed?.Invoke(this, new AlgoOrderChangedEventArgs { execution = ex });
            }
        }

        protected override void on_spark_order_completed(OrderRecordImmutable order)
        {
            if (Status == AlgoOrderStatus.Error)
            {
                report_cancel_once(AlgoOrderCancelReason.Error);
                return;
            }
            else if (Status == AlgoOrderStatus.Completed)
            {
                enqueue_trades(order);
                verify_execution();
                return;
            }

            enqueue_trades(order);
            if (_algo_state.filled_qty >= Size &&
                _algo_state.bar_is_closed)
            {
                Status = AlgoOrderStatus.Completed;
                verify_execution();
            }
        }

        protected override void on_spark_order_canceled(OrderRecordImmutable order)
        {
            if (Status == AlgoOrderStatus.Error)
            {
                report_cancel_once(AlgoOrderCancelReason.Error);
                return;
            }
            else if (Status == AlgoOrderStatus.Completed)
            {
                enqueue_trades(order);
                verify_execution();
                return;
            }

            // Switches to the stored market definition for what is left, e.g. Size 10 with 4
            // filled sends 6; Price becomes NaN and Wait blocks this callback until the child is
            // placed.
            if (Status == AlgoOrderStatus.WaitingForFill)
            {
                enqueue_trades(order);
                _child_order_type = StrategyConfig.ChildOrderDef.OrderTypeEnum.Market;
                _child_order_def = _child_market_order_def;
                var qty = Size - _algo_state.filled_qty;
                Price = double.NaN;
                place_child(Price, qty).Wait();
                return;
            }


            enqueue_trades(order);
            if (_algo_state.filled_qty >= Size &&
                _algo_state.bar_is_closed)
            {
                Status = AlgoOrderStatus.Completed;
                verify_execution();
            }
        }
    }
}
