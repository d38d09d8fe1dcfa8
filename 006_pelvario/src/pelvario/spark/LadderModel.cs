/*
 * Bundles one security's market data, its working orders and the MBO service for a ladder. It also
 * sends cancel requests, by side, to the orders model. The order stream is requested once, at
 * construction, and every read of orders returns that same observable. cancel_orders picks the
 * gateway call that matches the cancel type.
 */
using System;
using System.Reactive.Linq;
using System.Threading.Tasks;
using briribex;
using briribex.api;
using briribex.api.core;
using briribex.api.orderman;
using pelvario.co2;
using briribex.md;

namespace pelvario.spark
{
  class LadderModel
  {
    public enum CancelType
    {
      All,
      Bids,
      Asks
    }

    readonly OrdersModel _order_gateway;
    public LadderModel(SecurityMD source, OrdersModel ordergw, MBOService mbo, Func<OrderSecurity, bool> order_filter = null)
    {
      security_md   = source;
      _order_gateway = ordergw;
      // Requested for the security's Id, including PIQ information, as the method name indicates.
      orders        = ordergw.on_security_working_orders_with_piq(source.security.Id);
      mbo_service   = mbo;
      if (order_filter != null)
        orders = orders.Filter(order_filter, o => o.order.Key);
    }

    public SecurityMD                                                              security_md   { get; }
    public SecurityImmutable                                                       security      => security_md.security;
    public MDConsumerHandle                                                        md            => security_md.md;
    public OrdersModel                                                             order_gateway => _order_gateway;
    public IObservable<TableUpdate<OrderSecurity, uint>>                           orders        { get; }
    public MBOService                                                              mbo_service   { get; }
    public Task                                                                    cancel_orders(CancelType ct)
    {
      switch (ct)
      {
        case CancelType.All:
          return _order_gateway.cancel_security_orders(security.Id);
        case CancelType.Bids:
          return _order_gateway.cancel_security_buy_orders(security.Id);
        case CancelType.Asks:
          return _order_gateway.cancel_security_sell_orders(security.Id);
        // A value outside the enum, such as a cast integer, is logged and cancels nothing. The
        // completed task means awaiting callers do not fault.
        default:
          Log.Ui.Warn($"Well, this is odd, {nameof(LadderModel)} has encountered an unexpected {nameof(CancelType)} request: {ct}");
          return Task.CompletedTask;
      }
    }
  }
}
