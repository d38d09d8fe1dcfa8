// Stand-in for the back end's QUAREVIASymbolService, part of the back-end stand-in sparkd: the vendor contract of a
// security of the Store (id, vendor-style name as in Store.Market.cs, price scalar = the tick's decimal unit), and the
// products of a fungible commodity: the fungible commodity id is a product's id (its place in the Store's products,
// from 1, as MarketDataService's product entries number them), and its commodity is every product of the same
// exchange and symbol.
using System;
using System.Linq;
using System.Threading.Tasks;
using briribex.api;
using briribex.api.core;
using briribex.api.md;

namespace sparkd
{
    class QUAREVIASymbolService : AuthenticatedQUAREVIASymbolServiceBase
    {
        readonly Store _store;
        public QUAREVIASymbolService(ServiceContext context, Store store) : base(context) { _store = store; }

        public override void dispatch(RequestHeader header, System.IO.Stream request, Action<byte[]> on_response) =>
            _store.serve(header, request, on_response, base.dispatch);

        public override Task<QUAREVIAContractResponse> get_quarevia_contract(AuthTokenImmutable? token, QUAREVIAContractRequest request)
        {
            lock (_store.sync)
            {
                if (!_store.securities.TryGetValue(request.SecurityKey, out var s))
                    return Task.FromResult(new QUAREVIAContractResponse { ErrorMessage = $"no security {request.SecurityKey}" });
                var contract = new QUAREVIAContract { ContractId = s.Id, ContractName = Store.contract_name(s), PriceScalar = Math.Pow(10, Store.encode(0, s).Item2) };
                return Task.FromResult(new QUAREVIAContractResponse { Success = true, Contract = contract, Security = s.Clone() });
            }
        }

        public override Task<QUAREVIAFungibleComodityResponse> get_fungible_commodity(AuthTokenImmutable? token, QUAREVIAFungibleComodityRequest request)
        {
            lock (_store.sync)
            {
                var response = new QUAREVIAFungibleComodityResponse();
                var id = (int)request.FungibleCommodityId;
                if (id < 1 || id > _store.products.Count) return Task.FromResult(response);
                var p = _store.products[id - 1];
                response.Product.AddRange(_store.products.Where(x => x.Exchange == p.Exchange && x.Symbol == p.Symbol).Select(x => x.Clone()));
                return Task.FromResult(response);
            }
        }
    }
}
