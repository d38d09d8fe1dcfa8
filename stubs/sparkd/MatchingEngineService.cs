// Stand-in for the back end's MatchingEngineService, part of the back-end stand-in sparkd. Kept in memory:
// - matching engine definitions, one per venue (added, updated, removed by a logged-in user; stream matching_engines);
//   a static security is added to the Store (and so to the MarketDataService) only for a venue with an engine;
// - block trades: the creator's trades are signed with an HMAC-SHA256 of the shared secret and wait; the acceptor
//   executes them with the same secret and trades, which books a fill per trade for each side's account in the Store
//   (so positions and the fills stream show them) and publishes the execution on the block_trades stream;
// - trade adjustments (administrators only): the order's fills get the new price, marked corrected.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Security.Cryptography;
using System.Text;
using System.Threading.Tasks;
using briribex.api;
using briribex.api.admin;
using briribex.api.core;
using briribex.api.matching;
using briribex.api.orderman;
using Google.Protobuf;
using Google.Protobuf.WellKnownTypes;

namespace sparkd
{
    class MatchingEngineService : AuthenticatedMatchingEngineServiceBase
    {
        readonly Store _store;
        Matching_enginesPublisher _engines;
        Block_tradesPublisher _block_trades;
        readonly Dictionary<Venue, MatchingEngineDefinition> _by_venue = new Dictionary<Venue, MatchingEngineDefinition>();
        readonly Dictionary<string, (BlockTradeCreate create, BRIRIBEXAccount account)> _pending = new Dictionary<string, (BlockTradeCreate, BRIRIBEXAccount)>();
        int _executed;

        public MatchingEngineService(ServiceContext context, Store store) : base(context)
        {
            _store = store;
            _engines = make_matching_engines_publisher();
            _block_trades = make_block_trades_publisher();
        }

        public override void dispatch(RequestHeader header, System.IO.Stream request, Action<byte[]> on_response) =>
            _store.serve(header, request, on_response, base.dispatch, 5, 9);

        static Task<ResultMessage> result(string error, string done = "") => Task.FromResult(new ResultMessage { Success = error == "", ErrorMessage = error == "" ? done : error });

        /// <summary>Runs the change for a logged-in user under the Store's lock (engines and block trades share it).</summary>
        T locked<T>(AuthTokenImmutable? token, Func<BRIRIBEXUser, T> change, Func<string, T> refuse)
        {
            var user = _store.user(token);
            if (user == null) return refuse("log in to change matching engines and block trades");
            lock (_store.sync) return change(user);
        }

        public override Task<ResultMessage> add_matching_engine(AuthTokenImmutable? token, AddMatchingEngineRequest request) =>
            locked(token, _ =>
            {
                var e = request.MatchingEngine;
                if (e == null || e.Name == "") return result("a matching engine needs a name");
                if (_by_venue.ContainsKey(e.Venue)) return result($"{_by_venue[e.Venue].Name} serves {e.Venue}");
                if (_by_venue.Values.Any(x => x.Name == e.Name)) return result($"matching engine {e.Name} exists");
                var unknown = e.PrivilegedAccounts.Keys.FirstOrDefault(a => _store.account(0, a) == null);
                if (unknown != null) return result($"no account {unknown}");
                _by_venue[e.Venue] = e.Clone();
                _engines.append(e);
                return result("", $"matching engine {e.Name} serves {e.Venue}");
            }, e => result(e));

        public override Task<ResultMessage> update_matching_engine(AuthTokenImmutable? token, UpdateMatchingEngineRequest request) =>
            locked(token, _ =>
            {
                if (!_by_venue.TryGetValue(request.Venue, out var e)) return result($"no matching engine for {request.Venue}");
                var unknown = request.PrivilegedAccounts.Keys.FirstOrDefault(a => _store.account(0, a) == null);
                if (unknown != null) return result($"no account {unknown}");
                e.PrivilegedAccounts.Clear();
                e.PrivilegedAccounts.Add(request.PrivilegedAccounts);
                _engines.publish(changed: new List<MatchingEngineDefinition> { e });
                return result("", $"{e.Name}: {e.PrivilegedAccounts.Count} privileged accounts");
            }, e => result(e));

