/*
 * Provides a WPF control for picking securities from a list grouped by exchange, symbol and
 * contract type, with a search filter and tri-state group checkboxes. Each security in Securities
 * gets a SecurityItem view model through an ObservableAutoWrapper, and that wrapper feeds a
 * grouped SecurityCollectionView whose groups are served as SecurityCollectionViewGroup wrappers.
 * Selection is held in two places, SelectedSecurities and each item's is_selected, and the
 * handlers copy changes between them while _selected_securities_changing is set so neither side
 * echoes back. SearchText builds a predicate with SearchHelper, filters the view by display name,
 * removes non-matching securities from the selection and expands the groups.
 */
namespace pelvario.ui.spark
{
    using briribex.api;

    using pelvario.ui.shell;
    using pelvario.ui.utility;

    using System;
    using System.Collections.Generic;
    using System.Collections.Immutable;
    using System.Collections.ObjectModel;
    using System.Collections.Specialized;
    using System.ComponentModel;
    using System.Linq;
    using System.Text.RegularExpressions;
    using System.Windows;
    using System.Windows.Controls;
    using System.Windows.Data;

    internal partial class SecuritySelectorControl : Control
    {
        /// <summary>
        /// Points DefaultStyleKey at this type so WPF looks up the control's template in a theme
        /// style keyed by SecuritySelectorControl instead of inheriting Control's.
        /// </summary>
        static SecuritySelectorControl()
        {
            DefaultStyleKeyProperty.OverrideMetadata(
                typeof(SecuritySelectorControl),
                new FrameworkPropertyMetadata(
                    typeof(SecuritySelectorControl)));
        }

        /// <summary>
        /// Gives each instance its own empty collections; SetCurrentValue leaves any later binding
        /// or local value in charge. Securities is set first, so its change callback builds
        /// InternalSecurityItems while SelectedSecurities is still null, a case
        /// _create_security_item tolerates.
        /// </summary>
        public SecuritySelectorControl()
        {
            this.SetCurrentValue(
                SecuritiesProperty,
                new ObservableCollection<SecurityImmutable>());

            this.SetCurrentValue(
                SelectedSecuritiesProperty,
                new ObservableCollection<SecurityImmutable>());
        }

        /// <summary>
        /// Re-entrancy guard shared by the selection handlers: while true, a change made by one
        /// side of the SelectedSecurities/is_selected sync is not copied back by the other.
        /// </summary>
        private bool _selected_securities_changing;

        public SelectionMode SelectionMode
        {
            get
            {
                return (SelectionMode) this.GetValue(
                    SelectionModeProperty);
            }
            set
            {
                this.SetValue(SelectionModeProperty, value);
            }
        }
        public static readonly DependencyProperty SelectionModeProperty
            = DependencyProperty.Register(
                nameof(SelectionMode),
                typeof(SelectionMode),
                typeof(SecuritySelectorControl),
                new PropertyMetadata(
                    SelectionMode.Multiple));

        public ObservableCollection<SecurityImmutable> Securities
        {
            get
            {
                return this.GetValue(
                    SecuritiesProperty)
                    as ObservableCollection<SecurityImmutable>;
            }
            set
            {
                this.SetValue(SecuritiesProperty, value);
            }
        }
        /// <summary>
        /// Source list of securities; each new non-null collection replaces InternalSecurityItems
        /// through OnSecuritiesChanged.
        /// </summary>
        public static readonly DependencyProperty SecuritiesProperty
            = DependencyProperty.Register(
                "Securities",
                typeof(ObservableCollection<SecurityImmutable>),
                typeof(SecuritySelectorControl),
                new PropertyMetadata(
                    default(ObservableCollection<SecurityImmutable>),
                    OnSecuritiesChanged));

        /// <summary>
        /// Wraps the new collection in an ObservableAutoWrapper with _create_security_item as its
        /// factory and stores it as InternalSecurityItems, which in turn rebuilds the grouped view.
        /// Setting Securities to null leaves the previous items and view in place.
        /// </summary>
        private static void OnSecuritiesChanged(
            DependencyObject d,
            DependencyPropertyChangedEventArgs e)
        {
            var securities =
                e.NewValue
                as ObservableCollection<SecurityImmutable>;

            if(securities != null)
            {
                var ctrl = (SecuritySelectorControl) d;

                ctrl.InternalSecurityItems =
                    new ObservableAutoWrapper<SecurityItem, SecurityImmutable>(
                        securities,
                        ctrl._create_security_item);
            }
        }

