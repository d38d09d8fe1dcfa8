using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Google.Protobuf.WellKnownTypes;
using briribex.history;

namespace briribex.api
{
    internal static partial class ApiUtils
    {
        /// <summary>
        /// The time bars of a contract between two Unix times (ms), asked of the WebApiDataBridgeService
        /// ("history"); empty when it does not answer.
        /// </summary>
        public static async Task<List<HistoryTimeBar>> time_bar_all_requests(string contract_name, BarType bar_type, long from_ms, long to_ms)
        {
            var service = Locator.locate<WebApiDataBridgeService>("history");
            try
            {
                var r = await service.get_time_bars_async(new WebApiDataBridgeTimeBarsRequest
                {
                    ContractName = contract_name,
                    BarType = bar_type,
                    FromUtcTime = DateTimeOffset.FromUnixTimeMilliseconds(from_ms).ToTimestamp(),
                    ToUtcTime = DateTimeOffset.FromUnixTimeMilliseconds(to_ms).ToTimestamp()
                });
                return r.value?.Values.ToList() ?? new List<HistoryTimeBar>();
            }
            finally
            {
                service.Dispose();
            }
        }
    }
}
