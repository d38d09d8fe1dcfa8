/*
 * Read-only cell view models that show a pair of strings with a separator between them. The plain
 * cell reads the pair from the store when built and again on each on_update, notifying both values
 * when the result is a different pair. The styled variant also asks an ICellStylist for its style
 * and whether it changed. The static create builds a plain cell with " / " as the default
 * separator.
 */
using System;

namespace pelvario.ui.controls
{
    public class DataGridReadOnly2ValueCell<TRow, TCol> : DataGridCellBase<TRow, TCol>
    {
        protected Tuple<string, string> _cache;

        public DataGridReadOnly2ValueCell(TRow row, TCol col, string separator, IReadOnlyCellDataStore<TRow, TCol, Tuple<string,string>> store)
            : base(row, col)
        {
            _cache = store.read(row, col);

            this.separator = separator;
        }

        public object value1 => _cache.Item1;
        public object value2 => _cache.Item2;
        public string separator { get; private set; }

        public virtual void on_update(IReadOnlyCellDataStore<TRow, TCol, Tuple<string, string>> store)
        {
            var update = store.read(_row, _col);
            // Tuple does not overload !=, so this compares references: a new Tuple with equal
            // strings still counts as a change.
            if (update != _cache)
            {
                _cache = update;
                RaisePropertyChanged("value1", "value2");
            }
        }
    }
    public class DataGridReadOnly2ValueDynamicStyleCell<TRow, TCol, TStyle>: DataGridReadOnly2ValueCell<TRow, TCol>
    {
        private readonly ICellStylist<TRow, TCol, Tuple<string, string>, TStyle> _stylist;

        public DataGridReadOnly2ValueDynamicStyleCell (TRow row, TCol col, string separator, IReadOnlyCellDataStore<TRow, TCol, Tuple<string, string>> store, ICellStylist<TRow, TCol, Tuple<string, string>, TStyle> stylist) : base(row, col, separator, store)
        {
            _stylist = stylist;
        }

        /// <summary>
        /// Recomputed on every read from the current pair; the stylist decides in on_update whether
        /// to announce a change.
        /// </summary>
        public TStyle style => _stylist.get_style(_row, _col, _cache);

        public override void on_update(IReadOnlyCellDataStore<TRow, TCol, Tuple<string, string>> store)
        {
            // Keep the old pair before the base call replaces _cache, so the stylist can compare
            // old and new.
            var old = _cache;
            base.on_update(store);

            if (_stylist.style_changed(_row,_col, old, _cache))
            {
                RaisePropertyChanged("style");
            }
        }
    }

    public static class DataGridReadOnly2ValueCell
    {
        public static DataGridReadOnly2ValueCell<TRow, TCol> create<TRow, TCol>(TRow row, TCol col, ICellDataStore<TRow, TCol, Tuple<string, string>> store, string separator = " / ")
        {
            return new DataGridReadOnly2ValueCell<TRow, TCol>(row, col, separator, store);
        }
    }
}