        /// <summary>
        /// Factory for the wrapper: the item starts selected only if SelectedSecurities is non-null
        /// and contains the security, and its IsSelectedChanged is hooked so toggles reach
        /// SelectedSecurities; _internal_security_items_ViewDestroyed removes that hook.
        /// </summary>
        private SecurityItem _create_security_item(
            SecurityImmutable security)
        {
            var selected_securities = SelectedSecurities;

            var item = new SecurityItem(
                security,
                (selected_securities != null)
                && selected_securities.Contains(security));

            item.IsSelectedChanged += 
                _internal_security_item_IsSelectedChanged;

            return item;
        }

        public ObservableCollection<SecurityImmutable> SelectedSecurities
        {
            get
            {
                return this.GetValue(
                    SelectedSecuritiesProperty)
                    as ObservableCollection<SecurityImmutable>;
            }
            set
            {
                this.SetValue(SelectedSecuritiesProperty, value);
            }
        }
        public static readonly DependencyProperty SelectedSecuritiesProperty
            = DependencyProperty.Register(
                "SelectedSecurities",
                typeof(ObservableCollection<SecurityImmutable>),
                typeof(SecuritySelectorControl),
                new PropertyMetadata(
                    default(ObservableCollection<SecurityImmutable>),
                    OnSelectedSecuritiesChanged));

        /// <summary>
        /// Moves the CollectionChanged subscription from the old collection to the new one and
        /// re-syncs every item's is_selected to membership in the new collection. A null new value
        /// leaves item selections as they are and stops listening.
        /// </summary>
        private static void OnSelectedSecuritiesChanged(
            DependencyObject d,
            DependencyPropertyChangedEventArgs e)
        {
            var ctrl = (SecuritySelectorControl) d;

            var old_collection =
                e.OldValue
                as ObservableCollection<SecurityImmutable>;

            if(old_collection != null)
            {
                old_collection.CollectionChanged -=
                    ctrl.SelectedSecurities_CollectionChanged;
            }

            var new_collection =
                e.NewValue
                as ObservableCollection<SecurityImmutable>;
            
            if(new_collection != null)
            {
                // Setting is_selected raises IsSelectedChanged, whose handler would otherwise add
                // or remove the security in the very collection being read here.
                ctrl._selected_securities_changing = true;
                
                foreach(var si in ctrl.InternalSecurityItems)
                {
                    si.is_selected = new_collection.Contains(
                        si.security);
                }

                ctrl._selected_securities_changing = false;

                // From here on, edits to the new collection are mirrored onto the items.
                new_collection.CollectionChanged +=
                    ctrl.SelectedSecurities_CollectionChanged;
            }
        }

        /// <summary>
        /// Mirrors edits of SelectedSecurities onto the items. Add and Remove touch only the items
        /// matched by ApplyToFirst for each added or removed security. When the edit came from
        /// _internal_security_item_IsSelectedChanged the flag is already set and the items are left
        /// alone; otherwise the flag stops the resulting IsSelectedChanged from writing back into
        /// the collection while it is still raising this event.
        /// </summary>
        private void SelectedSecurities_CollectionChanged(
            object sender,
            NotifyCollectionChangedEventArgs e)
        {
            if(!_selected_securities_changing)
            {
                _selected_securities_changing = true;

                var sis = InternalSecurityItems;

                switch(e.Action)
                {
                    case NotifyCollectionChangedAction.Add:
                        foreach(SecurityImmutable s in e.NewItems)
                        {
                            sis.ApplyToFirst(
                                si => si.security.Equals(s),
                                si => si.is_selected = true);
                        }
                        break;
                    case NotifyCollectionChangedAction.Remove:
                        foreach(SecurityImmutable s in e.OldItems)
                        {
                            sis.ApplyToFirst(
                                si => si.security.Equals(s),
                                si => si.is_selected = false);
                        }
                        break;
                    // Reset carries no item lists, so this branch, also taken for Replace and
                    // Move, recomputes every item from the current collection; for a Replace it
                    // deselects the old security and selects the new one.
                    default:
                        var ss = SelectedSecurities;

                        foreach(var si in sis)
                        {
                            si.is_selected = ss.Contains(si.security);
                        }
                        break;
                }

                _selected_securities_changing = false;
            }
        }

