/*
 * Arrival-price variant of AlgoOrderBase. It can build a nested JSON algo description, prices from
 * a bar's close shifted by side, and turns child completions and cancels into completion or a
 * single cancel report. Its own on_order_changed event overrides the base one, so subscriptions
 * and reports both go through this override.
 */
using briribex.api;
using briribex.api.orderman;
using briribex.tests;
using Newtonsoft.Json.Linq;
using spark_test.System.Tsys.MarketData;
using static spark_test.System.Tsys.Strategy.StrategyConfig.ChildOrderDef;
using System;

namespace spark_test.System.Tsys.AlgoOrder
{
    public partial class ArrivalPriceWrapper : AlgoOrderBase
    {
        private int _algo_condition;
        private readonly double _price_shift;

        public override event EventHandler<AlgoOrderChangedEventArgs>? on_order_changed;

        private readonly string _entry_exit;

        private JObject init_arrival_price(double duration_in_minutes)
        {
            // we use only limit order in an AP algo

           JObject arrival_price = OrderDefinitionUtilities.create_algo("ArrivalPrice");
           arrival_price["duration"] = new JObject();
           // Indexing into "duration" works only because the line above assigned it a new object.
           arrival_price["duration"]["max_duration_in_minutes"] = duration_in_minutes;
           arrival_price["economic_model"] = "Darby2021";
           arrival_price["impact_model"] = "Mbo";
           arrival_price["cost_model"] = "Optimistic";
           arrival_price["percent_of_volume"] = 0.05;
           arrival_price["vol_override"] = 0.0;
           arrival_price["drift_override"] = 0.0;
           arrival_price["gamma_factor"] = 0.0;
           arrival_price["min_duration"] = 0.0;
           arrival_price["allow_incomplete"] = false;
           arrival_price["child"] = new JObject();
           arrival_price["child"]["@type"] = @"Offset";

           arrival_price["child"]["tick_offset"] = 0;
           arrival_price["child"]["child"] = new JObject();
           arrival_price["child"]["child"]["@type"] = @"Payup";
           arrival_price["child"]["child"]["payup_model"] = @"TheoQueue";
           arrival_price["child"]["child"]["opposite_size_raw"] = 0;
           arrival_price["child"]["child"]["model_sensitivity"] = 0.0;
           arrival_price["child"]["child"]["on_miss"] = @"JoinIfStable";
           arrival_price["child"]["child"]["child"] = new JObject();
           arrival_price["child"]["child"]["child"]["@type"] = @"LimitPrice";

           arrival_price["child"]["child"]["child"]["child"] = new JObject();
           arrival_price["child"]["child"]["child"]["child"]["@type"] = @"Limit";

           return arrival_price;
        }  

        /// <summary>
        /// Buys shift above the close and sells below it, so a close of 100.25 with a shift of 0.5
        /// gives 100.75 to buy and 99.75 to sell; any other side gives NaN.
        /// </summary>
        private double get_price(Bar bar)
        {
            switch (Side)
            {
                case Side.Buy:
                    return bar.Close + _price_shift;
                case Side.Sell:
                    return bar.Close - _price_shift;
                default:
                    return double.NaN;
            }
        }

        /// <summary>
        /// _order_reported limits this to one report per algo, whatever the reason.
        /// </summary>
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
        /// Error sends one Error cancel report, and Completed records the trades and reports the
        /// fill again. In any other status the trades are recorded and the algo completes once
        /// filled quantity reaches Size: with a Size of 100, a fill of 60 leaves the status
        /// unchanged, while 100 or more completes it.
        /// </summary>
        protected override void on_spark_order_completed(OrderRecordImmutable order)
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
        /// Uses the same branches as on_spark_order_completed, so a canceled child with enough
        /// fills still completes the algo.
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
    }
}
