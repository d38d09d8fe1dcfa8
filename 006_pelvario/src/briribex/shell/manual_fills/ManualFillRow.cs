/*
 * View-model for one editable manual fill row, built around an immutable key and six editable
 * fields: security, account, user, side, size and price. Every setter goes through _set, which
 * raises change notification, re-runs validation and drops the cached data so it is rebuilt from
 * the current fields on next read. At construction the six fields are captured into
 * _committed_snapshot. is_dirty compares against that snapshot, and revert disposes it.
 * editable_item_state follows is_dirty, and is_selected_changed feeds the selection observable.
 */
using System;
using System.Collections.Generic;
using System.Reactive.Linq;
using briribex.api;
using briribex.api.position;
using pelvario;
using pelvario.spark;
using pelvario.ui.shell;

namespace briribex.shell.manual_fills
{
    internal class ManualFillRow : DisposableViewModelBase, IEquatable<ManualFillRow>
    {
        /// <summary>
        /// Sentinel record id used while the key has no persisted id.
        /// </summary>
        public const int _uncommitted_record_id = -1;

        public ManualFillKey key { get; }

        public long? placeholder_key { get { return key.unpersisted; } }

        /// <summary>
        /// A row keyed by unpersisted placeholder 7 reports record_id -1.
        /// </summary>
        public int record_id { get { return key.persisted ?? _uncommitted_record_id; } }

        /// <summary>
        /// Null for unpersisted rows, so they show no id text.
        /// </summary>
        public string record_id_display_text => key.persisted?.ToString();

        public SecurityImmutable? security
        {
            get { return _security; }
            set
            {
                // spec is derived from security, so its change must be announced here as well.
                if (_set(ref _security, value))
                {
                    RaisePropertyChanged(nameof(spec));
                }
            }
        }

        public ContractSpecificationImmutable? spec => _security.spec_or_default();

        public AccountTuple? account { get { return _account; } set { _set(ref _account, value); } }

        public UserTuple? user { get { return _user; } set { _set(ref _user, value); } }

        public Side side { get { return _side; } set { _set(ref _side, value); } }

        public long size { get { return _size; } set { _set(ref _size, value); } }

        public double price { get { return _price; } set { _set(ref _price, value); } }

        public bool is_selected
        {
            get { return _is_selected; }
            set
            {
                // The event fires only when the value actually changes, not on repeated assignment
                // of the same value.
                if (_set(ref _is_selected, value))
                    is_selected_changed?.Invoke(value);
            }
        }

        public event Action<bool> is_selected_changed;

        public bool is_dirty => _is_dirty.Value;

        public bool is_valid => _is_valid.Value;

        public EditableItemState editable_item_state => _editable_item_state.Value;

        /// <summary>
        /// Built lazily and cached in _data. Any successful _set clears the cache, so a read after
        /// an edit reflects the new field values.
        /// </summary>
        public ManualFillData data => _data ?? (_data = new ManualFillData(key, new ManualFillTuple(new ManualFillImmutable(to_man_fill()),
                                                                                                    security,
                                                                                                    account,
                                                                                                    user))).Value;

        public void revert()
        {
            // Disposing the committed snapshot sets the fields back to their committed values.
            _committed_snapshot.Dispose();
        }

        public IObservable<bool> subscribe_is_dirty()
        {
            return _is_dirty.observe_current(true);
        }

        public IObservable<bool> subscribe_is_selected()
        {
            // Emits the current selection at once, then every later change. Disposing the
            // subscription detaches the handler.
            return Observable.Create<bool>(o =>
            {
                o.OnNext(is_selected);

                void handler(bool v) => o.OnNext(v);

                is_selected_changed += handler;

                return Disposable.Create(() => is_selected_changed -= handler);
            });
        }

        /// <summary>
        /// A missing account, user or security becomes id 0 and an empty account name. An
        /// uncommitted row sends RecordId -1.
        /// </summary>
        public ManualFill to_man_fill()
        {
            return new ManualFill
            {
                RecordId = record_id,
                AccountId = (uint?)account?.id ?? 0u,
                AccountName = account?.name ?? string.Empty,
                UserId = (uint?)user?.id ?? 0u,
                Price = price,
                Side = side,
                Quantity = size,
                SecurityKey = (uint?)security?.Id ?? 0u,
            };
        }

        public ManualFillTuple to_tuple()
        {
            return new ManualFillTuple(new ManualFillImmutable(to_man_fill()),
                                       security,
                                       account,
                                       user);
        }

