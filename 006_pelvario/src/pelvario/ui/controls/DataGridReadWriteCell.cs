/*
 * Editable cell view model over a string store. value shows a cached string, falling back to a
 * store read while the cache is null; setting it writes through the store and keeps the new string
 * only if the write succeeds. The tick commands let the store step the value up or down and report
 * whether that is allowed. on_update swaps in a new store. Every change of the shown value goes
 * through invalidate, which notifies value and refreshes both commands' enabled state.
 */
using pelvario.ui.shell;
using System;
using System.Windows.Input;


namespace pelvario.ui.controls
{

    public class DataGridReadWriteCell<TRow, TCol> : DataGridCellBase<TRow, TCol>, IUpdateGridCell<TRow, TCol, string>
    {
        private ICellDataStore<TRow, TCol, string> _data;

        private string _cache;

        public DataGridReadWriteCell(TRow row, TCol col, ICellDataStore<TRow, TCol, string> data)
            :base(row, col)
        {
            _data = data;
            // _cache is still null here, so the getter reads the store and caches the initial
            // value.
            _cache = value;

            tick_up_command = new DelegateCommand(_ => handle_tick(TickDirection.UP), _ => _data.can_tick(_row, _col, TickDirection.UP));
            tick_down_command = new DelegateCommand(_ => handle_tick(TickDirection.DOWN), _ => _data.can_tick(_row, _col, TickDirection.DOWN));

        }

        private void handle_tick(TickDirection direction)
        {
            var prior = _cache;
            // The store returns the resulting value through out, overwriting _cache even when the
            // step does nothing.
            _data.handle_tick(_row, _col, direction, out _cache);
            if (prior != _cache)
            {
                invalidate();
            }
        }


        //the _cache mechanism gives validation rules a place to stand
        //(How do we know when the user has committed to a value?)
        public string value
        {
            get
            {
                // While the cache is null every read goes back to the store, so a store that
                // returns null is read on each access.
                return _cache ?? _data.read(_row, _col);
            }

            set
            {
                if (_cache != value)
                {
                    // On failure _cache is left as it was, so the notification below makes the
                    // binding read back the previous string.
                    if (_data.write(_row, _col, value))
                    {
                        _cache = value;            // on success, we update the cache
                    }
                    else
                    {
                        RaisePropertyChanged("value");     // on failure, WPF should reset the value with its own notification (hence the bypass pattern: if (_cache != value))
                    }
                }
            }
        }



        private object _style;
        public object style
        {
            get => _style;
            set
            {
                _style = value;
                RaisePropertyChanged("style");
            }
        }

        public void on_update (ICellDataStore<TRow, TCol, string> update)
        {
            // The store is replaced even when the value is unchanged. The comparison is against
            // the value shown before the store is replaced.
            string old_value = value;
            _data = update;
            string new_value = update.read(_row, _col);
            if (new_value != old_value)
            {
                // Cache the new value so the getter shows it without another store read.
                _cache = new_value;
                invalidate();
            }
        }

        private void invalidate()
        {
            RaisePropertyChanged("value");
            // Buttons bound to the tick commands re-query can_tick for the new value.
            tick_up_command.TryRaiseCanExecuteChanged();
            tick_down_command.TryRaiseCanExecuteChanged();
        }

        public ICommand tick_up_command { get; private set; }
        public ICommand tick_down_command { get; private set; }

        private bool _is_editing;
        public bool is_editing
        {
            get => _is_editing;
            set
            {
                // Begin fires on every set to true, even when already editing; end fires only on a
                // change from true to false.
                if (value && on_edit_begin != null) on_edit_begin(this);
                if (!value && _is_editing && on_edit_end != null) on_edit_end(this);
                _is_editing = value;
            }
        }

        public event Action<DataGridReadWriteCell<TRow, TCol>> on_edit_begin;
        public event Action<DataGridReadWriteCell<TRow, TCol>> on_edit_end;

    }

    public static class DataGridReadWriteCell
    {
        public static DataGridReadWriteCell<TRowKey, TColKey> create<TRowKey, TColKey>(TRowKey row, TColKey col, ICellDataStore<TRowKey, TColKey, string> store)
        {
            return new DataGridReadWriteCell<TRowKey, TColKey>(row, col, store);
        }
    }


}
