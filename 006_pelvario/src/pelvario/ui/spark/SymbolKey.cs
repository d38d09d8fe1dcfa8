using System;
using System.Collections.Generic;

namespace pelvario.ui.spark
{
    /// <summary>
    /// Key of one animation symbol: the column it is drawn in and its kind.
    /// </summary>
    internal readonly struct SymbolKey<TColumn> : IEquatable<SymbolKey<TColumn>>
    {
        public readonly TColumn column;
        public readonly CellAnimation.Type type;

        public SymbolKey(TColumn column, CellAnimation.Type type)
        {
            this.column = column;
            this.type = type;
        }

        public bool Equals(SymbolKey<TColumn> other) => type == other.type && EqualityComparer<TColumn>.Default.Equals(column, other.column);
        public override bool Equals(object obj) => obj is SymbolKey<TColumn> k && Equals(k);
        public override int GetHashCode() => HashCode.Combine(column, type);
    }
}
