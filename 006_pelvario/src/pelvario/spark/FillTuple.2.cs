using System;

namespace pelvario.spark
{
    // More of FillTuple (FillTuple.cs): equality.
    internal partial class FillTuple
    {
        /// <summary>
        /// Equal when the fill, its security and its order pair are equal.
        /// </summary>
        public bool Equals(FillTuple other) =>
            other != null && fill.Equals(other.fill) && Nullable.Equals(security, other.security) && Nullable.Equals(_order_tuple, other._order_tuple);

        public override int GetHashCode() => fill.FillKey.GetHashCode();
    }
}
