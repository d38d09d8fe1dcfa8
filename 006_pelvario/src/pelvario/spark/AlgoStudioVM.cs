/*
 * Backs an algo studio window. It keeps an observable, keyed list of algo definition view models
 * in step with the model's definition table, tracks the selected definition, and exposes add,
 * clone, save and revert commands. Model updates pass through a TableUpdateBuffer and are applied
 * on the dispatcher. Saving holds that buffer's scope open, so unpersisted placeholders can be
 * swapped for their persisted versions while model updates are held back. Streams derived from the
 * selection drive command enablement, tooltips and the editable content, and every subscription is
 * owned by one CompositeDisposable.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Diagnostics.CodeAnalysis;
using System.Linq;
using System.Reactive.Disposables;
using System.Reactive.Linq;
using System.Threading.Tasks;
using System.Windows.Input;
using briribex;
using briribex.api.core;
using briribex.proto;
using briribex.shell;
using briribex.utils;
using Newtonsoft.Json.Linq;
using pelvario.collections;
using pelvario.ui;
using pelvario.ui.shell;
using pelvario.ui.utility;
using pelvario.utils;

namespace pelvario.spark
{
internal class AlgoStudioVM : DisposableViewModelBase
{
    //--------------------------------------------------------------------------
    // create/load_from

    public AlgoStudioWindowFactory.StartupData create()
    {
        // The window has no startup data of its own, so an empty StartupData is returned.
        return new AlgoStudioWindowFactory.StartupData();
    }
    /// <summary>
    /// Nothing is restored, which matches create writing nothing.
    /// </summary>
    public void load_from(AlgoStudioWindowFactory.StartupData state)
    {
    }

    //--------------------------------------------------------------------------
    // construction

    static readonly AlgoFormats _studio_formats = AlgoFormats.Exchange | AlgoFormats.Spreader | AlgoFormats.Multileg;

    /// <summary>
    /// The properties are built first because the subscriptions below call subscribe_definition,
    /// which reads _selected_definition.
    /// </summary>
    public AlgoStudioVM(OrdersModel model)
    {
        _model = model;

        // PropertyVMs..
        _selected_definition = backing<AlgoDefinitionVM>("selected_definition");
        // Editable content switches to each newly selected definition's algo root stream and is
        // delivered on the dispatcher.
        _editable_content = backing<IAlgoVM>("editable_content",
            subscribe_definition()
            .SelectManyInSeries(def => def?.observe_algo_root())
            .OnDispatcher());

        // commands..
        add_definition_cmd = new DelegateCommand(() =>
        {
            // The preferred schema is the one for new_algo_root_order_type. Without it, the first
            // current schema is used, and with no schemas at all a stub schema is built for that
            // order type.
            string order_type = AlgoDefinitionVM.new_algo_root_order_type;
            if (!model.algo_model.algo_orders_current.TryGetValue(order_type, out AlgoOrderSchema new_ao))
                new_ao = model.algo_model.algo_orders_current.TryFirst()?.Value ?? AlgoOrderSchema.make_stub_schema(order_type, null);

            var def = new_ao.make_definition();

            // This adds and selects the placeholder, so the next two lines act on it through
            // selected_definition.
            _create_and_select_placeholder_definition(def, name: "New Algo");

            selected_definition.algo_root.load_default_values();
            // Committing after loading defaults makes those defaults the baseline, so a fresh algo
            // is not dirty and revert returns to the defaults.
            selected_definition.mark_committed();
        });
        clone_selected_definition_cmd = new DelegateCommand(() =>
        {
            // Cloning with no selection, or with a selection lacking an algo root, falls back to
            // adding a new definition.
            if (selected_definition == null || selected_definition.algo_root == null)
            {
                add_definition_cmd.Execute(null);
                return;
            }

            // The clone gets a copy of the root's JObject, and its name gains a suffix, e.g.
            // "Spread A" becomes "Spread A - Copy", while an empty name gives "New Algo".
            _create_and_select_placeholder_definition(
                PropertyWrapperVMUtils.create_assigned<JObject>((IPropertyWrapperVM<JObject>)selected_definition.algo_root),
                name: string.IsNullOrEmpty(selected_definition.name) ? "New Algo" :
                      selected_definition.name + " - Copy");
        });
        // Only AlgoDefinitionVM content is saved; any other content passed to the command is
        // ignored.
        var save_command = new ObservantAsyncCommand<IAlgoStudioContentVM>(async content =>
        {
                if (content is AlgoDefinitionVM def)
                    await save_definition(def);
        });
        save_cmd = save_command;
        _save_cmd_tooltip = backing<string>("save_cmd_tooltip", () =>
        {
            var sel = selected_definition;
            if (sel != null)
            {
                // Invalidity is reported before dirtiness, so an invalid, edited definition shows
                // "Invalid parameter(s)".
                if (!sel.is_valid)
                    return "Invalid parameter(s)";
                switch (sel.key.mode)
                {
                case AlgoKey.Mode.Persisted:
                    return sel.is_dirty ? "Save changes to '" + sel.name + "'" : "No changes to save";
                case AlgoKey.Mode.Unpersisted:
                    // An unpersisted definition with no edits shows a cannot-save message.
                    return sel.is_dirty ? "Save '" + sel.name + "'" : "Cannot Save '" + sel.name + "'";
                }
            }
            return null;
        });

        // Revert reloads the committed values of whatever content the command receives.
        var revert_command = new ObservantCommand<IAlgoStudioContentVM>(c =>
        {
            c.load_committed();
        });
        revert_cmd = revert_command;
        _revert_cmd_tooltip = backing<string>("revert_cmd_tooltip", () =>
        {
            var sel = selected_definition;
            // Revert only applies to persisted definitions, so other modes get no tooltip.
            if (sel == null || sel.key.mode != AlgoKey.Mode.Persisted)
                return null;
            return sel.is_dirty ? "Revert changes to '" + sel.name + "'" : "No changes to revert";
        });

        // collections..
        _definitions_view = new ListCollectionView<AlgoDefinitionVM>(definitions);
        _definitions_view.CustomSort = AlgoCollectionHelper.algo_definition_vm_comparer.to_non_generic();
        // Unpersisted definitions and persisted ones without metadata are always shown; a
        // persisted definition is hidden only when its metadata is marked hidden.
        definitions_view.Filter = d => d.key.mode != AlgoKey.Mode.Persisted || !_persisted_meta.TryGetValue(d.key, out var meta)
            || !meta.is_hidden;

        // observation..
        _definitions_update_buffer = new TableUpdateBuffer<AlgoData, AlgoKey>(def_d => def_d.key);

        // Save is enabled when the selection is valid and is either dirty or persisted, and revert
        // is enabled when it is dirty. With no selection both streams yield false. Each stream
        // also refreshes its tooltip. The item hook joins each definition's dirty stream into
        // _any_dirty_monitor and ties the definition itself to the hook's lifetime.
        _dispose = new CompositeDisposable(
            _model.algo_model.definitions.Subscribe(_definitions_update_buffer),

            _definitions_update_buffer
            .OnDispatcher()
            .Subscribe(u =>
            {
                // Each batched table update creates view models for persisted definitions through
                // the helper, and afterwards the first definition is selected if nothing is.
                var orig_selected = selected_definition;

                // maintain user-committed definitions on update from model..
                AlgoCollectionHelper.update_persisted_definitions(_definitions, u,
                    def_d => AlgoDefinitionVM.create(_model, def_d, _studio_formats));

                // if nothing is selected... select first..
                if (selected_definition == null && definitions.FirstOrDefault() is var first && first != null)
                    selected_definition = first;
            }),

            _model.algo_model.metadata_service.subscribe_metadata()
            .OnDispatcher()
            .Subscribe(meta =>
            {
                // Replacing the metadata map and refreshing the view re-runs the hidden filter on
                // every definition.
                _persisted_meta = meta;
                definitions_view.Refresh();
            }),

            subscribe_definition()
            .SelectManyInSeries(def =>
                Observable.CombineLatest(
                    def?.subscribe_is_valid() ?? Observable.Return(false),
                    def?.subscribe_is_definition_dirty() ?? Observable.Return(false),
                    (valid, dirty) => valid && (dirty || (def?.is_persisted ?? false))))
            .OnDispatcher()
            .Subscribe(new CompositeObserver<bool>(save_command)
                { { _ => _save_cmd_tooltip.refresh() } }),

            subscribe_definition()
            .SelectManyInSeries(def =>
                def?.subscribe_is_definition_dirty() ?? Observable.Return(false))
            .OnDispatcher()
            .Subscribe(new CompositeObserver<bool>(revert_command)
                { { _ => _revert_cmd_tooltip.refresh() } }),

            definitions
            .connect_item_hooks(d => new CompositeDisposable(
                _any_dirty_monitor.join(d),
                d))
            );
    }

    /// <summary>
    /// The placeholder is added under its own key, then selected, then announced so a view can
    /// react to it, for example by focusing its name.
    /// </summary>
    private void _create_and_select_placeholder_definition(JObject def = null, string name = null)
    {
        var placeholder = AlgoDefinitionVM.create_placeholder(_model, def, name, _studio_formats);

        _definitions.Add(placeholder);
        selected_definition = placeholder;
        request_view_focus_name?.Invoke(placeholder);
    }
    public event Action<AlgoDefinitionVM> request_view_focus_name;

    //--------------------------------------------------------------------------
    // [Property]s

    public ObservableCollection<AlgoDefinitionVM> definitions
    {
        get { return _definitions; }
    }
    /// <summary>
    /// The collection is keyed by each definition's key, which is what Replace in _save uses to
    /// find the placeholder.
    /// </summary>
    readonly ObservableKeyedCollection<AlgoDefinitionVM,AlgoKey> _definitions = new ObservableKeyedCollection<AlgoDefinitionVM, AlgoKey>(d => d.key);

    /// <summary>
    /// The map starts empty, so the filter shows every definition until metadata arrives.
    /// </summary>
    IReadOnlyDictionary<AlgoKey, AlgoDefinitionMetadata> _persisted_meta = new Dictionary<AlgoKey, AlgoDefinitionMetadata>();

    //--------------------------------------------------------------------------
    // Non-Property fields/functions..
    public ObservableCollection<string> content_visual_states { get; } = new ObservableCollection<string>();

    public AlgoDefinitionVM selected_definition
    {
        get { return _selected_definition.Value; }
        set { _selected_definition.set(value); }
    }
    readonly Property<AlgoDefinitionVM> _selected_definition;

    public IAlgoVM editable_content
    {
        get { return _editable_content.Value; }
    }
    readonly Property<IAlgoVM> _editable_content;

    public ICollectionView<AlgoDefinitionVM> definitions_view
    {
        get { return _definitions_view; }
    }
    readonly ListCollectionView<AlgoDefinitionVM> _definitions_view;

    public ICommand add_definition_cmd { get; }

    public ICommand clone_selected_definition_cmd { get; }

    public ICommand save_cmd { get; }
    public ICommand revert_cmd { get; }

    public string save_cmd_tooltip { get { return _save_cmd_tooltip.Value; } }
    readonly DelegateProperty<string> _save_cmd_tooltip;

    public string revert_cmd_tooltip { get { return _revert_cmd_tooltip.Value; } }
    readonly DelegateProperty<string> _revert_cmd_tooltip;


    public IObservable<AlgoDefinitionVM> subscribe_definition()
    {
        // Emits the current selection and every later change.
        return _selected_definition.observe_current(true);
    }

    public IObservable<bool> subscribe_dirty()
    {
        // The monitor is fed by each definition's dirty stream through the item hooks set up in
        // the constructor.
        return _any_dirty_monitor;
    }
    public async Task remove_definition(AlgoDefinitionVM definition)
    {
        // A persisted definition is removed through the model, and the local list is left to the
        // model's updates. An unpersisted one exists only locally and is dropped directly.
        if (definition.key.mode == AlgoKey.Mode.Persisted)
            await _model.algo_model.remove_definition(definition.key);
        else
            definitions.Remove(definition);
    }

    public Task save_definition(AlgoDefinitionVM definition)
    {
        return _save(new[] { definition });
    }

    public Task save_all()
    {
        return _save(definitions);
    }

    /// <summary>
    /// Saves every definition in parallel, then on the dispatcher swaps each newly saved
    /// placeholder for a persisted view model and restores the selection by position.
    /// </summary>
    async Task _save(IEnumerable<AlgoDefinitionVM> definitions)
    {
        var orig_selected = selected_definition;
        // The index is captured because Replace swaps in a new object, which can change the
        // selection reference.
        int orig_selected_index = orig_selected == null ? -1 : this.definitions.IndexOf(orig_selected);

        // Model updates caused by the saves are held while this scope is open, so they cannot race
        // the placeholder replacement below.
        using (_definitions_update_buffer.buffer_updates())
        {
            // The list is materialized once so that results[i] lines up with def_list[i].
            IList<AlgoDefinitionVM> def_list = definitions as IList<AlgoDefinitionVM> ?? definitions.ToList();

            await Task.WhenAll(
                def_list.Select(async d =>
                {
                    // A null result means the definition was not saved, and then no metadata is
                    // written for it.
                    var def = await _model.algo_model.save_definition(d.create_algo_def());

                    if (def != null)
                    {
                        // also save current metadata..
                        await _model
                            .algo_model
                            .metadata_service
                            .update_metadata(def.Value.key, (AlgoDefinitionMetadata m) => d.create_metadata().with(id: def.Value.key));
                    }

                    return def;
                }))
            .ContinueOnDispatcher(t =>
            {
                // A faulted or cancelled save is logged and nothing is replaced.
                if (t.Status != TaskStatus.RanToCompletion)
                {
                    Log.debug_fatal(Log.Ui, $"Algo Studio error saving definitions: unexpected Task.Status '{t.Status}'.");
                    return;
                }

                AlgoData?[] results = t.Result;
                Log.assert(results.Length == def_list.Count);

                // Only unpersisted definitions that got a result are replaced, under their old
                // key.
                for (int i = 0; i < results.Length; ++i)
                    if (def_list[i].key.is_persisted == false && results[i].HasValue)
                        _definitions.Replace(def_list[i].key, def_list[i].to_persisted(results[i].Value));

                // For example, if a placeholder at index 3 is replaced and the selection changed,
                // index 3 is selected again, as long as it is still in range.
                if (!ReferenceEquals(selected_definition, orig_selected) && orig_selected_index >= 0 && orig_selected_index < this.definitions.Count)
                    selected_definition = this.definitions[orig_selected_index];
            });
        }
    }

    readonly OrdersModel _model;
    readonly TableUpdateBuffer<AlgoData,AlgoKey> _definitions_update_buffer; // buffers updates if BufferScope is open.
    readonly ReactiveThresholdMonitor<AlgoDefinitionVM> _any_dirty_monitor = new ReactiveThresholdMonitor<AlgoDefinitionVM>(d => d.subscribe_is_definition_dirty());
}
}
