using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;

namespace pelvario.ui.controls
{
    /// <summary>
    /// Keeps the ordered list of sorted columns of a grid (first decides, later ones break ties)
    /// and their sort arrows.
    /// </summary>
    internal class ColumnSortManager
    {
        readonly IList<ISortableDIYGridColumn> _columns;
        readonly string _primary_col_id;
        readonly List<ISortableDIYGridColumn> _active = new List<ISortableDIYGridColumn>();

        public ColumnSortManager(IList<ISortableDIYGridColumn> columns, string primary_col_id)
        {
            _columns = columns;
            _primary_col_id = primary_col_id;
        }

        public event Action active_sorting_changed;

        public IEnumerable<ISortableDIYGridColumn> ActiveSorting => _active;

        /// <summary>
        /// The active sorting as saved; setting it sorts by the named columns (unknown names are
        /// skipped) and clears the arrows of every other column.
        /// </summary>
        public IEnumerable<SortingCriteria> SortingCriteria
        {
            get => _active.Select(c => new SortingCriteria(c.id, c.SortDirection != ListSortDirection.Descending)).ToList();
            set
            {
                _active.Clear();
                foreach (var sc in value ?? Enumerable.Empty<SortingCriteria>())
                {
                    var col = _columns.FirstOrDefault(c => c.id == sc.col_name);
                    if (col == null || _active.Contains(col)) continue;
                    col.SortDirection = sc.direction();
                    _active.Add(col);
                }
                _clear_others();
                active_sorting_changed?.Invoke();
            }
        }

        /// <summary>
        /// A click toggles the column's direction (ascending first). Without add, the column
        /// becomes the only sorted one; with add, it joins (or stays in) the list.
        /// </summary>
        public void OnColumnClick(ISortableDIYGridColumn column, bool add)
        {
            column.SortDirection = column.SortDirection == ListSortDirection.Ascending ? ListSortDirection.Descending : ListSortDirection.Ascending;
            if (!add) _active.Clear();
            if (!_active.Contains(column)) _active.Add(column);
            _clear_others();
            active_sorting_changed?.Invoke();
        }

        void _clear_others()
        {
            foreach (var c in _columns)
                if (!_active.Contains(c)) c.SortDirection = null;
        }

        public override string ToString() => $"{string.Join(",", _active.Select(c => c.id))} (primary {_primary_col_id})";
    }
}
