// Stand-in for the back end (sparkd): the in-memory data all its services share. Securities, products, users,
// groups and accounts come from the data file (data.json, format in the README); orders rest in a price-time book
// per security and trade when prices cross, giving fills and trades. Services publish their tables from its events,
// which fire under its one lock (sync) in the order the changes happen. Partial: more state can live in files beside.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Security.Cryptography;
using System.Text;
using System.Text.Json;
using briribex.api;
using briribex.api.admin;
using briribex.api.core;
using briribex.api.orderman;
using briribex.co2;
using Google.Protobuf;
using Google.Protobuf.WellKnownTypes;

namespace sparkd
{
    /// <summary>One security's book: working orders best price first, then by arrival; its trades and session figures.</summary>
    class Book
    {
        public readonly List<OrderRecord> bids = new List<OrderRecord>(), asks = new List<OrderRecord>();
        public readonly List<TradeMessage> trades = new List<TradeMessage>();
        public readonly MiscMessage misc = new MiscMessage();
        public ulong version;   // counts every change of the book or its trades (the get_md cursor)
        public long volume;
    }

    /// <summary>Remembers which keys a table already holds, so a row goes out first as an ADD and later as a CHANGE.</summary>
    class Rows<TKey>
    {
        readonly HashSet<(string, TKey)> _held = new HashSet<(string, TKey)>();
        public bool add(string qualifier, TKey key) => _held.Add((qualifier ?? "", key));
        public bool remove(string qualifier, TKey key) => _held.Remove((qualifier ?? "", key));
    }

    partial class Store
    {
        public readonly object sync = new object();
        public readonly SortedDictionary<uint, Security> securities = new SortedDictionary<uint, Security>();
        public readonly List<Product> products = new List<Product>();
        public readonly Dictionary<uint, Book> books = new Dictionary<uint, Book>();
        public readonly SortedDictionary<uint, OrderRecord> orders = new SortedDictionary<uint, OrderRecord>();
        public readonly List<Fill> fills = new List<Fill>();
        public readonly SortedDictionary<uint, BRIRIBEXUser> users = new SortedDictionary<uint, BRIRIBEXUser>();
        public readonly SortedDictionary<uint, BRIRIBEXUserGroup> groups = new SortedDictionary<uint, BRIRIBEXUserGroup>();
        public readonly SortedDictionary<uint, BRIRIBEXAccount> accounts = new SortedDictionary<uint, BRIRIBEXAccount>();
        readonly Dictionary<uint, string> _password_hashes = new Dictionary<uint, string>();
        readonly Dictionary<ByteString, uint> _sessions = new Dictionary<ByteString, uint>();
        uint _next_order = 1, _next_trade = 1;

        public event Action<Security> security_added;
        public event Action<Product> product_added;
        public event Action<uint> book_changed;                 // security id: its book, trades or misc changed
        public event Action<uint, TradeMessage> traded;         // security id, trade
        public event Action<uint, QuoteRequestMessage> quote_requested;   // security id, request for quote
        public event Action<OrderRecord> order_changed;
        public event Action<Fill> filled;
        public event Action admin_changed;

        public readonly string version = "sparkd stand-in " + typeof(Store).Assembly.GetName().Version;

        public static Store load(string data_file)
        {
            var store = new Store();
            var parser = new JsonParser(JsonParser.Settings.Default.WithIgnoreUnknownFields(true));
            using var doc = JsonDocument.Parse(File.ReadAllText(data_file));
            IEnumerable<JsonElement> list(string name) =>
                doc.RootElement.TryGetProperty(name, out var a) ? a.EnumerateArray() : Enumerable.Empty<JsonElement>();
            foreach (var e in list("products")) store.products.Add(parser.Parse<Product>(e.GetRawText()));
            foreach (var e in list("securities")) store.add_security(parser.Parse<Security>(e.GetRawText()));
            foreach (var e in list("groups")) { var g = parser.Parse<BRIRIBEXUserGroup>(e.GetRawText()); store.groups[g.Id] = g; }
            foreach (var e in list("accounts")) { var a = parser.Parse<BRIRIBEXAccount>(e.GetRawText()); store.accounts[a.Id] = a; }
            foreach (var e in list("users"))
            {
                var u = parser.Parse<BRIRIBEXUser>(e.GetRawText());
                store.users[u.Id] = u;
                store._password_hashes[u.Id] = hash(e.GetProperty("password").GetString());
            }
            return store;
        }