        public override Task<ResultMessage> remove_matching_engine(AuthTokenImmutable? token, RemoveMatchingEngineRequest request) =>
            locked(token, _ =>
            {
                if (!_by_venue.Remove(request.Venue, out var e)) return result($"no matching engine for {request.Venue}");
                _engines.publish(removed: new HashSet<string> { e.Name });
                return result("", $"matching engine {e.Name} removed");
            }, e => result(e));

        /// <summary>Adds the static security under its key (its description) to the Store, for a venue with an engine.</summary>
        public override Task<ResultMessage> add_security(AuthTokenImmutable? token, StaticSecurityWrapper request) =>
            locked(token, _ =>
            {
                var s = request.Security?.Clone();
                if (s == null || s.Symbol == "") return result("a static security needs a security with a symbol");
                if (!_by_venue.ContainsKey(s.Exchange)) return result($"no matching engine for {s.Exchange}");
                if (request.IndexInfo != null && request.IndexInfo.Ppids.Count != request.IndexInfo.Weights.Count) return result("an index needs one weight per ppid");
                if (request.Key != "" && Store.description(s) != request.Key) s.General = new GeneralExchangeData { SecurityDesc = request.Key };
                if (_store.find_security(s.Exchange, Store.description(s)) != null) return result($"{Store.description(s)} exists on {s.Exchange}");
                s.Id = 0;
                s.Subscribable = true;
                return result("", $"security {_store.add_security(s).Id} {Store.description(s)} added");
            }, e => result(e));

        public override Task<ResultMessage> request_adjustment(AuthTokenImmutable? token, TradeAdjustRequest request) =>
            locked(token, user =>
            {
                if (!user.IsWheel) return result("only an administrator may adjust trades");
                var s = _store.find_security(request.Venue, request.SecurityDesc);
                if (s == null) return result($"no security {request.SecurityDesc} on {request.Venue}");
                if (!Store.on_tick(request.NewPrice, s)) return result($"price {request.NewPrice} is not a multiple of the tick {Store.tick(s)}");
                var hit = _store.adjust_fills(request.Venue, request.SecurityDesc, request.OriginalOrderId, request.NewPrice, request.Quantity);
                return hit == null || hit.Count == 0 ? result($"no fills of order {request.OriginalOrderId} on {request.SecurityDesc}")
                    : result("", $"{hit.Count} fills of order {request.OriginalOrderId} now at {request.NewPrice}");
            }, e => result(e));

        static string sign(string secret, string account, IEnumerable<BlockTradeEntry> trades, Timestamp time) =>
            Convert.ToHexString(HMACSHA256.HashData(Encoding.UTF8.GetBytes(secret),
                Encoding.UTF8.GetBytes(account + "|" + time + "|" + string.Join("|", trades.Select(t => t.ToString())))));

        /// <summary>The account the user may trade, or why not.</summary>
        string tradable(BRIRIBEXUser user, string name, out BRIRIBEXAccount account)
        {
            account = _store.account(0, name);
            return account == null ? $"no account {name}" : _store.may_trade(user, account.Id) ? "" : $"{user.Name} may not trade account {name}";
        }

        string check(IList<BlockTradeEntry> trades)
        {
            if (trades.Count == 0) return "a block trade needs trades";
            foreach (var t in trades)
            {
                var s = _store.find_contract(t.InstrumentName);
                if (s == null) return $"no instrument {t.InstrumentName}";
                if (t.Side != Side.Buy && t.Side != Side.Sell) return "side must be buy or sell";
                if (t.Amount == 0) return "amount must be positive";
                if (!Store.on_tick(t.Price, s)) return $"price {t.Price} is not a multiple of the tick {Store.tick(s)}";
            }
            return "";
        }

        static Task<BlockTradeResponse> block(string error, string signature = "") => Task.FromResult(new BlockTradeResponse
        {
            Success = error == "", Msg = error == "" ? "ok" : error, Signature = signature, Timestamp = Timestamp.FromDateTime(DateTime.UtcNow),
        });

