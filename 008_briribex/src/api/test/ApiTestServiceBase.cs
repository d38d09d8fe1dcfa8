/*
 * Lets a subclass implement the test methods of the authenticated base without ever seeing the
 * caller's auth token. Each override drops the token and forwards the request to its same-named
 * single-argument abstract method. Publishing the service and dispatching requests stay in the
 * base class.
 */
using System;
using Google.Protobuf;
using System.Threading.Tasks;
using briribex.api;
using briribex.api.core;

namespace briribex.api.test
{
    abstract class ApiTestServiceBase : AuthenticatedApiTestServiceBase, IDisposable
    {
        public ApiTestServiceBase(ServiceContext context, string qualifier="" ): base(context,qualifier)
        {}
        
        /// <summary>
        /// Only one argument is passed, so overload resolution picks the abstract single-parameter
        /// method and the call does not recurse into this override.
        /// </summary>
        public override Task<UnitTestResult> test_empty_reply(AuthTokenImmutable? token, EmptyRequest request)
        {
            return this.test_empty_reply(request);
        }
        public override Task<UnitTestResult> run_hello_service(AuthTokenImmutable? token, EmptyRequest request)
        {
            return this.run_hello_service(request);
        }
        public override Task<UnitTestResult> stop_hello_service(AuthTokenImmutable? token, EmptyRequest request)
        {
            return this.stop_hello_service(request);
        }
        public override Task<UnitTestResult> run_shout_service(AuthTokenImmutable? token, EmptyRequest request)
        {
            return this.run_shout_service(request);
        }
        public override Task<UnitTestResult> stop_shout_service(AuthTokenImmutable? token, EmptyRequest request)
        {
            return this.stop_shout_service(request);
        }
        
        /// <summary>
        /// Subclasses implement these five methods, and the task each returns is handed to respond
        /// once it finishes.
        /// </summary>
        public abstract Task<UnitTestResult> test_empty_reply(EmptyRequest request);
        public abstract Task<UnitTestResult> run_hello_service(EmptyRequest request);
        public abstract Task<UnitTestResult> stop_hello_service(EmptyRequest request);
        public abstract Task<UnitTestResult> run_shout_service(EmptyRequest request);
        public abstract Task<UnitTestResult> stop_shout_service(EmptyRequest request);
    }
}