        /// <summary>
        /// A null other gives false, because data is compared against a null ManualFillData?.
        /// </summary>
        public bool Equals(ManualFillRow other)
        {
            return data == other?.data;
        }

        public override bool Equals(object obj)
        {
            return Equals(obj as ManualFillRow);
        }

        /// <summary>
        /// Hashes by record_id, so all uncommitted rows share hash -1 and are told apart only by
        /// Equals.
        /// </summary>
        public override int GetHashCode()
        {
            return record_id;
        }

        private readonly Property<bool> _is_dirty;

        private readonly Property<EditableItemState> _editable_item_state;

        private readonly DelegateProperty<bool> _is_valid;

        private SecurityImmutable? _security;

        private AccountTuple? _account;

        private UserTuple? _user;

        private Side _side;

        private long _size;

        private double _price;

        private bool _is_selected;

        private ManualFillData? _data;

        private IDisposable _committed_snapshot;

        /// <summary>
        /// PropertyInfo objects for the six editable properties, looked up by name. nameof keeps
        /// the list in step with property renames.
        /// </summary>
        private static readonly System.Reflection.PropertyInfo[] _snapshot_props =
            Array.ConvertAll(new[]
                             {
                                 nameof(security),
                                 nameof(account),
                                 nameof(user),
                                 nameof(side),
                                 nameof(size),
                                 nameof(price)
                             },
                             typeof(ManualFillRow).GetProperty);

        private ManualFillRow(ManualFillKey key)
        {
            this.key = key;
            // Validity is produced by _validate and is re-evaluated when _set calls refresh.
            _is_valid = backing(nameof(is_valid), () => _validate(this));
            _is_dirty = computed(nameof(is_dirty), _snapshot_props, o => o != _committed_snapshot);
            // The combined stream also carries the selection, but the state depends only on the
            // dirty flag (Item1): Modified when dirty, None otherwise.
            _editable_item_state = computed(nameof(editable_item_state), _is_dirty, subscribe_is_selected(),
                                            ch => ch.Item1 ? EditableItemState.Modified : EditableItemState.None);
        }

        public ManualFillRow(ManualFillData mfd)
            : this(mfd.key)
        {
            _security = mfd.value.security;
            _account = mfd.value.account;
            _user = mfd.value.user;
            _side = mfd.value.man_fill.Side;
            _size = mfd.value.man_fill.Quantity;
            _price = mfd.value.man_fill.Price;
            // The fields are assigned directly rather than through the setters, so no
            // notifications fire. The snapshot then records these values as the committed state.
            _committed_snapshot = collect(_snapshot_props);
        }

        public ManualFillRow(ManualFillKey key, ManualFillTuple? init)
            : this(key)
        {
            if (init is ManualFillTuple t)
            {
                _security = t.security;
                _account = t.account;
                _user = t.user;
                _side = t.man_fill.Side;
                _size = t.man_fill.Quantity;
                _price = t.man_fill.Price;
                _committed_snapshot = collect(_snapshot_props);
            }
            else
            {
                // With no initial tuple, the committed snapshot is an empty disposable, so revert
                // has nothing to restore.
                _committed_snapshot = Disposable.empty;
            }
        }

        /// <summary>
        /// A row is valid only with a security, an account, a user, a side other than Undefined and
        /// a price that is not NaN. Size is not checked.
        /// </summary>
        private static bool _validate(ManualFillRow row)
        {
            if (row.security is SecurityImmutable security)
                if (row.account is AccountTuple account)
                    if (row.user is UserTuple user)
                        if (row.side != Side.Undefined)
                            if (!double.IsNaN(row._price))
                                return true;

            return false;
        }

        private bool _set<T>(ref T backing,
                             T value,
                             [System.Runtime.CompilerServices.CallerMemberName] string prop_name = "")
        {
            return _set(ref backing, value, EqualityComparer<T>.Default, prop_name);
        }

        private bool _set<T>(ref T backing,
                             T value,
                             System.Collections.Generic.IEqualityComparer<T>
                             comparer,
                             [System.Runtime.CompilerServices.CallerMemberName] string prop_name = "")
        {
            // After a real change, validity is refreshed and the cached data is dropped. An
            // assignment that changes nothing leaves both alone.
            if (Set(ref backing, value, comparer, prop_name))
            {
                _is_valid.refresh();
                _data = null;

                return true;
            }

            return false;
        }
    }
}
