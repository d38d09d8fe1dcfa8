/*
 * Backs an import-conflicts view. Each Row holds one component of parsed fills, the text that
 * failed, the fills it affects and an editable value, and it is flagged with an error while that
 * value equals its error value. Setting security_map retries resolving Security rows still in
 * error by looking up their text. OK raises import_request and Cancel raises RequestClose. The
 * successful count is num_fills minus the count held in _conflicts.
 */
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Reactive.Disposables;
using System.Reactive.Linq;
using System.Windows.Data;
using System.Windows.Input;
using briribex.api;
using briribex.collections;
using pelvario;
using pelvario.collections;
using pelvario.ui;
using pelvario.ui.shell;
using pelvario.ui.spark;
using pelvario.ui.utility;
using EventHandler = System.EventHandler;

namespace briribex.shell.manual_fills
{
    internal class ManualFillsImportVM : DisposableViewModelBase, IRequestViewClose
    {
        public class Row : ViewModelBase, ITemplateSelectorKey
        {
            private readonly DelegateProperty<bool> _has_error;

            private object _value;

            private string _text;

            public Row(ManualFillsImportConflictsView.ManualFillComponent component,
                       string                                              text,
                       IReadOnlyCollection<ParsedManualFill>               affected_fills,
                       object                                              error_value,
                       object                                              value)
            {
                this.component = component;
                this.text = text;
                this.affected_fills = affected_fills;
                _value = value;
                // has_error holds while value equals error_value under object.Equals, so a null
                // error_value flags rows whose value is still null. The value setter refreshes it.
                _has_error = backing(nameof(has_error), () => object.Equals(this.value, error_value));
            }

            public ManualFillsImportConflictsView.ManualFillComponent component { get; }

            public string text
            {
                get { return _text; }
                set { Set(ref _text, value); }
            }

            public IReadOnlyCollection<ParsedManualFill> affected_fills { get; }

            public object value
            {
                get { return _value; }

                set
                {
                    if (Set(ref _value, value))
                    {
                        _has_error.refresh();
                    }
                }
            }

            public bool has_error => _has_error.Value;

            /// <summary>
            /// The template key is the component's enum name, so the view can choose a template per
            /// component kind.
            /// </summary>
            string ITemplateSelectorKey.key => component.ToString();

            public IObservable<bool> subscribe_has_error()
            {
                return _has_error.observe_current(true);
            }
        }

        private readonly RefCountMap<ParsedManualFill> _conflicts = new RefCountMap<ParsedManualFill>();

        private IReadOnlyDictionary<uint, SecurityMD> _security_map = DictionaryHelper.empty<uint, SecurityMD>();

        public ObservableCollection<Row> rows
        {
            get;
        } = new ObservableCollection<Row>();

        public ObservableCollection<AccountTuple?> accounts
        {
            get;
        } = new ObservableCollection<AccountTuple?>();

        public ObservableCollection<UserTuple?> users
        {
            get;
        } = new ObservableCollection<UserTuple?>();

        public ManualFillsImportVM(int num_fills)
        {
            rows_view = CollectionViewSource.GetDefaultView(rows);

            ok_cmd = new DelegateCommand(_handle_import);
            cancel_cmd = new DelegateCommand(_handle_cancel);

            this.num_fills = num_fills;
            _dispose = rows.connect_item_hooks(r => r.subscribe_has_error().Subscribe(e => { }));
        }

        public ICollectionView rows_view { get; }

        public int num_fills { get; }

        public event Action import_request;

        /// <summary>
        /// For example, 10 fills with a _conflicts count of 3 gives 7.
        /// </summary>
        public int num_successfully_parsed_fills => num_fills - _conflicts.Count;

        public event EventHandler RequestClose;

        /// <summary>
        /// Only Buy and Sell are offered, so Side.Undefined cannot be picked.
        /// </summary>
        public IEnumerable<Side> sides => new[] { Side.Buy, Side.Sell };

        public IReadOnlyDictionary<uint, SecurityMD> security_map
        {
            get { return _security_map; }
            set
            {
                // Uses reference comparison, so assigning the same dictionary instance again does
                // not re-resolve, even if its contents changed.
                if (!object.ReferenceEquals(_security_map, value))
                {
                    _security_map = value;
                    _resolve_securities();
                    RaisePropertyChanged();
                }
            }
        }

        public ICommand ok_cmd { get; }

        public ICommand cancel_cmd { get; }


        private void _resolve_securities()
        {
            if (_security_map is null)
                return;

            // Builds a lookup from a security's text form back to its id, over the map's entries.
            var res = ManualFillsParser.reverse_lookup(MappedDictionary.create(_security_map, v => v.security.ToString()));

            foreach (var r in rows)
            {
                // Only Security rows still in error are touched. Rows that already have a valid
                // value keep it.
                if (r.component == ManualFillsImportConflictsView.ManualFillComponent.Security && r.has_error)
                {
                    var n = res(r.text);

                    // An id of 0 means the text found no match. The id must also be present in the
                    // map before the row's value is replaced.
                    if (n != 0u && _security_map.TryGetValue(n, out var sec))
                        r.value = sec.security;
                }
            }
        }

        private void _handle_import()
        {
            import_request?.Invoke();
        }

        private void _handle_cancel()
        {
            RequestClose?.Invoke(this, new EventArgs());
        }
    }
}
