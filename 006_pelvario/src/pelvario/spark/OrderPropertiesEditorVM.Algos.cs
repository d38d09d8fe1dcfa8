using System;
using System.Collections.Generic;
using System.Collections.Immutable;
using System.Linq;
using System.Reactive.Linq;
using briribex.api;
using briribex.api.orderman;
using pelvario.collections;
using pelvario.ui;

namespace pelvario.spark
{
    // More of OrderPropertiesEditorVM (OrderPropertiesEditorVM.cs): the algo of new orders, picked from the algo
    // orders enabled for the security and the user's saved definitions, with the ladder's favourite algos.
    partial class OrderPropertiesEditorVM
    {
        readonly ObservableKeyedCollection<AlgoDefinitionVM, AlgoKey> _algo_definitions = new ObservableKeyedCollection<AlgoDefinitionVM, AlgoKey>(d => d.key);
        readonly Stack<AlgoDefinitionVM> _previous_algo_definitions = new Stack<AlgoDefinitionVM>();
        AlgoDefinitionVM _selected_algo_definition;
        AlgoID? _desired_algo;
        IReadOnlyDictionary<AlgoKey, LadderFavoriteAlgoItem> _favorite_algos = ImmutableDictionary<AlgoKey, LadderFavoriteAlgoItem>.Empty;

        public IEnumerable<AlgoDefinitionVM> algo_definitions => _algo_definitions;

        /// <summary>
        /// A new pick keeps the one it replaces for try_pop_selected_algo_definition.
        /// </summary>
        public AlgoDefinitionVM selected_algo_definition
        {
            get => _selected_algo_definition;
            set
            {
                var previous = _selected_algo_definition;
                if (!Set(ref _selected_algo_definition, value)) return;
                if (previous != null) _previous_algo_definitions.Push(previous);
                RaisePropertyChanged(nameof(selected_favorite_algo_definition));
            }
        }

        /// <summary>
        /// The selected algo while it is one of the favourites, else null.
        /// </summary>
        public AlgoDefinitionVM selected_favorite_algo_definition =>
            _selected_algo_definition != null && _favorite_algos.ContainsKey(_selected_algo_definition.key) ? _selected_algo_definition : null;

        /// <summary>
        /// The favourite algos in their order, laid out in favorite_algos_column_count columns.
        /// </summary>
        public IReadOnlyList<AlgoDefinitionVM> favorite_algos =>
            _favorite_algos.OrderBy(kv => kv.Value.sort_index).Select(kv => _algo_definitions.TryGetValue(kv.Key, out var d) ? d : null).Where(d => d != null).ToList();

        public int favorite_algos_column_count { get; private set; }

        public void on_favorite_algos(IReadOnlyDictionary<AlgoKey, LadderFavoriteAlgoItem> favorite_algos, int column_count)
        {
            _favorite_algos = favorite_algos;
            favorite_algos_column_count = column_count;
            RaisePropertyChanged(nameof(favorite_algos), nameof(favorite_algos_column_count), nameof(selected_favorite_algo_definition));
        }

        /// <summary>
        /// Selects again the algo picked before the current one; false when there is none.
        /// </summary>
        public bool try_pop_selected_algo_definition()
        {
            if (_previous_algo_definitions.Count == 0) return false;
            _selected_algo_definition = _previous_algo_definitions.Pop();
            RaisePropertyChanged(nameof(selected_algo_definition), nameof(selected_favorite_algo_definition));
            return true;
        }

        public bool try_get_algo_definition(AlgoKey key, out AlgoDefinitionVM algo_definition) => _algo_definitions.TryGetValue(key, out algo_definition);

        public void flash_error() => flash_error(nameof(selected_algo_definition)).ignore();

        public IObservable<IAlgoVM> observe_order_type(bool start_now) =>
            this.as_demuxer().subscribe<AlgoDefinitionVM>(nameof(selected_algo_definition)).Select(d => d?.algo_root)
                .StartWith(start_now ? new[] { _selected_algo_definition?.algo_root } : Array.Empty<IAlgoVM>());

        partial void _init_algos(IObservable<SecurityMD> security_md_source, IObservable<InlineOrderProperties> props_source)
        {
            concat_disposable(
                security_md_source.OnDispatcher().Subscribe(smd =>
                {
                    _algo_definitions.Clear();
                    _algo_definitions.AddRange(_model.factory.enabled_algo_orders_data(smd.security).Values.Select(data => AlgoDefinitionVM.create(_model, data)));
                    _select_desired_algo(smd.security);
                }),
                _model.algo_model.definitions.OnDispatcher().Subscribe(update =>
                {
                    AlgoCollectionHelper.update_persisted_definitions(_algo_definitions, update, data => AlgoDefinitionVM.create(_model, data));
                    _select_desired_algo(security);
                }));
        }

        partial void _on_algo_props(InlineOrderProperties props)
        {
            if (props.algo.has_value && (props.algo.force_override || _selected_algo_definition == null))
            {
                _desired_algo = props.algo.value;
                _select_desired_algo(security);
            }
        }

        /// <summary>
        /// The algo asked for once it is listed; until then the security's default algo.
        /// </summary>
        void _select_desired_algo(SecurityImmutable security)
        {
            if (_desired_algo is AlgoID id && _algo_definitions.TryGetValue(AlgoID.to_algo_key(id), out var desired))
            {
                selected_algo_definition = desired;
                _desired_algo = null;
            }
            else if (_selected_algo_definition == null && _algo_definitions.TryGetValue(_model.factory.default_algo_key(security), out var default_algo))
                selected_algo_definition = default_algo;
        }

        partial void _apply_algo(OrderDefinition def)
        {
            if (_selected_algo_definition != null)
                def.Algo = _selected_algo_definition.create_algo_def().json_value.ToString(Newtonsoft.Json.Formatting.None);
        }
    }
}
