// Stand-in for the back end's SyntheticSecurityService: a synthetic (a named set of legs on known securities) becomes
// a new security of the Store, listed by the MarketDataService; its key is the new security's id.
using System.Linq;
using System.Threading.Tasks;
using briribex.api;
using briribex.api.core;
using briribex.api.synthetic;

namespace sparkd
{
    class SyntheticSecurityService : AuthenticatedSyntheticSecurityServiceBase
    {
        readonly Store _store;
        public SyntheticSecurityService(ServiceContext context, Store store) : base(context) { _store = store; }

        public override void dispatch(RequestHeader header, System.IO.Stream request, System.Action<byte[]> on_response) =>
            _store.serve(header, request, on_response, base.dispatch);

        /// <summary>Needs a name not in use and legs on known securities; the tick is the smallest leg tick.</summary>
        public override Task<CreateResult> create_synthetic(AuthTokenImmutable? token, Security request)
        {
            if (request.Synthetic == null || request.Synthetic.Name == "") return Task.FromResult(new CreateResult { ErrorMessage = "a synthetic needs a name and legs" });
            var legs = _store.resolve_legs(request.Synthetic.Legs, out var error);
            if (error != "") return Task.FromResult(new CreateResult { ErrorMessage = error });
            lock (_store.sync)
            {
                if (_store.securities.Values.Any(s => s.Synthetic?.Name == request.Synthetic.Name))
                    return Task.FromResult(new CreateResult { ErrorMessage = $"a synthetic named {request.Synthetic.Name} exists" });
                var synthetic = request.Clone();
                synthetic.Id = 0;
                synthetic.Subscribable = true;
                if (synthetic.Symbol == "") synthetic.Symbol = legs[0].Security.Symbol;
                if (synthetic.Exchange == Venue.Unset) synthetic.Exchange = legs[0].Security.Exchange;
                // the exchange data of its venue, as the venue's other securities carry: a new exchange id, its name as description
                var id = 900000 + _store.securities.Count + 1;
                var name = synthetic.Synthetic.Name;
                if (synthetic.ExchangeDataCase == Security.ExchangeDataOneofCase.None)
                    switch (synthetic.Exchange)
                    {
                        case Venue.Glbx: synthetic.Glbx = new GLBXExchangeData { ExchangeId = (ulong)id, SecurityDesc = name }; break;
                        case Venue.Ice: case Venue.Simice: synthetic.Ice = new ICEExchangeData { ExchangeId = id, SecurityDesc = name }; break;
                        case Venue.Quarevia: synthetic.Quarevia = new QUAREVIAExchangeData { ExchangeId = id, SecurityDesc = name }; break;
                        case Venue.Cboe: synthetic.Cboe = new CBOEExchangeData { ExchangeId = id, SecurityDesc = name }; break;
                        case Venue.Cboecfe: synthetic.Cfe = new CBOECFEExchangeData { ExchangeId = id, SecurityDesc = name }; break;
                    }
                synthetic.ContractSpec ??= new ContractSpecification { Tick = legs.Min(l => Store.tick(l.Security)), CashPerPoint = legs[0].Security.ContractSpec?.CashPerPoint ?? 1, PriceMultiplier = 1 };
                synthetic.Synthetic.Legs.Clear();
                synthetic.Synthetic.Legs.AddRange(legs);
                return Task.FromResult(new CreateResult { Key = _store.add_security(synthetic).Id });
            }
        }
    }
}
