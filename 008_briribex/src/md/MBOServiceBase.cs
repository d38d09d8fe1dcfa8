/*
 * Overrides the token-taking order lookup to drop the caller's token and forward to a token-free
 * abstract overload, so subclasses implement the lookup without handling authentication.
 */
using briribex.api;
using briribex.api.core;
using System.Threading.Tasks;

namespace briribex.md
{
    internal abstract class MBOServiceBase : AuthenticatedMBOServiceBase
    {
        public abstract Task<PositionData> get_orders_for_security(MBOSecurityQuery request);


        public MBOServiceBase(ServiceContext context, string qualifier = "") : base(context, qualifier)
        {
        }

        public override Task<PositionData> get_orders_for_security(AuthTokenImmutable? token, MBOSecurityQuery request)
        {
            return get_orders_for_security(request);
        }
    }
}
