/*
 * Collects import conflict rows for a dialog and exposes them as an observable collection with a
 * default collection view. It counts cleanly parsed rows as the total minus the distinct rows held
 * in a reference-counted map. Each row's has_error stream is hooked so that count updates run
 * whenever an error flag changes. The OK command raises committed and then asks the view to close,
 * while cancel only asks it to close.
 */
using System.Collections.Generic;
using pelvario;
using pelvario.ui;
using pelvario.ui.shell;
using pelvario.ui.utility;
using System.Windows.Input;
using briribex.collections;
using pelvario.collections;
using System;
using System.Collections.ObjectModel;
using System.Linq;
using System.Windows.Data;

namespace briribex.utils
{
    internal partial class ImportConflictsVM<TConflictUnit, TRow, TComponent> : DisposableViewModelBase, IRequestViewClose
                                         where TComponent : struct
    {
        /// <summary>
        /// Uses the default equality of TRow to decide when two conflict units share an owning row.
        /// </summary>
        public ImportConflictsVM(int num_synthetics, Func<TConflictUnit, TRow> get_owning_row) :
            this(num_synthetics, get_owning_row, EqualityComparer<TRow>.Default)
        {
        }

        public ImportConflictsVM(int num_rows, Func<TConflictUnit, TRow> get_owning_row,
                                  IEqualityComparer<TRow> row_comparer)
        {
            // Each RowItem is projected to its row view model; the second lambda wraps a row view
            // model in a RowItem bound to the same owner lookup and comparer.
            conflicts = _row_items.SelectObservable(ri => ri.value, ri => new RowItem(ri, get_owning_row, row_comparer));
            conflicts_view = CollectionViewSource.GetDefaultView(conflicts);
            // committed is raised before RequestClose, so its handlers run before the close is
            // requested.
            ok_cmd = new DelegateCommand(()=>
                                         {
                                             this.committed?.Invoke();
                                             this.RequestClose?.Invoke(this, EventArgs.Empty);
                                         });
            cancel_cmd = new DelegateCommand(()=>this.RequestClose?.Invoke(this, new EventArgs()));
            this.num_rows = num_rows;
            _dispose = _row_items.connect_item_hooks(ri => ri.value.subscribe_has_error().Subscribe(_ => update_view_counts()));
        }

        private readonly struct RowItem
        {
            private readonly Lazy<List<TRow>> _affected_rows;

            public RowItem(ImportConflictRowVM<TConflictUnit, TComponent> value,
                           Func<TConflictUnit, TRow> get_owning_row, IEqualityComparer<TRow> row_comparer)
            {
                this.value = value;
                // Lazy is a class, so copies of this readonly struct share one cached list, built
                // on the first read of affected_keys; e.g. three parts owned by rows A, A and B
                // give [A, B].
                _affected_rows = new Lazy<List<TRow>>(() =>
                                                          value.affected_parts.Select(get_owning_row).Distinct(row_comparer).ToList());
            }

            public ImportConflictRowVM<TConflictUnit, TComponent> value { get; }

            public List<TRow> affected_keys => _affected_rows.Value;
        }

        private readonly RefCountMap<TRow> _conflicts = new RefCountMap<TRow>();

        public IObservableCollection<ImportConflictRowVM<TConflictUnit, TComponent>> conflicts { get; }
        public System.ComponentModel.ICollectionView conflicts_view { get; }

        public int num_rows { get; }
        /// <summary>
        /// E.g. 10 rows with 3 distinct rows in _conflicts gives 7.
        /// </summary>
        public int num_successfully_parsed_rows => num_rows - _conflicts.Count;
        private readonly ObservableCollection<RowItem> _row_items = new ObservableCollection<RowItem>();

        private IReadOnlyDictionary<uint, SecurityMD> _security_map = DictionaryHelper.empty<uint, SecurityMD>();

        public event Action                      committed;
        public event EventHandler RequestClose;

        public ICommand ok_cmd { get; }
        public ICommand cancel_cmd { get; }
    }
}
