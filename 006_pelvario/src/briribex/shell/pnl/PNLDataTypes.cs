/*
 * Value types for PNL rows and the working orders behind them. PositionPriceSize holds long and
 * short sizes with their average prices. PNLRowKey identifies a row by account and security and
 * also carries descriptive fields. WorkingOrderData keeps buy and sell orders in two
 * WorkingOrderSideData books grouped by price. The books are immutable: each Add or Remove returns
 * a new value that keeps a running quantity-weighted average price, and WorkingOrderData.summary
 * turns both books into a PositionPriceSize.
 */
using briribex.api;
using briribex.api.orderman;
using briribex.spark;
using briribex.utils;
using pelvario.spark;
using pelvario.spark.utilities;
using System;
using System.Collections.Generic;
using System.Collections.Immutable;
using System.Linq;

namespace briribex.shell.pnl
{
    readonly struct PositionPriceSize : IEquatable<PositionPriceSize>
    {
        /// <summary>
        /// All fields are zero, so has_position is false.
        /// </summary>
        public readonly static PositionPriceSize empty = new PositionPriceSize(0, 0, 0, 0);

        public readonly double long_pos;
        public readonly double short_pos;
        public readonly double long_avg;
        public readonly double short_avg;

        /// <summary>
        /// For example, long 5 and short 3 give 2, while long 0 and short 4 give -4.
        /// </summary>
        public double net_pos => long_pos - short_pos;

        public bool has_position => long_pos > 0 || short_pos > 0;

        public PositionPriceSize(double long_pos, double long_avg, double short_pos, double short_avg)
        {
            this.long_pos = long_pos;
            this.long_avg = long_avg;
            this.short_pos = short_pos;
            this.short_avg = short_avg;
        }

        #region equality members

        /// <summary>
        /// Fields are compared with MathUtils.epsilon_equals instead of ==, so tiny floating-point
        /// differences do not make two values unequal.
        /// </summary>
        public bool Equals(PositionPriceSize other)
        {
            return
                MathUtils.epsilon_equals(long_pos, other.long_pos) &&
                MathUtils.epsilon_equals(long_avg, other.long_avg) &&
                MathUtils.epsilon_equals(short_pos, other.short_pos) &&
                MathUtils.epsilon_equals(short_avg, other.short_avg);
        }

        public override bool Equals(object obj)
        {
            if (obj is PositionPriceSize)
            {
                var other = (PositionPriceSize)obj;
                return this.Equals(other);
            }
            return false;
        }

        public override int GetHashCode()
        {
            return EqualityComparer.aggregate_hash(
                long_pos.GetHashCode(),
                long_avg.GetHashCode(),
                short_pos.GetHashCode(),
                short_avg.GetHashCode());
        }

        public static bool operator ==(PositionPriceSize a, PositionPriceSize b)
        {
            return a.Equals(b);
        }

        public static bool operator !=(PositionPriceSize a, PositionPriceSize b)
        {
            return !a.Equals(b);
        }

        #endregion
    }