        /// <summary>
        /// Item view models wrapping Securities; read-only from outside, assigned through the
        /// private setter by OnSecuritiesChanged.
        /// </summary>
        internal IEnumerable<SecurityItem> InternalSecurityItems
        {
            get
            {
                return this.GetValue(
                    InternalSecurityItemsProperty)
                    as IEnumerable<SecurityItem>;
            }
            private set
            {
                this.SetValue(
                    InternalSecurityItemsPropertyKey,
                    value);
            }
        }

        /// <summary>
        /// Defaults to an empty sequence rather than null so the foreach in
        /// OnSelectedSecuritiesChanged works before any items exist.
        /// </summary>
        private static readonly DependencyPropertyKey
            InternalSecurityItemsPropertyKey
                = DependencyProperty.RegisterReadOnly(
                    nameof(InternalSecurityItems),
                    typeof(IEnumerable<SecurityItem>),
                    typeof(SecuritySelectorControl),
                    new PropertyMetadata(
                        Enumerable.Empty<SecurityItem>(),
                        OnInternalSecurityItemsChanged));

        internal static readonly DependencyProperty
            InternalSecurityItemsProperty
                = InternalSecurityItemsPropertyKey.DependencyProperty;

        /// <summary>
        /// Moves the ViewDestroyed subscription to the new wrapper and builds a fresh grouped view
        /// source over it. The default empty sequence is not a wrapper, so it produces no view.
        /// </summary>
        private static void OnInternalSecurityItemsChanged(
            DependencyObject d,
            DependencyPropertyChangedEventArgs e)
        {
            var ctrl = (SecuritySelectorControl) d;

            var old_siw =
                e.OldValue
                as ObservableAutoWrapper<SecurityItem, SecurityImmutable>;

            if(old_siw != null)
            {
                old_siw.ViewDestroyed -=
                    ctrl._internal_security_items_ViewDestroyed;
            }

            var new_siw =
                e.NewValue
                as ObservableAutoWrapper<SecurityItem, SecurityImmutable>;

            if(new_siw != null)
            {
                new_siw.ViewDestroyed +=
                    ctrl._internal_security_items_ViewDestroyed;

                var cvs = new CollectionViewSource<SecurityCollectionView>(new_siw);

                // Three nested group levels, outermost first: display exchange, then symbol, then
                // contract type. The type level is the innermost, which
                // SecurityCollectionViewGroup detects by its ContractOneofCase name.
                cvs.GroupDescriptions.AddRange(
                    new string[] {
                        "display_exchange",
                        "symbol",
                        "type"
                        }
                    .Select(p => new PropertyGroupDescription(p)));

                ctrl.SecurityItemsViewSource = cvs;
            }
        }

        /// <summary>
        /// Handler for the wrapper's ViewDestroyed, which passes a SecurityItem; it undoes the
        /// subscription made in _create_security_item.
        /// </summary>
        private void _internal_security_items_ViewDestroyed(
            SecurityItem item)
        {
            item.IsSelectedChanged -= _internal_security_item_IsSelectedChanged;
        }

        /// <summary>
        /// Copies an item toggle into SelectedSecurities. Skipped while the flag is set, because
        /// then the toggle was itself caused by a change to SelectedSecurities; setting the flag
        /// here in turn keeps SelectedSecurities_CollectionChanged from reapplying the edit to the
        /// items.
        /// </summary>
        private void _internal_security_item_IsSelectedChanged(
            SecurityImmutable security,
            bool is_selected)
        {
            if(!_selected_securities_changing)
            {
                _selected_securities_changing = true;

                if(is_selected)
                {
                    SelectedSecurities.Add(security);
                }
                else
                {
                    SelectedSecurities.Remove(security);
                }

                _selected_securities_changing = false;
            }
        }

        internal CollectionViewSource<SecurityCollectionView> SecurityItemsViewSource
        {
            get
            {
                return this.GetValue(SecurityItemsViewSourceProperty)
                    as CollectionViewSource<SecurityCollectionView>;
            }
            set
            {
                this.SetValue(SecurityItemsViewSourcePropertyKey, value);
            }
        }

        /// <summary>
        /// Read-only property whose key stays private; its default is null until a view source is
        /// assigned, and no change callback is attached.
        /// </summary>
        private static readonly DependencyPropertyKey
            SecurityItemsViewSourcePropertyKey
                = DependencyProperty.RegisterReadOnly(
                    nameof(SecurityItemsViewSource),
                    typeof(CollectionViewSource<SecurityCollectionView>),
                    typeof(SecuritySelectorControl),
                    new PropertyMetadata(
                        default(PropertyChangedCallback)));

