/*
 * Wraps an order service for tests, adding simulated latency on both legs of each call and a gate
 * that can freeze order traffic. Each override sleeps for the user-to-server delay, then waits on
 * a shared manual-reset event (wait_until_ready skips this wait). It then starts the forwarded
 * async call on the thread pool and sleeps for the server-to-user delay before returning that
 * task, which may still be running. stopProcessing closes the gate so later calls block before
 * forwarding, and continueProcessing reopens it. Both delays are read once from the ExchangeSim
 * configuration in the constructor.
 */
namespace briribex.tests
{
    using briribex.api.core;
    using briribex.api.orderman;
    using System;
    using System.Threading;
    using System.Threading.Tasks;
    using BriribexApi = briribex.api;
    using BriribexConfig = briribex.config;

    internal class TestOrderServiceServer : TestOrderServiceBase
    {
        /// <summary>
        /// Target of every forwarded call: the service passed in, or else one located from the
        /// context.
        /// </summary>
        private readonly BriribexApi.orderman.OrderService defaultOrderService;

        /// <summary>
        /// Milliseconds passed to Thread.Sleep after forwarding; fixed for the object's lifetime.
        /// </summary>
        public readonly int serverToUserDelay;
        /// <summary>
        /// Milliseconds passed to Thread.Sleep before waiting on the gate and forwarding.
        /// </summary>
        public readonly int userToServerDelay;

        /// <summary>
        /// Gate shared by all forwarding overrides except wait_until_ready; signaled means calls
        /// pass through.
        /// </summary>
        private readonly EventWaitHandle _syncEvent;
        /// <summary>
        /// Ensures the body of Dispose(bool) runs at most once.
        /// </summary>
        private bool disposed;

        public TestOrderServiceServer(ServiceContext context, BriribexApi.orderman.OrderService orderService = null) : base(context)
        {
            BriribexConfig.ExchangeSim exchangeSim = pelvario.config.Configuration.get<BriribexConfig.ExchangeSim>();

            this.userToServerDelay = exchangeSim.user_to_server_delay;
            Log.Testing.diag($"user-server delay: {this.userToServerDelay}");

            this.serverToUserDelay = exchangeSim.server_to_user_delay;
            Log.Testing.diag($"server-user delay: {this.serverToUserDelay}");

            this.defaultOrderService = orderService ?? context.locate<BriribexApi.orderman.OrderService>();

            // Starts signaled, so calls pass until stopProcessing is called. Manual reset means
            // one Set releases every blocked caller and stays open until the next Reset.
            this._syncEvent = new EventWaitHandle(true, EventResetMode.ManualReset);
        }

        /// <summary>
        /// Only the disposing path disposes the base; the finalizer path just marks the object
        /// disposed.
        /// </summary>
        protected virtual void Dispose(bool disposing)
        {
            Log.Testing.info($"Called dispose in TestOrderServiceServer disposing = {disposing}");
            if (!this.disposed)
            {
                if (disposing)
                {
                    base.Dispose();
                }

                this.disposed = true;
            }
        }

        public override void Dispose()
        {
            Dispose(true);
            // Cleanup has already run, so the finalizer no longer needs to.
            GC.SuppressFinalize(this);
        }

        /// <summary>
        /// Passes false so the finalizer does not reach into the base object.
        /// </summary>
        ~TestOrderServiceServer()
        {
            Dispose(false);
        }

        /// <summary>
        /// Has no gate wait, so readiness checks still go through while order processing is frozen.
        /// </summary>
        public override Task<BriribexApi.orderman.Response> wait_until_ready(BriribexApi.VoidMessage request)
        {
            Log.Testing.diag($"Sleeping for {userToServerDelay} ms.");
            // Blocks the caller's thread. With delays of 50 and 30, the call returns after at
            // least 80 ms, and the forwarded request runs during the second sleep.
            Thread.Sleep(userToServerDelay);

            Log.Testing.diag($"Sending {request}");
            // The async lambda is unwrapped by Task.Run; the awaited call's value field becomes
            // the task result.
            var result = Task.Run(async () => (await this.defaultOrderService.wait_until_ready_async(request)).value);

            Log.Testing.diag($"Sleeping for {serverToUserDelay} ms");
            Thread.Sleep(serverToUserDelay);

            return result;
        }

        public override Task<BriribexApi.orderman.Response> create_order(BriribexApi.orderman.Create request)
        {
            Log.Testing.diag($"Sleeping for {userToServerDelay} ms.");
            Thread.Sleep(userToServerDelay);
            // Waits with no timeout while the gate is closed. The inbound delay has already
            // elapsed, so a released call forwards at once.
            _syncEvent.WaitOne();
            Log.Testing.diag($"Sending {request}");
            var result = Task.Run(async () => (await this.defaultOrderService.create_order_async(request)).value);

            Log.Testing.diag($"Sleeping for {serverToUserDelay} ms");
            Thread.Sleep(serverToUserDelay);

            return result;
        }

