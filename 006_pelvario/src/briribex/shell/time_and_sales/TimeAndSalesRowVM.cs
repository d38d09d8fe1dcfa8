using System;
using System.Collections.Generic;
using briribex.api;
using briribex.co2;
using pelvario;
using pelvario.spark;
using pelvario.ui.controls;

namespace briribex.shell.time_and_sales
{
    /// <summary>
    /// One trade print of the tape. row_key rises in arrival order within one view model and breaks
    /// ties between trades of equal time.
    /// </summary>
    internal class TimeAndSalesRowVM : DIYGrid.IRowVM
    {
        public TimeAndSalesRowVM(int row_key, SecurityImmutable security, TradeMessageImmutable trade)
        {
            this.row_key = row_key;
            this.security = security;
            security_key = security.Id;
            time = ((ulong)trade.Time).lldatetime().ToLocalTime();
            price = trade.price();
            size = trade.Size;
            aggressor_side = trade.AggressorSide;
        }

        public int row_key { get; }
        public SecurityImmutable security { get; }
        public uint security_key { get; }
        public DateTime time { get; }
        public double price { get; }
        public long size { get; }
        public AggressorSide aggressor_side { get; }

        public static readonly IComparer<TimeAndSalesRowVM> key_comparer =
            Comparer<TimeAndSalesRowVM>.Create((a, b) => a.row_key.CompareTo(b.row_key));

        /// <summary>
        /// A trade print never changes, so nothing raises this but raise_invalidated.
        /// </summary>
        public event Action invalidated;

        public void raise_invalidated() => invalidated?.Invoke();
    }
}