        static string hash(string password) => Convert.ToHexString(SHA256.HashData(Encoding.UTF8.GetBytes(password ?? "")));

        // ---- sessions ----

        /// <summary>The user a login gave this token; null for no token or one no login gave.</summary>
        public BRIRIBEXUser user(AuthTokenImmutable? token)
        {
            lock (sync)
                return token != null && _sessions.TryGetValue(token.Value.Token, out var id) && users.TryGetValue(id, out var u) ? u : null;
        }

        /// <summary>
        /// Every service's dispatch: a request whose token no login gave is answered here (a stream gets access refused,
        /// any other method the access-denied header); a handler that throws gets the server-fault header, and sparkd
        /// goes on serving.
        /// </summary>
        public void serve(RequestHeader header, Stream request, Action<byte[]> on_response,
                          Action<RequestHeader, Stream, Action<byte[]>> dispatch, params int[] stream_methods)
        {
            var reply = new ResponseHeader { RequestId = header.RequestId, Code = ApiError.AccessDenied };
            try
            {
                if (header.Token == null || user(header.Token) != null) { dispatch(header, request, on_response); return; }
                if (!stream_methods.Contains(header.Method)) { on_response(reply.serialize()); return; }
                reply.Code = ApiError.Success;
                on_response(reply.serialize(new StreamAccessResponse { Authorized = false }));
            }
            catch (Exception e)
            {
                Console.Error.WriteLine($"sparkd: method {header.Method} failed: {e}");
                reply.Code = ApiError.ServerFault;
                on_response(reply.serialize());
            }
        }

        public (BRIRIBEXUser, AuthToken, string) login(string name, string password)
        {
            lock (sync)
            {
                var u = users.Values.FirstOrDefault(x => x.Name == name);
                if (u == null || !_password_hashes.TryGetValue(u.Id, out var h) || h != hash(password)) return (null, null, "unknown user or wrong password");
                if (!u.IsActive) return (null, null, $"user {name} is not active");
                var token = new AuthToken { Token = ByteString.CopyFrom(RandomNumberGenerator.GetBytes(16)) };
                _sessions[token.Token] = u.Id;
                return (u, token, $"welcome {name}");
            }
        }

        public int clear_sessions() { lock (sync) { var n = _sessions.Count; _sessions.Clear(); return n; } }

        // ---- users, groups, accounts ----

        public AdminData admin_data()
        {
            lock (sync)
            {
                var data = new AdminData { Id = 1 };
                data.UserGroups.AddRange(groups.Values.Select(g => g.Clone()));
                data.Users.AddRange(users.Values.Select(u => u.Clone()));
                data.Accounts.AddRange(accounts.Values.Select(a => a.Clone()));
                return data;
            }
        }

        /// <summary>Adds a user; returns its id, or 0 and why not.</summary>
        public (uint, string) add_user(BRIRIBEXUser u, string password)
        {
            lock (sync)
            {
                if (string.IsNullOrEmpty(u.Name)) return (0, "a user needs a name");
                if (users.Values.Any(x => x.Name == u.Name)) return (0, $"user {u.Name} exists");
                if (string.IsNullOrEmpty(password)) return (0, "a user needs a password");
                if (u.ParentGroupId != 0 && !groups.ContainsKey(u.ParentGroupId)) return (0, $"no group {u.ParentGroupId}");
                u.Id = users.Keys.DefaultIfEmpty(0u).Max() + 1;
                u.IsPresent = u.IsActive = true;
                users[u.Id] = u;
                _password_hashes[u.Id] = hash(password);
                admin_changed?.Invoke();
                return (u.Id, "");
            }
        }

