/*
 * Answers shout requests with the request message passed through the culture-sensitive ToUpper, in
 * an already-completed task.
 */
using briribex.api.test;
using System.Threading.Tasks;

namespace briribex.api.core
{
    internal class ShoutServiceServer : ShoutServiceBase
    {
        public ShoutServiceServer(ServiceContext context) : base(context, "")
        {
        }

        public override Task<ShoutResponse> upper(ShoutRequest request)
        {
            return Task.FromResult(new ShoutResponse
            {
                MSG = request.Msg.ToUpper()
            });
        }
    }
}