        public override Task<BlockTradeResponse> create_block_trade(AuthTokenImmutable? token, BlockTradeCreate request) =>
            locked(token, user =>
            {
                if (request.SharedSecret == "") return block("a block trade needs a shared secret");
                var error = tradable(user, request.CreatorAccountName, out var account);
                if (error == "") error = check(request.Trades);
                if (error != "") return block(error);
                var create = request.Clone();
                create.Timestamp ??= Timestamp.FromDateTime(DateTime.UtcNow);
                var signature = sign(create.SharedSecret, account.Name, create.Trades, create.Timestamp);
                if (_pending.ContainsKey(signature)) return block("this block trade waits already", signature);
                _pending[signature] = (create, account);
                return block("", signature);
            }, e => block(e));

        public override Task<BlockTradeResponse> cancel_block_trade(AuthTokenImmutable? token, BlockTradeCancelRequest request) =>
            locked(token, user =>
            {
                if (!_pending.TryGetValue(request.Signature, out var p)) return block($"no block trade {request.Signature} waits");
                if (!_store.may_trade(user, p.account.Id)) return block($"{user.Name} may not trade account {p.account.Name}");
                _pending.Remove(request.Signature);
                return block("", request.Signature);
            }, e => block(e));

        /// <summary>The acceptor takes the other side of each of the creator's trades: a fill per trade for each account.</summary>
        public override Task<BlockTradeExecutionResponse> execute_block_trade(AuthTokenImmutable? token, BlockTradeExecution request) =>
            locked(token, user =>
            {
                BlockTradeExecutionResponse answer(string msg) => new BlockTradeExecutionResponse
                {
                    Msg = msg, BlockTradeSignature = request.CounterpartySignature, Timestamp = Timestamp.FromDateTime(DateTime.UtcNow),
                };
                if (!_pending.TryGetValue(request.CounterpartySignature, out var p)) return Task.FromResult(answer($"no block trade {request.CounterpartySignature} waits"));
                if (sign(request.SharedSecret, p.account.Name, p.create.Trades, p.create.Timestamp) != request.CounterpartySignature) return Task.FromResult(answer("the shared secret does not match"));
                if (!request.Trades.SequenceEqual(p.create.Trades)) return Task.FromResult(answer("the trades differ from the block trade's"));
                var error = tradable(user, request.AcceptorAccountName, out var acceptor);
                if (error == "" && acceptor.Id == p.account.Id) error = "the acceptor's account is the creator's";
                if (error != "") return Task.FromResult(answer(error));
                _pending.Remove(request.CounterpartySignature);
                var n = ++_executed;
                var now = Timestamp.FromDateTime(DateTime.UtcNow);
                for (int i = 0; i < p.create.Trades.Count; i++)
                {
                    var t = p.create.Trades[i];
                    var s = _store.find_contract(t.InstrumentName);
                    foreach (var (account, side, tag) in new[] { (p.account, t.Side, "c"), (acceptor, t.Side == Side.Buy ? Side.Sell : Side.Buy, "a") })
                        _store.add_fill(new Fill
                        {
                            SecurityKey = s.Id, ExecId = $"BT{n}.{i}", LastPrice = t.Price, Side = side, LastShares = t.Amount, FillKey = $"BT{n}.{i}.{tag}",
                            Timestamp = now, AccountId = account.Id, UserId = tag == "a" ? user.Id : 0, TradeDate = Timestamp.FromDateTime(DateTime.UtcNow.Date),
                            CustomNote = $"block trade {request.CounterpartySignature[..12]}",
                        });
                }
                var done = answer($"block trade executed: {p.create.Trades.Count} trades between {p.account.Name} and {acceptor.Name}");
                done.Success = true;
                done.Trades.AddRange(p.create.Trades);
                _block_trades.append(done);
                return Task.FromResult(done);
            }, error => Task.FromResult(new BlockTradeExecutionResponse { Msg = error, BlockTradeSignature = request.CounterpartySignature }));
    }
}