        public string update_user(BRIRIBEXUser u)
        {
            lock (sync)
            {
                if (!users.ContainsKey(u.Id)) return $"no user {u.Id}";
                if (users.Values.Any(x => x.Name == u.Name && x.Id != u.Id)) return $"user {u.Name} exists";
                if (u.EncryptedPassword != "") _password_hashes[u.Id] = hash(u.EncryptedPassword);
                u.EncryptedPassword = "";
                users[u.Id] = u;
                admin_changed?.Invoke();
                return "";
            }
        }

        public (uint, string) add_account(BRIRIBEXAccount a)
        {
            lock (sync)
            {
                if (string.IsNullOrEmpty(a.Name)) return (0, "an account needs a name");
                if (accounts.Values.Any(x => x.Name == a.Name)) return (0, $"account {a.Name} exists");
                if (a.ParentAccountId != 0 && !accounts.ContainsKey(a.ParentAccountId)) return (0, $"no account {a.ParentAccountId}");
                a.Id = accounts.Keys.DefaultIfEmpty(0u).Max() + 1;
                a.IsPresent = a.IsActive = true;
                accounts[a.Id] = a;
                admin_changed?.Invoke();
                return (a.Id, "");
            }
        }

        public string update_account(BRIRIBEXAccount a)
        {
            lock (sync)
            {
                if (!accounts.ContainsKey(a.Id)) return $"no account {a.Id}";
                if (accounts.Values.Any(x => x.Name == a.Name && x.Id != a.Id)) return $"account {a.Name} exists";
                accounts[a.Id] = a;
                admin_changed?.Invoke();
                return "";
            }
        }

        public bool remove<T>(SortedDictionary<uint, T> from, uint id)
        {
            lock (sync)
            {
                if (!from.Remove(id)) return false;
                admin_changed?.Invoke();
                return true;
            }
        }

        /// <summary>Lets the user trade the account (a user data permission entry).</summary>
        public void grant(BRIRIBEXUser u, uint account_id)
        {
            lock (sync)
            {
                u.UserData ??= new BRIRIBEXUserDerivableData();
                u.UserData.AccountPermissions ??= new UserAccountPermissions();
                u.UserData.AccountPermissions.AccountPermissions[account_id] = new UserAccountPermissionUnit
                {
                    TradingPermission = new TradingPermissionUnit { HasPermissions = true },
                    AdminPermission = new AdminPermissionUnit { HasPermissions = u.IsWheel },
                };
                admin_changed?.Invoke();
            }
        }

        public bool may_trade(BRIRIBEXUser u, uint account_id) =>
            u.IsWheel || (u.UserData?.AccountPermissions?.AccountPermissions.TryGetValue(account_id, out var p) == true && p.TradingPermission?.HasPermissions == true);

        // ---- securities ----

        public static Product product_of(Security s) => new Product { Exchange = s.Exchange, Type = s.security_type(), Symbol = s.Symbol };

        /// <summary>Adds a security under the next free id when it has none; its product comes with it.</summary>
        public Security add_security(Security s)
        {
            lock (sync)
            {
                if (s.Id == 0) s.Id = securities.Keys.DefaultIfEmpty(0u).Max() + 1;
                securities[s.Id] = s;
                books[s.Id] = new Book();
                security_added?.Invoke(s);
                var p = product_of(s);
                if (!products.Contains(p)) { products.Add(p); product_added?.Invoke(p); }
                return s;
            }
        }