        public override Task<BriribexApi.orderman.Response> cancel_order(Cancel request)
        {
            Log.Testing.diag($"Sleeping for {userToServerDelay} ms.");
            Thread.Sleep(userToServerDelay);
            _syncEvent.WaitOne();
            Log.Testing.diag($"Sending {request}");
            var result = Task.Run(async () => (await this.defaultOrderService.cancel_order_async(request)).value);

            Log.Testing.diag($"Sleeping for {serverToUserDelay} ms");
            Thread.Sleep(serverToUserDelay);

            return result;
        }

        public override Task<BriribexApi.orderman.Response> update_order(BriribexApi.orderman.Update request)
        {
            Log.Testing.diag($"Sleeping for {userToServerDelay} ms.");
            Thread.Sleep(userToServerDelay);
            _syncEvent.WaitOne();
            Log.Testing.diag($"Sending {request}");
            var result = Task.Run(async () => (await this.defaultOrderService.update_order_async(request)).value);

            Log.Testing.diag($"Sleeping for {serverToUserDelay} ms");
            Thread.Sleep(serverToUserDelay);

            return result;
        }

        public override Task<BriribexApi.orderman.Response> detach_order(Detach request)
        {
            Log.Testing.diag($"Sleeping for {userToServerDelay} ms.");
            Thread.Sleep(userToServerDelay);
            _syncEvent.WaitOne();
            Log.Testing.diag($"Sending {request}");
            var result = Task.Run(async () => (await this.defaultOrderService.detach_order_async(request)).value);

            Log.Testing.diag($"Sleeping for {serverToUserDelay} ms");
            Thread.Sleep(serverToUserDelay);

            return result;
        }

        public override Task<RFQResponse> send_rfq(RequestForQuote request)
        {
            Log.Testing.diag($"Sleeping for {userToServerDelay} ms.");
            Thread.Sleep(userToServerDelay);
            // Same pattern as the order calls: inbound delay, gate, forward, outbound delay.
            _syncEvent.WaitOne();
            Log.Testing.diag($"Sending {request}");
            var result = Task.Run(async () => (await this.defaultOrderService.send_rfq_async(request)).value);

            Log.Testing.diag($"Sleeping for {serverToUserDelay} ms");
            Thread.Sleep(serverToUserDelay);

            return result;
        }

        public override Task<BriribexApi.orderman.UDSResponse> create_uds(BriribexApi.orderman.SecurityDefinitionRequest request)
        {
            Log.Testing.diag($"Sleeping for {userToServerDelay} ms.");
            Thread.Sleep(userToServerDelay);
            _syncEvent.WaitOne();
            Log.Testing.diag($"Sending {request}");
            var result = Task.Run(async () => (await this.defaultOrderService.create_uds_async(request)).value);

            Log.Testing.diag($"Sleeping for {serverToUserDelay} ms");
            Thread.Sleep(serverToUserDelay);

            return result;
        }

        public override Task<RegisteredDynamicOrderTypes> get_registered_dynamic_order_types(BriribexApi.VoidMessage request)
        {
            Log.Testing.diag($"Sleeping for {userToServerDelay} ms.");
            Thread.Sleep(userToServerDelay);
            _syncEvent.WaitOne();
            Log.Testing.diag($"Sending {request}");
            var result = Task.Run(async () => (await this.defaultOrderService.get_registered_dynamic_order_types_async(request)).value);

            Log.Testing.diag($"Sleeping for {serverToUserDelay} ms");
            Thread.Sleep(serverToUserDelay);

            return result;
        }

        public override Task<Routes> get_routes(BriribexApi.VoidMessage request)
        {
            Log.Testing.diag($"Sleeping for {userToServerDelay} ms.");
            Thread.Sleep(userToServerDelay);
            _syncEvent.WaitOne();
            Log.Testing.diag($"Sending {request}");
            var result = Task.Run(async () => (await this.defaultOrderService.get_routes_async(request)).value);

            Log.Testing.diag($"Sleeping for {serverToUserDelay} ms");
            Thread.Sleep(serverToUserDelay);

            return result;
        }

        /// <summary>
        /// Calls already past WaitOne are unaffected; only calls that reach the gate afterwards
        /// block.
        /// </summary>
        public void stopProcessing()
        {
            Log.Testing.diag("Resetting event, order processing is frozen.");
            this._syncEvent.Reset();
        }
        /// <summary>
        /// Releases every caller blocked at the gate, and later calls pass until stopProcessing is
        /// called again.
        /// </summary>
        public void continueProcessing()
        {
            Log.Testing.diag("Setting event, order processing is continued.");
            this._syncEvent.Set();
        }


    }
}