        internal static readonly DependencyProperty
            SecurityItemsViewSourceProperty
                = SecurityItemsViewSourcePropertyKey.DependencyProperty;

        public string SearchText
        {
            get
            {
                return this.GetValue(SearchTextProperty) as string;
            }
            set
            {
                this.SetValue(SearchTextProperty, value);
            }
        }
        public static readonly DependencyProperty SearchTextProperty
            = DependencyProperty.Register(
                "SearchText",
                typeof(string),
                typeof(SecuritySelectorControl),
                new PropertyMetadata(
                    default(string),
                    OnSearchTextChanged));

        /// <summary>
        /// Applies the search to the grouped view. Blank or whitespace-only text shows every item
        /// and returns before RaiseOnSearch, so groups keep their expansion. Otherwise the text is
        /// upper-cased, turned into a predicate by SearchHelper, used as the view filter on each
        /// item's display_name and applied to SelectedSecurities, and finally every group is
        /// expanded.
        /// </summary>
        private static void OnSearchTextChanged(
            DependencyObject d,
            DependencyPropertyChangedEventArgs e)
        {
            var ctrl = (SecuritySelectorControl) d;

            var cvs = ctrl.SecurityItemsViewSource;

            var search = e.NewValue as string;

            if(string.IsNullOrWhiteSpace(search))
            {
                cvs.View.Filter = item => true;

                return;
            }
            else
            {
                search = search.ToUpper();

                var filter = SearchHelper.get_filter(search);

                cvs.View.Filter = item => filter(((SecurityItem) item).display_name);

                // Uses s.ToString(), the same text SecurityItem.display_name exposes, so the
                // selection and the visible list are judged by one predicate.
                ctrl.SelectedSecurities.RemoveAll(
                    s => !filter(s.ToString()));
            }

            // Each SecurityCollectionViewGroup subscribes to OnSearch and sets its IsExpanded to
            // true.
            cvs.View.RaiseOnSearch();
        }

        /// <summary>
        /// ListCollectionView that reports filtering and grouping as supported, relays search
        /// events to its groups and serves SecurityCollectionViewGroup wrappers in place of the
        /// base groups.
        /// </summary>
        internal class SecurityCollectionView :
            ListCollectionView
        {
            public event Action OnSearch;

            public SecurityCollectionView(
                System.Collections.IList list)
                : base(list)
            {}

            public void RaiseOnSearch()
            {
                OnSearch?.Invoke();
            }

            public override bool CanFilter
            {
                get
                {
                    return true;
                }
            }

            public override bool CanGroup
            {
                get
                {
                    return true;
                }
            }

            /// <summary>
            /// Cache for Groups: the base collection that was wrapped, the auto-wrapper mapping
            /// each base group to a SecurityCollectionViewGroup, and the read-only view handed out.
            /// </summary>
            private ReadOnlyObservableCollection<object> _base_groups;
            private ReadOnlyObservableCollection<object> _groups_wrapper;
            private ObservableAutoWrapper<object, object> _groups;
            /// <summary>
            /// Builds the wrapper the first time the base returns a groups collection and returns
            /// the same instance afterwards. If the base returns null before anything was wrapped,
            /// both cached references are still null, ReferenceEquals holds and this getter returns
            /// null too.
            /// </summary>
            public override ReadOnlyObservableCollection<object> Groups
            {
                get
                {
                    var bg = base.Groups;

                    if(ReferenceEquals(bg, _base_groups))
                    {
                        return _groups_wrapper;
                    }
                    else if(_groups_wrapper != null)
                    {
                        throw new System.InvalidOperationException(
                            $"{nameof(SecurityCollectionView)} base.Groups" +
                            " changed after iniitialization.");
                    }
                    else
                    {
                        _base_groups = bg;

                        // Only top-level groups are wrapped here; each SecurityCollectionViewGroup
                        // wraps its own subgroups.
                        _groups =
                            new ObservableAutoWrapper<object, object>(
                                _base_groups,
                                obj => new SecurityCollectionViewGroup(
                                    (CollectionViewGroup) obj,
                                    this));

                        return _groups_wrapper =
                            new ReadOnlyObservableCollection<object>(_groups);
                    }
                }
            }
        }