        /// <summary>The legs with their full securities (a leg names its security by id), a side (buy when none) and a quantity (1 when none).</summary>
        public List<ContractLeg> resolve_legs(IEnumerable<ContractLeg> legs, out string error)
        {
            lock (sync)
            {
                var result = new List<ContractLeg>();
                error = "";
                foreach (var leg in legs)
                {
                    if (leg.Security == null || !securities.TryGetValue(leg.Security.Id, out var s)) { error = $"no leg security {leg.Security?.Id}"; return null; }
                    var l = leg.Clone();
                    l.Security = s.Clone();
                    if (l.Side == Side.Undefined) l.Side = Side.Buy;
                    if (l.Quantity <= 0) l.Quantity = 1;
                    result.Add(l);
                }
                if (result.Count == 0) error = "no legs";
                return error == "" ? result : null;
            }
        }

        public Security find_security(Venue venue, string desc)
        {
            lock (sync)
                return securities.Values.FirstOrDefault(s => (venue == Venue.Unset || s.Exchange == venue) && description(s) == desc);
        }

        /// <summary>The publisher of qualifier q, made on first use. By reference: a publisher is a struct whose key
        /// counter a copy would lose, so rows would share keys.</summary>
        public static ref T publisher<T>(Dictionary<string, T> map, string q, Func<string, T> make)
        {
            ref var p = ref System.Runtime.InteropServices.CollectionsMarshal.GetValueRefOrAddDefault(map, q, out var found);
            if (!found) p = make(q);
            return ref p;
        }

        public static string description(Security s) =>
            s.Glbx?.SecurityDesc ?? s.Quarevia?.SecurityDesc ?? s.Ice?.SecurityDesc ?? s.Synthetic?.Name ?? s.General?.SecurityDesc ?? s.Symbol;

        public static double tick(Security s) => s.ContractSpec?.Tick > 0 ? s.ContractSpec.Tick : 0.01;

        /// <summary>A price as mantissa and exponent with as many decimals as the tick has (0.25: -2, 1/64: -6).</summary>
        public static (long, int) encode(double price, Security s)
        {
            int k = 0;
            for (var t = tick(s); k < 9 && Math.Abs(t - Math.Round(t)) > 1e-9; k++) t *= 10;
            return ((long)Math.Round(price * Math.Pow(10, k)), -k);
        }

        public static bool on_tick(double price, Security s) => Math.Abs(price / tick(s) - Math.Round(price / tick(s))) < 1e-6;

        static PriceSizeMessage level(double price, long size, Security s)
        {
            var (m, e) = encode(price, s);
            return new PriceSizeMessage { Mantissa = m, Exponent = e, Size = size };
        }

        static long open(OrderRecord o) => o.State.Quantity - o.State.FilledQuantity;

        /// <summary>The book by price level, best first: size is the sum of the open quantity at that price.</summary>
        public BookMessage book_message(uint security_id)
        {
            lock (sync)
            {
                var s = securities[security_id];
                var b = books[security_id];
                IEnumerable<PriceSizeMessage> levels(List<OrderRecord> side) =>
                    side.GroupBy(o => o.State.Price).Select(g => level(g.Key, g.Sum(open), s));
                var m = new BookMessage();
                m.Bids.AddRange(levels(b.bids));
                m.Asks.AddRange(levels(b.asks));
                return m;
            }
        }

        // ---- orders ----

        static Timestamp now() => Timestamp.FromDateTime(DateTime.UtcNow);

        /// <summary>The order types the stand-in's matching serves (the algo field's "@type"); no other algo engine is rebuilt.</summary>
        public static readonly string[] order_types = { "Limit", "Market" };

        static string algo_type(string algo)
        {
            if (string.IsNullOrWhiteSpace(algo)) return "Limit";
            try { return JsonDocument.Parse(algo).RootElement.GetProperty("@type").GetString(); }
            catch (Exception) { return algo.Trim(); }
        }

        static Response answer(OrderError e, string msg, uint key = 0) => new Response { OrderKey = key, ErrorCode = e, Msg = msg };

