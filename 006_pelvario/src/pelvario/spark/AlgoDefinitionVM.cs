/*
 * Backs the editor for one algo definition: it keeps one root algo view model per order type,
 * selects one of them as algo_root, and turns that root's JSON plus name, abbreviation, badge
 * color and format into Snapshot values. Local edits run a shared refresh action that bumps
 * _version, pushes the new snapshot onto _edit_stack and recomputes the dirty, validity and
 * undo/redo flags; undo and redo replay stack entries through _assign_from_data. A committed
 * snapshot is the baseline for is_dirty, and load, reload, metadata arrival and mark_committed
 * reset it. Persisted definitions also follow a metadata stream that supplies the abbreviation and
 * badge color.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Reactive.Disposables;
using System.Reactive.Linq;
using System.Windows.Media;
using briribex;
using briribex.collections;
using briribex.proto;
using briribex.utils;
using pelvario.collections;
using pelvario.ui;
using pelvario.ui.controls.color_picker;
using pelvario.ui.shell;
using pelvario.ui.spark;
using pelvario.ui.utility;
using pelvario.utils;
using briribex.config;
using pelvario.spark.utilities;
using Newtonsoft.Json.Linq;
using static pelvario.ui.spark.AlgoStudioView.VisualStateNames;
using WPFExtensions = pelvario.ui.WPFExtensions;


namespace pelvario.spark
{
    class AlgoDefinitionVM : DisposableViewModelBase, IAlgoStudioContentVM, IUndoRedo, IEquatable<AlgoDefinitionVM>
    {
        /// <summary>
        /// Order type exposed for new algos; the code below does not read it.
        /// </summary>
        public static readonly string new_algo_root_order_type = OrderTypes.Iceberg;

        public const string new_algo_name = "New Algo";
        public const string new_template_name = "New Template";

        private readonly OrdersModel _model;
        private JsonParamVMFactory _factory;

        private readonly VisualStateModel _edit_pane_vs_model = new VisualStateModel();
        private readonly VisualStateModel _tree_view_vs_model = new VisualStateModel();

        /// <summary>
        /// Undo/redo history of snapshots. Entries are added with push_distinct and reset whenever
        /// a definition is loaded.
        /// </summary>
        private readonly EditStack<Snapshot> _edit_stack = new EditStack<Snapshot>();
        /// <summary>
        /// Versioned holder of the current Snapshot, built from _snapshot. increment_version is
        /// called after each change, and value is compared against _committed and the edit stack.
        /// </summary>
        private readonly VersionContainer<Snapshot> _version;

        // Model properties
        private readonly Property<bool> _is_expanded;
        private readonly Property<bool> _is_selected;
        private readonly Property<IAlgoVM> _algo_root;
        private readonly Property<IAlgoVM> _visible_algo_root;
        private readonly DelegateProperty<bool> _is_favorite;
        private readonly DelegateProperty<bool> _is_dirty;
        private readonly DelegateProperty<bool> _can_undo;
        private readonly DelegateProperty<bool> _can_redo;
        private Property<bool> _is_valid;
        private AlgoKey _key;

        private readonly Property<string> _name;
        private readonly Property<string> _abbreviation;

        /// <summary>
        /// Keyed by order_type, so at most one root view model exists per order type. Switching
        /// order type reuses an existing entry instead of creating a new one.
        /// </summary>
        private readonly ObservableKeyedCollection<IAlgoVM, string> _algo_roots = new ObservableKeyedCollection<IAlgoVM, string>(vm => vm.order_type);
        public event Action can_redo_changed;
        public event Action can_undo_changed;
        /// <summary>
        /// Forwards subscriptions straight to the backing property's Changed event, so handlers
        /// fire on every algo_root assignment.
        /// </summary>
        public event PropertyChange<IAlgoVM> algo_root_changed
        {
            add => _algo_root.Changed += value;
            remove => _algo_root.Changed -= value;
        }

        /// <summary>
        /// The shared local-change handler. Callers wrap edits in supress_execution or
        /// defer_execution scopes to control when it runs.
        /// </summary>
        private readonly DeferrableActionWrapper _refresh_on_local_changes;

        private readonly Property<AlgoFormats> _selected_format;

        public AlgoKey key => _key;

        public string name
        {
            get => _name.Value;
            set => _name.set(value);
        }

        public string abbreviation
        {
            get => _abbreviation.Value;
            set => _abbreviation.set(value);
        }

        public ObservableCollection<IAlgoVM> algo_roots => _algo_roots;

        /// <summary>
        /// Sorted view over _algo_roots, ordered by AlgoCollectionHelper.algo_vm_comparer. It is
        /// built in the constructor.
        /// </summary>
        public IReadOnlyObservableCollection<IAlgoVM> algos_view { get; }

        public IAlgoVM algo_root
        {
            get => _algo_root.Value;
            set => _algo_root.set(value);
        }

        public IAlgoVM visible_algo_root => _visible_algo_root.Value;

        /// <summary>
        /// Wraps the JSON in unpersisted AlgoData and grants Mask_All, before the UI configuration
        /// trims the mask in the constructor.
        /// </summary>
        public static AlgoDefinitionVM create_placeholder(OrdersModel model, JObject def, string name, AlgoFormats init_format)
        {
            return new AlgoDefinitionVM(model, AlgoData.create_unpersisted(def, name), init_format, AlgoEditingPermissions.Mask_All);
        }

        public static AlgoDefinitionVM create(
            OrdersModel model,
            AlgoData data,
            AlgoFormats init_format = AlgoFormats.Exchange,
            AlgoEditingPermissions editing_permissions = AlgoEditingPermissions.Mask_All)
        {
            return new AlgoDefinitionVM(model, data, init_format, editing_permissions);
        }

        private AlgoDefinitionVM(OrdersModel model, AlgoData def_data, AlgoFormats init_format, AlgoEditingPermissions init_permissions)
        {
            _model = model;

            _factory = new JsonParamVMFactory(_model, init_format, init_permissions);

            // The permission mask and its raw value both start from the caller's permissions; the
            // configuration checks below may then clear bits from the mask only.
            _permissions_mask.mask = init_permissions;
            _permissions_mask.raw = init_permissions;

            var disposable = new CompositeDisposable();

            var options = _model.algo_model.ui_configuration;
            // When the UI configuration forbids value or structure edits, those bit groups are
            // removed from the mask, whatever init_permissions contained.
            if (!options.can_modify_definition_values)
                editing_permissions_mask &= ~AlgoEditingPermissions.ValueAllMask;

            if (!options.can_modify_definition_structure)
                editing_permissions_mask &= ~AlgoEditingPermissions.StructureAllMask;

            _key = def_data.key;

            algos_view = ObservableAutoWrapper.create_sorted_wrapper(_algo_roots, AlgoCollectionHelper.algo_vm_comparer);

            custom_badge_color_palettes.AddRange(
                ColorPalette.all_presets().Select(p => new ColorPaletteVM(p))
                );

            // Placeholder entry whose color tracks the current root's meta color (see the
            // algo_root subscription below). It is placed first in the order-colors palette, and
            // that palette is inserted ahead of all presets.
            var root_algo_color_item =
                new NamedColorVM(
                    new NamedColor
                    {
                        name = "(Root Algo Type)"
                    }, false);

            var named_order_colors_palette = new ColorPaletteVM(ColorPalette.factory_order_colors_palette(_model.factory));

            named_order_colors_palette.named_colors.Insert(0, root_algo_color_item);

            custom_badge_color_palettes.Insert(0, named_order_colors_palette);

            _version = new VersionContainer<Snapshot>(_snapshot);


                // Model properties defaulted/mapped from def_data
            _name = backing<string>(nameof(name), def_data.name);
            _abbreviation = backing<string>(nameof(abbreviation), "");
            _selected_format = backing<AlgoFormats>(nameof(selected_format), init_format);
            // Derived value, recomputed through refresh() whenever favorite_index changes.
            _is_favorite = backing<bool>(nameof(is_favorite), () => _favorite_index != null);
            _is_expanded = backing<bool>(nameof(is_expanded), true);
            _is_selected = backing<bool>(nameof(is_selected), true);
            // Dirty when nothing has been committed yet or when the committed snapshot differs
            // from the current version's value.
            _is_dirty = backing<bool>(nameof(is_dirty), () => _committed == null || !_committed.Value.Equals(_version.value));
            _is_valid = backing<bool>(nameof(is_valid), true);
            // The initial root comes from def_data's order type. GetOrAdd only builds it from JSON
            // when no root with that key exists.
            _algo_root = backing<IAlgoVM>(nameof(algo_root), _algo_roots.GetOrAdd(def_data.order_type, _ => AlgoOrderVM.create_from_json(def_data.json_value, _factory)));
            _visible_algo_root = backing<IAlgoVM>(nameof(visible_algo_root), null);
            _can_redo = backing<bool>(nameof(can_redo), () => _edit_stack.get_can_redo(_version.value));
            _can_undo = backing<bool>(nameof(can_undo), () => _edit_stack.get_can_undo(_version.value));
            _can_redo.Changed += _on_can_redo_changed;
            _can_undo.Changed += _on_can_undo_changed;
            // Turning the custom badge color off resets its stored value to the root algo's meta
            // color.
            custom_badge_color.enabled_changed += () =>
                {
                    if (!custom_badge_color.enabled && algo_root != null)
                        custom_badge_color.value = algo_root.meta.Color.argb_color();
                };

            // Runs after each local change: bumps the version, records the new snapshot (only when
            // a root exists), then updates dirty, validity (false without a root) and undo/redo
            // flags.
            _refresh_on_local_changes = new DeferrableActionWrapper(() =>
                {
                    _version.increment_version();
                    if (algo_root != null)
                        _edit_stack.push_distinct(_version.value);
                    _is_dirty.refresh();
                    _is_valid.set(algo_root?.is_valid ?? false);
                    _refresh_undo_redo();
                });

            // visible_algo_root mirrors algo_root on every change.
            disposable.Add(_algo_root.observe_current().Subscribe(v => _visible_algo_root.set(v)));

            // All wiring and the initial load run inside this suppression scope. _on_loaded then
            // sets up the history and baseline explicitly.
            using (_refresh_on_local_changes.supress_execution())
            {
                // When custom_badge_color is null, the fill falls back to the root's badge color.
                // Changes to name, abbreviation or badge_fill all feed the shared refresh action.
                disposable.AddRange(
                    custom_badge_color.observe_nullable()
                       .Subscribe(v => Set(ref _badge_fill, (v ?? algo_root.safe_get_badge_color()).to_brush(), nameof(badge_fill))),

                    as_demuxer().subscribe_many(_refresh_on_local_changes.execute,
                            nameof(name),
                            nameof(abbreviation),
                            nameof(badge_fill)),

                    _edit_pane_vs_model.add_source(nameof(BadgeSelector),
                        custom_badge_color.observe_nullable().Select(t => t.HasValue ? BadgeSelector.Active : BadgeSelector.Inactive), false),
                    _edit_pane_vs_model.add_source(nameof(Abbreviation), _abbreviation.observe_current().Select(a =>
                        string.IsNullOrEmpty(a) ? Abbreviation.Unpopulated : Abbreviation.Populated), false),

                    _algo_root.observe_current().SubscribeEach(vm =>
                    {
                        // For a non-null root, the "(Root Algo Type)" palette entry takes the
                        // root's color, and the root's definition changes are routed into the
                        // refresh action.
                        if (vm != null)
                        {
                            root_algo_color_item.assign_color(vm.meta.Color.argb_color());
                            return vm
                                .subscribe_definition()
                                .Subscribe((_) => _refresh_on_local_changes.execute());
                        }

                        return null;
                    }),
                    algo_roots.connect_item_hooks(a => a as IDisposable ?? Disposable.empty),
                    Disposable.Create(() =>
                        {
                            // Detaches the constructor's own handlers from the undo/redo
                            // properties when the view model is disposed.
                            _can_redo.Changed -= _on_can_redo_changed;
                            _can_undo.Changed -= _on_can_undo_changed;
                        })
                );
                // Persisted keys get metadata tracking, delivered on the dispatcher, and a rename
                // state taken from the UI options. Order-type keys show the name as inactive.
                // Other modes leave the Name state unset.
                switch (key.mode)
                {
                    case AlgoKey.Mode.Persisted:
                        _metadata = new AlgoDefinitionMetadata(key);
                        disposable.Add(_model.algo_model.metadata_service.subscribe_metadata(key)
                                .OnDispatcher()
                                .Subscribe(_on_metadata));

                        _edit_pane_vs_model.set_state(nameof(Name), options.can_modify_definition_name ? Name.Active : Name.CannotRenameDefinition);
                        break;
                    case AlgoKey.Mode.OrderType:
                        _edit_pane_vs_model.set_state(nameof(Name), Name.Inactive);
                        break;
                }

                // Each time the format or the effective permissions change, and structure editing
                // is allowed, default roots are added for every enabled order type of that format.
                // The refresh is deferred across the whole batch.
                var algo_permissions_obs = _permissions_mask.observe_result();
                disposable.Add(
                    _selected_format.observe_current()
                        .CombineLatest(algo_permissions_obs, (fmt, perms) => (fmt, perms))
                        .Subscribe(t =>
                        {
                            if ((t.perms & AlgoEditingPermissions.AllowEditStructure) != 0)
                                using (_refresh_on_local_changes.defer_execution())
                                {
                                    var tor_data = _model.factory.enabled_algo_orders_data(t.fmt);
                                    var default_order_type = OrderDataHelper.default_order_type(t.fmt);
                                    _load_algo_data(tor_data, default_order_type);
                                }
                        })
                );

                // Takes ownership of all subscriptions created above.
                _dispose = disposable;

                // Loads the definition JSON into the selected root, then _on_loaded resets the
                // history and records the result as committed.
                algo_root.load_from(def_data.json_value);
                _on_loaded();
            }
        }

        /// <summary>
        /// First adds a default root for each OrderType-mode entry that has no root yet. Then it
        /// reselects a root: the current root's order type first, then default_order_type, then the
        /// first root in the collection. This method only adds roots, so whenever a root was
        /// already selected the first choice succeeds; the fallbacks matter only when algo_root was
        /// null. With an empty collection the last step selects null.
        /// </summary>
        private void _load_algo_data(IReadOnlyDictionary<AlgoKey, AlgoData> algo_data, string default_order_type)
        {
            var current_algo_root_order_type = algo_root?.order_type;

            bool try_select(string order_type)
            {
                if ((order_type != null) && _algo_roots.TryGetValue(order_type, out var vm))
                {
                    algo_root = vm;
                    return true;
                }

                return false;
            }


            foreach (var data in algo_data.Values)
            {
                if (data.key.mode == AlgoKey.Mode.OrderType)
                {
                    var order_type = data.key.order_type;

                    if (!_algo_roots.ContainsKey(order_type))
                    {
                        _algo_roots.Add(AlgoOrderVM.create_default(order_type, _factory));
                    }
                }
            }

            if (!try_select(current_algo_root_order_type))
            {
                if (!try_select(default_order_type))
                {
                    algo_root = algo_roots.FirstOrDefault();
                }
            }
        }

        public bool is_favorite => _is_favorite.Value;

        public bool is_expanded
        {
            get => _is_expanded.Value;
            set => _is_expanded.set(value);
        }

        public bool is_selected
        {
            get => _is_selected.Value;
            set => _is_selected.set(value);
        }

        public bool is_dirty => _is_dirty.Value;

        public bool is_valid => _is_valid.Value;

        public bool is_persisted => key.mode != AlgoKey.Mode.Persisted;

        /// <summary>
        /// Definitions without an OrderType key are grouped under Studio. OrderType definitions
        /// take the group of their root, which must then be non-null.
        /// </summary>
        public AlgoDisplayGroup group
        {
            get
            {
                if (key.mode != AlgoKey.Mode.OrderType)
                    return AlgoDisplayGroup.Studio;

                return algo_root.group;
            }
        }

        public bool can_redo => _can_redo.Value;
        public bool can_undo => _can_undo.Value;

        public IObservable<bool> subscribe_is_definition_dirty()
        {
            return _is_dirty.observe_current();
        }

        public IObservable<bool> subscribe_is_valid()
        {
            return _is_valid.observe_current();
        }

        public EnabledValueVM<Color> custom_badge_color { get; } = new EnabledValueVM<Color>();

        public ObservableCollection<ColorPaletteVM> custom_badge_color_palettes { get; } = new ObservableCollection<ColorPaletteVM>();

        private Brush _badge_fill;

        public Brush badge_fill => _badge_fill;

        public AlgoFormats selected_format
        {
            get => _selected_format.Value;
            set => _selected_format.set(value);
        }

        public ObservableCollection<string> edit_pane_visual_states => _edit_pane_vs_model.states;
        public ObservableCollection<string> tree_view_visual_states => _tree_view_vs_model.states;

        /// <summary>
        /// Holds both the adjustable mask and the raw permissions. result is the effective value
        /// exposed through editing_permissions and observed by the constructor.
        /// </summary>
        private readonly EnumMaskInt32<AlgoEditingPermissions> _permissions_mask = new EnumMaskInt32<AlgoEditingPermissions>();

        public AlgoEditingPermissions editing_permissions_mask
        {
            get => _permissions_mask.mask;
            set => _permissions_mask.mask = value;
        }

        public AlgoEditingPermissions editing_permissions => _permissions_mask.result;

        /// <summary>
        /// Does nothing when no root is selected. Otherwise the root fills dst, using this
        /// definition's name.
        /// </summary>
        public void get_algo_params(ObservableCollection<AlgoParamsGroupVM> dst)
        {
            if (_algo_root.Value != null)
            {
                _algo_root.Value.get_algo_params(name, dst);
            }
        }

        /// <summary>
        /// Changing the leg count is committed right away, so it becomes the new baseline instead
        /// of showing as an unsaved edit.
        /// </summary>
        public void set_legs_number(int nlegs)
        {
            _algo_root.Value?.set_legs_number(nlegs);
            mark_committed();
        }

        private int? _favorite_index;

        public int? favorite_index
        {
            get => _favorite_index;
            set
            {
                if (Set(ref _favorite_index, value))
                {
                    _is_favorite.refresh();
                }
            }
        }

        /// <summary>
        /// Baseline snapshot for is_dirty. It is null until a load, reload, metadata update or
        /// commit sets it.
        /// </summary>
        private Snapshot? _committed;
        private AlgoDefinitionMetadata _metadata;

        /// <summary>
        /// Requires a committed snapshot, since _committed.Value throws InvalidOperationException
        /// when it is null. The baseline is reapplied with the refresh deferred, and then recorded
        /// as committed again.
        /// </summary>
        public void load_committed()
        {
            using (_refresh_on_local_changes.defer_execution())
                _assign_from_data(_committed.Value);

            _on_committed_changed();
        }

        /// <summary>
        /// Ignored when no root is selected. Otherwise the current version becomes the baseline and
        /// is applied through load_committed.
        /// </summary>
        public void mark_committed()
        {
            if (algo_root != null)
            {
                _committed = _version.value;
                load_committed();
            }
        }

        /// <summary>
        /// Reuses the root for the JSON's order type, loading the JSON into it, or creates one. The
        /// name then comes from the template-name field ("" when absent). The key becomes a
        /// persisted template key when an id is present, and a new unpersisted key otherwise.
        /// _on_loaded finally clears the history and commits the loaded state.
        /// </summary>
        public void load(JObject json_def)
        {
            var order_type = AlgoOrderSchema.get_order_type(json_def);
            if (algo_root?.order_type == order_type)
            {
                algo_root.load_from(json_def);
            }
            else
            {
                if (_algo_roots.TryGetValue(order_type, out var vm))
                {
                    vm.load_from(json_def);
                    algo_root = vm;
                }
                else
                {
                    algo_roots.Add(vm = _mk_algo_root(json_def));
                    algo_root = vm;
                }
            }

            name = JsonUtils.get_str(json_def, AlgoOrderSchema.Constants.algo_template_name, "");
            var id = JsonUtils.get_long_or_null(json_def, AlgoOrderSchema.Constants.algo_template_id);
            if (id != null)
                _key = AlgoKey.from_algo_template_id((uint)id);
            else
                _key = AlgoKey.create_unpersisted();

            _on_loaded();
        }

        private IAlgoVM _mk_algo_root(JObject json_def)
        {
            return AlgoOrderVM.create_from_json(json_def, _factory);
        }


        /// <summary>
        /// _assert_can_load rejects data whose key differs from this definition's key. The current
        /// state is pushed first, so the reload can be undone back to it.
        /// </summary>
        public void reload_definition(AlgoData data)
        {
            _assert_can_load(data.key);

            if (algo_root != null)
                _edit_stack.push_distinct(_version.value);

            using (_refresh_on_local_changes.defer_execution())
                _assign_from_data(data);

            _on_committed_changed();
        }

        /// <summary>
        /// Resets the edit stack to a single fresh version and makes that version the committed
        /// baseline, so a freshly loaded definition is clean and has nothing to undo.
        /// </summary>
        private void _on_loaded()
        {
            _is_valid.set(algo_root?.is_valid ?? false);
            _version.increment_version();
            _edit_stack.reset(_version.value);
            _on_committed_changed();
        }

        /// <summary>
        /// Builds a separate view model for the persisted data, carrying over the selected format
        /// and current permission mask.
        /// </summary>
        public AlgoDefinitionVM to_persisted(AlgoData def)
        {
            return new AlgoDefinitionVM(_model, def, selected_format, editing_permissions_mask);
        }

        /// <summary>
        /// Metadata arrives from the service, not from user edits, so the shared refresh is
        /// suppressed. When the stack's size and pos are both 1, the stack is reset so the update
        /// is not an undo step; otherwise the new state is pushed. Either way the result becomes
        /// the committed baseline.
        /// </summary>
        void _on_metadata(AlgoDefinitionMetadata metadata)
        {
            using (_refresh_on_local_changes.supress_execution())
            {
                _abbreviation.set(metadata.abbreviation);
                custom_badge_color.set_nullable(metadata.badge_color);
                _version.increment_version();
                if (_edit_stack.size == 1 && _edit_stack.pos == 1)
                {
                    _edit_stack.reset(_version.value);
                }
                else
                {
                    _edit_stack.push_distinct(_version.value);
                }
                _on_committed_changed();
            }
        }

        /// <summary>
        /// Without a root, a stub Limit-order definition is produced instead. Persisted keys write
        /// their template id into the JSON, and a non-empty name is written as the template name.
        /// </summary>
        public AlgoData create_algo_def()
        {
            var def = algo_root != null
                ? algo_root.create_assigned()
                : AlgoOrderSchema.make_stub_schema(algo_order_type: OrderTypes.Limit).make_definition();

            if (algo_root != null)
            {
                switch (key.mode)
                {
                    case AlgoKey.Mode.Persisted:
                        def[AlgoOrderSchema.Constants.algo_template_id] = (long)key.persisted;
                        break;
                }
            }

            if (!name.IsNullOrEmpty())
                def[AlgoOrderSchema.Constants.algo_template_name] = name;

            return AlgoData.from_json_def(def, name, key);
        }

        /// <summary>
        /// Combines the metadata received for a persisted key with the current abbreviation and
        /// badge color.
        /// </summary>
        public AlgoDefinitionMetadata create_metadata()
        {
            return _metadata.with(abbreviation: abbreviation, badge_color: new NullableColorProto(custom_badge_color.get_nullable()));
        }

        /// <summary>
        /// Identity rests on key alone, consistent with GetHashCode, so two view models with the
        /// same key compare equal whatever their contents.
        /// </summary>
        public bool Equals(AlgoDefinitionVM other)
        {
            return other != null && key == other.key;
        }

        public override bool Equals(object obj)
        {
            return Equals(obj as AlgoDefinitionVM);
        }

        public override int GetHashCode()
        {
            return key.GetHashCode();
        }

        public override string ToString()
        {
            // Formats as "<order type>:<name>", for example order type "A" and name "B" give
            // "A:B". Without a root the prefix is "!:".
            return (algo_root != null ? algo_root.order_type + ":" : "!:") + name;
        }


        /// <summary>
        /// The mode is checked before full key equality, so a mode mismatch reports both modes in
        /// its message.
        /// </summary>
        private void _assert_can_load(AlgoKey data_key)
        {
            if (key.mode != data_key.mode)
                throw new InvalidOperationException($"{typeof(AlgoDefinitionVM)} '{nameof(key)}.{nameof(key.mode)}' must be {data_key.mode} (actually {key.mode}), to load specified data.");

            if (key != data_key)
                throw new InvalidOperationException($"{typeof(AlgoDefinitionVM)} '{nameof(key)}' not equal to the key generated from the specified data.");
        }

        private void _on_can_redo_changed(bool oldval, bool newval)
        {
            can_redo_changed?.Invoke();
        }

        private void _on_can_undo_changed(bool oldval, bool newval)
        {
            can_undo_changed?.Invoke();
        }

        /// <summary>
        /// Restores every field a Snapshot captures: definition data, format, abbreviation and
        /// badge color.
        /// </summary>
        private void _assign_from_data(Snapshot state)
        {
            _assign_from_data(state.data);
            _selected_format.set(state.format);
            _abbreviation.set(state.abbreviation);
            custom_badge_color.set_nullable(state.custom_badge_color);
        }

        private void _assign_from_data(AlgoData data)
        {
            _assign_from_data(data.name, data.json_value);
        }

        /// <summary>
        /// Selects or creates the root for the JSON's order type and then always loads the JSON
        /// into it, even when GetOrAdd just built it from the same JSON.
        /// </summary>
        private void _assign_from_data(string name, JObject json_def)
        {
            this.name = name;
            algo_root = _algo_roots.GetOrAdd(AlgoOrderSchema.get_order_type(json_def), _ => _mk_algo_root(json_def));
            algo_root.load_from(json_def);
        }

        /// <summary>
        /// Immutable record of one editable state, used for the edit stack, the version value and
        /// the committed baseline. Equality compares all four fields.
        /// </summary>
        public struct Snapshot : IEquatable<Snapshot>
        {
            public readonly AlgoData data;
            public readonly string abbreviation;
            public readonly Color? custom_badge_color;
            public readonly AlgoFormats format;

            public Snapshot(AlgoData data, string abbreviation, Color? custom_badge_color, AlgoFormats format)
            {
                this.data = data;
                this.abbreviation = abbreviation;
                this.custom_badge_color = custom_badge_color;
                this.format = format;
            }

            public bool Equals(Snapshot other)
            {
                return data == other.data
                       && abbreviation == other.abbreviation
                       && custom_badge_color == other.custom_badge_color
                       && format == other.format;
            }

            public override bool Equals(object obj)
            {
                return EqualityComparer.equals_obj(this, obj);
            }

            public override int GetHashCode()
            {
                // Combines the same four fields that Equals compares, treating null abbreviation
                // and color as 0.
                return EqualityComparer.aggregate_hash(
                    data.GetHashCode(),
                    abbreviation?.GetHashCode() ?? 0,
                    custom_badge_color?.GetHashCode() ?? 0,
                    (int)format
                );
            }

            public static bool operator ==(Snapshot a, Snapshot b) => a.Equals(b);
            public static bool operator !=(Snapshot a, Snapshot b) => !a.Equals(b);

        }

        /// <summary>
        /// Makes the current version the clean baseline, then raises change notifications for both
        /// snapshot properties so bindings can compare them.
        /// </summary>
        private void _on_committed_changed()
        {
            _committed = _version.value;
            _is_dirty.refresh();
            _refresh_undo_redo();
            RaisePropertyChanged(nameof(committed_value), nameof(current_value));
        }

        public Snapshot? committed_value => _committed;

        public Snapshot current_value => _version.value;

        private void _refresh_undo_redo()
        {
            _can_undo.refresh();
            _can_redo.refresh();
        }

        /// <summary>
        /// Pulls snapshots from the stack until one differs from the current state, which skips
        /// entries equal to what is already shown. The first differing one is applied with the
        /// refresh deferred. If the stack runs out, no state changes and only the undo/redo flags
        /// are refreshed.
        /// </summary>
        void _restore(TryGetValue<Snapshot> try_get_snapshot)
        {
            while (try_get_snapshot(out Snapshot state))
            {
                var current_state = _version.value;
                if (!current_state.Equals(state))
                {
                    using (_refresh_on_local_changes.defer_execution())
                        _assign_from_data(state);
                    return;
                }
            }

            _refresh_undo_redo();
        }

        public void undo()
        {
            _restore(_edit_stack.try_undo);
        }

        public void redo()
        {
            _restore(_edit_stack.try_redo);
        }

        /// <summary>
        /// Captures the current definition through create_algo_def, together with the abbreviation,
        /// badge color and format.
        /// </summary>
        private Snapshot _snapshot()
        {
            return new Snapshot(create_algo_def(), abbreviation, custom_badge_color.get_nullable(), selected_format);
        }

        /// <summary>
        /// Compares the definition data by key, name and json_value instead of by AlgoData
        /// equality. The hash leaves out json_value, so states that compare equal still hash alike.
        /// </summary>
        private struct SnapshotTemplateEqualityComparer : IEqualityComparer<Snapshot>
        {
            public bool Equals(Snapshot x, Snapshot y)
            {
                return x.abbreviation == y.abbreviation
                       && x.custom_badge_color == y.custom_badge_color
                       && x.format == y.format
                       && x.data.key == y.data.key
                       && x.data.name == y.data.name
                       && x.data.json_value.Equals(y.data.json_value);
            }

            public int GetHashCode(Snapshot obj)
            {
                return EqualityComparer.aggregate_hash(
                    obj.abbreviation?.GetHashCode() ?? 0,
                    obj.custom_badge_color?.GetHashCode() ?? 0,
                    (int)obj.format,
                    obj.data.key.GetHashCode(),
                    obj.data.name?.GetHashCode() ?? 0
                );
            }
        }
    }
}
