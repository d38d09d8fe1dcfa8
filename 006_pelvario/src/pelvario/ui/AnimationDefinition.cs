/*
 * Holds at most one row or cell animation and reports which one is set through animation_type. The
 * row and cell setters go through _set, which clears both fields before storing a non-null value,
 * so the two fields are never set at the same time. AnimationDefinitionWrapper pairs a definition
 * with the grid column looked up from the cell's column id. Its equality and hashing come only
 * from the definition.
 */
using briribex;
using System;

using static pelvario.ui.controls.DIYGrid;

namespace pelvario.ui
{
    internal class AnimationDefinitionWrapper<TRow> where TRow : IRowVM
    {
        public AnimationDefinitionWrapper(AnimationDefinition def, Func<string, IGridColumn<TRow>> col_lookup)
        {
            this.def = def;
            // Only a cell animation names a column, so for Row or None the column field stays
            // null.
            if (def.animation_type == AnimationDefinition.AnimationTypeOneofCase.Cell)
            {
                column = col_lookup(def.cell.column_id);
            }
        }

        public AnimationDefinition def { get; }
        public readonly IGridColumn<TRow> column;

        public bool Equals(AnimationDefinitionWrapper<TRow> other)
        {
            // The column is ignored, so two wrappers whose definitions are equal compare equal
            // even if the lookups returned different columns.
            return other != null && def.Equals(other.def);
        }

        public override bool Equals(object obj) { return this.Equals(obj as AnimationDefinitionWrapper<TRow>); }
        public override int GetHashCode() { return def.GetHashCode(); }
    }

    internal class AnimationDefinition : IEquatable<AnimationDefinition>
    {
        #region AnimationDefinition

        public enum AnimationTypeOneofCase
        {
            None,
            Row,
            Cell
        }

        private RowAnimation _row;
        private CellAnimation _cell;

        //  type of animation contained in this instance
        // eg. Row, Cell or None
        public AnimationTypeOneofCase animation_type
        {
            get
            {
                // Cell is tested before row. Because _set clears both fields, at most one can be
                // non-null anyway.
                if (_cell != null)
                    return AnimationTypeOneofCase.Cell;
                if (_row != null)
                    return AnimationTypeOneofCase.Row;
                return AnimationTypeOneofCase.None;
            }
        }

        public RowAnimation row
        {
            get { return _row; }
            set { this._set(ref _row, value); }
        }

        public CellAnimation cell
        {
            get { return _cell; }
            set { this._set(ref _cell, value); }
        }

        public TimeSpan? get_duration()
        {
            if (_cell != null)
                return _cell.get_duration();
            if (_row != null)
                return _row.get_duration();
            else
                return null;
        }

        public bool Equals(AnimationDefinition other)
        {
            if (other != null)
            {
                // The cases are decided by this instance's type: a row is equal only to another
                // set row, a cell only to another set cell, and None only to another None.
                switch (this.animation_type)
                {
                    case AnimationDefinition.AnimationTypeOneofCase.Row:
                        return other._row != null && _row.Equals(other._row);
                    case AnimationDefinition.AnimationTypeOneofCase.Cell:
                        return other._cell != null && _cell.Equals(other._cell);
                    default:
                        return other.animation_type == AnimationTypeOneofCase.None;
                }
            }
            else return false;
        }

        public override bool Equals(object obj) { return this.Equals(obj as AnimationDefinition); }
        public override int GetHashCode()
        {
            // Row and cell hashes are reduced by different moduli and keep their sign. For
            // example, a row hash of 5000 gives 5000 % 2423 = 154, and -5000 gives -154. Equal
            // definitions always take the same branch.
            if (_row != null)
                return _row.GetHashCode() % 2423;
            else if (_cell != null)
                return _cell.GetHashCode() % 25097;
            else
                return 0;
        }

        /// <summary>
        /// A non-null value wipes both fields first, so setting row on a cell definition makes it a
        /// Row. Assigning null clears only the target field and leaves the other as it was.
        /// </summary>
        void _set<T>(ref T field, T value) where T : class
        {
            if (value != null)
            {
                _row = null;
                _cell = null;
            }
            field = value;
        }

        #endregion AnimationDefinition
    }
}