        internal partial class SecurityCollectionViewGroup :
            CollectionViewGroup
        {
            /// <summary>
            /// _from is the base group whose Items are mirrored; _root is the view whose OnSearch
            /// expands this group.
            /// </summary>
            private readonly SecurityCollectionView _root;
            private readonly CollectionViewGroup _from;

            /// <summary>
            /// Copies the base group's name, mirrors its items and keeps listening for later
            /// changes, then computes the initial tri-state.
            /// </summary>
            public SecurityCollectionViewGroup(
                CollectionViewGroup from,
                SecurityCollectionView root)
                : base(from.Name)
            {
                _from = from;

                _root = root;

                _root.OnSearch += _root_OnSearch;

                // Groups above the lowest base level start expanded and lowest-level groups start
                // collapsed; a search later expands them all.
                _is_expanded = !_from.IsBottomLevel;

                foreach(var item in _from.Items)
                {
                    _add_item(item);
                }

                ((INotifyCollectionChanged) _from.Items).CollectionChanged +=
                    _from_items_CollectionChanged;

                // Judged by the group's name: only the contract-type level, the innermost
                // grouping, is named by a Security.ContractOneofCase value.
                IsBottomLevel = from.Name is Security.ContractOneofCase;

                // ProtectedItemCount backs the base ItemCount and is not updated by ProtectedItems
                // itself, so it is set by hand after each fill.
                ProtectedItemCount = ProtectedItems.Count;

                // Assigns the field directly so construction raises no PropertyChanged or
                // IsAllSelectedChanged.
                _is_all_selected = _get_is_all_selected();
            }

            private void _root_OnSearch()
            {
                IsExpanded = true;
            }

            /// <summary>
            /// Hooks a child so this group's tri-state follows it: subgroups are wrapped and report
            /// through IsAllSelectedChanged, and anything else is cast to SecurityItem and reports
            /// through IsSelectedChanged. Because subgroups are wrapped here, the wrapping recurses
            /// down to the leaves.
            /// </summary>
            private object _attach_item(object item)
            {
                if(item is CollectionViewGroup cvg)
                {
                    var new_group = new SecurityCollectionViewGroup(cvg, _root);

                    new_group.IsAllSelectedChanged += 
                        _cvg_IsAllSelectedChanged;

                    return new_group;
                }

                var security = (SecurityItem) item;

                security.IsSelectedChanged += _sec_IsSelectedChanged;

                return security;
            }

            private void _add_item(object item)
            {
                ProtectedItems.Add(_attach_item(item));
            }

            /// <summary>
            /// The base group's items changed: the wrapped items are detached and rebuilt from it,
            /// then the tri-state is refreshed.
            /// </summary>
            private void _from_items_CollectionChanged(object sender, NotifyCollectionChangedEventArgs e)
            {
                // Handlers come off before clearing so items no longer in this group stop
                // refreshing it.
                foreach(var item in ProtectedItems)
                {
                    if(item is SecurityItem si) si.IsSelectedChanged -= _sec_IsSelectedChanged;
                    else if(item is SecurityCollectionViewGroup g) g.IsAllSelectedChanged -= _cvg_IsAllSelectedChanged;
                }

                ProtectedItems.Clear();

                foreach(var item in _from.Items)
                {
                    _add_item(item);
                }

                ProtectedItemCount = ProtectedItems.Count;

                _refresh_is_all_selected();
            }

            /// <summary>
            /// True while IsAllSelected pushes a value down to the children, so their individual
            /// change events do not trigger a recount per child; the setter publishes the final
            /// state once.
            /// </summary>
            private bool _suspended = false;

            private void _cvg_IsAllSelectedChanged()
            {
                if(!_suspended)
                {
                    _refresh_is_all_selected();
                }
            }

            private void _sec_IsSelectedChanged(
                SecurityImmutable security,
                bool is_selected)
            {
                if(!_suspended)
                {
                    _refresh_is_all_selected();
                }
            }

            /// <summary>
            /// Recomputes the tri-state and, only if it differs, raises PropertyChanged for
            /// bindings and IsAllSelectedChanged for the parent group, so a change ripples up one
            /// level at a time.
            /// </summary>
            private void _refresh_is_all_selected()
            {
                var is_all_selected = _get_is_all_selected();

                if(_is_all_selected != is_all_selected)
                {
                    _is_all_selected = is_all_selected;

                    OnPropertyChanged(
                        new PropertyChangedEventArgs(
                            nameof(IsAllSelected)));

                    IsAllSelectedChanged?.Invoke();
                }
            }

            /// <summary>
            /// An empty group counts as false. Leaf groups are recognised by their first child and
            /// then treated as all SecurityItem: all selected gives true, some gives null, none
            /// gives false; for example two of three selected gives null.
            /// </summary>
            private bool? _get_is_all_selected()
            {
                if(ProtectedItemCount == 0)
                {
                    return false;
                }
                else if(ProtectedItems[0] is SecurityItem)
                {
                    var items = ProtectedItems
                        .Cast<SecurityItem>()
                        .ToList();

                    if(items.All(si => si.is_selected))
                    {
                        return true;
                    }
                    else if(items.Any(si => si.is_selected))
                    {
                        return null;
                    }
                    else
                    {
                        return false;
                    }
                }
                else
                {
                    // Subgroups give true only if every child is true and false only if every
                    // child is false; any indeterminate child, or a mix such as true and false,
                    // falls through to null.
                    var items = ProtectedItems
                        .Cast<SecurityCollectionViewGroup>()
                        .ToList();

                    if(items.All(i => i.IsAllSelected.HasValue))
                    {
                        if(items.All(i => i.IsAllSelected.Value))
                        {
                            return true;
                        }
                        else if(items.All(i => !i.IsAllSelected.Value))
                        {
                            return false;
                        }
                    }
                }

                return null;
            }

            private bool? _is_all_selected;
            public bool? IsAllSelected
            {
                get
                {
                    return _is_all_selected;
                }
                // Null (the indeterminate state) and empty groups are ignored. Otherwise the value
                // is pushed to every child, recursively for subgroups; selecting items raises
                // their IsSelectedChanged, which also updates the control's SelectedSecurities.
                // Events are raised once at the end, and a parent that is pushing the same value
                // ignores them because it is suspended too.
                set
                {
                    if(ProtectedItemCount > 0 && value.HasValue)
                    {
                        _suspended = true;

                        if(ProtectedItems[0] is SecurityItem)
                        {
                            foreach(var si in ProtectedItems.Cast<SecurityItem>())
                            {
                                si.is_selected = value.Value;
                            }
                        }
                        else
                        {
                            foreach(var cvg in ProtectedItems.Cast<SecurityCollectionViewGroup>())
                            {
                                cvg.IsAllSelected = value;
                            }
                        }

                        _is_all_selected = value;

                        OnPropertyChanged(
                            new PropertyChangedEventArgs(
                                nameof(IsAllSelected)));

                        IsAllSelectedChanged?.Invoke();

                        _suspended = false;
                    }
                }
            }

            public event Action IsAllSelectedChanged;

            private bool _is_expanded = true;
            /// <summary>
            /// Expansion state, set to true by every search; raises PropertyChanged only on a real
            /// change.
            /// </summary>
            public bool IsExpanded
            {
                get => _is_expanded;
                set
                {
                    if(_is_expanded != value)
                    {
                        _is_expanded = value;

                        OnPropertyChanged(
                            new PropertyChangedEventArgs(
                                nameof(IsExpanded)));
                    }
                }
            }

            /// <summary>
            /// Returns the name-based value set in the constructor.
            /// </summary>
            public override bool IsBottomLevel { get; }

            public override int GetHashCode()
            {
                // Hashes by group name alone.
                return Name.GetHashCode();
            }
        }

