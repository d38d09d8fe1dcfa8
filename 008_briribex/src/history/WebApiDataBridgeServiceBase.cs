/*
 * Narrows the authenticated base to handlers that do not take the caller's token. Each
 * token-taking override forwards only the request to an abstract overload, so subclasses implement
 * plain request-to-response methods.
 */
using s = briribex.history.AuthenticatedWebApiDataBridgeServiceBase;
using briribex.api.core;
using briribex.api;
using System.Threading.Tasks;

namespace briribex.history
{
    internal abstract class WebApiDataBridgeServiceBase : s, System.IDisposable
    {
        public WebApiDataBridgeServiceBase(ServiceContext context, string qualifier = "") : base(context, qualifier) {}

        /// <summary>
        /// The token from the request header is dropped here and never reaches the subclass.
        /// </summary>
        public override Task<ResolveSymbolsAndFutureResponse> resolve_symbols_and_futures(AuthTokenImmutable? token, ResolveSymbolsAndFuturesRequest request) => resolve_symbols_and_futures(request);
        public override Task<WebApiDataBridgeTimeBarsResponse> get_time_bars(AuthTokenImmutable? token, WebApiDataBridgeTimeBarsRequest request) => get_time_bars(request);
        
        
        public abstract Task<ResolveSymbolsAndFutureResponse> resolve_symbols_and_futures(ResolveSymbolsAndFuturesRequest request);
        
        public abstract Task<WebApiDataBridgeTimeBarsResponse> get_time_bars(WebApiDataBridgeTimeBarsRequest request);
        
    }
}
