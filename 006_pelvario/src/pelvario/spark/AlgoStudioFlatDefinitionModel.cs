/*
 * Tracks algo definitions and algo order schemas from the definition service, exposes both as
 * cached table streams, and offers async save and remove of definitions. The raw definition stream
 * is published but held unconnected until the first algo order update has been applied, so
 * definition subscribers see nothing until order schemas are known. Definitions pass a filter on
 * activity and on the current user's access before they are keyed and tabled. Order schemas are
 * also copied into a name-keyed dictionary by a subscription, which is what the synchronous lookup
 * and the current view read. Save and remove both go through the error reporter, which yields a
 * response together with a success flag.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel.Composition;
using System.Reactive.Linq;
using System.Threading.Tasks;
using System.Windows;
using briribex;
using briribex.api.core;
using briribex.api.orderman.algo;
using briribex.spark;
using pelvario.config;
using pelvario.utils;

namespace pelvario.spark
{
    [Export(typeof(IAlgoStudioModel))]
    [Export(typeof(IAlgoOrderOracle))]
    internal class AlgoStudioFlatDefinitionModel : IAlgoStudioModel, IAlgoOrderOracle, IDisposable
    {
        private readonly AlgoDefinitionService _service;
        private readonly AdminModel            _admin_model;
        private readonly ErrorReporter         _error_reporter;

        /// <summary>
        /// Connectable source behind the definitions table; only the first order schema update
        /// calls Connect on it.
        /// </summary>
        private System.Reactive.Subjects.IConnectableObservable<Update<AlgoDefinitionRecordImmutable, uint>> _raw_definitions;

        /// <summary>Handles disposables that the <see cref="AlgoStudioFlatDefinitionModel"/> doesn't ever need to worry about, such as <see cref="System.Reactive.Subjects.IConnectableObservable{T}"/>.</summary>
        private IDisposable _dispose;

        /// <summary>Set to <c>true</c> once initial schema notifications have been received.</summary>
        private bool _algo_schemas_received;

        /// <summary>
        /// Subscription that keeps _algo_orders in step with the service; it applies each update's
        /// removals, then additions, then changes.
        /// </summary>
        private IDisposable                            _algo_orders_subscription;
        /// <summary>
        /// Schemas by name, mutated only in the subscription callback; algo_orders_current hands
        /// out this same instance, so readers see later updates.
        /// </summary>
        private Dictionary<string, AlgoOrderSchema>    _algo_orders;
        private IReadOnlyDictionary<AlgoKey, AlgoData> _algos = DictionaryHelper.empty<AlgoKey, AlgoData>();

        /// <summary>
        /// Read once from Configuration when the instance is created.
        /// </summary>
        public briribex.config.AlgoStudioOptions ui_configuration { get; } = Configuration.get<briribex.config.AlgoStudioOptions>();

        [ImportingConstructor]
        public AlgoStudioFlatDefinitionModel(AlgoDefinitionService service, IAlgoDefinitionMetadataService metadata_service, AdminModel admin_model, ErrorReporter error_reporter)
        {
            _service          = service;
            this.metadata_service = metadata_service;
            _admin_model      = admin_model;
            _error_reporter   = error_reporter;
            // Publish yields a connectable stream, so no records flow into the definitions
            // pipeline until Connect is called.
            _raw_definitions  = service.subscribei_algo_definitions().Publish();

            // A record passes if it is active and its creator's data is accessible to the user,
            // the user is wheel, or the creator id is 0; passing records are mapped to AlgoData
            // keyed by AlgoData.key.
            definitions =
                _raw_definitions
                   .Filter(r => r.Metadata.IsActive && (_admin_model.user.can_access_user_data(r.Metadata.CreatorUserId) || _admin_model.is_wheel() || r.Metadata.CreatorUserId == 0))
                   .SelectKeyValue(_definition_data, d => d.key)
                   .Table()
                   .Cache();

            // Subscribe for notifications that can be handled immediately. Publish/Connect so notifications can start once schemas are received.
            _algo_orders              = new Dictionary<string, AlgoOrderSchema>();
            _algo_orders_subscription = service.subscribei_algo_orders()
                                               .SelectKeyValue(AlgoOrderSchema.from_algo_order_record, d => d.name)
                                               .Subscribe(upd =>
                                                          {
                                                              // Removals run before additions, so a name removed
                                                              // and re-added in one update does not collide;
                                                              // Dictionary.Add throws if a name is still present.
                                                              foreach (var r in upd.removed)
                                                                  _algo_orders.Remove(r.name);
                                                              foreach (var a in upd.added)
                                                                  _algo_orders.Add(a.name, a);
                                                              // The indexer overwrites or inserts under the new
                                                              // schema's name.
                                                              foreach (var c in upd.changes)
                                                                  _algo_orders[c.New.name] = c.New;

                                                              // Every update reaches this point after applying its
                                                              // changes, but only the first goes on to connect the
                                                              // definitions.
                                                              if (_algo_schemas_received)
                                                                  return;

                                                              _algo_schemas_received = true;
                                                              _raw_definitions.Connect();
                                                          });

            // A second, independent subscription to the order stream that feeds the observable
            // table; it does not touch _algo_orders.
            algo_orders = service.subscribei_algo_orders().SelectKeyValue(AlgoOrderSchema.from_algo_order_record, d => d.name).Table().Cache();
        }

        /// <summary>Observes the latest algo order declarations.</summary>
        public IObservable<TableUpdate<AlgoOrderSchema, string>> algo_orders { get; }

        /// <summary>Synchronous access to the latest algo order declarations.</summary>
        public IReadOnlyDictionary<string, AlgoOrderSchema> algo_orders_current => _algo_orders;
        
        /// <summary>Output algo metadata as it becomes available.</summary>
        public IObservable<TableUpdate<AlgoData, AlgoKey>> definitions { get; }

        /// <summary>Access to the definition metadata service.</summary>
        public IAlgoDefinitionMetadataService metadata_service { get; }

        /// <summary>
        /// Returns the default AlgoOrderSchema value when the name is absent; a null name makes the
        /// dictionary throw.
        /// </summary>
        public AlgoOrderSchema lookup_algo_order_scheme(string name)
        {
            _algo_orders.TryGetValue(name, out var declaraction);
            return declaraction;
        }

        public async Task<AlgoData?> save_definition(AlgoData definition_data)
        {
            // The request carries the current user's id, the definition's name and JSON text, and
            // a key set by _set_key: a persisted id, or 0 for every other mode.
            var (response, success) = await _error_reporter.safe_execute(() => _service.save_algo_definition_async(_with_key(new AlgoDefinitionUpdateRequest { UserId = _admin_model.user.id, Algo = _api_definition(definition_data) }, definition_data.key)),
                                                                r => r.Success, r => r.ErrorMessage, $"saving definition");

            // On success the record returned by the service is turned back into AlgoData; on
            // failure the result is null.
            return success ? _definition_data(new AlgoDefinitionRecordImmutable(response.Record)) : null as AlgoData?;
        }

        /// <summary>
        /// Only persisted keys are accepted; any other mode throws in _set_key before the service
        /// is called, which faults the returned task.
        /// </summary>
        public async Task<bool> remove_definition(AlgoKey definition_key)
        {
            var req = new AlgoDefinitionRemoveRequest();
            _set_key(ref req, definition_key);

            var (_, success) = await _error_reporter.safe_execute(() => _service.remove_algo_definition_async(req), r => r.Success, r => r.ErrorMessage, $"remove definition");
            return success;
        }

        public void Dispose()
        {
            Disposable.dispose(ref _dispose);
        }

        /// <summary>
        /// Only the name and the JSON text, as a string, are carried into the API definition.
        /// </summary>
        private static AlgoDefinition _api_definition(AlgoData definition_data)
        {
            return new AlgoDefinition
                   {
                       Name         = definition_data.name,
                       JsonDefinition = definition_data.json_value.ToString(),
                   };
        }

        private static AlgoDefinitionImmutable _api_definitioni(AlgoData definition_data)
        {
            return new AlgoDefinitionImmutable(_api_definition(definition_data));
        }

        private static AlgoData _definition_data(AlgoDefinitionRecordImmutable recordi) => AlgoData.from_record(recordi);
        private static AlgoKey  _key(AlgoDefinitionRecordImmutable    recordi) => AlgoKey.from_algo_template_id(recordi.Key);

        private static AlgoDefinitionUpdateRequest _with_key(AlgoDefinitionUpdateRequest request, AlgoKey key)
        {
            _set_key(ref request, key);
            return request;
        }

        private static void _set_key(ref AlgoDefinitionUpdateRequest request, AlgoKey key)
        {
            // Persisted keys send their stored id; None, Unpersisted and OrderType keys all send
            // 0.
            switch (key.mode)
            {
                case AlgoKey.Mode.Persisted:
                    request.Key = key.persisted;
                    break;
                case AlgoKey.Mode.None:
                case AlgoKey.Mode.Unpersisted:
                case AlgoKey.Mode.OrderType:
                    request.Key = 0;
                    break;
                // Any mode outside the listed ones throws rather than sending a key.
                default:
                    throw ExceptionBuilder.Argument.unexpected_case(key.mode, nameof(key));
            }
        }

        /// <summary>
        /// Removal has no fallback key: anything but a persisted key throws.
        /// </summary>
        private static void _set_key(ref AlgoDefinitionRemoveRequest request, AlgoKey key)
        {
            if (key.mode == AlgoKey.Mode.Persisted)
                request.Key = key.persisted;
            else
                throw ExceptionBuilder.Argument.unexpected_case(key.mode, nameof(key));
        }
    }
}
