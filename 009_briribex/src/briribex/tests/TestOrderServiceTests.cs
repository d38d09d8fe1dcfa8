using System;
using System.Threading.Tasks;
using briribex.api;
using briribex.api.core;
using briribex.api.orderman;
using briribex.test;

namespace briribex.tests {
    [TestGroup(TestType = TestType.System, ConfigPath = "data_files/test_conf/NoSimMD.conf")]
    public class TestOrderServiceTests : NormalSystemTestBase {
        private TestOrderServiceServer _testOrderServiceServer;
        private TestOrderService _testOrderService;
        public TestOrderServiceTests() : base(null) {
            // The test server wraps _order_service so the test can hold requests and release them.
            _testOrderServiceServer = new TestOrderServiceServer(_context, _order_service);
            _testOrderService = _context.locate<TestOrderService>("");
        }


        [TestAttribute(Timeout = 30000)]
        public async Task test_test_order_service() {
            double orderPrice = 20;
            uint orderQty = 10;
            var security = await MarketDataUtilities.getSecurityWithNoMarket(_md_service, test_symbols.f,
                SecurityType.Future);
            var orderDef = OrderDefinitionUtilities.create_limit_order_def(security.Value.Id,
            Side.Buy, _test_account, _test_user);

            // stop order server - meaning that order won't get processed before we send it.
            _testOrderServiceServer.stopProcessing();

            // send the order async
            var start = DateTime.Now;
            // Not awaited here, so the task stays pending while processing is stopped.
            Task<Result<Response>> orderResponse = OrderUtilities.send_order(_testOrderService, orderDef, orderPrice, orderQty);

            // sleep to ensure that order should have gotten processes BEFORE we return from calling send order
            System.Console.WriteLine("Sleeping for 7s");
            // Holds the order for 7 s, well past the time normal processing would take.
            await Task.Delay(7000);
            System.Console.WriteLine("Done sleep, continue processing orders");
            _testOrderServiceServer.continueProcessing();

            // wait for order to get done
            orderResponse.Wait();
            var end = DateTime.Now;

            System.Console.WriteLine($"Duration = {end - start}.");
            // The duration is at least the 7 s hold if the reply waited for continueProcessing.
            // The 2 s threshold leaves slack while still telling it apart from a reply sent before
            // the hold ended.
            Assert.IsTrue(end-start > System.TimeSpan.FromSeconds(2));
            // we check that the order has been successfully
            // replied so that we're on the safe side that this
            // test actually checks that order service is functional
            Assert.IsTrue(orderResponse.Result.success, "Order is not successful.");

        }
    }
}