        /// <summary>
        /// View model for one security: exposes the values the view groups and filters on
        /// (display_exchange, symbol, type, display_name) and a selection flag with two change
        /// events.
        /// </summary>
        internal class SecurityItem :
            ViewModelBase,
            ISelectable
        {
            public SecurityItem(
                SecurityImmutable security,
                bool is_selected)
            {
                this.security = security;
                _is_selected = is_selected;
            }

            public SecurityImmutable security { get; private set; }

            public Venue exchange => security.Exchange;

            public Security.ContractOneofCase type => security.ContractCase;

            public string symbol => security.ForceSymbol();

            public string display_name => security.ToString();

            public string display_exchange => security.DisplayExchange();

            private bool _is_selected;
            /// <summary>
            /// Notifies only on a real change, in a fixed order: IsSelectedChanged first, so the
            /// control's SelectedSecurities and the parent group's tri-state are updated before
            /// ISelectable listeners and the property binding see the new value.
            /// </summary>
            public bool is_selected
            {
                get
                {
                    return _is_selected;
                }
                set
                {
                    if(_is_selected != value)
                    {
                        _is_selected = value;

                        IsSelectedChanged?.Invoke(security, value);

                        _is_selected_changed?.Invoke(value);

                        RaisePropertyChanged(nameof(is_selected));
                    }
                }
            }
            public event Action<SecurityImmutable, bool> IsSelectedChanged;

            private event Action<bool> _is_selected_changed;
            /// <summary>
            /// Explicit ISelectable event backed by the private _is_selected_changed, so it is
            /// reachable only through the interface.
            /// </summary>
            event Action<bool> ISelectable.is_selected_changed
            {
                add
                {
                    _is_selected_changed += value;
                }
                remove
                {
                    _is_selected_changed -= value;
                }
            }

            /// <summary>
            /// Hash follows the security's Id.
            /// </summary>
            public override int GetHashCode()
            {
                return security.Id.GetHashCode();
            }
        }