        /// <summary>Checks and accepts a new order for the user, then matches it against the book.</summary>
        public Response create_order(BRIRIBEXUser u, Create c)
        {
            lock (sync)
            {
                var def = c.NewOrder?.Clone();
                if (u == null) return answer(OrderError.Unauthorized, "log in to place orders");
                if (def == null) return answer(OrderError.InvalidOrderDefiniton, "no order definition");
                if (!securities.TryGetValue(def.SecurityKey, out var s)) return answer(OrderError.UnknownSecurity, $"no security {def.SecurityKey}");
                if (def.Side != Side.Buy && def.Side != Side.Sell) return answer(OrderError.InvalidOrderDefiniton, "side must be buy or sell");
                if (c.Quantity <= 0) return answer(OrderError.InvalidParameter, "quantity must be positive");
                var type = algo_type(def.Algo);
                if (!order_types.Contains(type)) return answer(OrderError.UnsupportedOrderType, $"the stand-in serves {string.Join(" and ", order_types)} orders, not {type}");
                if (type == "Limit" && !on_tick(c.Price, s)) return answer(OrderError.InvalidParameter, $"price {c.Price} is not a multiple of the tick {tick(s)}");
                var account = def.AccountId != 0 ? accounts.GetValueOrDefault(def.AccountId)
                    : def.Account != "" ? accounts.Values.FirstOrDefault(a => a.Name == def.Account) : null;
                if ((def.AccountId != 0 || def.Account != "") && account == null) return answer(OrderError.InvalidOrderDefiniton, $"no account {def.AccountId} {def.Account}");
                if (account != null && !may_trade(u, account.Id)) return answer(OrderError.Unauthorized, $"{u.Name} may not trade account {account.Name}");
                def.User = u.Name; def.UserId = u.Id;
                if (account != null) { def.Account = account.Name; def.AccountId = account.Id; }
                var key = _next_order++;
                var o = new OrderRecord
                {
                    Key = key, Created = now(), LastChange = now(), Def = def,
                    State = new OrderState
                    {
                        Status = OrderStatus.Working, Price = type == "Market" ? 0 : c.Price, Quantity = c.Quantity, LastMsg = "new",
                        NativeState = new NativeOrderState
                        {
                            ExchangeOrderId = key.ToString(), ExchangeOrderIdU64 = key, NativeStatus = NativeOrderStatus.New, Price = c.Price,
                            NativeType = type == "Market" ? NativeOrderType.Market : NativeOrderType.Limit,
                        },
                    },
                };
                orders[key] = o;
                order_changed?.Invoke(o);
                work(o, type == "Market" || def.TimeInForce == TimeInForce.Ioc);
                return answer(OrderError.Ok, "accepted", key);
            }
        }

        /// <summary>Matches the order against the other side, then rests what is left (or cancels it for IOC/market).</summary>
        void work(OrderRecord o, bool immediate)
        {
            var s = securities[o.Def.SecurityKey];
            var b = books[s.Id];
            var buy = o.Def.Side == Side.Buy;
            var other = buy ? b.asks : b.bids;
            var market = o.State.NativeState.NativeType == NativeOrderType.Market;
            while (open(o) > 0 && other.Count > 0 && (market || (buy ? other[0].State.Price <= o.State.Price + 1e-9 : other[0].State.Price >= o.State.Price - 1e-9)))
            {
                var resting = other[0];
                var qty = Math.Min(open(o), open(resting));
                var price = resting.State.Price;
                var trade_id = _next_trade++;
                fill(resting, qty, price, trade_id, AggressorIndicator.RestingAtMatch);
                fill(o, qty, price, trade_id, AggressorIndicator.MatchAggressor);
                if (open(resting) == 0) other.RemoveAt(0);
                trade(s, b, price, qty, buy, o, resting);
            }
            if (open(o) > 0 && immediate)
                finish(o, OrderStatus.Canceled, NativeOrderStatus.Canceled, "unfilled rest canceled");
            else if (open(o) > 0)
            {
                var side = buy ? b.bids : b.asks;
                var at = side.FindIndex(r => buy ? r.State.Price < o.State.Price : r.State.Price > o.State.Price);
                side.Insert(at < 0 ? side.Count : at, o);
            }
            b.version++;
            book_changed?.Invoke(s.Id);
        }

