using briribex.utils;
using System.Collections.Generic;

namespace briribex.shell.pnl
{
    /// <summary>
    /// Contains the value of the cell, so that we only ever animate changes
    /// 
    /// This is not good for DIYGrid, only PNL because DIYGrid only sees the formatted text
    /// </summary>
    internal readonly struct PNLCellValue<T> : IPNLCellData
    {
        public readonly T value;
        /// <summary>
        /// Text is kept only for ToString and plays no part in equality or hashing.
        /// </summary>
        private readonly string _text;

        public PNLCellValue(PNLView.Columns column, T value, string text)
        {
            this.column = column;
            this.value = value;
            _text = text;
        }

        public PNLView.Columns column { get; }
        object IPNLCellData.value { get { return value; } }

        public bool Equals(PNLCellValue<T> other)
        {
            // Two values with the same column and value are equal even if their text differs.
            return column == other.column && Equals(value, other.value);
        }

        public override bool Equals(object obj)
        {
            return obj is PNLCellValue<T> && Equals((PNLCellValue<T>)obj);
        }

        public override int GetHashCode()
        {
            unchecked // there are only 2 params, column and value
            {
                // A null value hashes as 0, matching Equals, which treats two nulls as equal.
                return EqualityComparer.auto_phase((int)column, value?.GetHashCode() ?? 0);
            }
        }

        public override string ToString()
        {
            return _text;
        }
    }
}
