/*
 * Checks that a VWAP order with a Limit child, sent for one future, ends up rejected by spark. The
 * test builds the order, sends it, waits until exactly one record with its key shows
 * RejectedBySpark, and asserts on that count.
 */
using System.Linq;
using System.Threading.Tasks;
using briribex.api;
using briribex.api.orderman;
using briribex.test;
using Newtonsoft.Json.Linq;

namespace briribex.tests
{
	[TestGroup(TestType = TestType.System, ConfigPath = "data_files/test_conf/NoSimMD.conf")]
	public class VWAPOrderTests : SystemTestBase
	{
		/// <summary>
		/// Starts from the base order for the security, side, account and user, then attaches the
		/// VWAP parameters and a Limit child algo. The whole algo is stored as a JSON string in
		/// order.Algo.
		/// </summary>
		private static briribex.api.orderman.OrderDefinition create_vwap_order_definition(
			uint security_id,
			Side side,
			(string Name, uint Id) account,
			(string Name, uint Id) user)
		{
			var order = OrderDefinitionUtilities.create_base_order(security_id, side, account, user);

			var algo = OrderDefinitionUtilities.create_algo("VWAP");
			algo["wake_interval_seconds"] = 15u;
			// The nested object must exist before its field can be set, because indexing a missing
			// key on a JObject yields null.
			algo["duration"] = new JObject();
			algo["duration"]["max_duration_in_minutes"] = 0;
			algo["economic_model"] = "Static";
			algo["percent_of_volume"] = 0.5;
			algo["time_horizon_days"] = 60;

			// use a limit child
			var link = OrderDefinitionUtilities.create_algo("Limit");
			algo["child"] = link;

			order.Algo = algo.ToString();
			return order;
		}

		[Test(Timeout = 30 * 1000)]
		public async Task vwap_test()
		{
			var sec_opt = await MarketDataUtilities.getSecurityWithNoMarket(_md_service, test_symbols.c, SecurityType.Future);
			var sec = sec_opt.Value;

			var algo_order = create_vwap_order_definition(sec.Id, Side.Buy, _test_account, _test_user);
			var vwapOrderResponse = await OrderUtilities.send_order(_order_service, algo_order, 15.0, 1);

			// Both lambdas filter on the order key and the RejectedBySpark status: the first
			// decides when to stop waiting, and the second picks the records to return.
			var rejectedOrders = await OrderUtilities.wait_for_filtered_orders(
				_order_service,
				rows => rows.Count(o => o.Key == vwapOrderResponse.value.OrderKey && o.HasState &&
				                        o.State.Status == OrderStatus.RejectedBySpark) == 1,
				rows => rows.Where(o => o.Key == vwapOrderResponse.value.OrderKey && o.HasState &&
				                        o.State.Status == OrderStatus.RejectedBySpark));

			// A null result counts as zero records, so the assertion fails with its message
			// instead of throwing.
			Assert.IsTrue(
				(rejectedOrders.result ?? Enumerable.Empty<briribex.api.orderman.OrderRecordImmutable>()).Count() == 1,
				"Unexpected status of VWAP order, should be rejected by spark.");

		}


	}
}
