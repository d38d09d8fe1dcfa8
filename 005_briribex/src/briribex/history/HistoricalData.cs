using OnyxSdk.Api;
using System;
using System.Collections.Generic;
using System.Threading;
using System.Threading.Tasks;
using WebAPI;
using WebAPI_2;
using metadata_2;
using historical_2;
using pelvario.config;
using briribex;
using briribex.api.core;
using briribex.config;
using briribex.api.persistence;

namespace briribex.history
{
    public partial class HistoricalData : IDisposable
    {
        private bool _disposed = false;
        public bool logged_in { get; private set; } = false;

        private readonly WebApiConnection _web_api_connection = new WebApiConnection();

        private const int wait_time = 5 * 60 * 1000; // 5 minutes
        private readonly Dictionary<string, string> _group_names = new Dictionary<string, string>();
        private readonly Dictionary<string, List<string>> _contracts = new Dictionary<string, List<string>>();
        private readonly Dictionary<string, Status> _contracts_ready = new Dictionary<string, Status>();
        private readonly Dictionary<string,ContractMetadata> _contract_spec = new Dictionary<string, ContractMetadata>();
        private readonly Dictionary<uint,string> _contract_ids = new Dictionary<uint, string>();
        private readonly Dictionary<uint, uint> _requests = new Dictionary<uint,uint>();
        private readonly Dictionary<uint, Status> _time_and_sales_ready = new Dictionary<uint, Status>();
        private readonly List<HistoryTimeBar> _current_time_bars = new List<HistoryTimeBar>();
        private readonly object _sync_primitive = new object();
        private readonly DateTime _base_time;

        private bool _resolve_group_names;
        private int _symbol_list_counter;
        private int _symbol_list_len;
        private readonly LoggerContext _log;

        public HistoricalData()
        {
            _log = new LoggerContext(Log.ADBridge, "HistoricalData");
            ServerMsg msg = null;

            var webApiParams = Configuration.get<briribex.config.WebApiDataBridge>();

            var credentials = new Credentials();

            if (!(string.IsNullOrEmpty(credentials.username) || string.IsNullOrEmpty(credentials.password)))
            {
                msg = _web_api_connection.log_on(credentials.username, credentials.password, new Uri(webApiParams.url),
                    webApiParams.client_app_id,
                    webApiParams.client_version);
            }
            else{
                _log.error(" User name or password are not exist.");
            }

            if (msg != null && msg.logon_result.result_code == 0)
            {
                logged_in = true;
                var d = DateTime.Parse(msg.logon_result.base_time);
                _base_time = DateTime.SpecifyKind(d, DateTimeKind.Utc);
                _web_api_connection.on_information_report += process_information_report;
                _web_api_connection.on_time_bar_report += process_time_bar_report;
                _web_api_connection.on_time_and_sales_report += process_time_and_sales_report;
                _web_api_connection.on_logoff += process_logoff;
                _web_api_connection.on_error += error_handler;
            }
        }

        ~HistoricalData()
        {
            dispose(false);
        }

        public void Dispose()
        {
            GC.SuppressFinalize(this);
            Task.Run(async () => { await dispose(true); }).Wait();
        }

        private async Task dispose(bool disposing)
        {
            if (!_disposed)
            {
                if (disposing)
                {
                    await _web_api_connection.log_off();
                    do
                    {
                    } while (logged_in);

                    await _web_api_connection.disconnect();
                    _web_api_connection.on_information_report -= process_information_report;
                    _web_api_connection.on_time_bar_report -= process_time_bar_report;
                    _web_api_connection.on_time_and_sales_report -= process_time_and_sales_report;
                    _web_api_connection.on_logoff -= process_logoff;
                    _web_api_connection.on_error -= error_handler;
                }

                _disposed = true;
            }
        }