        void fill(OrderRecord o, long qty, double price, uint trade_id, AggressorIndicator aggressor)
        {
            var st = o.State;
            st.AvgPrice = (st.AvgPrice * st.FilledQuantity + price * qty) / (st.FilledQuantity + qty);
            st.FilledQuantity += qty;
            st.LastPrice = price;
            var done = st.FilledQuantity == st.Quantity;
            st.Status = done ? OrderStatus.Completed : OrderStatus.Working;
            st.NativeState.NativeStatus = done ? NativeOrderStatus.Filled : NativeOrderStatus.PartiallyFilled;
            st.LastMsg = $"filled {qty} at {price}";
            o.LastChange = now();
            var f = new Fill
            {
                OrderKey = o.Key, SecurityKey = o.Def.SecurityKey, ExecId = $"T{trade_id}", LastPrice = price, Side = o.Def.Side,
                LastShares = qty, FillKey = $"{o.Key}.{trade_id}", Timestamp = o.LastChange, AccountId = o.Def.AccountId,
                UserId = o.Def.UserId, FillKind = Fill.Types.FillKind.Standard, AggressorIndicator = aggressor,
                TradeDate = Timestamp.FromDateTime(DateTime.UtcNow.Date), ExternalOrderId = o.Def.ExternalOrderId,
            };
            fills.Add(f);
            filled?.Invoke(f);
            order_changed?.Invoke(o);
        }

        void trade(Security s, Book b, double price, long qty, bool buy, OrderRecord aggressor, OrderRecord resting)
        {
            var (m, e) = encode(price, s);
            b.volume += qty;
            var t = new TradeMessage
            {
                Key = s.Id, Time = (long)(DateTime.UtcNow - DateTime.UnixEpoch).Ticks * 100, Mantissa = m, Exponent = e, Size = qty,
                TotalVolume = b.volume, AggressorSide = buy ? AggressorSide.Buy : AggressorSide.Sell, NumberOfOrders = 2,
                RptSeq = (uint)b.trades.Count + 1, OrderId1 = aggressor.Key, LastQty1 = qty, OrderId2 = resting.Key, LastQty2 = qty,
            };
            b.trades.Add(t);
            var day = uint.Parse(DateTime.UtcNow.ToString("yyyyMMdd"));
            var misc = b.misc;
            if (misc.OpenDate != day) { misc.OpenPrice = price; misc.OpenDate = day; misc.SessionHigh = misc.SessionLow = price; }
            misc.SessionHigh = Math.Max(misc.SessionHigh, price);
            misc.SessionLow = Math.Min(misc.SessionLow, price);
            misc.ClosePrice = price; misc.CloseDate = day;
            traded?.Invoke(s.Id, t);
        }

        void finish(OrderRecord o, OrderStatus status, NativeOrderStatus native, string msg)
        {
            o.State.Status = status;
            o.State.NativeState.NativeStatus = native;
            o.State.LastMsg = msg;
            o.LastChange = now();
            order_changed?.Invoke(o);
        }

        /// <summary>The working order the user may change, or the error that says why not.</summary>
        Response check(BRIRIBEXUser u, uint key, OrderError too_late, out OrderRecord o)
        {
            if (u == null) { o = null; return answer(OrderError.Unauthorized, "log in to change orders"); }
            if (!orders.TryGetValue(key, out o)) return answer(OrderError.UnknownOrder, $"no order {key}");
            if (o.Def.UserId != u.Id && !u.IsWheel) return answer(OrderError.Unauthorized, $"order {key} belongs to {o.Def.User}", key);
            if (o.State.Status != OrderStatus.Working) return answer(too_late, $"order {key} is {o.State.Status}", key);
            return null;
        }