        private static class SearchHelper
        {
            /// <summary>
            /// Builds the predicate used on display names. The search is reduced to upper-case
            /// letters, digits, plus and minus, then split into structured parts; if none is found
            /// the predicate is a plain substring test of the reduced text, otherwise every part
            /// must be found by matches. Example: "es z24" becomes "ESZ24", which yields one
            /// QtySymExp part with sym "ES", exp "Z24" and an empty qty.
            /// </summary>
            public static Predicate<string> get_filter(string search)
            {
                search = Regex.Replace(search.ToUpper(), @"[^A-Z0-9\+\-]", string.Empty);

                var search_parts = get_parts(search);

                // Checks all three part lists; text such as "12" has no two-letter run and no
                // letter followed by two digits, so it falls back to Contains.
                if (!search_parts.SelectMany(kv => kv.Value).Any())
                {
                    return dn => dn.Contains(search);
                }

                return dn => matches(search_parts, dn);
            }

            /// <summary>
            /// Keys of the parts dictionary; the three levels are extracted and matched in this
            /// order.
            /// </summary>
            private enum Pattern
                : int
            {
                QtySymExp = 0,
                Sym = 1,
                Exp = 2,
            }

            private static class Patterns
            {
                /// <summary>
                /// An optional quantity prefix, a two-letter symbol, one optional separator
                /// character and an expiry of one letter and two digits.
                /// </summary>
                public const string QtySymExp = @"(?<qty>[\+-\-]?[1-9]*)?(?<sym>[A-Z]{2}).?(?<exp>[A-Z]{1}[0-9]{2})";

                public const string Sym = @"(?<sym>[A-Z]{2})";

                public const string Exp = @"(?<exp>[A-Z]{1}[0-9]{2})";
            }

            private static class Keys
            {
                public const string Sym = "sym";

                public const string Exp = "exp";

                public const string Qty = "qty";
            }

            /// <summary>
            /// Extracts parts level by level on the same string: text is passed by ref, so each
            /// pattern only sees what the earlier, more specific patterns left behind, and a symbol
            /// inside a full QtySymExp match is not counted again as a bare Sym part.
            /// </summary>
            private static Dictionary<Pattern, List<(string sym, string exp, string qty)>> get_parts(
                string text)
            {
                return new Dictionary<Pattern, List<(string, string, string)>>
                {
                    [Pattern.QtySymExp] =
                        get_parts(ref text, Patterns.QtySymExp, get_part_qty_sym_exp),
                    [Pattern.Sym] =
                        get_parts(ref text, Patterns.Sym, get_part_sym),
                    [Pattern.Exp] =
                        get_parts(ref text, Patterns.Exp, get_part_exp)
                };
            }

            /// <summary>
            /// Collects every match of the pattern and cuts each one out of text, returning the
            /// parts in match order.
            /// </summary>
            private static List<(string sym, string exp, string qty)> get_parts(
                ref string text,
                string pattern,
                Func<Match, (string sym, string exp, string qty)> factory)
            {
                var m = Regex.Match(text, pattern);

                var parts = new List<(string sym, string exp, string qty)>();

                var removed = 0;

                while (m.Success)
                {
                    parts.Add(factory(m));

                    // NextMatch keeps scanning the original input, so indices are shifted by the
                    // length already removed. With the Sym pattern on "ABCDEF": "AB" at 0 leaves
                    // "CDEF" (removed 2), "CD" at index 2 is cut at 2-2=0, and "EF" at 4 is cut at
                    // 4-4=0, leaving an empty text.
                    text = text.Remove(m.Index - removed, m.Length);

                    removed += m.Length;

                    m = m.NextMatch();
                }

                return parts;
            }

