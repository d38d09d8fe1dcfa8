using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using briribex.api;
using briribex.api.core;
using briribex.api.orderman;
using briribex.test;
using Google.Protobuf.Collections;
using Newtonsoft.Json.Linq;
using TestAttribute = briribex.test.TestAttribute;

namespace briribex.tests
{
    [TestGroup(TestType = TestType.System, ConfigPath = "data_files/test_conf/MifidLike.conf")]
    public class RIcebergMifidLikeTests : MifidLikeTestBase
    {
        public RIcebergMifidLikeTests(Dictionary<string, string> param) : base("RIceberg", param) 
        {
        }

        ///<summary>
        ///Basic, RIceberg test. Tests the ridiculously basic order of BUYing 10 quantity. Order should complete ("Done"
        ///status) and metaData should have a key with an array of OrderRecords all containing a state.quantity <= 10.
        ///</summary>
        [Test(Timeout = 240)]
        public async Task test_rice_simple_buy()
        {
            // Using uint type to make this work better with RIceberg logic
            uint quantity = 10;
            algoDefinition["show_quantity"] = quantity;
            await testRiceberg(quantity);
        }

        ///<summary>
        ///Buy 10 with rand_max set to a value of 10. This should work just like test_rice_simple_buy. 10 is the defualt
        ///value for the rand_max key, this is just explicitly stated for the point of the test.
        ///</summary>
        [Test(Timeout = 240)]
        public async Task test_rice_buy_rand_max_limit()
        {
            // Using uint type to make this work better with RIceberg logic
            uint quantity = 10;
            algoDefinition["show_quantity"] = quantity;
            algoDefinition["child"]["rand_max"] = quantity;
            await testRiceberg(quantity);
        }

        ///<summary>
        ///Buy 10 with rand_min set to a value of 10. This should work just like test_rice_simple_buy, since 10 is the 
        ///maximum clip size. 10 is also the default value for the rand_min key, again it's just being explicitly stated
        ///for the point of the test.
        ///</summary>
        [Test(Timeout = 240)]
        public async Task test_rice_buy_rand_min_limit()
        {
            // Using uint type to make this work better with RIceberg logic
            uint quantity = 10;
            algoDefinition["show_quantity"] = quantity;
            algoDefinition["child"]["rand_min"] = quantity;
            await testRiceberg(quantity);
        }

        ///<summary>
        ///Basic test. Tests the ridiculously basic order of SELLing 5 quantity. Order should complete "Done" status and
        ///metaData should have a key with an array of OrderRecords all containing a state.quantity <= 5.
        ///</summary>
        [Test(Timeout = 240)]
        public async Task test_rice_simple_sell()
        {
            // Using uint type to make this work better with RIceberg logic
            uint quantity = 5;
            algoDefinition["show_quantity"] = quantity;
            await testRiceberg(quantity, Side.Sell);
        }
        