    readonly struct PNLRowKey : IEquatable<PNLRowKey>, IComparable<PNLRowKey>, IComparable
    {
        /// <summary>
        /// Created without the constructor below, so data_key keeps its default value and exchange,
        /// security_type and symbol are null.
        /// </summary>
        public readonly static PNLRowKey empty = new PNLRowKey();
        /// <summary>
        /// Ordering looks only at the account id, then the security id; exchange, security type and
        /// symbol play no part in CompareTo.
        /// </summary>
        readonly static IComparer<PNLRowKey> _comparer_inst = new pelvario.utils.ComparerBuilder<PNLRowKey>(new[] {
                utils.CompareUtils.wrap((IComparer<uint>)Comparer<uint>.Default, (PNLRowKey r) => r.account.Value),
                utils.CompareUtils.wrap((IComparer<uint>)Comparer<uint>.Default, (PNLRowKey r) => r.security.Value)
                }).to_comparer();

        public readonly Venue? exchange;
        public readonly Security.ContractOneofCase? security_type;
        public readonly string symbol;
        public readonly PNLKey data_key;

        /// <summary>
        /// Both ids are read from data_key rather than kept in separate fields.
        /// </summary>
        public uint? security => data_key.security_id;
        public uint? account => data_key.account_id;

        public PNLRowKey(
            Venue? exchange = null,
            Security.ContractOneofCase? security_type = null,
            string symbol = null,
            uint? security = null,
            uint? account = null)
        {
            this.exchange = exchange;
            this.security_type = security_type;
            this.symbol = symbol;
            // account and security must have values here, because reading .Value on an empty
            // nullable throws InvalidOperationException.
            this.data_key = new PNLKey(account.Value, security.Value);
        }

        #region IComparable

        /// <summary>
        /// Null or any object that is not a PNLRowKey returns 1, which sorts this key after it.
        /// </summary>
        int IComparable.CompareTo(object obj)
        {
            if (!(obj is PNLRowKey other))
            {
                return 1;
            }
            return this.CompareTo(other);
        }
        #endregion

        #region IComparable<PNLRowKey>

        public int CompareTo(PNLRowKey other)
        {
            return _comparer_inst.Compare(this, other);
        }

        #endregion

        #region equality members

        /// <summary>
        /// Unlike CompareTo, equality checks all five fields. Two nullable fields count as equal
        /// when both are empty.
        /// </summary>
        public bool Equals(PNLRowKey other)
        {
            return other.exchange == this.exchange
                && other.security_type == this.security_type
                && other.symbol == this.symbol
                && other.security == this.security
                && other.account == this.account;
        }

        public override bool Equals(object obj)
        {
            if (obj is PNLRowKey)
            {
                var other = (PNLRowKey)obj;
                return this.Equals(other);
            }

            return false;
        }

        public override int GetHashCode()
        {
            // Empty nullables and a null symbol hash as 0, which matches Equals treating two empty
            // values as equal.
            return utils.EqualityComparer.aggregate_hash(
                exchange.HasValue ? exchange.Value.GetHashCode() : 0,
                security_type.HasValue ? security_type.Value.GetHashCode() : 0,
                symbol?.GetHashCode() ?? 0,
                security.HasValue ? security.Value.GetHashCode() : 0,
                account.HasValue ? account.Value.GetHashCode() : 0);
        }

        public static bool operator ==(PNLRowKey a, PNLRowKey b)
        {
            return a.Equals(b);
        }

        public static bool operator !=(PNLRowKey a, PNLRowKey b)
        {
            return !a.Equals(b);
        }

        #endregion
    }

