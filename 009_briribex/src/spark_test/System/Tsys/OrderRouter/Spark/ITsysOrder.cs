/*
 * Internal order channel: place sends an OrderDefinition with a price and size under a
 * caller-supplied request id, and cancel takes a batch of order records and returns one bool for
 * all of them. The modify overloads change the price, the size or both, and updates arrive through
 * order_changed.
 */
using briribex.api.core;
using briribex.api.orderman;
using System;
using System.Collections.Generic;
using System.Threading.Tasks;

namespace spark_test.System.Tsys.OrderRouter.Spark
{
    interface ITsysOrder
    {
        event EventHandler<OrderEventArgs> order_changed;

        Task initialize();
        Task<Result<Response>> place(uint request_id, OrderDefinition order_def,
                                     double price, long size);
        Task<bool> cancel(List<OrderRecordImmutable> orders);
        Task<Result<Response>> modify(OrderRecordImmutable order, double price);
        Task<Result<Response>> modify(OrderRecordImmutable order, long size);
        Task<Result<Response>> modify(OrderRecordImmutable order, double price, long size);
        void ping();
    }
}
