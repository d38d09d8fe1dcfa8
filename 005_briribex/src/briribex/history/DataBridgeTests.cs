/*
 * Exercises the persistence layer with two synthetic 1440-bin volume profiles. One test goes
 * through a persister service client and server on a shared ServiceContext; the other goes through
 * Persister against a supplied PersistenceService. Both store the same profiles and then request
 * them back by the same keys. The class also builds sample history time bars.
 */
using briribex.api.core;
using ICSharpCode.SharpZipLib.Zip;
using briribex.api.persistence;
using briribex.config;
using Google.Protobuf;
using Google.Protobuf.WellKnownTypes;
using ProtoBuf.Meta;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Security.Policy;

namespace briribex.history
{
    public static class DataBridgeTests
    {

        static Dictionary<string, double[]> get_test_profiles()
        {
            var average_vol_profiles = new Dictionary<string, double[]>();
            // One value per bin: "direct" rises from 1 to 1440 and "backward" falls from 1440 to
            // 1, so at index 0 backward holds 1441 - 1 = 1440.
            var direct_volume = Enumerable.Range(1, 1440).Select(v => Convert.ToDouble(v)).ToArray();
            var backward_volume = Enumerable.Range(1, 1440).Select(v => Convert.ToDouble(1441 - v)).ToArray();
            average_vol_profiles.Add("direct", direct_volume);
            average_vol_profiles.Add("backward", backward_volume);
            return average_vol_profiles;
        }

        public static void persistence_service_server_test()
        {
            var store_request = new StoreAverageVolumeProfiesRequest();
            var average_vol_profiles = get_test_profiles();
            foreach (var k in average_vol_profiles.Keys)
            {
                var avg_vol_proile = new AverageVolumeProfie()
                {
                    Security = k,
                    BinVolumes = { average_vol_profiles[k] }
                };
                store_request.AverageVolProfile.Add(avg_vol_proile);
            }

            var retrieve_request = new RetrieveAverageVolumeProfiesRequest();
            foreach (var k in average_vol_profiles.Keys)
            {
                retrieve_request.Name.Add(k);
            }

            // The server is created on the same context before the client is located. The using
            // block disposes the client before the server, and the context is disposed last. The
            // store and retrieve results are not inspected.
            var serviceContext = new ServiceContext();
            var serviceServer = new WebApiDataBridgePersisterServiceServer(serviceContext);
            using (var clientService = serviceContext.locate<WebApiDataBridgePersisterService>())
            {
                clientService.store_average_volume_profiles(store_request);
                clientService.retrieve_average_volume_profiles(retrieve_request);
            }
            serviceServer.Dispose();
            serviceContext.Dispose();
        }

        /// <summary>
        /// Because the method is async void, the caller regains control at the first await and
        /// cannot await the three steps.
        /// </summary>
        public static async void persistence_test(briribex.api.persistence.PersistenceService persistence_service)
        {
            var average_vol_profiles = get_test_profiles();

            // Runs remove_all before storing, then retrieves by the stored keys, printing each
            // result code and the restored count.
            var remove_all_result = await Persister.remove_all(persistence_service);
            Console.WriteLine($"\nPersistence remove all result {remove_all_result.code}...");
            var store_result = await Persister.store_average_volume_profiles(persistence_service, average_vol_profiles);
            Console.WriteLine($"\nPersistence store result {store_result.code}...");
            var key_list = new List<string>();
            foreach (var k in average_vol_profiles.Keys)
            {
                key_list.Add(k);
            }
            var p = await Persister.retrieve_average_volume_profiles(persistence_service, key_list);
            Console.WriteLine($"\nPersistence retrieve result, restored {p.Count} items...");
        }

        public static List<HistoryTimeBar> get_test_history_rows()
        {
            var history_bars = new List<HistoryTimeBar>();
            var date_time = DateTime.Parse("2021-03-17T00:10:00.0000000Z");
            // Marks the value as UTC because ToTimestamp accepts only UTC-kind DateTime values.
            date_time = DateTime.SpecifyKind(date_time, DateTimeKind.Utc);
            for (int i = 0; i < 10; i++)
            {
                // Offsets 4 and 5 are skipped, so the list holds 8 bars with a three-minute step
                // between the fourth and fifth.
                if (i == 4 || i == 5)
                {
                    continue;
                }
                var tsp = date_time.AddMinutes(i).ToTimestamp();
                var historyTimeBar = new HistoryTimeBar()
                {
                    TimeStamp = tsp,
                    Open = 0,
                    High = 0,
                    Low = 0,
                    Close = 0
                };
                history_bars.Add(historyTimeBar);
            }
            return history_bars;
        }
    }
}
