/*
 * Orders P&L grid rows and row groups. PNLColumnComparer reads one column's value out of each row
 * with a getter and compares those values with an inner comparer. ReversePNLColumnComparer wraps
 * any IPNLColumnComparer and swaps the arguments to get descending order. PNLSuperRowComparer
 * serves a grouped view: it compares two rows with a supplied row comparer, or two
 * CollectionViewGroups by finding the column comparer for the column carried in the group name and
 * comparing the group values. Any other pair throws.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Collections.Immutable;
using System.Windows;
using System.Windows.Data;
using briribex.utils;
using pelvario.ui.controls;

namespace briribex.shell.pnl {
    /// <summary>
    /// Exposes itself as row_comparer and a non-generic form of its inner comparer as
    /// value_comparer, so one column definition can sort whole rows or bare cell values such as
    /// group names.
    /// </summary>
    internal class PNLColumnComparer<TInner> : IPNLColumnComparer, IComparer<PNLRowVM>, IComparer {
        public readonly IComparer<TInner> inner_comparer;

        IComparer _value_comparer;
        readonly Func<PNLRowVM, TInner> _get;

        public PNLColumnComparer(Func<PNLRowVM, TInner> get)
            : this(get, Comparer<TInner>.Default) {}

        public PNLColumnComparer(Func<PNLRowVM, TInner> get, IComparer<TInner> inner_comparer) {
            _get = get;
            this.inner_comparer = inner_comparer;
        }

        /// <summary>
        /// Built on the first read and stored in _value_comparer, so later reads return that same
        /// instance.
        /// </summary>
        public IComparer value_comparer => _value_comparer ?? (_value_comparer = inner_comparer.to_non_generic());

        public IComparer<PNLRowVM> row_comparer => this;

        /// <summary>
        /// Arguments that are not rows become null through the as cast and so follow the null
        /// ordering of the typed overload.
        /// </summary>
        public int Compare(object x, object y) => Compare(x as PNLRowVM, y as PNLRowVM);

        /// <summary>
        /// Null rows sort before any non-null row and two nulls are equal, so the getter is never
        /// called with null; Compare(null, r) gives -1 and Compare(r, null) gives 1.
        /// </summary>
        public int Compare(PNLRowVM x, PNLRowVM y) {
            if (x == null) {
                return y != null ? -1 : 0;
            }
            if (y == null)
                return 1;

            var xt = _get(x);
            var yt = _get(y);
            return inner_comparer.Compare(xt, yt);
        }
    }

    internal class ReversePNLColumnComparer : IPNLColumnComparer, IComparer<PNLRowVM>, IComparer {
        readonly IPNLColumnComparer _comp_tuple;

        public ReversePNLColumnComparer(IPNLColumnComparer comp_tuple) {
            _comp_tuple = comp_tuple;
        }

        public IComparer value_comparer => this;
        public IComparer<PNLRowVM> row_comparer => this;

        /// <summary>
        /// Passing y before x inverts the sign of the wrapped result, which gives descending order
        /// for both the value form and the row form.
        /// </summary>
        int IComparer.Compare(object x, object y) => _comp_tuple.value_comparer.Compare(y, x);
        int IComparer<PNLRowVM>.Compare(PNLRowVM x, PNLRowVM y) => _comp_tuple.row_comparer.Compare(y, x);
    }

    internal class PNLSuperRowComparer : IComparer, IComparer<PNLRowVM>, IComparer<CollectionViewGroup> {
        readonly Func<PNLView.Columns, IPNLColumnComparer> _get_column_comparer;

        IComparer<PNLRowVM> _row_comp;

        public PNLSuperRowComparer(IComparer<PNLRowVM> row_comp, Func<PNLView.Columns, IPNLColumnComparer> get_column_comparer) {
            _row_comp = row_comp;
            _get_column_comparer = get_column_comparer;
        }

        /// <summary>
        /// Rows are tried first; a pair that is not two rows falls through to the group attempt,
        /// and only a pair that fits neither case throws.
        /// </summary>
        public int Compare(object x, object y) {
            {
                var cmp = _try_compare_rows(x as PNLRowVM, y as PNLRowVM);
                if (cmp != null)
                    return cmp.Value;
            }
            {
                var cmp = _try_compare_groups(x as CollectionViewGroup, y as CollectionViewGroup);
                if (cmp != null)
                    return cmp.Value;
            }
            throw new InvalidOperationException($"{nameof(PNLSuperRowComparer)} unexpected comparison '{x}' with '{y}.'");
        }

        int IComparer<PNLRowVM>.Compare(PNLRowVM x, PNLRowVM y) {
            var cmp = _try_compare_rows(x, y);
            if (cmp == null)
                throw new InvalidOperationException($"Failed to compare '{x}' with '{y}' (expected both to be of type {typeof(PNLRowVM)}).");
            return cmp.Value;
        }

        int IComparer<CollectionViewGroup>.Compare(CollectionViewGroup x, CollectionViewGroup y) {
            var cmp = _try_compare_groups(x, y);
            if (cmp == null)
                throw new InvalidOperationException($"Failed to compare '{x}' with '{y}' (expected both to be of type {typeof(CollectionViewGroup)}, with Names of type {typeof(IPNLCellVM)}).");
            return cmp.Value;
        }

        /// <summary>
        /// Null here means the pair is not two rows, which tells the caller to try groups or throw.
        /// </summary>
        int? _try_compare_rows(PNLRowVM x, PNLRowVM y) {
            if (x == null || y == null)
                return null;
            return _row_comp.Compare(x, y);
        }

        /// <summary>
        /// The column comparer is picked from the column of x alone, and null is returned when
        /// either group is null or its Name is not IPNLCellData.
        /// </summary>
        int? _try_compare_groups(CollectionViewGroup x, CollectionViewGroup y) {
            var vx = x?.Name as IPNLCellData;
            if (vx != null) {
                var vy = y?.Name as IPNLCellData;
                if (vy != null) {
                    return _get_column_comparer(vx.column).value_comparer.Compare(vx.value, vy.value);
                }
            }
            return null;
        }
    }
}
