/*
 * Test helpers that pick two futures contracts for a symbol, seed a limit-order book on them, and
 * register a two-leg synthetic spread along with "Spreader" algo parameters for each leg.
 * GetSecuritiesForCommonSetup chooses the pair of securities. CommonSetupOne and CommonSetupTwo
 * place orders through OrderUtilities.create_book, build legs with create_leg, and pass them to
 * create_synthetic. create_synthetic names the spread via deduce_symbol, registers it, and pairs
 * it with the per-leg parameters. Failures show up as Assert failures rather than as return
 * values.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;

using briribex.api;
using briribex.test;
using briribex.api.orderman;
using briribex.api.synthetic;
using briribex.api.md;

using Newtonsoft.Json.Linq;

namespace briribex.tests
{
    public class SpreaderUtilities
    {
        public static async Task<(SecurityImmutable sec0, SecurityImmutable sec1)> GetSecuritiesForCommonSetup(
            MarketDataService md_service,
            string symbol,
            (uint, uint) ? preferredExpirations = null
            )
        {

            // With no preference given, expiration months 7 and 12 are looked for.
            var preferred_expirations = preferredExpirations ?? (7, 12);

            // get the futures for the symbol - we need at least 2
            var future_contracts = await MarketDataUtilities.get_multiple_securities(md_service, symbol, SecurityType.Future, Venue.Glbx);
            // Requiring more than one contract guarantees that the First and ElementAt(1)
            // fallbacks below have an element to return.
            Assert.IsTrue(future_contracts.Count() > 1, "Need at least two futures on $" + symbol);
            var future_securities = future_contracts.Select(s => s.Future).ToList();

            // Appending the first contract makes it the fallback, so if no contract expires in the
            // preferred month, the first contract in list order is used.
            var sec_0 = future_contracts.Where(x => x.Future.ExpirationMonth == preferred_expirations.Item1).Append(future_contracts.First()).First();
            // The second leg must match the second preferred month and sec_0's expiration year;
            // otherwise the contract at index 1 is used.
            var sec_1 = future_contracts.Where(x => x.Future.ExpirationMonth == preferred_expirations.Item2 &&
                x.Future.ExpirationYear == sec_0.Future.ExpirationYear).Append(future_contracts.ElementAt(1)).First();

            return (sec_0, sec_1);
        }

        /// <summary>
        /// Builds a four-level book on sec0, with buys at 18.23 to 18.26 and sells at 18.30 to
        /// 18.33, one lot each. sec1 gets a single 18.50/18.53 quote of five lots. Both securities
        /// must have values, because .Value throws on an empty nullable.
        /// </summary>
        public static async Task<(IEnumerable<OrderRecordImmutable>, (Security, JObject))> CommonSetupOne(
            OrderService order_service,
            SyntheticSecurityService synthetic_service,
            (SecurityImmutable? sec0, SecurityImmutable? sec1) securities,
            (string account, uint id) account,
            (string user, uint id) user
            )
        {

            // create order book
            var orders = new[]
            {
                (OrderDefinitionUtilities.create_limit_order_def(securities.sec0.Value.Id, Side.Buy, account: account, user: user), 18.23 + (0.01*0), 1L),
                (OrderDefinitionUtilities.create_limit_order_def(securities.sec0.Value.Id, Side.Buy, account: account, user: user), 18.23 + (0.01*1), 1L),
                (OrderDefinitionUtilities.create_limit_order_def(securities.sec0.Value.Id, Side.Buy, account: account, user: user), 18.23 + (0.01*2), 1L),
                (OrderDefinitionUtilities.create_limit_order_def(securities.sec0.Value.Id, Side.Buy, account: account, user: user), 18.23 + (0.01*3), 1L),

                (OrderDefinitionUtilities.create_limit_order_def(securities.sec0.Value.Id, Side.Sell, account: account, user: user), 18.3 + (0.01*0), 1L),
                (OrderDefinitionUtilities.create_limit_order_def(securities.sec0.Value.Id, Side.Sell, account: account, user: user), 18.3  + (0.01*1), 1L),
                (OrderDefinitionUtilities.create_limit_order_def(securities.sec0.Value.Id, Side.Sell, account: account, user: user), 18.3 + (0.01*2), 1L),
                (OrderDefinitionUtilities.create_limit_order_def(securities.sec0.Value.Id, Side.Sell, account: account, user: user), 18.3 + (0.01*3), 1L),

                (OrderDefinitionUtilities.create_limit_order_def(securities.sec1.Value.Id, Side.Buy, account: account, user: user), 18.50, 5L),
                (OrderDefinitionUtilities.create_limit_order_def(securities.sec1.Value.Id, Side.Sell, account: account, user: user), 18.53, 5L),
            };
            // Each tuple carries an order definition, its limit price and its quantity, in that
            // order.
            var book = await OrderUtilities.create_book(order_service, orders);

            // create synthetic for spreading; create symbol from the security legs
            var spread_legs = new List<(ContractLeg l, JObject params_)>
            {
                // The sec0 leg buys one unit and does not quote, so its parameters set
                // CancelOtherLeg to true. The sec1 leg passes -1, which makes it a quoting sell
                // leg of quantity 1 with price multiplier -1.
                create_leg(securities.sec0, 1, 1, false, 1),
                create_leg(securities.sec1, -1, -1, true, 1),
            };
            var synthetic = await create_synthetic(synthetic_service, spread_legs);

            return (book, synthetic);
        }

        /// <summary>
        /// Same legs as CommonSetupOne, but with one level per side. sec0 is quoted 18.25/18.30 and
        /// sec1 18.50/18.52, each for five lots.
        /// </summary>
        public static async Task<(IEnumerable<OrderRecordImmutable>, (Security, JObject))> CommonSetupTwo(
            OrderService order_service,
            SyntheticSecurityService synthetic_service,
            (SecurityImmutable? sec0, SecurityImmutable? sec1) securities,
            (string account, uint id) account,
            (string user, uint id) user
            )
        {

            // create order book
            var orders = new[]
            {
                (OrderDefinitionUtilities.create_limit_order_def(securities.sec0.Value.Id, Side.Buy, account: account, user: user), 18.25, 5L),
                (OrderDefinitionUtilities.create_limit_order_def(securities.sec0.Value.Id, Side.Sell, account: account, user: user), 18.3, 5L),

                (OrderDefinitionUtilities.create_limit_order_def(securities.sec1.Value.Id, Side.Buy, account: account, user: user), 18.50, 5L),
                (OrderDefinitionUtilities.create_limit_order_def(securities.sec1.Value.Id, Side.Sell, account: account, user: user), 18.52, 5L),
            };
            var book = await OrderUtilities.create_book(order_service, orders);

            // create synthetic for spreading; create symbol from the security legs
            var spread_legs = new List<(ContractLeg l, JObject params_)>
            {
                create_leg(securities.sec0, 1, 1, false, 1),
                create_leg(securities.sec1, -1, -1, true, 1),
            };
            var synthetic = await create_synthetic(synthetic_service, spread_legs);

            return (book, synthetic);
        }

        public static async Task<(Security synthetic, JObject syntheticLegs)> create_synthetic(
            SyntheticSecurityService service,
            IEnumerable<(ContractLeg leg, JObject params_)> legs,
            string syntheticName = null)
        {
            var spread = new Security();

            spread.Synthetic = new SyntheticContract();
            // Legs are added before the symbol is set, because with no symbol present
            // deduce_symbol takes the first leg's symbol.
            spread.Synthetic.Legs.Add(legs.Select(l => l.leg));
            spread.Symbol = deduce_symbol(spread);
            spread.ContractSpec = new ContractSpecification();
            // The spread gets a fixed contract spec: a 0.005 tick, three display decimals, and
            // unit cash-per-point and price multipliers.
            spread.ContractSpec.Tick = 0.005;
            spread.ContractSpec.MainFraction = 1u;
            spread.ContractSpec.PriceDisplayFormat = 3;
            spread.ContractSpec.CashPerPoint = 1.0;
            spread.ContractSpec.PriceMultiplier = 1.0;
            spread.Exchange = Venue.Ice;
            // The default name appends the current time of day, so separate runs register
            // differently named synthetics.
            spread.Synthetic.Name = syntheticName ?? "TEST_SYNTH" + DateTime.Now.TimeOfDay;
            var result = await service.create_synthetic_async(spread);
            Assert.IsTrue(result.success, "Unable to create synthetic");
            // A returned key of 0 counts as a failure, and the service's error message is
            // reported.
            Assert.IsTrue(result.value.Key != 0, "Synthetic creation failed: " + result.value.ErrorMessage);
            // The service key becomes the spread's Id, so the returned Security can be referenced
            // in later orders.
            spread.Id = result.value.Key;

            var algo_params = OrderDefinitionUtilities.create_algo("Spreader");
            // The "legs" array lists each leg's parameters in the same order as the contract legs.
            algo_params["legs"] = new JArray(legs.Select(l => l.params_));
            return (spread, algo_params);
        }

        /// <summary>
        /// The sign of quantity picks the side and its magnitude becomes the leg quantity. For
        /// example, -2 gives Sell with quantity 2, and 0 gives Sell with quantity 0. In the
        /// returned parameters, CancelOtherLeg is always the opposite of IsQuoting.
        /// </summary>
        public static (ContractLeg, JObject) create_leg(
            SecurityImmutable? security, 
            double quantity = 1, 
            double price_multiplier = 1, 
            bool is_quoting = false, 
            double lean_qty_factor = 1,
            MarketDataType market_data_type = MarketDataType.MarketDataMerged)
        {
            // A null security stops the test here instead of failing later in CloneToMutable.
            Assert.IsTrue(security.HasValue);
            var leg = new ContractLeg
            {
                Security = security.Value.CloneToMutable(),
                PriceMultiplier = price_multiplier,
            };
            leg.Side = quantity > 0 ? Side.Buy : Side.Sell;
            leg.Quantity = Math.Abs(quantity);
            leg.MarketDataType = market_data_type;
            var params_ = JObject.FromObject(new
            {
                IsQuoting = is_quoting,
                CancelOtherLeg = !is_quoting,
                LeanQuantity = new { Factor = lean_qty_factor },
            });
            return (leg, params_);
        }

        /// <summary>
        /// A non-blank symbol wins. Otherwise the first leg's symbol is used, and an empty string
        /// is returned when there are no legs. With a null security, both checks fail (null &gt; 0
        /// is false), so the result is empty.
        /// </summary>
        public static string deduce_symbol(SecurityImmutable? security)
        {
            if (!string.IsNullOrWhiteSpace(security?.Symbol))
            {
                return security?.Symbol;
            }
            else if (security?.Synthetic.Legs.Count() > 0)
            {
                return security.Value.Synthetic.Legs.First().Security.Symbol;
            }

            return string.Empty;
        }

        /// <summary>
        /// Registers an already-built synthetic. It asserts only that the call succeeded, so a key
        /// of 0 is passed back to the caller unchanged.
        /// </summary>
        public static async Task<uint?> create_synthetic(SyntheticSecurityService service, SecurityImmutable? synthetic)
        {
            var result = await service.create_synthetic_async(synthetic.Value);
            Assert.IsTrue(result.success, "failed to create synthetic");
            return result.value.Key;
        }

        /// <summary>
        /// Resizes the legs array in place. Extra entries are removed from the end, and missing
        /// ones are filled with deep clones of the current last entry. For example, two legs
        /// resized to four become the original two plus two copies of the second.
        /// </summary>
        public static void set_number_of_legs(JArray legs, int nlegs)
        {
            Assert.IsTrue(legs != null, "missing legs array");
            Assert.IsTrue(legs.Count > 0, "at least one leg must be present in legs array");
            Assert.IsTrue(nlegs > 0, "number of legs must be greater than zero");
            while (legs.Count > nlegs)
            {
                legs.RemoveAt(legs.Count - 1);
            }
            while (legs.Count < nlegs)
            {
                // DeepClone makes each appended leg independent, so editing one copy leaves the
                // others unchanged.
                legs.Add(legs[legs.Count - 1].DeepClone());
            }
        }

    } 
}