        public async Task<Dictionary<string, List<string>>> resolve_symbols_and_futures(List<string> symbol_list, bool resolve_child = true)
        {
            var contract_and_groups = new Dictionary<string, List<string>>();
            if (!logged_in)
            {
                return contract_and_groups;
            }

            foreach (var s in symbol_list)
            {
                _contracts[s] = new List<string>();
            }

#if _VERBOSELOGS
            _log.info($" Resolving {symbol_list.Count} symbols.");
#endif

            foreach (var s in symbol_list)
            {
                _log.info($"Resolving symbols for {s}...");
                // Some contract have both future and non-futures instrument,
                // in this case we only resolve the futures (even for the QUAREVIA request)
                var request = await _web_api_connection.information_request(s, QuareviaInformationType.InformationTypeFuture, resolve_child);
                _requests.Add(request, 0);
            }

            lock (_sync_primitive)
            {
                Monitor.Wait(_sync_primitive, wait_time);
            }

#if _VERBOSELOGS
            _log.info($" Resolved {_group_names.Count} group names & {_contract_ids.Count} instruments.");
#endif

            var symbols_not_response = new List<string>();

            foreach (var kvp in _contracts)
            {
                // If there not response for request
                if(kvp.Value.Count == 0)
                {
                    symbols_not_response.Add(kvp.Key);
                    continue;
                }

                // If there some contract
                if (kvp.Value.Count != 0)
                {
                    foreach (var contract in kvp.Value)
                    {
                        if (!_contracts_ready.ContainsKey(contract))
                        {
                            _contracts_ready.Add(contract, Status.Wait);
                        }

                        // actually, each symbol name should resolve in different response.
                        // also, there is chance that non-futures instrument respond in each group name
                        if (_group_names.ContainsKey(contract))
                        {
                            contract_and_groups.Add(contract, new List<string>());
                        }
                    }
                }
            }

            // Remove symbols not responded
            foreach (var s in symbols_not_response)
            {
                _contracts.Remove(s);
            }

            _resolve_group_names = false;

            // Subscribe to group name(s)
            foreach (var kvp in _group_names)
            {
                if (symbol_list.Contains(kvp.Value))
                {
                    contract_and_groups[kvp.Key].Add(kvp.Value);

                    var status = await _web_api_connection.subscribe_information(kvp.Value);
                    _requests.Add(status, 0);
                }
            }

            // Unsubscribe extra contract name(s)
            foreach (var kvp in _group_names)
            {
                if (symbol_list.Contains(kvp.Value))
                {
                    continue;
                }

                var status = await _web_api_connection.subscribe_information(kvp.Value,true);
                _requests.Add(status, 0);
            }

            lock (_sync_primitive)
            {
                Monitor.Wait(_sync_primitive);
            }

            // Subscription to Metadata is async request,we have to wait for response to build
            // contract specification.
            var wait_on_metadata = true;
            while (wait_on_metadata)
            {
                
                // use cloned list to prevent List access error
                var clone_list = new Dictionary<string, Status>();
                foreach (var kvp in _contracts_ready)
                {
                    // for any error response we count as we get response(don't want to stop progress).
                    if (kvp.Value != Status.Wait || kvp.Value == Status.Error)
                    {
                        clone_list.Add(kvp.Key, kvp.Value);
                    }
                }

                // remove contract(s) that we got the data from cloned list
                foreach (var kvp in clone_list)
                {
                    _contracts_ready.Remove(kvp.Key);
                }

                // check are we recieve all metadata response
                if (_contracts_ready.Count == 0)
                {
                    wait_on_metadata = false;
                    continue;
                }

                // go through all available contract_ids to find if they belong to any response
                foreach (var kv in _contract_ids.Keys)
                {
                    if (kv == 0)
                    {//Bypass deleted ContractConvertor
                        continue;
                    }

                    var c = ContractConvertor.get_product_from_metadata(kv, _web_api_connection);
                    if (_contracts_ready.ContainsKey(c))
                    {
                        try
                        {
                            _contracts_ready.Remove(c);
                            var m = ContractConvertor.get_metadata_from_id(kv, _web_api_connection);
                            if (m.type == "FUTURE")
                            {
#if _VERBOSELOGS
                                _log.info($" Measuring simple metrix for {c}.");
#endif
                            }
                        }
                        catch (Exception e)
                        {
                            _log.error($"exception metadata subscription:{e.Message} for contract {c}");
                        }
                    }
                }
            }

            return contract_and_groups;
        }

        public async Task<List<HistoryTimeBar>> get_time_bars(string contract_name, DateTime from_utc_time, BarType bar_unit, DateTime? to_utc_time = null)
        {
            List<HistoryTimeBar> bars = null;

            if (!logged_in)
            {
                return bars;
            }

            _current_time_bars.Clear();

            var historyBarUnit = TimeBarParameters.BarUnit.BAR_UNIT_MIN;
            switch (bar_unit)
            {
                case BarType.BAR_UNIT_HOUR:
                    historyBarUnit = TimeBarParameters.BarUnit.BAR_UNIT_HOUR;
                    break;
                case BarType.BAR_UNIT_DAY:
                    historyBarUnit = TimeBarParameters.BarUnit.BAR_UNIT_DAY;
                    break;
            }

#if _VERBOSELOGS
            _log.info($" Fetching time bar for symbol {contract_name}");
#endif
            var contract = _contract_spec[contract_name];
            //requests
            var requestID = await _web_api_connection.time_bars_request(contract.contract_id, historyBarUnit, from_utc_time, to_utc_time);
            _requests.Add(requestID, contract.contract_id);


            lock (_sync_primitive)
            {
                Monitor.Wait(_sync_primitive);
            }

            bars = new List<HistoryTimeBar>(_current_time_bars);
            bars.Reverse();
            return bars;
        }

        public async Task get_time_and_sales(DateTime from_utc_time, DateTime? to_utc_time = null)
        {
            if (!logged_in)
            {
                return;
            }

            foreach (var contract in _contract_spec.Values)
            {
                _time_and_sales_ready[contract.contract_id] = Status.Wait;

                var request_id = await _web_api_connection.time_and_sales_request(contract.contract_id, from_utc_time, to_utc_time);

                _requests.Add(request_id, contract.contract_id);
            }

            lock (_sync_primitive)
            {
                Monitor.Wait(_sync_primitive);
            }
        }

        private void process_time_and_sales_report(TimeAndSalesReport report)
        {
        }

        private void error_handler(WebApiErrors error_type)
        {
            switch (error_type)
            {
                case WebApiErrors.Serialization:
                    Task.Run(async () => { await dispose(true); }).Wait();

                    break;
                case WebApiErrors.Deserialization:
                    Task.Run(async () => { await dispose(true); }).Wait();

                    break;
                case WebApiErrors.Sending:
                    logged_in = false;

                    break;
                case WebApiErrors.Receiving:
                    logged_in = false;

                    break;
                default:
                    break;
            }
        }
    }
}