    /// <summary>
    /// Buy orders go into long_data and sell orders into short_data. Both books are replaced on
    /// every change, never edited.
    /// </summary>
    readonly struct WorkingOrderData
    {
        public readonly WorkingOrderSideData long_data;
        public readonly WorkingOrderSideData short_data;

        private WorkingOrderData(WorkingOrderSideData long_data, WorkingOrderSideData short_data)
        {
            this.long_data = long_data;
            this.short_data = short_data;
        }

        public static WorkingOrderData Empty => new WorkingOrderData(
                    WorkingOrderSideData.EmptyLong, WorkingOrderSideData.EmptyShort);

        /// <summary>
        /// The long book is sorted by descending price (EmptyLong uses a ReverseComparer), so its
        /// first key is the highest buy price. The result is NaN when no buy orders are working.
        /// </summary>
        public double top_bid
        {
            get
            {
                if (this.long_data.data.Count <= 0)
                {
                    return double.NaN;
                }
                return this.long_data.data.First().Key;
            }
        }

        /// <summary>
        /// The short book is sorted by ascending price, so its first key is the lowest sell price.
        /// The result is NaN when it is empty.
        /// </summary>
        public double top_ask
        {
            get
            {
                if (this.short_data.data.Count <= 0)
                {
                    return double.NaN;
                }
                return this.short_data.data.First().Key;
            }
        }

        /// <summary>
        /// The argument order is long size, long average, short size, short average. An empty side
        /// gives size 0 and a NaN average.
        /// </summary>
        public PositionPriceSize summary => new PositionPriceSize(long_data.working_total, long_data.avg_price, short_data.working_total, short_data.avg_price);

        public static WorkingOrderData Create(IEnumerable<OrderRecordImmutable> orders)
        {
            // Folds the orders into Empty one at a time; Add passes over orders with no working
            // quantity.
            return orders.Aggregate(WorkingOrderData.Empty, (seed, order) => seed.Add(order));
        }

        public WorkingOrderData Add(OrderRecordImmutable order)
        {
            var qty = order.working_quantity();
            // An order with zero or negative working quantity leaves the data unchanged, which
            // also stops WorkingOrderSideData.Add from throwing on it.
            if (qty <= 0)
            {
                return new WorkingOrderData(long_data, short_data);
            }

            switch (order.side())
            {
                case api.Side.Buy:
                    return new WorkingOrderData(this.long_data.Add(order), this.short_data);
                case api.Side.Sell:
                    return new WorkingOrderData(this.long_data, this.short_data.Add(order));
            }

            // Any side other than Buy or Sell throws.
            throw pelvario.utils.ExceptionBuilder.Argument.unexpected_case(order.side(), "order.side");
        }

        /// <summary>
        /// The order must carry the price it was added at, because the side data is looked up by
        /// price. An order with no working quantity that is not stored at its price is skipped.
        /// </summary>
        public WorkingOrderData Remove(OrderRecordImmutable order)
        {
            var qty = order.working_quantity();
            // The book is chosen by side first, so the stored-order check looks in the right book.
            var side_data = order.side() == api.Side.Buy ? long_data : short_data;
            // An order with working quantity is always removed, and WorkingOrderSideData.Remove
            // throws if it is not stored at its price. An order with no working quantity is
            // removed only when it is stored, so an order whose quantity fell to zero can still be
            // taken out, and one that was never added is ignored.
            if (qty <= 0 && !(side_data.data.TryGetValue(order.price(), out var orders) && orders.ContainsKey(order.Key)))
            {
                return new WorkingOrderData(long_data, short_data);
            }

            switch (order.side())
            {
                case api.Side.Buy:
                    return new WorkingOrderData(this.long_data.Remove(order.Key, order.price()), this.short_data);
                case api.Side.Sell:
                    return new WorkingOrderData(this.long_data, this.short_data.Remove(order.Key, order.price()));
            }

            throw pelvario.utils.ExceptionBuilder.Argument.unexpected_case(order.side(), "order.side");
        }
    }

