/*
 * Builds OrderDefinition objects for tests. A shared base sets security, side, account, user, Day
 * time-in-force and a manual indicator of No, and each order-type helper then stores a JSON algo
 * string whose "@type" key names the algo. Iceberg nests a child algo object, while spreader
 * serializes a strategy object that the caller builds. getAlgoDefinition waits on the algo
 * definition service's subscription until an active definition with a given name appears or the
 * timeout passes, then parses that definition's JSON.
 */
using briribex.api;
using briribex.api.orderman; 
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using System;
using System.Collections.Generic;
using System.Linq;
using briribex.spark;
using briribex.api.orderman.algo;
using briribex.test;
using briribex.api.core;
using System.Threading;
using CsvHelper.Configuration;

namespace briribex.tests
{
    public static class OrderDefinitionUtilities
    {
        /// <summary>
        /// Fills only the fields that every order type shares and leaves Algo unset, so each caller
        /// must assign Algo itself.
        /// </summary>
        public static OrderDefinition create_base_order(uint security_id, Side side, (string account_name, uint account_id) account,
            (string trader_id, uint trader_user_key) user)
        {
            return new OrderDefinition()
            {
                SecurityKey = security_id,
                Side = side,
                TimeInForce = TimeInForce.Day,
                ManualOrderIndicator = ManualOrderIndicator.No,
                Account = account.account_name,
                AccountId = account.account_id,
                User = user.trader_id,
                UserId = user.trader_user_key
            };
        }

        public static JObject create_algo(string type)
        {
            var algo = new JObject()
            {
                { "@type", type }
            };
            return algo;
        }

        public static JObject quantity_measure_to_json(QuantityMeasure qm)
        {
            var jobj = new JObject();
            // Only the oneof case that is set gets written, so a QuantityMeasure with neither
            // Absolute nor Ratio set yields an empty object.
            switch (qm.QuantityCase)
            {
                case QuantityMeasure.QuantityOneofCase.Absolute:
                    jobj["absolute"] = qm.Absolute;
                    break;
                case QuantityMeasure.QuantityOneofCase.Ratio:
                    jobj["ratio"] = qm.Ratio;
                    break;
            }
            return jobj;
        }

        public static OrderDefinition create_limit_order_def(uint security_id, Side side, (string account_name, uint account_id) account, (string trader_id, uint user_key) user)
        {
            OrderDefinition def = OrderDefinitionUtilities.create_base_order(security_id, side, account, user);
            def.Algo = OrderDefinitionUtilities.create_algo("Limit").ToString();
            return def;
        }

        public static OrderDefinition create_market_order_def(uint security_id, Side side, (string account_name, uint account_id) account, (string trader_id, uint trader_user_key) user)
        {
            OrderDefinition odef = create_base_order(security_id, side, account, user);
            odef.Algo = OrderDefinitionUtilities.create_algo("Market").ToString();
            return odef;
        }

        public static OrderDefinition create_spreader_order_def(Security security, Side side, JObject strategy_def, 
            (string account_name, uint account_id) account, (string trader_id, uint trader_user_key) user)
        {
            var order_def = OrderDefinitionUtilities.create_base_order(security.Id, side, account, user);
            // strategy_def is serialized as given, so it must already carry its own "@type" and
            // any parameters.
            order_def.Algo = strategy_def.ToString();
            return order_def;
        }
        
        public static OrderDefinition create_iceberg_order_def(uint security_id, Side side, (string account_name, uint account_id) account, 
            (string trader_id, uint trader_user_key) user, long show_quantity, JObject child=null)
        {
            OrderDefinition order_def = OrderDefinitionUtilities.create_base_order(security_id, side, account, user);
            JObject iceberg_def = OrderDefinitionUtilities.create_algo( "Iceberg");
            iceberg_def["show_quantity"] = show_quantity;
            // A null child falls back to a plain Limit algo. With show_quantity 5 the algo becomes
            // {"@type":"Iceberg","show_quantity":5,"child":{"@type":"Limit"}}.
            iceberg_def["child"] = child ?? OrderDefinitionUtilities.create_algo("Limit");
            order_def.Algo = iceberg_def.ToString();
            return order_def;
        }

        public static JObject getAlgoDefinition(AlgoDefinitionService service, string algoName, bool exceptionIfFailed = true, uint timeout = 30)
        {
            IEnumerable<AlgoDefinitionRecordImmutable> _non_deleted_defs = new List<AlgoDefinitionRecordImmutable>();
            // Each update replaces _non_deleted_defs with a deferred Where query over that
            // update's list, so the polling loop below always checks the latest snapshot.
            service.subscribei_algo_definitions().Subscribe(defs =>
            {
                _non_deleted_defs = defs.all.Where(x => x.Metadata.IsActive && x.HasAlgo && x.Algo.Name == algoName);
            });
            
            TimeSpan time_out = TimeSpan.FromSeconds(timeout);
            var start_time = DateTime.Now;
            
            // Polls once a second against a wall-clock deadline, so the default timeout of 30
            // allows roughly 30 checks. The loop stops early once any match exists.
            while (DateTime.Now < start_time + time_out)
            {
                if (_non_deleted_defs.Any())
                {
                    break;
                }
                Thread.Sleep(1000);
            }

            if (exceptionIfFailed)
            {
                // Exactly one match is required: both zero matches and several matches fail the
                // assertion.
                Assert.IsTrue(_non_deleted_defs.Count() == 1,$"Failed to get custom order def for {algoName}"); 
            }

            // With exceptionIfFailed false, zero matches return null instead of failing.
            if (!_non_deleted_defs.Any())
            {
                return null;
            }

           // If there are several matches and no assertion ran, only the first match's
           // JsonDefinition is parsed.
           return  JObject.Parse(_non_deleted_defs.First().Algo.JsonDefinition);
        }
    }
}
