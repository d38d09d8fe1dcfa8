using System.Threading.Tasks;
using briribex.api.orderman;

namespace pelvario.spark
{
    // More of OrdersModel (OrdersModel.cs): the changes of a working order by its key, as the order
    // modification dialog sends them.
    partial class OrdersModel
    {
        public Task<bool> update_order(uint order_key, double price, long size) => update_order(_order_record(order_key), price, size);

        /// <summary>
        /// Keeps the working size.
        /// </summary>
        public Task<bool> update_order_price(uint order_key, double price)
        {
            var order = _order_record(order_key);
            return update_order(order, price, order.State.Quantity);
        }

        /// <summary>
        /// Keeps the working price.
        /// </summary>
        public Task<bool> update_order_size(uint order_key, long size)
        {
            var order = _order_record(order_key);
            return update_order(order, order.State.Price, size);
        }

        OrderRecordImmutable _order_record(uint order_key) => _orders_state[order_key].Item2;
    }
}
