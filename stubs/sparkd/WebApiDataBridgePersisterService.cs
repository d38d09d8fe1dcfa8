// Stand-in for the back end's WebApiDataBridgePersisterService (no class of the project serves it), part of the
// back-end stand-in sparkd: keeps average volume profiles (per security name, the volume of each time bin) in memory.
// Storing needs a logged-in user and a security name per profile, and replaces a profile stored before under the
// name; retrieving gives the profiles of the names asked for that are stored (every profile when no name is asked).
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using briribex.api;
using briribex.api.core;
using briribex.history;

namespace sparkd
{
    class WebApiDataBridgePersisterService : AuthenticatedWebApiDataBridgePersisterServiceBase
    {
        readonly Store _store;
        readonly SortedDictionary<string, AverageVolumeProfie> _profiles = new SortedDictionary<string, AverageVolumeProfie>();
        public WebApiDataBridgePersisterService(ServiceContext context, Store store) : base(context) { _store = store; }

        public override void dispatch(RequestHeader header, System.IO.Stream request, System.Action<byte[]> on_response) =>
            _store.serve(header, request, on_response, base.dispatch);

        public override Task<RetrieveAverageVolumeProfiesResponse> retrieve_average_volume_profiles(AuthTokenImmutable? token, RetrieveAverageVolumeProfiesRequest request)
        {
            var response = new RetrieveAverageVolumeProfiesResponse();
            lock (_profiles)
                response.AverageVolProfile.AddRange((request.Name.Count == 0 ? _profiles.Keys : request.Name.Where(_profiles.ContainsKey)).Select(n => _profiles[n].Clone()));
            return Task.FromResult(response);
        }

        public override Task<StoreAverageVolumeProfiesResponse> store_average_volume_profiles(AuthTokenImmutable? token, StoreAverageVolumeProfiesRequest request)
        {
            var ok = _store.user(token) != null && request.AverageVolProfile.All(p => p.Security != "");
            if (ok) lock (_profiles) foreach (var p in request.AverageVolProfile) _profiles[p.Security] = p.Clone();
            return Task.FromResult(new StoreAverageVolumeProfiesResponse { Result = ok ? StoreAverageVolumeProfiesResponse.Types.Result.Ok : StoreAverageVolumeProfiesResponse.Types.Result.Failed });
        }
    }
}