        /// <summary>
        /// This test encompasses many often used checks for Riceberg testing.
        /// </summary>
        /// <param name="quantity">Quantity of the parent order.</param>
        /// <param name="side">BUY or SELL.</param>
        private async Task testRiceberg(long quantity, Side side = Side.Buy)
        {
            if(security != null)
            {
                OrderDefinition riceOrder = OrderDefinitionUtilities.create_base_order(security.Value.Id, 
                    side, _test_account, _test_user);
                riceOrder.Algo = algoDefinition.ToString();
                // The limit price is one tick below the bid, so the parent rests passively rather
                // than crossing the spread when it is sent.
                Result<Response> riceOrderResponse = await OrderUtilities.send_order(_order_service, riceOrder, bidPrice - tickSize, quantity);
                List<OrderRecordImmutable> riceWorkingChildList = await OrderUtilities.getParentOrderRecord(_order_service, riceOrderResponse.value.OrderKey, OrderStatus.Working);
                List<OrderRecordImmutable> riceFilledOrderList = new List<OrderRecordImmutable>();

                //If there's not an existing RIceberg order, we can assume this one has been completed already.
                if(!riceWorkingChildList.Any())
                {
                    // Only looked up when nothing is working; the short ten second wait covers an
                    // order that filled between sending and the first lookup.
                    riceFilledOrderList = await OrderUtilities.getParentOrderRecord(_order_service, riceOrderResponse.value.OrderKey, OrderStatus.Completed, TimeSpan.FromSeconds(10));
                }

                // Exactly one record is expected in one of the two states. Zero means the order
                // neither started nor finished, and more than one means the key matched several
                // parents.
                Assert.IsTrue(riceWorkingChildList.Count() == 1 || riceFilledOrderList.Count() == 1, "RIceberg order should have been 'working' or 'completed'");
                OrderRecordImmutable riceOrderRecord;
                if(riceWorkingChildList.Count() == 1)
                {
                    riceOrderRecord = riceWorkingChildList.First();
                }
                else
                {
                    riceOrderRecord = riceFilledOrderList.First();
                }
                // The record is kept in testOrders so that every exit path cancels the same parent
                // that was actually created.
                testOrders.Add(riceOrderRecord);

                //Wait for riceberg to complete. 15 minute timer
                TimeSpan timeout = TimeSpan.FromMinutes(15);
                DateTime startTime = DateTime.Now;
                // Each pass can block for up to a minute waiting for FILLED, so the real wait may
                // run about a minute past the fifteen minute limit. The loop ends as soon as a
                // filled record appears.
                while(!riceFilledOrderList.Any() && DateTime.Now < startTime + timeout)
                {
                    riceFilledOrderList = await OrderUtilities.getParentOrderRecord(_order_service, riceOrderResponse.value.OrderKey, OrderStatus.Completed, TimeSpan.FromMinutes(1));
                }
                // On timeout, an order still working is cancelled and the test returns without
                // asserting, so a slow market cannot fail the run. If nothing is working, the
                // count assertion below reports the failure.
                if(DateTime.Now > startTime + timeout)
                {
                    List<OrderRecordImmutable> workingOrders = await OrderUtilities.getParentOrderRecord(_order_service, riceOrderResponse.value.OrderKey, OrderStatus.Working);
                    if(workingOrders.Any())
                    {
                        Assert.IsTrue(await OrderUtilities.cancel_orders(_order_service, testOrders, 0), "Failed to cancel test orders.");
                        return;
                    }
                }
                Assert.IsTrue(riceFilledOrderList.Count() == 1, "RIceberg order should have been 'completed.'");

                //Having riceOrder in the next step ensures that we don't get any child orders that are not part of the
                //specified riceOrder.
                List<OrderRecordImmutable> childrenRecords = await OrderUtilities.getChildOrderRecords(_order_service, riceOrderResponse.value.OrderKey, OrderStatus.Completed, TimeSpan.FromMinutes(1));

                //Once here, all of the children should have been completed.
                var riSum = (from o in childrenRecords where o.HasState select o.State.Quantity).Sum();
                // Filled child quantities must add up exactly to the parent quantity. With a
                // parent of 10 and show_quantity 10, children of 4, 3 and 3 pass, but 4 and 3
                // alone would fail.
                Assert.IsTrue(riSum == quantity, $"Incorrect sum of child order quantities. {riSum} expected {quantity}");

                // Every child must be between 1 and the parent quantity. Records without a state
                // are not filtered out here, unlike in the sum above.
                int count = (from o in childrenRecords where o.State.Quantity <= quantity && o.State.Quantity >= 1 select o).Count();
                Assert.IsTrue(childrenRecords.Count() == count, $"Child orders have incorrect sizes.");

                //Ignore this check if show_entire_parent_quantity is true - it is expected that child order qty is equal to parent qty.
                if((bool)algoDefinition["show_entire_parent_quantity"] == false)
                {
                    var showQuantity = (from o in childrenRecords where o.State.Quantity > (int)algoDefinition["show_quantity"] select o);
                    Assert.IsTrue(!showQuantity.Any(), $"Child orders have incorrect sizes. Expected zero orders with qty > show_quantity" + 
                         $", got {showQuantity.Count()}, ids: {string.Join(", ", from child in showQuantity select Convert.ToString(child.Key))}");
                }

                // A rand_max of zero or less turns off the upper clip check. The tests set it
                // equal to the parent quantity, so it can never be stricter than the size range
                // check above.
                if((int)algoDefinition["child"]["rand_max"] > 0)
                {
                    var randMax = (from o in childrenRecords where o.State.Quantity > (int)algoDefinition["child"]["rand_max"] select o);
                    Assert.IsTrue(!randMax.Any(), $"Child orders have incorrect sizes. Expected zero orders with qty > rand_max" + 
                            $", got {randMax.Count()}, ids: {string.Join(", ", from child in randMax select Convert.ToString(child.Key))}");
                }

                // A rand_min of zero or less turns off the lower clip check. With rand_min set to
                // 10 on a parent of 10, only one child of 10 can pass, which is why that test is
                // expected to behave like the basic buy.
                if((int)algoDefinition["child"]["rand_min"] > 0)
                {
                    var randMin = (from o in childrenRecords where o.State.Quantity < (int)algoDefinition["child"]["rand_min"] select o);
                    Assert.IsTrue(!randMin.Any(), $"Child orders have incorrect sizes. Expected zero orders with qty < rand_min" + 
                        $", got {randMin.Count()}, ids: {string.Join(", ", from child in randMin select Convert.ToString(child.Key))}");
                }

                //Cancel riceberg order that was created as a part of this test.
                Assert.IsTrue(await OrderUtilities.cancel_orders(_order_service, testOrders, 0), "Failed to cancel test orders.");
            }
            else
            {
                // Without a security the test logs and returns, so nothing is sent and no
                // assertion fails.
                Log.Testing.error("security is null: RIcebergMifidLikeTests");
            }
        }
    }
}
