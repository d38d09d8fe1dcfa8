/*
 * Order router module that creates IOrder objects from PlacementInfo, exposes the order book,
 * raises gateway connection and order change events, and follows the IModule lifecycle.
 */
using briribex.api.core;
using briribex.api.orderman;
using spark_test.System.Tsys.Common;
using System;

namespace spark_test.System.Tsys.OrderRouter
{
    public interface IOrderRouter : IModule, IDisposable
    {
        IOrder CreateOrder(PlacementInfo place);

        IOrderBook OrderBook { get; }

        event EventHandler<GwConnectionStatusChangedEventArgs> GwConnectionStatusChanged;
        event EventHandler<OrderChangedEventArgs> OrderChanged;
    }
}
