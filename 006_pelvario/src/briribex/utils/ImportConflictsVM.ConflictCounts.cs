using System.Linq;

namespace briribex.utils
{
    internal partial class ImportConflictsVM<TConflictUnit, TRow, TComponent>
    {
        /// <summary>
        /// Counts again the rows still in conflict: the rows owning a conflict whose value is still
        /// the error value.
        /// </summary>
        private void update_view_counts()
        {
            _conflicts.Clear();
            foreach (var row in _row_items.Where(ri => ri.value.has_error).SelectMany(ri => ri.affected_keys))
                _conflicts.increment(row);
            RaisePropertyChanged(nameof(num_successfully_parsed_rows));
        }
    }
}
