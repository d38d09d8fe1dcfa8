using System;
using System.Reactive.Linq;
using briribex.api.core;

namespace pelvario.spark
{
    // More of OrdersModel (OrdersModel.cs): the fills joined with their orders, for the fills and P&L windows.
    partial class OrdersModel
    {
        /// <summary>
        /// Every fill of the user's orders, keyed by fill key, with its security and its order with the
        /// order's root (no order while it is unknown).
        /// </summary>
        public IObservable<TableUpdate<FillTuple, string>> on_fill_tuples_with_root =>
            _on_fill_tuples_with_root ?? (_on_fill_tuples_with_root =
                _on_fills.LeftJoin(on_order_tuples_with_root,
                                   f => f.Item2.FillKey, o => o.order.order_key, f => f.Item2.OrderKey,
                                   (f, key, o, order_key) => new FillTuple(f.Item2, f.security, o),
                                   (f, key, order_key) => new FillTuple(f.Item2, f.security, null),
                                   FillTuple.key_fn)
                         .Replay(1).RefCount());

        /// <summary>
        /// The same fills as on_fill_tuples_with_root.
        /// </summary>
        public IObservable<TableUpdate<FillTuple, string>> on_fill_tuples => on_fill_tuples_with_root;

        IObservable<TableUpdate<FillTuple, string>> _on_fill_tuples_with_root;
    }
}
