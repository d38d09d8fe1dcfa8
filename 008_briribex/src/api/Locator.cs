/*
 * Holds one lazily created ServiceContext for the whole process and forwards client lookup and
 * login calls to it. LocatorCache adds a cache per type and per qualifier on top of
 * Locator.locate.
 */
using System;
using System.Collections.Concurrent;
using System.Threading.Tasks;

using briribex.api.core;

namespace briribex.api
{
    public static class Locator
    {
        /// <summary>
        /// Reading the Lazy value forces ServiceContext to be built now rather than on first use.
        /// </summary>
        public static void                 init() { var x = _context.Value; }
        public static T                    locate<T>(string qualifier = "") where T : class, IApiClient { return _context.Value.locate<T>(qualifier); }
        public static async Task<LoginResult> login(string username, string password)
        {
            return await _context.Value.login(username, password);
        }

        /// <summary>
        /// Synchronous, unlike login: the token goes straight to the context.
        /// </summary>
        public static void                 login_with_token(AuthTokenImmutable token)
        {
            _context.Value.login(token);
        }

        public static AuthTokenImmutable?  token { get { return _context.Value.token; } }

        private static readonly Lazy<ServiceContext> _context = new Lazy<ServiceContext>(() => new ServiceContext());
    }

    /// <summary>
    /// One client per qualifier, located once through Locator and then reused.
    /// </summary>
    public static class LocatorCache<T> where T : class, IApiClient
    {
        private static readonly ConcurrentDictionary<string, T> _clients = new ConcurrentDictionary<string, T>();

        /// <summary>
        /// A null qualifier shares the "" key but is still passed to Locator.locate as null. Under
        /// a race GetOrAdd can call the factory twice, though it stores only one client.
        /// </summary>
        public static T locate_cached(string qualifier = "") => _clients.GetOrAdd(qualifier ?? "", _ => Locator.locate<T>(qualifier));
    }
}