    readonly struct WorkingOrderSideData
    {
        /// <summary>
        /// The quantity-weighted average price of all orders in the book, or NaN when the book is
        /// empty.
        /// </summary>
        public readonly double avg_price;
        /// <summary>
        /// Maps each price level to the orders at that price, keyed by order key. The comparer
        /// decides which price level comes first.
        /// </summary>
        public readonly ImmutableSortedDictionary<double, ImmutableDictionary<uint, OrderRecordImmutable>> data;
        /// <summary>
        /// The sum of working quantities across all price levels.
        /// </summary>
        public readonly long working_total;

        private WorkingOrderSideData(double avg_price, long working_total, ImmutableSortedDictionary<double, ImmutableDictionary<uint, OrderRecordImmutable>> data)
        {
            this.avg_price = avg_price;
            this.working_total = working_total;
            this.data = data;
        }

        /// <summary>
        /// Long books use a reversed price comparer, so the highest price comes first.
        /// </summary>
        public static WorkingOrderSideData EmptyLong => new WorkingOrderSideData(
            double.NaN,
            0L,
            ImmutableSortedDictionary.Create<double, ImmutableDictionary<uint, OrderRecordImmutable>>(
                new pelvario.ReverseComparer<double>(OrderDataHelper.PriceComparer)));

        public static WorkingOrderSideData EmptyShort => new WorkingOrderSideData(
            double.NaN, 
            0L, 
            ImmutableSortedDictionary.Create<double, ImmutableDictionary<uint, OrderRecordImmutable>>(
                OrderDataHelper.PriceComparer));
        
        public double top_price
        {
            get
            {
                if (this.data.Count <= 0)
                {
                    return double.NaN;
                }
                return data.First().Key;
            }
        }

        public long top_volume
        {
            get
            {
                if (this.data.Count <= 0)
                {
                    return 0L;
                }
                // Sums the working quantities of all orders at the first, best price level.
                return data.First().Value.Values.Sum(o => o.working_quantity());
            }
        }

        public WorkingOrderSideData Add(OrderRecordImmutable order_record)
        {
            var key = order_record.Key;
            var qty = order_record.working_quantity();
            var price = order_record.price();

            // Orders with no working quantity are rejected; WorkingOrderData.Add filters them out
            // before calling this.
            if (qty <= 0L)
            {
                throw new ArgumentException("working_qty");
            }

            // An empty book starts its average at this order's price.
            if (this.working_total == 0L)
            {
                return new WorkingOrderSideData(
                    price, 
                    qty,
                    data.Add(price, ImmutableDictionary<uint, OrderRecordImmutable>.Empty.Add(key, order_record)));
            }

            ImmutableDictionary<uint, OrderRecordImmutable> orders;

            // Keeps a running weighted average: an average of 100 over 10 lots plus 5 lots at 106
            // gives 100 + 6 × 5/15 = 102 over 15. ImmutableDictionary.Add throws ArgumentException
            // if this order key is already stored at this price, so an order must be removed
            // before it is added again.
            return new WorkingOrderSideData(
                avg_price + (price - avg_price) * ((double)qty / (working_total + qty)),
                working_total + qty,
                data.SetItem(price, data.TryGetValue(price, out orders) ? 
                    orders.Add(key, order_record) : 
                    ImmutableDictionary<uint, OrderRecordImmutable>.Empty.Add(key, order_record)));
        }

        /// <summary>
        /// order is the order key and price is the level it was stored at. Either one not matching
        /// throws KeyNotFoundException.
        /// </summary>
        public WorkingOrderSideData Remove(uint order, double price)
        {
            var data = this.data;
            ImmutableDictionary<uint, OrderRecordImmutable> orders;
            if (!data.TryGetValue(price, out orders))
            {
                throw new KeyNotFoundException(nameof(price));
            }

            OrderRecordImmutable record;
            if (!orders.TryGetValue(order, out record))
            {
                throw new KeyNotFoundException(nameof(order));
            }

            // The quantity comes from the stored record, not from the caller, so the average is
            // unwound by the amount that was added.
            var qty = record.working_quantity();

            orders = orders.Remove(order);
            if (orders.Count == 0)
            {
                data = data.Remove(price);
            }
            else
            {
                data = data.SetItem(price, orders);
            }

            // An emptied book restarts with a NaN average, a zero total and a new dictionary that
            // keeps this book's comparer, so a long book stays in descending order.
            if (data.Count == 0)
            {
                return new WorkingOrderSideData(
                    double.NaN,
                    0L,
                    ImmutableSortedDictionary.Create<double, ImmutableDictionary<uint, OrderRecordImmutable>>(this.data.KeyComparer));
            }

            // Reverses the Add step: removing 5 lots at 106 from an average of 102 over 15 gives
            // 102 − 4 × 5/10 = 100 over 10.
            return new WorkingOrderSideData(
                avg_price - (price - avg_price) * ((double)qty / (working_total - qty)),
                working_total - qty,
                data);
        }

        public override string ToString()
        {
            if (this.data.Count > 0)
            {
                // Shows the first order at the top price level together with the book's average
                // and total, formatted with the default contract specification. An empty book
                // gives an empty string.
                var order = data.Values.First().Values.First();
                return OrderUtils.order_collection_summary(order.price(), avg_price, order.working_quantity(), this.working_total, SecurityDataHelper.Defaults.ContractSpecificationImmutable);
            }

            return String.Empty;
        }
    }
}
