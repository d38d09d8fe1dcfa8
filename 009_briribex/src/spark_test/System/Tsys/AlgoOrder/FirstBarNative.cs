/*
 * Algo that works a priced child order from a bar's close. If that child is canceled while the
 * algo waits for a fill, it sends a market order for the remainder. Child completion and cancel
 * callbacks drive the status to Completed or send one cancel report through this class's own
 * on_order_changed event.
 */
using System;
using briribex.api;
using briribex.api.orderman;
using spark_test.System.Tsys.Strategy;
using spark_test.System.Tsys.MarketData;
using static spark_test.System.Tsys.Strategy.StrategyConfig.ChildOrderDef;

namespace spark_test.System.Tsys.AlgoOrder
{

    public partial class FirstBarNative : AlgoOrderBase
    {
        private readonly double _price_shift;
        private int _algo_condition;

        private readonly bool _mandatory_execution;

        public override event EventHandler<AlgoOrderChangedEventArgs>? on_order_changed;

        private readonly string _entry_exit;
        private readonly OrderDefinition _child_market_order_def;


        /// <summary>
        /// Only Limit, TrailingStopLimit and TheoreticalOptions children get a price (close plus
        /// shift for buys, minus for sells); any other child type, Market included, gives NaN.
        /// </summary>
        private double get_price(Bar bar)
        {
            switch (_child_order_type)
            {
                case OrderTypeEnum.Limit:
                case OrderTypeEnum.TrailingStopLimit:
                case OrderTypeEnum.TheoreticalOptions:
                    switch (Side)
                    {
                        case Side.Buy:
                            return bar.Close + _price_shift;
                        case Side.Sell:
                            return bar.Close - _price_shift;
                        default:
                            return double.NaN;
                    }
                default:
                    return double.NaN;
            }
        }

        protected override void report_cancel_once(AlgoOrderCancelReason cancel_reason)
        {
            if (!_order_reported)
            {
                _order_reported = true;
                AlgoExecutionInfo info = prepare_cancel_report(cancel_reason);
                on_order_changed?.Invoke(this, new AlgoOrderChangedEventArgs{execution = info});
            }
        }

        /// <summary>
        /// Error sends one Error cancel report; otherwise trades are recorded, and an algo not yet
        /// Completed becomes Completed once filled quantity reaches Size.
        /// </summary>
        protected override void on_spark_order_completed(OrderRecordImmutable order)
        {
            // we can not handle a partial fill, which is not originated by a strategy replace.
            // Return error
            if (Status == AlgoOrderStatus.Error)
            {
                report_cancel_once(AlgoOrderCancelReason.Error);
            }
            else if (Status == AlgoOrderStatus.Completed)
            {
                enqueue_trades(order);
                report_filled();
            }
            else
            {
                enqueue_trades(order);
                if (_algo_state.filled_qty >= Size)
                {
                    Status = AlgoOrderStatus.Completed;
                    report_filled();
                }
            }
        }

        /// <summary>
        /// Handles Error and Completed the same way as completion, with an extra WaitingForFill
        /// branch.
        /// </summary>
        protected override void on_spark_order_canceled(OrderRecordImmutable order)
        {
            if (Status == AlgoOrderStatus.Error)
            {
                report_cancel_once(AlgoOrderCancelReason.Error);
            }
            else if (Status == AlgoOrderStatus.Completed)
            {
                // this only if we want to allow replaced orders (trades with rejeted response) to be counted
                enqueue_trades(order);
                report_filled();
            }
            else if (Status == AlgoOrderStatus.WaitingForFill)
            {
                // Once the canceled child's trades are recorded, the unfilled rest goes out as a
                // market order: a Size of 10 with 4 filled places 6, and Price becomes NaN because
                // no limit applies.
                enqueue_trades(order);
                // inside a native algo,  the work child order type is the same as execute child order type
                _child_order_type = OrderTypeEnum.Market;

                // Every later placement, not only this one, now uses the market definition.
                _child_order_def = _child_market_order_def;
                long size = Size - _algo_state.filled_qty;
                Price = double.NaN;
                // Blocks until the placement returns; a null child makes place_child throw out of
                // this handler.
                place_child(Price, size).Wait();
            }
            else
            {
                // if there is no error, trades will not be empty
                enqueue_trades(order);
                if (_algo_state.filled_qty >= Size)
                {
                    Status = AlgoOrderStatus.Completed;
                    report_filled();
                }
            }
        }
    }
}