            /// <summary>
            /// Group values are never null, so a missing quantity gives an empty string, which
            /// matches_qty treats as a wildcard.
            /// </summary>
            private static (string sym, string exp, string qty) get_part_qty_sym_exp(
                Match m)
            {
                return (
                    m.Groups["sym"].Value,
                    m.Groups["exp"].Value,
                    m.Groups["qty"].Value);
            }

            /// <summary>
            /// Bare symbol and expiry parts leave the other fields null; only the comparison used
            /// at their own level reads them.
            /// </summary>
            private static (string sym, string exp, string qty) get_part_sym(
                Match m)
            {
                return (
                    m.Groups["sym"].Value,
                    null,
                    null);
            }

            private static (string sym, string exp, string qty) get_part_exp(
                Match m)
            {
                return (
                    null,
                    m.Groups["exp"].Value,
                    null);
            }

            /// <summary>
            /// A display name matches when all three levels match, tried in the same order as
            /// extraction and on the same shrinking copy of dn, so a symbol already consumed by a
            /// QtySymExp match cannot also satisfy a bare Sym part.
            /// </summary>
            private static bool matches(
                Dictionary<Pattern, List<(string sym, string exp, string qty)>> search_parts,
                string dn)
            {
                if (!matches(
                        ref dn,
                        Patterns.QtySymExp,
                        search_parts[Pattern.QtySymExp],
                        (p, m) => matches_sym(p, m) && matches_exp(p, m) && matches_qty(p, m)))
                {
                    return false;
                }
                else if (!matches(
                        ref dn,
                        Patterns.Sym,
                        search_parts[Pattern.Sym],
                        (p, m) => matches_sym(p, m)))
                {
                    return false;
                }
                else
                {
                    return matches(
                        ref dn,
                        Patterns.Exp,
                        search_parts[Pattern.Exp],
                        (p, m) => matches_exp(p, m));
                }
            }

            /// <summary>
            /// Pairs the search parts with the display name's matches in order: the first part must
            /// satisfy the first match, the second the next remaining match, and so on, each
            /// consumed match being cut from dn with the same offset bookkeeping as get_parts. It
            /// fails once dn runs out of matches; an empty part list matches, and extra matches in
            /// dn are ignored.
            /// </summary>
            private static bool matches(
                ref string dn,
                string pattern,
                List<(string sym, string exp, string qty)> parts,
                Func<(string sym, string exp, string qty), Match, bool> matches)
            {
                var removed = 0;

                var m = Regex.Match(dn, pattern);

                foreach (var p in parts)
                {
                    if (m.Success && matches(p, m))
                    {
                        dn = dn.Remove(m.Index - removed, m.Length);

                        removed += m.Length;

                        m = m.NextMatch();
                    }
                    else
                    {
                        return false;
                    }
                }

                return true;
            }

            private static bool matches_sym(
                (string sym, string exp, string qty) p,
                Match m)
            {
                return m.Groups[Keys.Sym].Value == p.sym;
            }

            private static bool matches_exp(
                (string sym, string exp, string qty) p,
                Match m)
            {
                return m.Groups[Keys.Exp].Value == p.exp;
            }

            /// <summary>
            /// Compares the quantity captured from the display name with the searched one.
            /// </summary>
            private static bool matches_qty(
                (string sym, string exp, string qty) p,
                Match m)
            {
                if (p.qty == string.Empty)
                {
                    // Wildcard
                    return true;
                }

                var qty = m.Groups[Keys.Qty].Value;

                if (string.IsNullOrEmpty(p.qty))
                {
                    return Regex.IsMatch(qty, @"\+?1?");
                }
                else if (p.qty == "-")
                {
                    // A bare minus accepts any display quantity containing a minus sign, since the
                    // pattern is not anchored.
                    return Regex.IsMatch(qty, @"\-1?");
                }

                // Any other quantity must equal the captured text exactly, so "2" does not match
                // "+2".
                return p.qty == qty;
            }
        }
    }
}
