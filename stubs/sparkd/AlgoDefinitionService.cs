// Stand-in for the back end's AlgoDefinitionService: algo definitions saved, changed and removed (kept, marked
// inactive) in memory and listed on the algo_definitions stream; the algo order types the stand-in executes (its
// matching's order types: the algo engine itself is not rebuilt) on the algo_orders stream and as a JSON schema.
using System.Collections.Generic;
using System.Linq;
using System.Text.Json;
using System.Threading.Tasks;
using briribex.api;
using briribex.api.core;
using briribex.api.orderman.algo;
using Google.Protobuf.WellKnownTypes;

namespace sparkd
{
    class AlgoDefinitionService : AuthenticatedAlgoDefinitionServiceBase
    {
        readonly Store _store;
        Algo_definitionsPublisher _definitions;
        readonly SortedDictionary<uint, AlgoDefinitionRecord> _records = new SortedDictionary<uint, AlgoDefinitionRecord>();

        public AlgoDefinitionService(ServiceContext context, Store store) : base(context)
        {
            _store = store;
            _definitions = make_algo_definitions_publisher();
            make_algo_orders_publisher().publish(Store.order_types.Select(t => new AlgoOrderRecord { Name = t, Schema = schema(t) }).ToList());
        }

        static string schema(string type) => JsonSerializer.Serialize(new Dictionary<string, object>
        {
            ["title"] = type, ["type"] = "object", ["required"] = new[] { "@type" },
            ["properties"] = new Dictionary<string, object> { ["@type"] = new Dictionary<string, string> { ["const"] = type } },
            ["algo_requirements"] = new Dictionary<string, bool> { ["native"] = true, ["synthetic"] = true },
        });

        public override void dispatch(RequestHeader header, System.IO.Stream request, System.Action<byte[]> on_response) =>
            _store.serve(header, request, on_response, base.dispatch, 3, 4);

        public override Task<Schema> get_schema(AuthTokenImmutable? token, VoidMessage request) =>
            Task.FromResult(new Schema { JsonSchema = "{\"oneOf\":[" + string.Join(",", Store.order_types.Select(schema)) + "]}" });

        /// <summary>Key 0 saves a new definition; another key changes that one. Names are unique among the active ones.</summary>
        public override Task<AlgoDefinitionUpdateResponse> save_algo_definition(AuthTokenImmutable? token, AlgoDefinitionUpdateRequest request)
        {
            lock (_store.sync)
            {
                var user = _store.user(token);
                AlgoDefinitionUpdateResponse fail(string why) => new AlgoDefinitionUpdateResponse { ErrorMessage = why };
                if (user == null) return Task.FromResult(fail("log in to save algo definitions"));
                if (string.IsNullOrEmpty(request.Algo?.Name)) return Task.FromResult(fail("an algo definition needs a name"));
                if (request.Key != 0 && !_records.ContainsKey(request.Key)) return Task.FromResult(fail($"no algo definition {request.Key}"));
                if (_records.Values.Any(r => r.Metadata.IsActive && r.Algo.Name == request.Algo.Name && r.Key != request.Key))
                    return Task.FromResult(fail($"an algo definition named {request.Algo.Name} exists"));
                var now = Timestamp.FromDateTime(System.DateTime.UtcNow);
                var record = request.Key == 0
                    ? new AlgoDefinitionRecord { Key = _records.Keys.DefaultIfEmpty(0u).Max() + 1, Metadata = new AlgoDefinitionRecordMetadata { IsActive = true, CreatorUserId = user.Id, CreationTime = now } }
                    : _records[request.Key].Clone();
                record.Metadata.LastEditTime = now;
                record.Algo = request.Algo.Clone();
                var row = new List<AlgoDefinitionRecord> { record.Clone() };
                if (request.Key == 0) _definitions.publish(added: row); else _definitions.publish(changed: row);
                _records[record.Key] = record;
                return Task.FromResult(new AlgoDefinitionUpdateResponse { Success = true, Record = record.Clone() });
            }
        }

        public override Task<AlgoDefinitionRemoveResponse> remove_algo_definition(AuthTokenImmutable? token, AlgoDefinitionRemoveRequest request)
        {
            lock (_store.sync)
            {
                if (_store.user(token) == null) return Task.FromResult(new AlgoDefinitionRemoveResponse { ErrorMessage = "log in to remove algo definitions" });
                if (!_records.TryGetValue(request.Key, out var record) || !record.Metadata.IsActive)
                    return Task.FromResult(new AlgoDefinitionRemoveResponse { ErrorMessage = $"no algo definition {request.Key}" });
                record.Metadata.IsActive = false;
                record.Metadata.DeletionTime = Timestamp.FromDateTime(System.DateTime.UtcNow);
                _definitions.publish(changed: new List<AlgoDefinitionRecord> { record.Clone() });
                return Task.FromResult(new AlgoDefinitionRemoveResponse { Success = true });
            }
        }
    }
}