        void take_out(OrderRecord o)
        {
            var b = books[o.Def.SecurityKey];
            (o.Def.Side == Side.Buy ? b.bids : b.asks).Remove(o);
        }

        public Response cancel_order(BRIRIBEXUser u, uint key)
        {
            lock (sync)
            {
                var error = check(u, key, OrderError.TooLateToCancel, out var o);
                if (error != null) return error;
                take_out(o);
                finish(o, OrderStatus.Canceled, NativeOrderStatus.Canceled, "canceled");
                books[o.Def.SecurityKey].version++;
                book_changed?.Invoke(o.Def.SecurityKey);
                return answer(OrderError.Ok, "canceled", key);
            }
        }

        /// <summary>
        /// New price and/or total quantity (0 keeps it). A lower quantity keeps the order's place in the queue; a new price
        /// or a higher quantity puts it last at its price and may trade it.
        /// </summary>
        public Response update_order(BRIRIBEXUser u, Update up)
        {
            lock (sync)
            {
                var error = check(u, up.OrderKey, OrderError.TooLateToUpdate, out var o);
                if (error != null) return error;
                var s = securities[o.Def.SecurityKey];
                var price = up.NoPriceUpdate || o.State.NativeState.NativeType == NativeOrderType.Market ? o.State.Price : up.Price;
                var qty = up.Quantity > 0 ? up.Quantity : o.State.Quantity;
                if (qty <= o.State.FilledQuantity) return answer(OrderError.InvalidParameter, $"quantity {qty} is not above the filled {o.State.FilledQuantity}", o.Key);
                if (!on_tick(price, s)) return answer(OrderError.InvalidParameter, $"price {price} is not a multiple of the tick {tick(s)}", o.Key);
                var requeue = price != o.State.Price || qty > o.State.Quantity;
                o.State.Price = o.State.NativeState.Price = price;
                o.State.Quantity = qty;
                o.State.NativeState.NativeStatus = NativeOrderStatus.Replaced;
                o.State.LastMsg = "replaced";
                o.LastChange = now();
                if (!string.IsNullOrEmpty(up.Algo)) o.Def.Algo = up.Algo;
                order_changed?.Invoke(o);
                if (requeue) { take_out(o); work(o, false); }
                else { books[s.Id].version++; book_changed?.Invoke(s.Id); }
                return answer(OrderError.Ok, "replaced", o.Key);
            }
        }

        /// <summary>Detaches an order from its parent (no algo of the stand-in keeps children, so it only clears the link).</summary>
        public Response detach_order(BRIRIBEXUser u, uint key)
        {
            lock (sync)
            {
                var error = check(u, key, OrderError.InvalidOp, out var o);
                if (error != null) return error;
                o.ParentKey = 0;
                o.LastChange = now();
                order_changed?.Invoke(o);
                return answer(OrderError.Ok, "detached", key);
            }
        }

        public void request_quote(uint security_id, QuoteRequestMessage rfq) { lock (sync) quote_requested?.Invoke(security_id, rfq); }

        /// <summary>Cancels the working orders of the named accounts or users; returns how many.</summary>
        public int cancel_orders(ICollection<string> account_names, ICollection<string> user_names)
        {
            lock (sync)
            {
                var hit = orders.Values.Where(o => o.State.Status == OrderStatus.Working && (account_names.Contains(o.Def.Account) || user_names.Contains(o.Def.User))).ToList();
                foreach (var o in hit)
                {
                    take_out(o);
                    finish(o, OrderStatus.Canceled, NativeOrderStatus.Canceled, "canceled by the administrator");
                    books[o.Def.SecurityKey].version++;
                    book_changed?.Invoke(o.Def.SecurityKey);
                }
                return hit.Count;
            }
        }
    }
}
