// Stand-in for the back end's PersistenceService: a key-value store in memory, records (key, bytes) per namespace,
// one store per service qualifier ("", "settings" and "history", the qualifiers its callers locate); store, retrieve and remove,
// and each namespace's records on the ns stream (the stream's qualifier is the namespace).
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using briribex.api;
using briribex.api.core;
using briribex.api.persistence;
using Google.Protobuf;

namespace sparkd
{
    class PersistenceService : AuthenticatedPersistenceServiceBase
    {
        readonly Store _store;
        readonly Dictionary<string, SortedDictionary<string, ByteString>> _spaces = new Dictionary<string, SortedDictionary<string, ByteString>>();
        readonly Dictionary<string, NsPublisher> _tables = new Dictionary<string, NsPublisher>();

        public PersistenceService(ServiceContext context, Store store) : this(context, store, "") { }
        protected PersistenceService(ServiceContext context, Store store, string qualifier) : base(context, qualifier) { _store = store; }

        ref NsPublisher table(string ns) => ref Store.publisher(_tables, ns, make_ns_publisher);

        public override void dispatch(RequestHeader header, System.IO.Stream request, System.Action<byte[]> on_response) =>
            _store.serve(header, request, on_response, base.dispatch, 5);

        public override Task<StoreResponse> store(AuthTokenImmutable? token, StoreRequest request)
        {
            lock (_spaces)
            {
                if (request.Ns == "") return Task.FromResult(new StoreResponse { Result = StoreResponse.Types.Result.EmptyNs });
                if (request.Record.Any(r => r.Key == "")) return Task.FromResult(new StoreResponse { Result = StoreResponse.Types.Result.EmptyKey });
                if (request.Record.Select(r => r.Key).Distinct().Count() != request.Record.Count) return Task.FromResult(new StoreResponse { Result = StoreResponse.Types.Result.DuplicateKey });
                if (!_spaces.TryGetValue(request.Ns, out var space)) _spaces[request.Ns] = space = new SortedDictionary<string, ByteString>();
                var added = request.Record.Where(r => !space.ContainsKey(r.Key)).Select(r => r.Clone()).ToList();
                var changed = request.Record.Where(r => space.ContainsKey(r.Key)).Select(r => r.Clone()).ToList();
                foreach (var r in request.Record) space[r.Key] = r.Value;
                table(request.Ns).publish(added, null, changed);
                return Task.FromResult(new StoreResponse { Result = StoreResponse.Types.Result.Ok });
            }
        }

        RetrieveResponse retrieve(string ns, IEnumerable<string> keys)
        {
            if (ns == "") return new RetrieveResponse { Result = RetrieveResponse.Types.Result.EmptyNs };
            if (!_spaces.TryGetValue(ns, out var space)) return new RetrieveResponse { Result = RetrieveResponse.Types.Result.NoSuchNs };
            var response = new RetrieveResponse();
            foreach (var k in keys ?? space.Keys)
            {
                if (!space.TryGetValue(k, out var v)) return new RetrieveResponse { Result = k == "" ? RetrieveResponse.Types.Result.EmptyKey : RetrieveResponse.Types.Result.NoSuchKey };
                response.Record.Add(new Record { Key = k, Value = v });
            }
            return response;
        }

        public override Task<RetrieveResponse> retrieve(AuthTokenImmutable? token, RetrieveRequest request) { lock (_spaces) return Task.FromResult(retrieve(request.Ns, request.Key)); }

        public override Task<RetrieveResponse> retrieve_all(AuthTokenImmutable? token, RetrieveAllRequest request) { lock (_spaces) return Task.FromResult(retrieve(request.Ns, null)); }

        RemoveResponse remove(string ns, IEnumerable<string> keys)
        {
            if (ns == "") return new RemoveResponse { Result = RemoveResponse.Types.Result.EmptyNs };
            if (!_spaces.TryGetValue(ns, out var space)) return new RemoveResponse { Result = RemoveResponse.Types.Result.NoSuchNs };
            var gone = (keys ?? space.Keys).ToList();
            if (gone.Any(k => k == "")) return new RemoveResponse { Result = RemoveResponse.Types.Result.EmptyKey };
            if (gone.Distinct().Count() != gone.Count) return new RemoveResponse { Result = RemoveResponse.Types.Result.DuplicateKey };
            if (gone.Any(k => !space.ContainsKey(k))) return new RemoveResponse { Result = RemoveResponse.Types.Result.NoSuchKey };
            foreach (var k in gone) space.Remove(k);
            table(ns).publish(removed: gone.ToHashSet());
            return new RemoveResponse { Result = RemoveResponse.Types.Result.Ok };
        }

        public override Task<RemoveResponse> remove(AuthTokenImmutable? token, RemoveRequest request) { lock (_spaces) return Task.FromResult(remove(request.Ns, request.Key)); }

        public override Task<RemoveResponse> remove_all(AuthTokenImmutable? token, RemoveAllRequest request) { lock (_spaces) return Task.FromResult(remove(request.Ns, null)); }
    }

    /// <summary>The records of the "settings" qualifier (the shell's workspaces and settings), apart from the others.</summary>
    class SettingsPersistenceService : PersistenceService
    {
        public SettingsPersistenceService(ServiceContext context, Store store) : base(context, store, "settings") { }
    }

    /// <summary>The records of the "history" qualifier (005's volume profiles and slice distributions).</summary>
    class HistoryPersistenceService : PersistenceService
    {
        public HistoryPersistenceService(ServiceContext context, Store store) : base(context, store, "history") { }
    }
}
