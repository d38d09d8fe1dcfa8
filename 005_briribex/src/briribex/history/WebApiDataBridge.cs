/*
 * Fetches historical time bars for a configured list of futures symbols and stores them under the
 * data path's WebAPI folder. WebApiDataBridgeInstance hands out one lazily created bridge. The
 * bridge keeps a cache of all securities fed by a market data subscription, maps each configured
 * symbol to one vendor symbol through the symbol service, and then runs UpdateUtils on a timer.
 * The two mapping dictionaries and the vendor symbol list are filled only by
 * convert_spark_to_quarevia_symbols and are read by the update runs and convert_to_spark_symbol.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using System.Timers;
using briribex.api;
using briribex.api.core;
using briribex.api.md;
using briribex.api.persistence;
using briribex.config.system_symbols;
using pelvario.config;

namespace briribex.history
{
    /// <summary>
    /// The bridge is created on first access and reused on every later access.
    /// </summary>
    public static class WebApiDataBridgeInstance
    {
        private static WebApiDataBridge _instance;

        public static WebApiDataBridge instance => _instance ?? (_instance = new WebApiDataBridge());
    }

    /// <summary>
    /// Filter for find_security: zero ids and empty strings mean no filter, and when none of
    /// futures, options or spreads is set, every security type matches.
    /// </summary>
    public class FindSecurityOptions
    {
        public string description { get; set; }
        public string symbol { get; set; }
        public int id { get; set; }
        public int key { get; set; }
        public string exchange { get; set; }
        public bool futures { get; set; }
        public bool options { get; set; }
        public bool spreads { get; set; }
        public bool all { get; set; }
    }

    public class WebApiDataBridge : IDisposable
    {
        private const int max_periods_to_drop = 3;
        private const int log_counter_reset = 1000;
        private const int volumes_look_back = 3;
        private bool _disposed;
        private readonly string _directory_name;
        private readonly List<string> _spark_symbol_list = new List<string>();
        private readonly List<string> _quarevia_symbol_list = new List<string>();

        private System.Timers.Timer _timer;
        private readonly ServiceContext _ctx;
        private readonly MarketDataService _mds;
        private readonly QUAREVIASymbolService _symbol_service;
        private readonly PersistenceService _persistence_service;

        private readonly LoggerContext _log;
        private Dictionary<string, List<DateTime>> _time_bars = new Dictionary<string, List<DateTime>>();
        private IDisposable _subscription;
        private int _log_counter;

        private readonly Dictionary<string, string> _spark_to_quarevia_map = new Dictionary<string, string>();
        private readonly Dictionary<string, string> _quarevia_to_spark_map = new Dictionary<string, string>();
        private readonly Dictionary<string, SecurityImmutable> _all_securities = new Dictionary<string, SecurityImmutable>();
        private CancellationTokenSource _cancel_token_source = new CancellationTokenSource();

        private Task _scheduled_task;
        private int _wait_periods;

        /// <summary>
        /// Only the list keyed GLBX_All is used; if the configuration lacks it, the symbol list
        /// stays empty and no bars are fetched. A duplicate list key makes Add throw.
        /// </summary>
        public WebApiDataBridge()
        {
            _log = new LoggerContext(Log.ADBridge, "WebApiDataBridge", null);
            _log_counter = 0;

            var symbol_lists = Configuration.get<SymbolLists>();

            var _symbol_lists_map = new Dictionary<string, List<string>>();

            foreach (var list in symbol_lists.list)
            {
                _symbol_lists_map.Add(list.key, list.symbol);
            }

            if (_symbol_lists_map.ContainsKey("GLBX_All"))
            {
                _spark_symbol_list = _symbol_lists_map["GLBX_All"];
            }

            // data_path is joined without a separator, so it must end with one for WebAPI to be a
            // subfolder.
            _directory_name = Configuration.get<config.System>().data_path + "WebAPI";

            System.IO.Directory.CreateDirectory(_directory_name);

            _ctx = new ServiceContext();
            _mds = _ctx.locate<MarketDataService>("");
            _symbol_service = _ctx.locate<QUAREVIASymbolService>("");
            _persistence_service = _ctx.locate<PersistenceService>("history");
        }

        /// <summary>
        /// Subscribes to the securities; on their first update (off the delivery thread) maps the configured symbols to
        /// vendor symbols and writes their time bars, then again at every sync period of the bridge's web api client.
        /// </summary>
        public void start()
        {
            // The cache is refreshed on every update, but Interlocked.Exchange lets only the first
            // update start the mapping and the timer.
            var started = 0;
            _subscription = _mds.subscribei_securities().Subscribe(u =>
            {
                lock (_all_securities)
                {
                    foreach (var sec in u.all) _all_securities[sec.ToString()] = sec;
                }

                if (Interlocked.Exchange(ref started, 1) == 1) return;
                Task.Run(() =>
                {
                    convert_spark_to_quarevia_symbols();
                    _log.info($" Symbols: {string.Join(", ", _spark_to_quarevia_map.Select(m => m.Key + " -> " + m.Value))}");
                    scheduled_actions(_cancel_token_source.Token);
                    // sync_period_sec is in seconds and the timer takes milliseconds; for example,
                    // 300 becomes 300000.
                    _timer = new System.Timers.Timer(Configuration.get<config.QUAREVIABridge.WebApiClient>().sync_period_sec * 1000.0);
                    _timer.Elapsed += (sender, e) => scheduled_actions(_cancel_token_source.Token);
                    _timer.Start();
                });
            });
        }

        /// <summary>
        /// The finalizer only marks the bridge disposed; managed services are released only through
        /// Dispose.
        /// </summary>
        ~WebApiDataBridge()
        {
            dispose(false);
        }

        public void Dispose()
        {
            GC.SuppressFinalize(this);
            dispose(true);
        }

        /// <summary>
        /// The flag makes every Dispose call after the first do nothing.
        /// </summary>
        private void dispose(bool disposing)
        {
            if (!_disposed)
            {
                if (disposing)
                {
                    _subscription.Dispose();
                    _timer?.Stop();
                    _timer?.Dispose();
                    _mds.Dispose();
                    _symbol_service.Dispose();
                    _persistence_service.Dispose();
                    _ctx.Dispose();
                }

                _disposed = true;
            }
        }

        /// <summary>
        /// Each run builds a fresh UpdateUtils from the current vendor symbol list and shares the
        /// bridge's cancellation token.
        /// </summary>
        private async void scheduled_actions(CancellationToken token)
        {
            var update_utils = new UpdateUtils(_quarevia_symbol_list, _directory_name, token);

            await update_utils.update_time_bars();
        }

        /// <summary>
        /// Lowercases description and exchange in the passed options before filtering, so both
        /// compare without regard to case. The symbol must match exactly, and the description is a
        /// substring match on the security's text.
        /// </summary>
        private IEnumerable<SecurityImmutable> find_security(Dictionary<string, SecurityImmutable> all_securities, FindSecurityOptions o)
        {
            if (!string.IsNullOrEmpty(o.description))
            {
                o.description = o.description.ToLower();
            }
            if (!string.IsNullOrEmpty(o.exchange))
            {
                o.exchange = o.exchange.ToLower();
            }

            return all_securities.Values.Where(sec =>
                (o.id == 0 || SecurityHelper.exchange_id(sec) == o.id) &&
                (o.key == 0 || sec.Id == (ulong)o.key) &&
                ((o.futures && sec.security_type() == SecurityType.Future) ||
                 (o.options && sec.security_type() == SecurityType.Option) ||
                 (o.spreads && sec.security_type() == SecurityType.Spread) ||
                 ((!o.futures && !o.options && !o.spreads))) &&
                (string.IsNullOrEmpty(o.exchange) || sec.Exchange.ToString().ToLower() == o.exchange) &&
                (string.IsNullOrEmpty(o.symbol) || sec.Symbol == o.symbol) &&
                (string.IsNullOrEmpty(o.description) || sec.ToString().ToLower().Contains(o.description)));
        }

        private void convert_spark_to_quarevia_symbols()
        {
            Dictionary<string, SecurityImmutable> all_securities;

            // The cache is copied under the lock so the subscription can keep writing while the
            // lookup runs.
            lock (_all_securities)
            {
                all_securities = new Dictionary<string, SecurityImmutable>(_all_securities);
            }

            foreach (var _spark_symbol in _spark_symbol_list)
            {
                var options = new FindSecurityOptions() { futures = true, symbol = _spark_symbol };
                var found = find_security(all_securities, options).ToList();

                if (!_spark_to_quarevia_map.ContainsKey(_spark_symbol))
                {
                    // Every configured symbol gets an entry, empty until a match is found, so
                    // unmatched symbols still appear in the start log.
                    _spark_to_quarevia_map.Add(_spark_symbol, "");
                }

                foreach (var sec in found)
                {
                    var answer = _symbol_service.get_quarevia_contract(new QUAREVIAContractRequest {SecurityKey = sec.Id});
                    if (!answer.Success) continue;

                    // The vendor symbol is the third dot-separated part of the contract name.
                    var _quarevia_symbol = answer.Contract.ContractName.Split('.')[2];

                    // A vendor symbol already claimed by another configured symbol is skipped.
                    // This keeps both maps one-to-one, so the Add below cannot hit a duplicate
                    // key.
                    if (_spark_to_quarevia_map.ContainsValue(_quarevia_symbol)) continue;

                    _spark_to_quarevia_map[_spark_symbol] = _quarevia_symbol;
                    _quarevia_to_spark_map.Add(_quarevia_symbol, _spark_symbol);
                    _quarevia_symbol_list.Add(_quarevia_symbol);
                    // Only the first usable contract for each configured symbol is taken.
                    break;
                }
            }
        }

        /// <summary>
        /// Replaces the first vendor symbol, in list order, found inside the given text with its
        /// configured symbol, and returns an empty string when none is found; with a mapping of V
        /// to S, "V_Min" becomes "S_Min".
        /// </summary>
        private string convert_to_spark_symbol(string quarevia_symbol)
        {
            string spark_symbol = "";
            var existence_key = _quarevia_symbol_list.Where(quarevia_symbol.Contains);

            foreach (var key in existence_key)
            {
                spark_symbol = quarevia_symbol.Replace(key, _quarevia_to_spark_map[key]);
                break;
            }

            return spark_symbol;
        }
    }
}
