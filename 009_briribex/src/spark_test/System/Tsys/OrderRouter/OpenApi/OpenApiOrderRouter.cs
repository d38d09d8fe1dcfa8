/*
 * Order router for the OpenApi connection. It tracks a module status that RequestStop sets to
 * Stopping and MarkStarted sets to Started, hands out OpenApiOrder objects bound to itself, and
 * exposes an order book and two events.
 */
using QUAREVIA;
using spark_test.System.Tsys.Common;
using System;

namespace spark_test.System.Tsys.OrderRouter.OpenApi
{
    internal partial class OpenApiOrderRouter : IOrderRouter
    {
        private readonly OrderRouterFactory.OrderRouterOptions _opts;
        private readonly briribex.Logger _logger;
        private readonly CQGCEL _api;
        private eConnectionStatus _connectionStatus;

        public void RequestStop()
        {
            Status = ModuleStatus.Stopping;
        }

        public ModuleStatus Status { get; set; }

        /// <summary>
        /// Marks the router as stopping first, so Status already reads Stopping while Stop runs.
        /// </summary>
        public void Dispose()
        {
            RequestStop();
            Stop();
        }

        /// <summary>
        /// Each call makes a new unplaced order; nothing here adds it to OrderBook.
        /// </summary>
        public IOrder CreateOrder(PlacementInfo place) => new OpenApiOrder(this, _logger, place);

        public IOrderBook OrderBook { get; }

        public event EventHandler<GwConnectionStatusChangedEventArgs>? GwConnectionStatusChanged;
        public event EventHandler<OrderChangedEventArgs>? OrderChanged;

        private void ApiOnOrderChanged(eChangeType change_type, QUAREVIAOrder quarevia_order, QUAREVIAOrderProperties old_properties, QUAREVIAFill quarevia_fill, QUAREVIAError quarevia_error)
        {
        }

        private void MarkStarted()
        {
            Status = ModuleStatus.Started;
        }
    }
}
