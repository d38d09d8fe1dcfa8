/*
 * Backs the ladder settings window: LadderSettingsVM mirrors a LadderSettings proto as column,
 * break-line, panel-visibility, favorite-algo, size-preset and order-default view models. load
 * pushes a stored proto into these children, and get_result clones that proto and overwrites it
 * from them, so fields it does not touch survive. Changes in any child, in this object or in the
 * mini order book all call one DeferrableActionWrapper whose action raises result_changed, and
 * each IObservable subscriber then receives a fresh get_result. A stored default account and algo
 * stay pending until the account and algo definition streams deliver a match.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows;
using System.Windows.Input;
using pelvario.ui.shell;
using pelvario.ui;
using pelvario.collections;
using pelvario.ui.spark;
using pelvario.ui.utility;
using pelvario.utils;
using System.Linq;
using briribex;
using briribex.api;
using briribex.collections;
using briribex.api.orderman;
using briribex.shell.orderbook;
using System.Windows.Media;
using System.Windows.Controls;
using pelvario.ui.utility.text;
using pelvario.ui.controls.color_picker;
using briribex.proto;
using pelvario.ui.controls;
using briribex.utils;
using briribex.persist.algo;
using System.Collections.ObjectModel;
using System.Collections.Specialized;
using System.Reactive.Linq;
using NLog;
using System.Collections.Immutable;
using System.Reactive.Disposables;

namespace pelvario.spark {

    /// <summary>
    /// Implements the window settings, value factory and observable contracts over one
    /// LadderSettings value; the value factory's create and load_from just forward to get_result
    /// and load, so all three contracts read and write the same state.
    /// </summary>
    class LadderSettingsVM: DisposableViewModelBase, IWindowSettingsVM<LadderSettings>, IValueFactory<LadderSettings>, IObservable<LadderSettings> {
        
        /// <summary>
        /// Raised only by the action held in _update, never directly; its handlers include the ones
        /// added in Subscribe, each of which rebuilds the whole settings proto on every raise.
        /// </summary>
        public event Action result_changed;

        /// <summary>
        /// Source of the enabled algo data, the account stream and the algo definition stream that
        /// the constructor subscribes to.
        /// </summary>
        readonly OrdersModel                _model;

        public LadderSettingsVM(OrdersModel model, SecurityImmutable security) {
            // Accounts are keyed by AccountTuple.nullable_key_fn, which lets
            // _try_select_desired_account look up a stored account id with TryGetValue; the
            // collection is brought in line with each account map the model publishes.
            _accounts                   = new ObservableKeyedCollection<
                                                Nullable<AccountTuple>,
                                                uint
                                            >(AccountTuple.nullable_key_fn);
            
            // Algo definitions are keyed by AlgoKey, the key _try_select_desired_algo derives from
            // a stored AlgoID; the same collection is handed to FavoriteAlgosVM, so favorites pick
            // from exactly these definitions.
            _algo_definitions           = new ObservableKeyedCollection<
                                                AlgoDefinitionVM, 
                                                AlgoKey
                                            >(d => d.key);

            _model                      = model;
            // A synthetic contract changes how algos are built (spreader format plus the leg
            // count), and column_items then leaves out the volume, last and PIQ columns.
            is_synthetic                = security.ContractCase == 
                                                    Security.ContractOneofCase.Synthetic;
            _orders                     = new OrdersColumnSettingsVM();
            _bid                        = new LadderColumnSettingsVM("Bid");
            _price                      = new LadderColumnSettingsVM("Price");
            _ask                        = new LadderColumnSettingsVM("Ask");
            // Only Last, PIQ and the volume column's general settings are built with
            // can_toggle_show true; the other columns keep the default false.
            _last                       = new LadderColumnSettingsVM(
                                                "Last",
                                                "LastColumnTemplateKey",
                                                can_toggle_show :   true
                                            );
            _piq                        = new LadderColumnSettingsVM(
                                                "PIQ",
                                                can_toggle_show :   true
                                            );
            _volume                     = new VolumeColumnVM();
            _bid_mkt_line               = new LadderMarketBreakLineVM("Bid");
            _ask_mkt_line               = new LadderMarketBreakLineVM("Ask");
            _mid_mkt_line               = new LadderMarketBreakLineVM("Mid");

            // The session low and high lines sit at column 2 with a span of 1, instead of the 0
            // and 5 defaults the bid, ask and mid lines use; among the three session items only
            // the low line has show_session_range true, while bid, ask and mid get it from the
            // default true.
            _session_low_mkt_line       = new LadderMarketBreakLineVM(
                                                "Session Low", 
                                                2, 
                                                1, 
                                                show_session_range  : true
                                            );
            _session_high_mkt_line      = new LadderMarketBreakLineVM(
                                                "Session High", 
                                                2, 
                                                1, 
                                                show_session_range  : false
                                            );
            _session_range_fill         = new LadderMarketBreakLineVM(
                                                "Session Range", 
                                                column_index        : 0, 
                                                column_span         : 0, 
                                                show_session_range  : false
                                            );

            // Each visibility item starts shown; load later overwrites each one from its own
            // LadderSettings flag.
            _zoom_slider_visbility      = new OrderEntryPanelItemVisibilityVM("Zoom Slider");
            _day_visibility             = new OrderEntryPanelItemVisibilityVM("Day Change");
            _high_visibility            = new OrderEntryPanelItemVisibilityVM("High");
            _low_visibility             = new OrderEntryPanelItemVisibilityVM("Low");
            _open_visibility            = new OrderEntryPanelItemVisibilityVM("Open");
            _settle_visibility          = new OrderEntryPanelItemVisibilityVM("Settle");
            _volume_visibility          = new OrderEntryPanelItemVisibilityVM("Volume");
            _account_visibility         = new OrderEntryPanelItemVisibilityVM("Account");
            _tif_visibility             = new OrderEntryPanelItemVisibilityVM("Time In Force");
            _order_type_visibility      = new OrderEntryPanelItemVisibilityVM("Order Type");
            _account_position_visibility= new OrderEntryPanelItemVisibilityVM("Account Position");
            _day_position_visibility    = new OrderEntryPanelItemVisibilityVM("Day Position");
            _raw_day_position_visibility= new OrderEntryPanelItemVisibilityVM("Raw Day Position");
            _size_preset_visibility     = new OrderEntryPanelItemVisibilityVM("Size Presets");
            _auto_clear_visibility      = new OrderEntryPanelItemVisibilityVM("Auto Clear");
            _clear_visibility           = new OrderEntryPanelItemVisibilityVM("Clear");
            _cancel_buys_visibility     = new OrderEntryPanelItemVisibilityVM("Cancel Buys");
            _cancel_sells_visibility    = new OrderEntryPanelItemVisibilityVM("Cancel Sells");
            _cancel_all_visibility      = new OrderEntryPanelItemVisibilityVM("Cancel All");
            _status_message_visibility  = new OrderEntryPanelItemVisibilityVM("Status Message");
            size_display                = new MarketSizeDisplayVM();
            // The mini order book settings take the hard column flags from
            // OrderBookGridSettingsManager; their changes reach result_changed through mini_ob's
            // own result_changed event, not through PropertyChanged.
            mini_ob                     = new SimpleGridSettingsVM(
                                                OrderBookGridSettingsManager.hard_column_flags, 
                                                null
                                            );
            // Built after _algo_definitions is filled in above, because each favorite slot selects
            // from that collection.
            favorite_algos_vm           = new FavoriteAlgosVM(_algo_definitions);
            // Presets added through the editable collection come from the parameterless
            // _create_size_preset_vm, so they start at 0.
            size_presets                = new ObservableEditableCollection<IMutableValueWrapperVM<long>>
                                                (
                                                    _create_size_preset_vm,
                                                    auto_add    : false
                                                );

            // Size presets are not in _observable_components; a list change is routed by raising
            // size_presets_text on this object, which is itself listed there. Adding a preset
            // therefore runs CollectionChanged, then PropertyChanged on this, then
            // _update.execute, then result_changed.
            size_presets.CollectionChanged   += (s, e) => {
                RaisePropertyChanged(nameof(size_presets_text));
            };

            // default_account and default_algo use user_backing, whose setter_called flag lets
            // late-arriving accounts and algos tell a pick made through the setter apart from an
            // untouched value; the others are plain backed properties.
            _badge_style                = backing("badge_style", LadderSettings.BadgeStyle.Normal);
            _badge_style.Changed        += _badge_style_Changed;
            _alternate_order_size       = backing("alternate_order_size", 0L);
            _default_account            = user_backing("default_account", (Nullable<AccountTuple>) null);
            _default_algo               = user_backing("default_algo", (AlgoDefinitionVM) null);
            _max_clip                   = backing("max_clip", 0L);

            // Row height is derived from a full get_result, so it reflects every column's font; it
            // is recomputed only on explicit refresh calls, which the font handlers below and
            // _badge_style_Changed make.
            _row_height                 = backing("row_height", () => {
                                                return LadderRender.measure_row_height(get_result());
                                            });

            // Font size changes of the orders, bid, price, ask, last and PIQ columns refresh the
            // row height; the volume column's general font is not wired here.
            _bid.font_size_changed      += (old, @new) => _row_height.refresh();
            _price.font_size_changed    += (old, @new) => _row_height.refresh();
            _ask.font_size_changed      += (old, @new) => _row_height.refresh();
            _last.font_size_changed     += (old, @new) => _row_height.refresh();
            _piq.font_size_changed      += (old, @new) => _row_height.refresh();
            _orders.font_size_changed   += (old, @new) => _row_height.refresh();
            // The accounts view sorts with the default AccountTuple comparer lifted to nullable
            // values and wrapped for the non-generic CustomSort slot.
            accounts_view               = new ListCollectionView<Nullable<AccountTuple>>(_accounts) {
                                                CustomSort  = briribex.utils.CompareUtils.to_non_generic(
                                                    pelvario.utils.CompareUtils.to_nullable(Comparer<AccountTuple>.Default)
                                                )
                                            };

            // Every change notification ends in _update.execute; defer_updates hands out this
            // wrapper's deferral, which load holds for its whole body.
            _update                     = new DeferrableActionWrapper(() => result_changed?.Invoke());

            mini_ob.result_changed      += _update.execute;
            
            // Subscribes to every item of _observable_components, this object included, so any
            // PropertyChanged from them runs _update.execute; the matching unsubscribe is in the
            // cleanup action added to hooks.
            foreach(var c in _observable_components) {
                c.PropertyChanged += _on_component_property_changed;
            }

            // Adding, removing or reordering favorites changes items and runs an update; edits
            // inside a slot are covered by the per-item hooks set up below.
            favorite_algos_vm.items.CollectionChanged += _on_favorite_items_changed;

            // Initial definitions come from the enabled algo data for this security; later changes
            // arrive through _model.algo_model.definitions below and are merged by
            // update_persisted_definitions.
            _algo_definitions
                .AddRange(_model.factory.enabled_algo_orders_data(security)
                                        .Values
                                        .Select(data => {
                                            // Synthetic contracts get spreader-format definitions
                                            // told the number of legs, others get exchange format,
                                            // and all are created with full editing permissions.
                                            // The definitions subscription below repeats the same
                                            // construction, so both paths produce like items.
                                            var result = AlgoDefinitionVM.create(
                                                            _model,
                                                            data,
                                                            is_synthetic ?
                                                                AlgoFormats.Spreader :
                                                                AlgoFormats.Exchange,
                                                            AlgoEditingPermissions.All
                                                        );
                                            if (is_synthetic) {
                                                result.set_legs_number(security.Synthetic.Legs.Count());
                                            }
                                            return result;
                                        }));

            // Everything the constructor connects is collected in one CompositeDisposable stored
            // in _dispose: the account stream, the per-item favorite hooks, the definition stream
            // and a cleanup action.
            var hooks = new CompositeDisposable(
                _model.factory
                        .subscribe_accounts()
                        .OnDispatcher()
                        .Subscribe(acc_map => {
                            // Each published map of account keys to names becomes the keyed
                            // collection's contents, then a pending default account from load is
                            // tried again, since it may only now be present.
                            _accounts.SyncWithDictionary(
                                MappedDictionary.create(
                                    acc_map,
                                    (key, name) => (Nullable<AccountTuple>) new AccountTuple(key, name)
                                )
                            );

                            _try_select_desired_account();
                        }),
                
                favorite_algos_vm.items.connect_item_hooks(
                    item => {
                        // Each favorite slot's PropertyChanged triggers an update while the slot
                        // is in the collection, and the returned disposable detaches it. At this
                        // point items holds only the shared add-button placeholder, since
                        // _raw_items starts empty.
                        item.PropertyChanged += _on_component_property_changed;
                        return Disposable.Create(() => {
                            item.PropertyChanged -= _on_component_property_changed;
                        });
                    },
                    connect_existing_items  : false
                ),

                _model.algo_model.definitions
                                    .OnDispatcher()
                                    .Subscribe(update => {
                                        // Merges the definition update into _algo_definitions with
                                        // the same factory as above, then retries a pending
                                        // default algo, which may have been waiting for this
                                        // definition.
                                        AlgoCollectionHelper.update_persisted_definitions(
                                            _algo_definitions,
                                            update,
                                            data => {
                                                var result = AlgoDefinitionVM.create(
                                                        _model,
                                                        data,
                                                        is_synthetic ?
                                                            AlgoFormats.Spreader :
                                                            AlgoFormats.Exchange,
                                                        AlgoEditingPermissions.All
                                                    );
                                                if (is_synthetic) {
                                                    result.set_legs_number(security.Synthetic.Legs.Count());
                                                }
                                                return result;
                                            }
                                        );

                                        _try_select_desired_algo();
                                    })
            );

            // Detaches the handlers the constructor added by hand and disposes the two child view
            // models created here; it runs when hooks is disposed.
            hooks.Add(() => {
                mini_ob.result_changed      -= _update.execute;
                mini_ob.Dispose();
                favorite_algos_vm.items.CollectionChanged -= _on_favorite_items_changed;
                favorite_algos_vm.Dispose();
                foreach(var c in _observable_components) {
                    c.PropertyChanged -= _on_component_property_changed;
                }
            });

            _dispose                    = hooks;
        }

        /// <summary>
        /// Shared PropertyChanged handler for every component, favorite slot and this object; the
        /// property name is ignored, so any change at all counts.
        /// </summary>
        void _on_component_property_changed(object sender, PropertyChangedEventArgs e) {
            _update.execute();
        }

        void _on_favorite_items_changed(object sender, NotifyCollectionChangedEventArgs e) {
            _update.execute();
        }

        /// <summary>
        /// Swaps the orders font only when it sits at the paired size: Alternate turns 10.0 into
        /// 7.0 and Normal turns 7.0 back into 10.0, while any other size, such as 11.0, is left as
        /// set. The exact comparison matches sizes stored as these same literals.
        /// </summary>
        void _badge_style_Changed(LadderSettings.BadgeStyle oldval, LadderSettings.BadgeStyle newval) {

            if((newval == LadderSettings.BadgeStyle.Alternate) &&
               (_orders.font_size == 10.0)) {

                _orders.font_size = 7.0;
            }
            else if((newval == LadderSettings.BadgeStyle.Normal) &&
                    (_orders.font_size == 7.0)) {

                _orders.font_size = 10.0;
            }
            
            // Runs even when the font is untouched, so the row height is remeasured from a
            // get_result carrying the new badge style; a font swap above has already refreshed it
            // once through font_size_changed.
            _row_height.refresh();
        }

        readonly Property<LadderSettings.BadgeStyle>    _badge_style;
        
        public LadderSettings.BadgeStyle    badge_style { 
            get { return _badge_style.Value; }
            set {
                _badge_style.Value = value;
            }
        }

        readonly Property<long>             _alternate_order_size;

        public long                         alternate_order_size {
            get { return _alternate_order_size.Value; }
            set {
                _alternate_order_size.Value = value;
            }
        }

        public MarketSizeDisplayVM          size_display { get; }
        public SimpleGridSettingsVM         mini_ob { get; }

        /// <summary>
        /// Stored as net_change in the proto, both in load and in get_result.
        /// </summary>
        LadderSettings.NetChangeTerms        _price_format;

        public LadderSettings.NetChangeTerms   price_format {
            get { return _price_format; }
            set { Set                           (ref _price_format, value); }
        }

        LadderSettings.PriceDisplayFormat        _price_display_format;

        public LadderSettings.PriceDisplayFormat   price_display_format {
            get { return _price_display_format; }
            set { Set                           (ref _price_display_format, value); }
        }

        /// <summary>
        /// Offers every value of the enum to the picker, as EnumHelper returns them.
        /// </summary>
        public IEnumerable<LadderSettings.NetChangeTerms>  price_format_options {
            get {

                return EnumHelper.get_values<LadderSettings.NetChangeTerms>();
            }
        }

        public IEnumerable<LadderSettings.PriceDisplayFormat>  price_display_format_options {
            get {

                return EnumHelper.get_values<LadderSettings.PriceDisplayFormat>();
            }
        }

        TimeInForce                         _default_time_in_force;

        public TimeInForce                  default_time_in_force {
            get { return _default_time_in_force; }
            set { Set                           (ref _default_time_in_force, value); }
        }

        /// <summary>
        /// TimeInForce.Undefined is left out of the picker, so it cannot be chosen there, though
        /// load can still set it from stored settings.
        /// </summary>
        public IEnumerable<TimeInForce>     time_in_force_options {
            get { return EnumHelper.get_values_except(TimeInForce.Undefined); }
        }

        /// <summary>
        /// The setter_called flag checked in _try_select_desired_account separates a pick made
        /// through this setter from values written with bypass_setter.
        /// </summary>
        readonly UserProperty<Nullable<AccountTuple>>   _default_account;

        public Nullable<AccountTuple> default_account {
            get { return _default_account.Value; }
            set {
                _default_account.Value = value;
            }
        }

        public ICollectionView<Nullable<AccountTuple>>  accounts_view    { get; }

        readonly ObservableKeyedCollection<Nullable<AccountTuple>, uint>    _accounts;
        
        readonly UserProperty<AlgoDefinitionVM>         _default_algo;

        public AlgoDefinitionVM default_algo {
            get { return _default_algo.Value; }
            set {
                _default_algo.Value = value;
            }
        }

        /// <summary>
        /// Account id from the last load that has not yet been found in _accounts; cleared once
        /// applied.
        /// </summary>
        Nullable<uint>                  _desired_account;

        /// <summary>
        /// Applies the pending account only when one is pending, its key is in _accounts, and
        /// either no pick came through the public setter or bypass_setter is true. Example: load
        /// stores id 7 before accounts arrive, the lookup fails and 7 stays pending; when a later
        /// map holds 7 and nobody picked, it is applied and cleared. If a pick was made first, 7
        /// stays pending and is not applied.
        /// </summary>
        void _try_select_desired_account(bool bypass_setter = false) {

            Nullable<AccountTuple> acc;

            if( _desired_account.HasValue && 
                (!_default_account.setter_called ||
                bypass_setter) &&
                _accounts.TryGetValue(_desired_account.Value, out acc)) {

                    // Cleared before writing, so a match is applied only once.
                    _desired_account                    = null;
                    _default_account.bypass_setter(acc);
            }
        }

        /// <summary>
        /// Algo id from the last load not yet matched to a definition; get_result still writes it
        /// back while no default algo is chosen.
        /// </summary>
        Nullable<AlgoID>                _desired_algo;
        
        /// <summary>
        /// Same rule as the account case, with the stored AlgoID turned into the definitions'
        /// AlgoKey for the lookup.
        /// </summary>
        void _try_select_desired_algo(bool bypass_setter = false) {

            AlgoDefinitionVM algo;

            if( _desired_algo.HasValue &&
                (!_default_algo.setter_called ||
                bypass_setter) &&
                _algo_definitions.TryGetValue(
                                        AlgoID.to_algo_key(_desired_algo.Value), 
                            out algo)) {

                _desired_algo                       = null;
                _default_algo.bypass_setter(algo);
            }
        }

        /// <summary>
        /// Read-only view of the keyed definitions; favorites and the default-algo picker draw from
        /// the same items.
        /// </summary>
        public IReadOnlyObservableCollection<AlgoDefinitionVM>    algo_definitions {
            get { return _algo_definitions; }
        }

        readonly ObservableKeyedCollection<AlgoDefinitionVM, AlgoKey>    _algo_definitions;

        bool                                _auto_clear;

        public bool                         auto_clear {
            get { return _auto_clear; }
            set { Set                       (ref _auto_clear, value); }
        }

        double                              _order_entry_panel_width;

        public double                       order_entry_panel_width {
            get { return _order_entry_panel_width; }
            set { Set                       (ref _order_entry_panel_width, value); }
        }

        double                              _zoom_factor;

        public double                       zoom_factor {
            get { return _zoom_factor; }
            set { Set                       (ref _zoom_factor, value); }
        }

        bool                                _show_warn_on_cross;

        public bool                         show_warn_on_cross {
            get { return _show_warn_on_cross; }
            set { Set                       (ref _show_warn_on_cross, value); }
        }

        bool                                _enforce_max_clip;

        public bool                         enforce_max_clip {
            get { return _enforce_max_clip; }
            set { Set                       (ref _enforce_max_clip, value); }
        }

        /// <summary>
        /// max_clip is kept whether or not enforce_max_clip is set; load and get_result copy the
        /// two separately.
        /// </summary>
        readonly Property<long>             _max_clip;

        public long                         max_clip {
            get { return _max_clip.Value; }
            set {
                _max_clip.Value = value;
            }
        }

        /// <summary>
        /// One favorite-algo slot: which definition it holds, plus the sticky and auto-revert flags
        /// that FavoriteAlgosVM.create persists.
        /// </summary>
        public class FavoriteAlgoItem : ViewModelBase {

            public ICollectionView<AlgoDefinitionVM>    algo_definitions_view { get; }
            /// <summary>
            /// Binds algo_definition to the shared definitions by key; FavoriteAlgosVM requests a
            /// key with try_select, possibly before that definition exists, and reads the request
            /// back through desired_key.
            /// </summary>
            internal readonly KeyedItemSelector<
                AlgoDefinitionVM, 
                AlgoKey>                                selector;

            bool                                _auto_revert;
            public bool                         auto_revert {
                get { return _auto_revert; }
                set { Set                       (ref _auto_revert, value); }
            }

            bool                                _is_sticky;
            public bool                         is_sticky {
                get { return _is_sticky; }
                set { Set                       (ref _is_sticky, value); }
            }

            /// <summary>
            /// Used only by the add-button placeholder subclass, so such an item has no selector or
            /// view.
            /// </summary>
            protected FavoriteAlgoItem() {
                
            }

            public FavoriteAlgoItem(
                IObservableCollection<AlgoDefinitionVM> algo_definitions,
                ICollectionView<AlgoDefinitionVM>       algo_definitions_view
            ) {
                selector                        = new KeyedItemSelector<AlgoDefinitionVM, AlgoKey>(
                                                    this, 
                                                    nameof(algo_definition),
                                                    algo_definitions,
                                                    d => d.key
                                                );

                this.algo_definitions_view      = algo_definitions_view;
            }

            public AlgoDefinitionVM algo_definition {
                get { 
                    return selector.value;
                }
                set {
                    selector.value              = value;
                }
            }

            /// <summary>
            /// A single shared placeholder instance is put into every FavoriteAlgosVM's items; it
            /// is never in _raw_items, so create and load_from do not see it.
            /// </summary>
            public static readonly FavoriteAlgoItem AddButtonPlaceholderItem = 
                new _AddButtonPlaceholderItem();

            /// <summary>
            /// Its template key lets the template selector draw it as the add button rather than as
            /// an algo slot.
            /// </summary>
            class _AddButtonPlaceholderItem: FavoriteAlgoItem, ITemplateSelectorKey {

                public string key => "FavoriteAlgoAddButtonTemplateKey";
            }
        }

        /// <summary>
        /// Edits the favorite algo grid. _raw_items holds the real slots, and items shows them
        /// together with the add-button placeholder. load_from rebuilds the slots and sets their
        /// sticky and auto-revert flags as algos resolve; create writes the slots back as persisted
        /// keys.
        /// </summary>
        public class FavoriteAlgosVM: DisposableViewModelBase, IValueFactoryVM<LadderFavoriteAlgosSettings> {

            readonly ObservableCollection<FavoriteAlgoItem>             _raw_items      = 
                new ObservableCollection<FavoriteAlgoItem>();

            /// <summary>
            /// Grid column count, 2 until loaded; the picker offers 1 to 4.
            /// </summary>
            int                                                         _column_count   = 2;

            public ObservableCollection<FavoriteAlgoItem>               items           { get; }
            public ICommand                                             add_item_cmd    { get; }
            public ICommand                                             remove_item_cmd { get; }
            
            public int                                                  column_count {
                get { return _column_count; }
                set {
                    Set                                                 (ref _column_count, value);
                }
            }

            public ObservableCollection<int>                            column_count_options        { get; } = 
                new ObservableCollection<int>(Enumerable.Range(1, 4));

            /// <summary>
            /// Shared definitions that every slot selects from and views.
            /// </summary>
            readonly IObservableCollection<AlgoDefinitionVM>            _algo_definitions;

            /// <summary>
            /// Persisted keys marked sticky and auto-revert in the last loaded settings; kept as
            /// fields so slots that resolve later still find them.
            /// </summary>
            ImmutableHashSet<AlgoPersistedKey>                          _sticky_algo_keys;

            ImmutableHashSet<AlgoPersistedKey>                          _auto_revert_algo_keys;

            /// <summary>
            /// Subscription that applies those flags to slots as their algos resolve; disposed once
            /// every key has been matched, on the next load_from, or when this view model is
            /// disposed.
            /// </summary>
            IDisposable                                                 _algo_data_hook;

            public FavoriteAlgosVM(
                IObservableCollection<AlgoDefinitionVM>                 algo_definitions
            ) {

                _algo_definitions               = algo_definitions;

                // items combines _raw_items with a one-item collection holding the placeholder, so
                // the placeholder stays present whatever the slots are.
                items                           = new ObservableAggregateCollection<FavoriteAlgoItem>(
                                                    _raw_items,
                                                    new ObservableCollection<FavoriteAlgoItem>{
                                                        FavoriteAlgoItem.AddButtonPlaceholderItem
                                                    }
                                                );
                
                // Add creates a fresh empty slot and remove drops the given slot; both act only on
                // _raw_items, and items follows.
                add_item_cmd                    = new DelegateCommand(
                                                    () => _raw_items.Add(_item_factory())
                                                );
                remove_item_cmd                 = new DelegateCommand<FavoriteAlgoItem>(
                                                    fai => _raw_items.Remove(fai)
                                                );

                // Disposal releases only the flag hook; the slots and commands hold no
                // subscriptions of their own here.
                _dispose                        = Disposable.Create(() => {
                    Disposable.dispose          (ref _algo_data_hook);
                });
            }
            
            /// <summary>
            /// Rebuilds every slot from stored settings: slots are created first and asked to
            /// select their keys, then the old flag hook is dropped and a new one is connected to
            /// all slots, existing ones included.
            /// </summary>
            public void load_from(LadderFavoriteAlgosSettings value) {
                
                _raw_items.Clear();

                column_count        = value.column_count;

                _raw_items    .AddRange(
                                        value.favorite_algos.Select(k => {
                                            var result = _item_factory();
                                            // try_select records the key even when no definition
                                            // with it exists yet, so create can write it back
                                            // unchanged.
                                            result.selector.try_select(k);
                                            return result;
                                        })
                                );
                
                _algo_data_hook?.Dispose();
                // Only persisted keys take part; others are filtered out here, as resolved algos
                // are also matched by their persisted form.
                _sticky_algo_keys               = 
                    ImmutableHashSet.CreateRange(
                        value.stickied_algos.Where(k => k.is_persisted)
                                            .Select(x => 
                                                new AlgoPersistedKey(x.persisted)
                                            )
                    );
                _auto_revert_algo_keys          = 
                    ImmutableHashSet.CreateRange(
                        value.auto_revert_algos.Where(k => k.is_persisted)
                                            .Select(x => 
                                                new AlgoPersistedKey(x.persisted)
                                            )
                    );
                
                // These local copies shrink as keys are matched, while the fields keep the full
                // sets. Example: sticky {A}, auto-revert {A, B}; a slot resolving to A gets both
                // flags true and leaves sticky {} and auto-revert {B}; a slot resolving to B gets
                // is_sticky false and auto_revert true, both sets are then empty, and the hook is
                // disposed.
                var sticky_algos                = _sticky_algo_keys;
                var auto_revert_algos           = _auto_revert_algo_keys;

                _algo_data_hook                 = _raw_items.connect_item_hooks(
                    x => {
                        
                        return x.selector
                                .subscribe_value()
                                .Subscribe(algo => {
                                    // Flags come from the full field sets, so two slots with the
                                    // same algo both get them; a resolved algo missing from a set
                                    // has that flag set to false, replacing whatever the slot
                                    // held.
                                    if(algo != null &&
                                       algo.key.is_persisted) {
                                            var key = new AlgoPersistedKey(algo.key.persisted);

                                            x.is_sticky     = _sticky_algo_keys.Contains(key);
                                            sticky_algos    = sticky_algos.Remove(key);

                                            x.auto_revert   = _auto_revert_algo_keys.Contains(
                                                                key
                                                            );
                                            auto_revert_algos = auto_revert_algos.Remove(key);

                                            // Disposing from inside the callback stops flag
                                            // updates until the next load_from; later selection
                                            // changes then leave the flags alone.
                                            if(sticky_algos.Count == 0 &&
                                               auto_revert_algos.Count == 0) {
                                                   Disposable.dispose(ref _algo_data_hook);
                                            }
                                    }
                                });
                    }, 
                    connect_existing_items : true
                );
                // Slots whose algos resolve at once can match every key before the hook is
                // stored above.
                if(sticky_algos.Count == 0 &&
                   auto_revert_algos.Count == 0) {
                       Disposable.dispose(ref _algo_data_hook);
                }
            }

            /// <summary>
            /// Writes slots in _raw_items order. A slot's key is the selector's desired_key when
            /// set, else its selected definition's key; slots with neither, or with a non-persisted
            /// key, are dropped. Example: slots holding a requested key X, a selected non-persisted
            /// Y and nothing produce [X].
            /// </summary>
            public LadderFavoriteAlgosSettings create() {
                return new LadderFavoriteAlgosSettings(
                    _raw_items  .Select(fai => fai.selector.desired_key ?? fai.algo_definition?.key)
                                .Where(k => k != null && k.Value.is_persisted)
                                .Select(k => k.Value)
                                .ToArray(),
                    column_count,
                    build_filtered_algo_array(info => info.is_sticky),
                    build_filtered_algo_array(info => info.auto_revert)
                );

                // Applies the same key rule to just the slots passing the filter, giving the
                // sticky and auto-revert arrays.
                AlgoKey[] build_filtered_algo_array(Func<FavoriteAlgoItem, bool> filter) {
                    return _raw_items  .Where(filter)
                                        .Select(fai => fai.selector.desired_key ?? fai.algo_definition?.key)
                                        .Where(k => k != null && k.Value.is_persisted)
                                        .Select(k => k.Value)
                                        .ToArray();
                }
            }

            /// <summary>
            /// Every slot gets its own ListCollectionView over the shared definitions, sorted with
            /// the algo definition comparer and showing only definitions with persisted keys, so
            /// non-persisted algos cannot be picked as favorites.
            /// </summary>
            FavoriteAlgoItem _item_factory() {
                return new FavoriteAlgoItem(
                    algo_definitions        : _algo_definitions,
                    algo_definitions_view   : new ListCollectionView<AlgoDefinitionVM>(
                                                _algo_definitions
                                            ) {
                        CustomSort          = briribex.utils.CompareUtils.to_non_generic(
                                                AlgoCollectionHelper.algo_definition_vm_comparer
                                            ),
                        Filter              = obj => 
                                                    obj is AlgoDefinitionVM definition &&
                                                    definition.key.is_persisted
                    }
                );
            }
        }

        public FavoriteAlgosVM              favorite_algos_vm { get; }

        /// <summary>
        /// Computed from get_result; see the refresh calls in the constructor and in
        /// _badge_style_Changed.
        /// </summary>
        readonly DelegateProperty<double>   _row_height;

        public double                       row_height      { get { return _row_height.Value; } }

        public bool                         is_synthetic    { get; }

        /// <summary>
        /// Settings for one ladder column: font, width, visibility and colours, with font
        /// properties derived from the typeface and an optional template key for the view.
        /// </summary>
        public class LadderColumnSettingsVM: ViewModelBase, ITemplateSelectorKey {

            public event Action<double, double> font_size_changed;

            public string                       name        { get; }

            readonly Property<Typeface>         _typeface;

            public Typeface                     typeface {
                get { return _typeface.Value; }
                set {
                    _typeface.Value = value;
                }
            }

            /// <summary>
            /// Derived from typeface; the trailing name passed to backing names the property whose
            /// change recomputes it.
            /// </summary>
            readonly DelegateProperty<FontFamily>               _font_family;
            public FontFamily                   font_family     { get { return _font_family.Value; } }

            readonly DelegateProperty<FontWeight>               _font_weight;
            public FontWeight                   font_weight     { get { return _font_weight.Value; } }

            readonly DelegateProperty<string>                   _font_display_name;
            public string                       font_display_name { get { return _font_display_name.Value; } }

            readonly Property<double>           _font_size;

            public double                       font_size {
                get { return _font_size.Value; }
                set {
                    _font_size.Value = value;
                }
            }

            /// <summary>
            /// width is a plain field raised through Set, so it has no Changed event and does not
            /// refresh the row height.
            /// </summary>
            uint                                _width;
            public uint                         width {
                get { return _width; }
                set { Set(ref _width, value); }
            }

            readonly Property<bool>             _show;

            public bool                         show {
                get { return _show.Value; }
                set {
                    _show.Value = value;
                }
            }   
            
            /// <summary>
            /// can_toggle_show is fixed at construction; show_details is flipped only by
            /// toggle_show_details_cmd and is not part of get_settings.
            /// </summary>
            public bool                         can_toggle_show { get; }
            public bool                         show_details { get; private set; }

            readonly Property<Color>            _foreground;
            public Color                        foreground {
                get { return _foreground.Value; }
                set {
                    _foreground.Value = value;
                }
            }

            readonly Property<Color>            _background;
            public Color                        background {
                get { return _background.Value; }
                set {
                    _background.Value = value;
                }
            }

            public ObservableCollection<ColorPaletteVM>       foreground_palettes { get; }

            public ObservableCollection<ColorPaletteVM>       background_palettes { get; }

            readonly string                         _template_key;

            public LadderColumnSettingsVM(
                string  name, 
                string  template_key    = null, 
                bool    can_toggle_show = false
            ) {
                this.name               = name;
                _template_key           = template_key;
                this.can_toggle_show    = can_toggle_show;
                // Foreground and background each get their own palette view model list built from
                // all presets, so the two pickers do not share items.
                foreground_palettes     = new ObservableCollection<ColorPaletteVM>(
                                            ColorPalette.all_presets()
                                                        .Select(p => new ColorPaletteVM(p))
                                        );
                background_palettes     = new ObservableCollection<ColorPaletteVM>(
                                            ColorPalette.all_presets()
                                                        .Select(p => new ColorPaletteVM(p))
                                        );


                // Values before any load: shown, standard typeface, size 11, black text on white.
                _show                   = backing("show", true);
                _typeface               = backing("typeface", TextUtils.StandardTypeface);
                _font_family            = backing(
                                                "font_family", 
                                                () => typeface.FontFamily, 
                                                "typeface"
                                            );
                _font_weight            = backing(
                                                "font_weight", 
                                                () => typeface.Weight, 
                                                "typeface"
                                            );
                _font_size              = backing("font_size", 11.0);
                _foreground             = backing("foreground", Colors.Black);
                _background             = backing("background", Colors.White);
                // The display name depends on family, weight and size and is recomputed when any
                // of the three changes.
                _font_display_name      = backing(
                                                "font_display_name",
                                                () => TextUtils.display_name(font_family, font_weight, font_size),
                                                "font_family",
                                                "font_weight",
                                                "font_size"
                                            );
                // Forwards size changes as (old, new) pairs; LadderSettingsVM uses this to refresh
                // the row height.
                _font_size.Changed      += (oldval, newval) => font_size_changed?.Invoke(
                                                                                oldval, 
                                                                                newval
                                                                            );

                // show_details has a private auto setter with no backing property, so the command
                // raises PropertyChanged itself.
                toggle_show_details_cmd = new DelegateCommand(
                    () => {
                        show_details = !show_details;
                        RaisePropertyChanged(nameof(show_details));
                    }
                );
            }

            public ICommand toggle_show_details_cmd { get; }

            /// <summary>
            /// Preview string shown for the column; virtual so a column type can supply its own.
            /// </summary>
            public virtual string sample_text { get { return "999-56789.01234"; } }

            /// <summary>
            /// Rebuilds the typeface from the stored family name and OpenType weight with normal
            /// style and stretch, so any other style or stretch is not carried over. Setting
            /// typeface and font_size here fires their Changed events just like an edit.
            /// </summary>
            public void assign_from(LadderColumnSettings settings) {
                
                typeface = new Typeface(
                                new FontFamily(settings.font_family),
                                FontStyles.Normal,
                                settings.font_weight.from_open_type_weight_safe(),
                                FontStretches.Normal
                            );

                font_size                       = settings.font_size;
                width                           = settings.width;
                show                            = settings.show;
                foreground                      = settings.foreground.rgb_color();
                background                      = settings.background.rgb_color();
                
            }

            /// <summary>
            /// Only the first family name is stored. Colours are packed to uint through BRIRIBEXColor
            /// and read back with rgb_color in assign_from.
            /// </summary>
            public LadderColumnSettings get_settings() {
                // font_weight is written as its OpenType number, the form assign_from reads back
                // through from_open_type_weight_safe.
                return new LadderColumnSettings {
                    font_family                 = font_family.FamilyNames.First().Value,
                    font_size                   = font_size,
                    font_weight                 = font_weight.ToOpenTypeWeight(),
                    width                       = width,
                    show                        = show,
                    foreground                  = new BRIRIBEXColor(foreground).ToUint(),
                    background                  = new BRIRIBEXColor(background).ToUint()
                };
            }

            /// <summary>
            /// Null unless a template key was passed, as it is for Last and the volume column's
            /// general settings.
            /// </summary>
            string ITemplateSelectorKey.key { get { return _template_key; } }
        }

        /// <summary>
        /// Orders column: base column settings plus fixed sample order values and badge brushes
        /// used in the preview.
        /// </summary>
        public class OrdersColumnSettingsVM: LadderColumnSettingsVM, ITemplateSelectorKey {

            /// <summary>
            /// Preview-only values; none of them appear in get_settings.
            /// </summary>
            public uint                         sample_quantity     { get; } = 50;
            public uint                         sample_filled       { get; } = 12;
            public Side                         sample_side         { get; } = Side.Sell;
            public Brush                        badge_border        { get; } = 
                new SolidColorBrush((Color) BRIRIBEXColors.MarketData.ask);

            public Brush                        badge_background    { get; } = Brushes.White;

            public OrdersColumnSettingsVM() : base("Orders") {

            }

            /// <summary>
            /// Because this class lists ITemplateSelectorKey again, this explicit implementation
            /// replaces the base one for interface calls, so the orders column reports its own
            /// template key.
            /// </summary>
            string ITemplateSelectorKey.key {
                get {
                    return "OrdersColumnTemplateKey";
                }
            }
        }

        /// <summary>
        /// A market line drawn across part of the ladder; only colour and show go to and from the
        /// proto, while position and the session-range flag are fixed at construction.
        /// </summary>
        public class LadderMarketBreakLineVM: ViewModelBase {

            public string                       name                { get; }
            public int                          column_index        { get; }
            public int                          column_span         { get; }

            readonly Property<Color>            _color;
            public Color                        color {
                get { return _color.Value; }
                set {
                    _color.Value = value;
                }
            }

            readonly Property<bool>             _show;
            public bool                         show{
                get { return _show.Value; }
                set {
                    _show.Value = value;
                }
            }

            public bool                         show_session_range { get; }
            
            public ObservableCollection<ColorPaletteVM>           palettes { get; }

            /// <summary>
            /// Defaults describe the full-width lines: start at column 0, span 5,
            /// show_session_range true.
            /// </summary>
            public LadderMarketBreakLineVM(
                string  name, 
                int     column_index        = 0, 
                int     column_span         = 5, 
                bool    show_session_range = true
            ) {
                this.name                   = name;
                this.column_index           = column_index;
                this.column_span            = column_span;
                this.show_session_range     = show_session_range;
                palettes                    = new ObservableCollection<ColorPaletteVM>(
                                                ColorPalette.all_presets()
                                                            .Select(p => new ColorPaletteVM(p))
                                            );

                // Lines start black and hidden until load.
                _color                      = backing("color", Colors.Black);
                _show                       = backing("show", false);
            }

            /// <summary>
            /// Colours round-trip through the packed uint form: rgb_color reads it here and
            /// BRIRIBEXColor.ToUint writes it in get_settings.
            /// </summary>
            public void assign_from(LadderMarketBreakLine settings) {
                color                       = settings.color.rgb_color();
                show                        = settings.show;
            }

            public LadderMarketBreakLine get_settings() {
                return new LadderMarketBreakLine {
                    color                   = new BRIRIBEXColor(color).ToUint(),
                    show                    = show
                };
            }
        }

        /// <summary>
        /// Show flag for one order-entry panel element; starts shown.
        /// </summary>
        public class OrderEntryPanelItemVisibilityVM: ViewModelBase {

            public string                           name { get; }

            readonly Property<bool>                 _show;
            
            public bool                             show {
                get { return _show.Value; }
                set {
                    _show.Value                     = value;
                }
            }

            public OrderEntryPanelItemVisibilityVM(string name) {
                this.name                           = name;
                _show                               = backing("show", true);
            }
        }

        /// <summary>
        /// Volume column: general column settings, four volume-at-price parts each with a number
        /// toggle and a bar colour, and a last-trade toggle.
        /// </summary>
        public class VolumeColumnVM: ViewModelBase {

            public LadderColumnSettingsVM       general { get; } =
                new LadderColumnSettingsVM(
                    "Volume",
                    "VolumeColumnTemplateKey",
                    can_toggle_show : true
                );

            public VolumeAtPriceAnimationVM     buy         { get; }
            public VolumeAtPriceAnimationVM     sell        { get; }
            public VolumeAtPriceAnimationVM     passive     { get; }
            public VolumeAtPriceAnimationVM     total       { get; }

            readonly Property<bool>             _show_last_trade;

            public bool                         show_last_trade {
                get { return _show_last_trade.Value; }
                set {
                    _show_last_trade.Value          = value;
                }
            }
            
            /// <summary>
            /// Backing for any_visible change notifications, refreshed whenever any part's number
            /// or bar toggle changes.
            /// </summary>
            readonly DelegateProperty<bool>     _any_visible;

            /// <summary>
            /// The getter recomputes from the parts directly, so its value does not wait on a
            /// refresh of _any_visible.
            /// </summary>
            public bool                         any_visible     { 
                get {
                    return volume_components.Any(
                        vc => vc.show_numbers || vc.bars.enabled
                    );
                }
            }

            /// <summary>
            /// Fixed order buy, sell, passive, total; numbers_text uses the same order.
            /// </summary>
            public IEnumerable<VolumeAtPriceAnimationVM>  volume_components {
                get {
                    yield return buy;
                    yield return sell;
                    yield return passive;
                    yield return total;
                }
            }

            /// <summary>
            /// Largest sample total among the parts. With the samples below the totals are 348,
            /// 326, 397 and 325, so this returns 397.
            /// </summary>
            public double                       max_total_volume {
                get {
                    return volume_components.Max(v => v.sample_data.total);
                }
            }

            public VolumeColumnVM() {
                // Each part gets sample buy, sell and passive figures for its preview, plus a link
                // back to this column so its text can read every part's toggle.
                buy                             = new VolumeAtPriceAnimationVM(
                                                    "Buy", 
                                                    new VolumeAtPriceSampleData(
                                                        this,
                                                        112, 
                                                        62, 
                                                        174
                                                    )
                                                );
                sell                            = new VolumeAtPriceAnimationVM(
                                                   "Sell", 
                                                    new VolumeAtPriceSampleData(
                                                        this,
                                                        93, 
                                                        78, 
                                                        155
                                                    )
                                                );
                passive                         = new VolumeAtPriceAnimationVM(
                                                    "Passive",
                                                    new VolumeAtPriceSampleData(
                                                        this,
                                                        72, 
                                                        127, 
                                                        198
                                                    )
                                                );
                total                           = new VolumeAtPriceAnimationVM(
                                                    "Total", 
                                                    new VolumeAtPriceSampleData(
                                                        this,
                                                        81, 
                                                        100, 
                                                        144
                                                    )
                                                );
                _any_visible                    = backing("any_visible", () => 
                                                    volume_components
                                                        .Any(vc => vc.show_numbers || vc.bars.enabled)
                                                );

                // Last-trade display starts off until load.
                _show_last_trade                = backing("show_last_trade", false);

                // Wires every part's number toggle to refresh all four sample texts, sixteen
                // subscriptions in all, because each sample's text lists the figures of every part
                // whose numbers are on.
                foreach(var c in volume_components) {

                    c.show_numbers_changed      += _any_visible.refresh;
                    c.bars.enabled_changed      += _any_visible.refresh;

                    foreach(var other in volume_components) {
                        c.show_numbers_changed  += other.sample_data.refresh_numbers_text;
                    }
                }
            }

            /// <summary>
            /// Copies the general column and each part from stored settings; show_last_trade maps
            /// to show_ltq.
            /// </summary>
            public void assign_from(VolumeColumnSettings settings) {

                general.assign_from             (settings.general);
                buy.assign_from                 (settings.buy);
                sell.assign_from                (settings.sell);
                passive.assign_from             (settings.passive);
                total.assign_from               (settings.total);
                show_last_trade                 = settings.show_ltq;
            }

            public VolumeColumnSettings get_settings() {
                return new VolumeColumnSettings {
                    general                     = general.get_settings(),
                    buy                         = buy.get_settings(),
                    sell                        = sell.get_settings(),
                    passive                     = passive.get_settings(),
                    total                       = total.get_settings(),
                    show_ltq                    = show_last_trade
                };
            }
        }

        /// <summary>
        /// Fixed preview figures for one part; total is the sum of buy, sell and passive.
        /// </summary>
        internal class VolumeAtPriceSampleData: ViewModelBase {
            
            public uint                         buy     { get; }
            public uint                         sell    { get; }
            public uint                         passive { get; }
            
            public uint                         total   {
                get {
                    return buy + sell + passive;
                }
            }

            /// <summary>
            /// Joins with slashes the figures of the parts whose numbers are on, in buy, sell,
            /// passive, total order. Example: buy's sample 112, 62, 174 with the buy and total
            /// toggles on gives "112/348"; with none on it is empty.
            /// </summary>
            public string                       numbers_text {
                get {
                    return string.Join("/", _visible_number);
                }
            }

            /// <summary>
            /// There is no stored text to update; raising the change makes bindings read
            /// numbers_text again.
            /// </summary>
            public void refresh_numbers_text() {
                RaisePropertyChanged(nameof(numbers_text));
            }

            IEnumerable<uint>                   _visible_number {
                get {
                    if(_owner.buy.show_numbers) {
                        yield return buy;
                    }
                    if(_owner.sell.show_numbers) {
                        yield return sell;
                    }
                    if(_owner.passive.show_numbers) {
                        yield return passive;
                    }
                    if(_owner.total.show_numbers) {
                        yield return total;
                    }
                }
            }

            readonly VolumeColumnVM             _owner;

            public VolumeAtPriceSampleData(
                VolumeColumnVM  owner,
                uint            b,
                uint            s,
                uint            p
            ) {
                _owner                          = owner;
                buy                             = b;
                sell                            = s;
                passive                         = p;
            }
        }

        /// <summary>
        /// One volume-at-price part: name, number toggle, bar enable and colour, and preview data.
        /// </summary>
        public class VolumeAtPriceAnimationVM: ViewModelBase {
            
            public string                   name            { get; }

            public IEnumerable<LadderColor> label_palettes  {
                get { return EnumHelper.get_values<LadderColor>(); }
            }

            /// <summary>
            /// Raised from the backing Changed event; VolumeColumnVM hooks it to refresh
            /// any_visible and all four sample texts.
            /// </summary>
            public event Action             show_numbers_changed;

            readonly Property<bool>         _show_numbers;
            public bool                     show_numbers  {
                get { return _show_numbers.Value; }
                set {
                    _show_numbers.set        (value);
                }
            }

            /// <summary>
            /// Bar enable and colour pair; its enabled_changed also feeds any_visible.
            /// </summary>
            public EnabledValueVM<Color>    bars { get; }         = new EnabledValueVM<Color>();

            public ObservableCollection<ColorPaletteVM>           palettes { get; }

            public VolumeAtPriceSampleData  sample_data { get; }

            internal VolumeAtPriceAnimationVM(
                string                      name, 
                VolumeAtPriceSampleData     sample_data
            ) {
                this.name           = name;
                this.sample_data    = sample_data;
                palettes            = new ObservableCollection<ColorPaletteVM>(
                                            ColorPalette.all_presets()
                                                        .Select(p => new ColorPaletteVM(p))
                                        );
                // Numbers start off, so a fresh column shows no figures and every numbers_text is
                // empty.
                _show_numbers       = backing("show_numbers", false);
                _show_numbers.Changed  += (oldval, newval) => show_numbers_changed?.Invoke();
            }

            /// <summary>
            /// Bar show and colour map to bars.enabled and bars.value; get_settings packs them back
            /// into a ColorShowProto in value, enabled order.
            /// </summary>
            public void assign_from(HistogramBarAnimation settings) {
                bars.enabled          = settings.bars.show;
                bars.value            = settings.bars.color;
                show_numbers        = settings.show_numbers;
            }

            public HistogramBarAnimation get_settings() {
                return new HistogramBarAnimation {
                    bars                = new ColorShowProto(
                        bars.value,
                        bars.enabled
                    ),
                    show_numbers        = show_numbers
                };
            }
        }

        readonly OrderEntryPanelItemVisibilityVM    _zoom_slider_visbility;
        readonly OrderEntryPanelItemVisibilityVM    _day_visibility;
        readonly OrderEntryPanelItemVisibilityVM    _high_visibility;
        readonly OrderEntryPanelItemVisibilityVM    _low_visibility;
        readonly OrderEntryPanelItemVisibilityVM    _open_visibility;
        readonly OrderEntryPanelItemVisibilityVM    _settle_visibility;
        readonly OrderEntryPanelItemVisibilityVM    _volume_visibility;
        readonly OrderEntryPanelItemVisibilityVM    _account_visibility;
        readonly OrderEntryPanelItemVisibilityVM    _tif_visibility;
        readonly OrderEntryPanelItemVisibilityVM    _order_type_visibility;
        readonly OrderEntryPanelItemVisibilityVM    _account_position_visibility;
        readonly OrderEntryPanelItemVisibilityVM    _day_position_visibility;
        readonly OrderEntryPanelItemVisibilityVM    _raw_day_position_visibility;
        readonly OrderEntryPanelItemVisibilityVM    _size_preset_visibility;
        readonly OrderEntryPanelItemVisibilityVM    _auto_clear_visibility;
        readonly OrderEntryPanelItemVisibilityVM    _clear_visibility;
        readonly OrderEntryPanelItemVisibilityVM    _cancel_buys_visibility;
        readonly OrderEntryPanelItemVisibilityVM    _cancel_sells_visibility;
        readonly OrderEntryPanelItemVisibilityVM    _cancel_all_visibility;
        readonly OrderEntryPanelItemVisibilityVM    _status_message_visibility;

        /// <summary>
        /// Editable list of order size presets, stored as calculator_buttons.
        /// </summary>
        public ObservableEditableCollection<IMutableValueWrapperVM<long>>                size_presets { get; }
        /// <summary>
        /// Joins each preset view model's string form with commas; bindings are told to reread it
        /// on list changes and on each preset's PropertyChanged.
        /// </summary>
        public string                       size_presets_text {
            get { return string.Join(", ", size_presets); }
        }

        readonly OrdersColumnSettingsVM     _orders;
        readonly LadderColumnSettingsVM     _bid;
        readonly LadderColumnSettingsVM     _price;
        readonly LadderColumnSettingsVM     _ask;
        readonly LadderColumnSettingsVM     _last;
        readonly LadderColumnSettingsVM     _piq;
        readonly VolumeColumnVM             _volume;
        readonly LadderMarketBreakLineVM    _bid_mkt_line;
        readonly LadderMarketBreakLineVM    _ask_mkt_line;
        readonly LadderMarketBreakLineVM    _mid_mkt_line;
        readonly LadderMarketBreakLineVM    _session_low_mkt_line;
        readonly LadderMarketBreakLineVM    _session_high_mkt_line;
        readonly LadderMarketBreakLineVM    _session_range_fill;

        public LadderColumnSettingsVM       orders_column           { get { return _orders; } }
        public LadderColumnSettingsVM       bid_column              { get { return _bid; } }
        public LadderColumnSettingsVM       price_column            { get { return _price; } }
        public LadderColumnSettingsVM       ask_column              { get { return _ask; } }
        public LadderColumnSettingsVM       volume_column           { get { return _volume.general; } }
        public LadderColumnSettingsVM       last_column             { get { return _last; } }
        public LadderColumnSettingsVM       piq_column              { get { return _piq; } }
        
        public VolumeColumnVM               volume                  { get { return _volume; } }

        /// <summary>
        /// Columns offered for editing, in display order; synthetic contracts see only the first
        /// four.
        /// </summary>
        public IEnumerable<LadderColumnSettingsVM>      column_items {
            get {
                yield return _orders;
                yield return _bid;
                yield return _price;
                yield return _ask;

                if(!is_synthetic) { // add the attributes that synthetic contract does not support
                    yield return _volume.general;
                    yield return _last;
                    yield return _piq;
                }
            }
        }

        /// <summary>
        /// Break lines ordered from session high down to session low, with the range fill last.
        /// </summary>
        public IEnumerable<LadderMarketBreakLineVM> mkt_break_items {
            get {
                yield return _session_high_mkt_line;
                yield return _ask_mkt_line;
                yield return _mid_mkt_line;
                yield return _bid_mkt_line;
                yield return _session_low_mkt_line;
                yield return session_range_fill;

            }
        }

        /// <summary>
        /// Panel items for the editor; Clear comes before Auto Clear here, the reverse of
        /// _observable_components, which does not affect updates.
        /// </summary>
        public IEnumerable<OrderEntryPanelItemVisibilityVM>      order_entry_panel_items {
            get {
                yield return _zoom_slider_visbility;
                yield return _day_visibility;
                yield return _high_visibility;
                yield return _low_visibility;
                yield return _open_visibility;
                yield return _settle_visibility;
                yield return _volume_visibility;
                yield return _account_visibility;
                yield return _tif_visibility;
                yield return _order_type_visibility;
                yield return _account_position_visibility;
                yield return _day_position_visibility;
                yield return _raw_day_position_visibility;
                yield return _size_preset_visibility;
                yield return _clear_visibility;
                yield return _auto_clear_visibility;
                yield return _cancel_buys_visibility;
                yield return _cancel_sells_visibility;
                yield return _cancel_all_visibility;
                yield return _status_message_visibility;
            }
        }

        public string                       key { get { return "Ladder"; } }

        public LadderMarketBreakLineVM      session_range_fill { get { return _session_range_fill; } }

        readonly DeferrableActionWrapper    _update;

        /// <summary>
        /// Returns the wrapper's deferral; load holds one for its whole body, and callers can hold
        /// one around a batch of edits.
        /// </summary>
        public IDisposable                  defer_updates() {
            return _update.defer_execution();
        }


        /// <summary>
        /// Everything whose PropertyChanged should trigger an update. It includes this object, so
        /// plain settings written through Set count, and the volume column both as a whole and
        /// through its general part. mini_ob is left out because it reports through its own
        /// result_changed event.
        /// </summary>
        IEnumerable<INotifyPropertyChanged> _observable_components {
            get {

                yield return _orders;
                yield return _bid;
                yield return _price;
                yield return _ask;
                yield return _last;
                yield return _piq;

                yield return _volume;
                yield return _volume.general;
                yield return _bid_mkt_line;
                yield return _ask_mkt_line;
                yield return _mid_mkt_line;
                yield return _session_low_mkt_line;
                yield return _session_high_mkt_line;
                yield return session_range_fill;

                yield return _zoom_slider_visbility;
                yield return _day_visibility;
                yield return _high_visibility;
                yield return _low_visibility;
                yield return _open_visibility;
                yield return _settle_visibility;
                yield return _volume_visibility;
                yield return _account_visibility;
                yield return _tif_visibility;
                yield return _order_type_visibility;
                yield return _account_position_visibility;
                yield return _day_position_visibility;
                yield return _raw_day_position_visibility;
                yield return _size_preset_visibility;
                yield return _auto_clear_visibility;
                yield return _clear_visibility;
                yield return _cancel_buys_visibility;
                yield return _cancel_sells_visibility;
                yield return _cancel_all_visibility;
                yield return _status_message_visibility;

                yield return size_display;
                yield return favorite_algos_vm;
                yield return this;
            }
        }

        /// <summary>
        /// Pushes stored settings into every child while a deferral is held; _current keeps the
        /// full proto so get_result can start from it and keep fields not handled here.
        /// </summary>
        public void load(LadderSettings settings) {

            using(defer_updates()) {

                _current                        = settings;

                // Setting badge_style may swap the orders font through _badge_style_Changed, but
                // the orders column's assign_from below then sets the stored size, so the stored
                // value wins.
                badge_style                     = settings.badge_style;
                alternate_order_size            = settings.alternate_order_size;

                favorite_algos_vm.load_from     (settings.favorite_algos);


                size_display                    .load_from(settings.size_display);
                
                // Each stored int is cast to uint before widening to long, so a negative value
                // such as -1 becomes 4294967295.
                size_presets                    .SetItems(
                                                    settings.calculator_buttons.empty_if_null().Select(
                                                        s => _create_size_preset_vm((uint) s)
                                                    )
                                                );

                mini_ob                         .load_from(settings.mini_ob.value);
                
                _orders                         .assign_from(_current.orders_column);
                _bid                            .assign_from(_current.bid_column);
                _ask                            .assign_from(_current.ask_column);
                _price                          .assign_from(_current.price_column);

                _volume                         .assign_from(_current.volume_column);
               
                _last                           .assign_from(_current.last_column);
                _piq                            .assign_from(_current.piq_column);     
                _bid_mkt_line                   .assign_from(_current.bid_break_line);
                _ask_mkt_line                   .assign_from(_current.ask_break_line);
                _mid_mkt_line                   .assign_from(_current.mid_break_line);

                _session_low_mkt_line           .assign_from(_current.session_low_line);
                _session_high_mkt_line          .assign_from(_current.session_high_line);
                session_range_fill              .assign_from(_current.session_range_fill);

                default_time_in_force           = settings.default_time_in_force;
                // Stored defaults become pending and are tried with bypass_setter, so a load
                // replaces an earlier pick; if the account or algo is not known yet it stays
                // pending for the streams to resolve.
                _desired_account                = settings.default_account;
                _try_select_desired_account(bypass_setter : true);
                _desired_algo                   = settings.default_algo;
                _try_select_desired_algo(bypass_setter : true);
                auto_clear                      = settings.auto_clear;
                order_entry_panel_width         = settings.order_entry_panel_initial_width;
                zoom_factor                     = settings.zoom_factor;
                _zoom_slider_visbility.show     = settings.zoom_slider_visible;
                _day_visibility.show            = settings.day_visible;
                _high_visibility.show           = settings.high_visible;
                _low_visibility.show            = settings.low_visible;
                _open_visibility.show           = settings.open_visible;
                _settle_visibility.show         = settings.settle_visible;
                _volume_visibility.show         = settings.volume_visible;
                _account_visibility.show        = settings.account_visible;
                _tif_visibility.show            = settings.tif_visible;
                _order_type_visibility.show     = settings.order_type_visible;
                _account_position_visibility.show
                                                = settings.account_position_visible;
                _day_position_visibility.show   = settings.day_position_visible;
                _raw_day_position_visibility.show
                                                = settings.raw_day_position_visible;
                _size_preset_visibility.show    = settings.size_presets_visible;
                _clear_visibility.show          = settings.clear_visible;
                _auto_clear_visibility.show     = settings.auto_clear_visible;
                _cancel_buys_visibility.show    = settings.cancel_buys_visible;
                _cancel_sells_visibility.show   = settings.cancel_sells_visible;
                _cancel_all_visibility.show     = settings.cancel_all_visible;
                price_format                    = settings.net_change;
                price_display_format            = settings.price_display_format;
                _status_message_visibility.show = settings.status_message_visible;
                show_warn_on_cross              = settings.show_warn_on_cross;
                enforce_max_clip                = settings.enforce_max_clip;
                max_clip                        = settings.max_clip;
            }
        }

        /// <summary>
        /// Builds a proto from the current state. Starting from a clone of _current keeps any field
        /// this method does not write; with nothing loaded it starts from a new proto.
        /// </summary>
        public LadderSettings get_result() {

            var result                                  = _current == null ?
                                                            new LadderSettings {
                                                                mini_ob     = new LadderMiniOrderBookSettings(
                                                                    value : mini_ob.create()
                                                                )
                                                            }
                                                            :
                                                            SparkUtils.clone_proto(_current);
            
            result.badge_style                          = badge_style;
            result.alternate_order_size                 = alternate_order_size;
            result.favorite_algos                       = favorite_algos_vm.create();
            result.size_display                         = size_display      .create();
            // Each preset value is cast to int; values above int.MaxValue wrap, so 3000000000
            // becomes -1294967296.
            result.calculator_buttons                   = size_presets
                                                            .Select(vm => (int) vm.value)
                                                            .ToArray();
            // The layout comes from mini_ob, but when the loaded proto had mini order book
            // settings their sorting criterion replaces the one mini_ob reports.
            result.mini_ob                              = new LadderMiniOrderBookSettings(
                                                            _current == null ||
                                                            _current.mini_ob.value == null ? 
                                                                mini_ob.create() : 
                                                                mini_ob.create()
                                                                       .with(
                                                                            sorting_criterion : 
                                                                                _current.mini_ob.value.sorting_criterion
                                                                        )
                                                        );
            result.orders_column                        = _orders.get_settings();
            result.bid_column                           = _bid      .get_settings();
            result.price_column                         = _price    .get_settings();
            result.ask_column                           = _ask      .get_settings();
            result.volume_column                        = _volume   .get_settings();
            result.last_column                          = _last     .get_settings();
            result.piq_column                           = _piq      .get_settings();
            // Measured after every column is assigned, from this same result, so it matches the
            // fonts being saved.
            result.row_height                           = LadderRender.measure_row_height(result);
            result.bid_break_line                       = _bid_mkt_line .get_settings();
            result.ask_break_line                       = _ask_mkt_line .get_settings();
            result.mid_break_line                       = _mid_mkt_line .get_settings();
            result.session_low_line                     = _session_low_mkt_line.get_settings();
            result.session_high_line                    = _session_high_mkt_line.get_settings();
            result.session_range_fill                   = session_range_fill.get_settings();
            result.default_time_in_force                = default_time_in_force;
            // With no account chosen the field is not written, so the clone keeps the loaded
            // value, or the proto default when nothing was loaded.
            if(default_account != null) {
                result.default_account                  = default_account.Value.id;
            }
            // Falls back in order: the chosen definition's id, then the id still pending from
            // load, then the LadderSettings default.
            result.default_algo                         = default_algo != null
                                                        ? AlgoID.from_algo_key(default_algo.key)
                                                        : _desired_algo
                                                        ?? LadderSettings.Default.default_algo;
            result.auto_clear                           = auto_clear;
            result.order_entry_panel_initial_width      = _order_entry_panel_width;
            result.zoom_factor                          = zoom_factor;
            result.day_visible                          = _day_visibility.show;
            result.high_visible                         = _high_visibility.show;
            result.low_visible                          = _low_visibility.show;
            result.open_visible                         = _open_visibility.show;
            result.settle_visible                       = _settle_visibility.show;
            result.volume_visible                       = _volume_visibility.show;
            result.account_visible                      = _account_visibility.show;
            result.tif_visible                          = _tif_visibility.show;
            result.order_type_visible                   = _order_type_visibility.show;
            result.account_position_visible             = _account_position_visibility.show;
            result.day_position_visible                 = _day_position_visibility.show;
            result.raw_day_position_visible             = _raw_day_position_visibility.show;
            result.size_presets_visible                 = _size_preset_visibility.show;
            result.auto_clear_visible                   = _auto_clear_visibility.show;
            result.clear_visible                        = _clear_visibility.show;
            result.cancel_buys_visible                  = _cancel_buys_visibility.show;
            result.cancel_sells_visible                 = _cancel_sells_visibility.show;
            result.cancel_all_visible                   = _cancel_all_visibility.show;
            result.zoom_slider_visible                  = _zoom_slider_visbility.show;
            result.net_change                           = price_format;
            result.price_display_format                 = price_display_format;
            result.status_message_visible               = _status_message_visibility.show;
            result.show_warn_on_cross                   = show_warn_on_cross;
            result.enforce_max_clip                     = enforce_max_clip;
            result.max_clip                             = max_clip;

            return result;
        }

        /// <summary>
        /// Last proto passed to load; null until then, which changes how get_result starts and how
        /// it sets mini_ob.
        /// </summary>
        LadderSettings                                  _current;

        /// <summary>
        /// Each subscriber gets its own get_result on every result_changed; nothing is sent at
        /// subscription time, and the returned disposable removes only this subscriber's handler.
        /// </summary>
        IDisposable IObservable<LadderSettings>.Subscribe(IObserver<LadderSettings> observer) {

            Action handler                  = () => {
                observer.OnNext(get_result());
            };

            result_changed                  += handler;

            return Disposable.Create(
                () => result_changed        -= handler
            );
        }

        LadderSettings IValueFactory<LadderSettings>.create() {
            return get_result();
        }

        void IValueFactory<LadderSettings>.load_from(LadderSettings value) {
            load(value);
        }
       
        /// <summary>
        /// Factory the editable collection uses for new presets; they start at 0.
        /// </summary>
        IMutableValueWrapperVM<long> _create_size_preset_vm() {
            return _create_size_preset_vm(0L);
        }
       
        /// <summary>
        /// Each preset's PropertyChanged raises size_presets_text on this object, which through
        /// _observable_components also runs an update.
        /// </summary>
        IMutableValueWrapperVM<long> _create_size_preset_vm(long init) {
            
            var result  = PropertyWrapperVMUtils.create_mutable_vm(init);
            result.PropertyChanged += (s, e) => {
                RaisePropertyChanged(nameof(size_presets_text));
            };

            return result;
        }
    }
}
