/*
 * Backs an editable grid of manual fills. Rows persisted by the model and local placeholder rows
 * (new or imported, not yet created) are merged into one collection view. Reactive monitors track
 * which rows are dirty, selected or placeholders, and their boolean streams enable or disable the
 * commit, revert and remove commands. Committing sends placeholders to the model as creations and
 * dirty persisted rows as updates, then drops the committed placeholders. Persisted rows change
 * only when the model's manual_fills stream changes. CSV import turns a file into placeholders,
 * showing a conflicts dialog first when the parser reports conflicts.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.IO;
using System.Linq;
using System.Reactive;
using System.Reactive.Linq;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Data;
using System.Windows.Input;
using briribex.api.core;
using briribex.api.position;
using briribex.collections;
using briribex.utils;
using pelvario;
using pelvario.spark;
using pelvario.ui;
using pelvario.ui.controls;
using pelvario.ui.shell;
using pelvario.ui.spark;
using pelvario.ui.utility;
using pelvario.utils;

namespace briribex.shell.manual_fills
{
    class ManualFillsVM : DisposableViewModelBase
    {
        public ICollectionView rows_view { get; }

        /// <summary>
        /// Filled from the model's accounts in the constructor. New rows take the first entry as
        /// their default account, so an empty list gives them a null account.
        /// </summary>
        public System.Collections.ObjectModel.ObservableCollection<AccountTuple?> accounts { get; } = new System.Collections.ObjectModel.ObservableCollection<AccountTuple?>();

        /// <summary>
        /// Wraps the shared OrdersModel in a new ManualFillsModel for this view model.
        /// </summary>
        public static ManualFillsVM create(briribex.api.IBus bus, OrdersModel model)
        {
            return new ManualFillsVM(bus, new ManualFillsModel(model));
        }

        public System.Collections.ObjectModel.ObservableCollection<UserTuple?> users { get; } = new System.Collections.ObjectModel.ObservableCollection<UserTuple?>();

        /// <summary>
        /// Removing 15 selected rows happens without a prompt; removing 16 or more asks for
        /// confirmation first.
        /// </summary>
        const int _max_unconfirmed_removes = 16;
        readonly briribex.api.IBus _bus;
        readonly ManualFillsModel _model;
        readonly System.Collections.ObjectModel.ObservableCollection<ManualFillRow> _persisted_rows = new System.Collections.ObjectModel.ObservableCollection<ManualFillRow>();
        readonly System.Collections.ObjectModel.ObservableCollection<ManualFillRow> _placeholder_rows = new System.Collections.ObjectModel.ObservableCollection<ManualFillRow>();
        /// <summary>
        /// Each placeholder created by row_factory or by import takes the next value, so
        /// placeholder ids are distinct and increase in creation order.
        /// </summary>
        long _placeholder_id_counter = long.MinValue;
        /// <summary>
        /// _placeholder_rows is only changed through InsertSorted/RemoveSorted with this comparer,
        /// so that list stays ordered by key.
        /// </summary>
        static readonly IComparer<ManualFillRow> _row_key_comparer = Comparer<ManualFillRow>.Create((a, b) => a.key.CompareTo(b.key));
        /// <summary>
        /// Holds the open conflicts dialog's list connections and window. It is replaced on each
        /// new import, and disposed when the dialog closes, when its import runs, or when this view
        /// model is disposed.
        /// </summary>
        IDisposable _import_fills_hooks;

        /// <summary>
        /// Empty until the bus first delivers securities; afterwards it holds only futures (see the
        /// filter below).
        /// </summary>
        public IReadOnlyDictionary<uint, SecurityMD> security_map { get; private set; } = DictionaryHelper.empty<uint, SecurityMD>();

        public ManualFillsVM(briribex.api.IBus bus, ManualFillsModel model)
        {
            _bus = bus;
            _model = model;
            var merged_rows = new ObservableAggregateCollection<ManualFillRow>(_persisted_rows, _placeholder_rows);
            rows_view = CollectionViewSource.GetDefaultView(merged_rows);

            // dirty_mon and selection_mon watch a per-row flag stream.
            var dirty_mon = new ReactiveThresholdMonitor<ManualFillRow>(r => r.subscribe_is_dirty());
            var selection_mon = new ReactiveThresholdMonitor<ManualFillRow>(r => r.subscribe_is_selected());
            // placeholder_mon has no per-row selector. Placeholder rows join it with a constant
            // true stream, so every placeholder row counts as set.
            var placeholder_mon = new ReactiveThresholdMonitor<ManualFillRow>();

            // Commit-all passes every merged row; _commit_async itself picks out placeholders and
            // dirty rows.
            commit_all_fills_cmd = ObservantAsyncCommand.create(() => _commit_async(merged_rows), out var commit_all_changed);
            commit_selected_fills_cmd = ObservantAsyncCommand.create(() => _commit_async(selection_mon.filtered_items), out var commit_selected_changed);
            // The list is snapshotted first, because reverting changes the dirty flags that
            // filtered_items is built from.
            revert_all_cmd = ObservantCommand.create(() => Revert(dirty_mon.filtered_items.ToList()), out var revert_all_changed);
            revert_selected_fills_cmd = ObservantCommand.create(() => Revert(selection_mon.filtered_items.ToList()), out var revert_selected_changed);
            remove_selected_fills_cmd = ObservantAsyncCommand.create(async () => {
                    if (selection_mon.filtered_items.Count < _max_unconfirmed_removes ||
                        BRIRIBEXMessageBox.Confirm(string.Format("Are you sure you want to delete {0} fills?", selection_mon.filtered_items.Count), "Delete Fills"))
                    {
                        var persisted_rows_to_delete = new List<briribex.api.position.ManualFill>();
                        // Snapshot, since removing placeholder rows changes the selected set while
                        // iterating.
                        foreach (var row in selection_mon.filtered_items.ToList())
                        {
                            // Placeholders exist only locally and are simply dropped. Persisted
                            // rows go to the model and leave the grid only when manual_fills stops
                            // reporting them.
                            if (row.placeholder_key.HasValue)
                            {
                                _placeholder_rows.RemoveSorted(new[] { row }, _row_key_comparer);
                            }
                            else
                            {
                                persisted_rows_to_delete.Add(row.to_man_fill());
                            }
                        }
                        // Called even when the list is empty, e.g. when only placeholders were
                        // selected.
                        await _model.delete_fills(persisted_rows_to_delete);
                    }
                }, out var remove_selected_changed);
            // The command parameter may be null; _add_fill then builds a fresh default row.
            add_fill_cmd = new DelegateCommand<ManualFillRow>(_add_fill);

            import_fills_cmd = FileDialogCommand.open_file(_import_fills, extensions: new string[] { "csv" });

            // True while any persisted row is dirty or any placeholder exists; this enables
            // commit-all.
            var some_commit_possible = Observable.CombineLatest<bool, bool, bool>(dirty_mon, placeholder_mon, LogicalDelegates.Or);

            // Every subscription and hook below is bundled into _dispose so they are released
            // together.
            _dispose = Disposable.Create(
                _persisted_rows.connect(
                    _model.manual_fills.OnDispatcher(),
                    Observable.Return(Comparer<ManualFillData>.Create((a, b) => a.key.CompareTo(b.key))),
                    mfd => new ManualFillRow(mfd),
                    mfr => mfr.data),
                _bus.subscribe<IReadOnlyDictionary<uint, SecurityMD>>(SparkTags.SecuritiesTag).OnDispatcher().Subscribe(
                    m =>
                    {
                        // Only future contracts are offered; import lookups and new-row security
                        // resolution therefore ignore other security types.
                        security_map = new FilteredDictionary<uint, SecurityMD>(m, smd => smd.security.ContractCase == briribex.api.Security.ContractOneofCase.Future);
                        RaisePropertyChanged(nameof(security_map));
                    }
                ),
                // wrap rows to propagate dirty flags.
                _persisted_rows.connect_item_hooks((ManualFillRow r) => Disposable.Create(
                        dirty_mon.join(r),
                        selection_mon.join(r))),
                _placeholder_rows.connect_item_hooks((ManualFillRow r) => Disposable.Create(
                        selection_mon.join(r),
                        placeholder_mon.join(r, Observable.Return(true)))),
                // stitch together commands and action conditions.
                dirty_mon.Subscribe(revert_all_changed),
                some_commit_possible.OnDispatcher().Subscribe(commit_all_changed),
                selection_mon.Subscribe(remove_selected_changed),
                Observable.CombineLatest<bool, bool, bool>(selection_mon, dirty_mon, LogicalDelegates.And).OnDispatcher().Subscribe(revert_selected_changed),
                Observable.CombineLatest<bool, bool, bool>(selection_mon, some_commit_possible, LogicalDelegates.And).OnDispatcher().Subscribe(commit_selected_changed),
                // populate lists
                accounts.connect(model.accounts.OnDispatcher(), item_factory: a => (AccountTuple?)a, orig_selector: a => a.Value, comparer: Comparer<AccountTuple>.Default),
                users.connect(model.users.OnDispatcher(), item_factory: u => (UserTuple?)u, orig_selector: u => u.Value, comparer: Comparer<UserTuple>.Default),
                Disposable.Create(() => Disposable.dispose(ref _import_fills_hooks))
            );
        }

        /// <summary>
        /// Only Buy and Sell are offered for editing.
        /// </summary>
        public IEnumerable<briribex.api.Side> sides { get { return new[] { briribex.api.Side.Buy, briribex.api.Side.Sell }; } }

        internal static void Revert(IReadOnlyList<ManualFillRow> rows) { rows.Apply(r => r.revert()); }

        public ICommand add_fill_cmd { get; }
        public ICommand commit_all_fills_cmd { get; }
        public ICommand commit_selected_fills_cmd { get; }
        public ICommand import_fills_cmd { get; }
        public ICommand remove_selected_fills_cmd { get; }
        public ICommand revert_all_cmd { get; }
        public ICommand revert_selected_fills_cmd { get; }

        /// <summary>
        /// Builds a placeholder with side Buy, no security, and the first account and user, which
        /// are null if those lists are empty.
        /// </summary>
        public ManualFillRow row_factory()
        {
            var key = new ManualFillKey(_placeholder_id_counter++);
            var manual_fill = new ManualFillImmutable(new ManualFill { Side = briribex.api.Side.Buy });
            return new ManualFillRow(new ManualFillData(key, new ManualFillTuple(manual_fill, null, accounts.FirstOrDefault(), users.FirstOrDefault())));
        }

        void _add_fill(ManualFillRow new_row)
        {
            var rows = _placeholder_rows;
            if (new_row == null)
            {
                new_row = row_factory();
            }

            // Only placeholders may enter _placeholder_rows; a row built from persisted data is
            // rejected.
            if (!new_row.placeholder_key.HasValue)
                throw new InvalidOperationException("New row is already persisted.");
            rows.InsertSorted(new[] { new_row }, _row_key_comparer);
        }

        /// <summary>
        /// Updates are awaited before adds, so if update_fills throws, no creations are sent.
        /// Placeholders are removed only after create_fills completes; a failure leaves them in
        /// place to retry.
        /// </summary>
        async Task _commit_async(IEnumerable<ManualFillRow> rows)
        {
            var updates = new List<briribex.api.position.ManualFill>();
            var adds = new List<(briribex.api.position.ManualFill mf, long key)>();
            foreach (var row in rows)
            {
                // Placeholders go out as adds, edited or not. Other dirty rows go out as updates.
                if (row.placeholder_key.HasValue)
                {
                    adds.Add((row.to_man_fill(), row.placeholder_key.Value));
                }
                else if (row.is_dirty)
                {
                    updates.Add(row.to_man_fill());
                }
            }
            if (updates.Count > 0)
            {
                await _model.update_fills(updates);
            }
            if (adds.Count > 0)
            {
                await _model.create_fills(
                    adds.WrapSelector(r => r.mf));
                // The placeholder list is projected to its placeholder keys so the keys of the
                // rows just created can be removed by value.
                _placeholder_rows.WrapSelector(r => r.placeholder_key.Value).RemoveSorted(adds.Select(r => r.key));
            }
        }

        void _import_fills(string file_name)
        {
            // Any exception from reading, parsing or building rows is caught and reported in an
            // error box. In that case nothing is inserted.
            try
            {
                var file_lines = File.ReadAllLines(file_name);
                // The parser gets securities keyed by id from the futures-only map, plus
                // id-to-name maps for the current accounts and users.
                var parsed_fills = ManualFillsParser.parse_rows(
                    file_lines,
                    MappedDictionary.create(security_map, smd => smd.security),
                    accounts.ToDictionary(a => a.Value.id, a => a.Value.name),
                    users.ToDictionary(u => u.Value.id, u => u.Value.name)).ToList();

                // Conflicts are grouped by fill component, then by the conflicting text, with the
                // parsed fills that share it.
                var by_component = ManualFillsParser.get_conflicts(parsed_fills);

                // If every component's group is empty, the rows are inserted at once; otherwise
                // the user resolves values in a dialog first.
                if (by_component.Values.Any(c => c.Count > 0))
                {
                    // conflicts found
                    var conflicts_vm = new ManualFillsImportVM(parsed_fills.Count) { security_map = security_map };
                    foreach (var component_grouping in by_component)
                    {
                        var assign_del = ManualFillsParser.assign_component(component_grouping.Key);
                        foreach (var text_groups in component_grouping.Value)
                        {
                            // Initial value for an unresolved entry: NaN for price, 0 for size,
                            // null for any other component.
                            var error_value = get_error_value(component_grouping.Key);
                            var row = new ManualFillsImportVM.Row(component_grouping.Key, text_groups.Key, text_groups.Value, error_value, error_value);
                            conflicts_vm.rows.Add(row);
                            // These handlers are added before do_import. With normal event
                            // invocation order, the chosen value is written into each matching
                            // parsed fill before the rows are inserted.
                            conflicts_vm.import_request += () =>
                            {
                                text_groups.Value.ForEach(m => assign_del(m.result, row.value));
                            };
                        }
                    }
                    var win = new ManualFillsImportConflictsDialog
                    {
                        DataContext = conflicts_vm,
                        Title = "Manual Fills",
                        Topmost = true,
                    };
                    // Closing the dialog releases its hooks, including the list connections.
                    conflicts_vm.RequestClose += (s, e) => Disposable.dispose(ref _import_fills_hooks);
                    conflicts_vm.import_request += do_import;
                    // Replacing disposes any previous import's hooks, which force-closes an older
                    // dialog still open.
                    Disposable.replace(
                        ref _import_fills_hooks,
                        Disposable.Create(
                            accounts.connect(conflicts_vm.accounts),
                            users.connect(conflicts_vm.users),
                            conflicts_vm,
                            Disposable.Create(() => WindowUtilities.force_close(win))
                            ));
                    // Opens near the mouse pointer, offset up and to the left.
                    win.move_to_mouse(-200, -75);
                    win.Show();
                }
                else
                {
                    insert_parsed_rows();
                }


                // Each parsed fill becomes a placeholder with a fresh id. The security is resolved
                // only for a nonzero key found in the futures map. The account and user are
                // matched by id and left null when no match exists.
                ManualFillRow parsed_row_to_row(ParsedManualFill pmf)
                {
                    SecurityMD security_md;
                    var id = _placeholder_id_counter++;
                    var manual_fill = new ManualFillImmutable(pmf.result);

                    return new ManualFillRow(new ManualFillData(
                        new ManualFillKey(id),
                        new ManualFillTuple(
                            manual_fill,
                            (pmf.result.SecurityKey != 0 && security_map.TryGetValue(pmf.result.SecurityKey, out security_md) ? security_md.security : (briribex.api.SecurityImmutable?)null),
                            accounts.FirstOrDefault(a => a?.id == pmf.result.AccountId),
                            users.FirstOrDefault(a => a?.id == pmf.result.UserId))));
                }

                // Reads parsed_fills when called, so values assigned by conflict resolution are
                // included in the rows.
                void insert_parsed_rows()
                {
                    _placeholder_rows.InsertSorted(parsed_fills.Select(parsed_row_to_row), _row_key_comparer);
                }

                void do_import()
                {
                    insert_parsed_rows();
                    Disposable.dispose(ref _import_fills_hooks);
                }

                // Size's 0 is a boxed int, not a double.
                object get_error_value(ManualFillsImportConflictsView.ManualFillComponent component)
                {
                    switch (component)
                    {
                        case ManualFillsImportConflictsView.ManualFillComponent.Price:
                            return double.NaN;
                        case ManualFillsImportConflictsView.ManualFillComponent.Size:
                            return 0;
                    }

                    return null;
                }
            }
            catch (Exception e)
            {
                // The message includes the full exception text.
                BRIRIBEXMessageBox.Error(string.Format("Error importing fills: {0}.", e), "Manual Fills");
            }
        }
    }
}
