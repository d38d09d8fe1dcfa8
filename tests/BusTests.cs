// The bus (libspark stand-in) through the project's own ServiceContext, server bases and clients. Each bus is made
// from QuickbusNodeCfg bytes, as 009 TestRunner.create_service_context does, so no process config is read.
using System;
using System.Collections.Concurrent;
using System.IO;
using System.Linq;
using System.Reactive.Linq;
using System.Reactive.Subjects;
using System.Reactive.Threading.Tasks;
using System.Runtime.CompilerServices;
using System.Threading;
using System.Threading.Tasks;
using briribex.api;
using briribex.api.core;
using briribex.api.md;
using briribex.api.orderman;
using briribex.api.test;
using briribex.config;
using NUnit.Framework;
using ProtoBuf;

namespace tests
{
    public class BusTests
    {
        /// <summary>A ServiceContext on a new bus of its own; linked to the node at parent_port when given.</summary>
        internal static ServiceContext node(int parent_port = 0)
        {
            var cfg = parent_port == 0 ? new QuickbusNodeCfg { reconnect_period_secs = 1 } : new QuickbusNodeCfg { parent_host = "127.0.0.1", parent_port = (uint)parent_port };
            var ms = new MemoryStream();
            Serializer.Serialize(ms, cfg);
            return new ServiceContext(ApiNativeMethods.api_create_quickbus(ms.ToArray(), ms.Length));
        }

        class Shout : ShoutServiceBase
        {
            public Shout(ServiceContext c) : base(c) { }
            public override async Task<ShoutResponse> upper(ShoutRequest r)
            {
                await Task.Delay(200);   // a reply that comes later
                return new ShoutResponse { MSG = r.Msg.ToUpperInvariant() };
            }
        }

        class Hello : HelloServiceBase
        {
            GreetingsPublisher _greetings;
            public Hello(ServiceContext c) : base(c) { _greetings = make_greetings_publisher(); }
            public override Task<HelloResponse> say_hello(HelloRequest r)
            {
                _greetings.append(new HelloLog { Myid = r.Name, Message = "Hello " + r.Name });
                return Task.FromResult(new HelloResponse { Message = "Hello " + r.Name });
            }
            public override Task<HelloResponse> yell_hello(HelloRequest r) => throw new NotImplementedException();
        }

        ServiceContext ctx;
        [SetUp] public void bus() => ctx = node();
        [TearDown] public void destroy() => ApiNativeMethods.api_destroy_quickbus(ctx.zalsator);

        [Test]
        public void rpc_is_answered_in_one_process()
        {
            using var server = new Shout(ctx);
            Assert.That(ctx.locate<ShoutService>().upper(new ShoutRequest { Msg = "hi there" }).MSG, Is.EqualTo("HI THERE"));
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        static Task<Result<ShoutResponse>> call_from_a_dropped_client(ServiceContext c) => c.locate<ShoutService>().upper_async(new ShoutRequest { Msg = "late" });

        /// <summary>The reply's callback outlives a client that nothing refers to, through a collection.</summary>
        [Test]
        public void rpc_reply_reaches_a_dropped_client()
        {
            using var server = new Shout(ctx);
            var reply = call_from_a_dropped_client(ctx);
            GC.Collect();
            GC.WaitForPendingFinalizers();
            Assert.That(reply.Result.value.MSG, Is.EqualTo("LATE"));
        }

        [Test]
        public void rpc_without_server_gets_no_server()
        {
            using var server = new Shout(ctx);
            var r = ctx.locate<ShoutService>("elsewhere").upper_async(new ShoutRequest { Msg = "x" }).Result;
            Assert.That(r.code, Is.EqualTo(ApiError.NoServer));
        }

        [Test]
        public void subscriber_gets_snapshot_then_change()
        {
            using var server = new Hello(ctx);
            var hello = ctx.locate<HelloService>();
            hello.say_hello(new HelloRequest { Name = "ann" });
            var updates = new BlockingCollection<Update<HelloLog, string>>();
            using var sub = hello.subscribe_greetings().Subscribe(updates.Add);
            Assert.That(updates.TryTake(out var snapshot, 5000));
            Assert.That(snapshot.all.Select(g => g.Message), Is.EqualTo(new[] { "Hello ann" }));
            hello.say_hello(new HelloRequest { Name = "bob" });
            Assert.That(updates.TryTake(out var change, 5000));
            Assert.That(change.added.Select(g => g.Message), Is.EqualTo(new[] { "Hello bob" }));
            Assert.That(change.all.Count(), Is.EqualTo(2));
        }

        /// <summary>Two linked processes and sparkd's answers to the project's clients.</summary>
        [Test]
        public void linked_sparkd_logs_in_lists_securities_and_fills_crossing_orders()
        {
            using var s = new Sparkd();
            var remote = node(s.port);
            try
            {
                Assert.That(remote.login("admin", "admin").Result.success, s.output);
                var es = remote.locate<MarketDataService>().get_securities(new SecuritiesRequest { Symbol = "ES" }).Security;
                var esh7 = es.Single(x => x.Glbx?.SecurityDesc == "ESH7");
                var orders = remote.locate<OrderService>();
                var fills = orders.subscribe_fills().Where(u => u.all.Count() == 2).FirstAsync().Timeout(TimeSpan.FromSeconds(10)).ToTask();
                Response order(Side side, double price) => orders.create_order(new Create
                {
                    Price = price, Quantity = 2,
                    NewOrder = new OrderDefinition { SecurityKey = esh7.Id, Side = side, AccountId = 1, Algo = "{ \"@type\": \"Limit\" }" },
                });
                var sell = order(Side.Sell, 4500.25);
                var buy = order(Side.Buy, 4500.5);
                Assert.That((sell.ErrorCode, buy.ErrorCode), Is.EqualTo((OrderError.Ok, OrderError.Ok)), buy.Msg);
                var both = fills.Result.all.OrderBy(f => f.OrderKey).ToList();
                Assert.That(both.Select(f => f.OrderKey), Is.EqualTo(new[] { sell.OrderKey, buy.OrderKey }));
                Assert.That(both.Select(f => (f.LastPrice, f.LastShares)), Is.All.EqualTo((4500.25, 2.0)));
            }
            finally { ApiNativeMethods.api_destroy_quickbus(remote.zalsator); }
        }

        /// <summary>Through the gateway, an access check that finds no server is asked again only once the stream shows life.</summary>
        [Test]
        public void gateway_subscription_without_a_server_does_not_ask_again_at_once()
        {
            using var s = new Sparkd();
            using var gateway = new WSServiceContext("127.0.0.1", (uint)s.gateway_port);
            int messages = 0;
            gateway.on_message_received += _ => Interlocked.Increment(ref messages);
            using var sub = gateway.locate<HelloService>("elsewhere").subscribe_greetings().Subscribe(_ => { });
            Assert.That(SpinWait.SpinUntil(() => messages > 0, 10000), s.output);
            Thread.Sleep(1000);
            Assert.That(messages, Is.EqualTo(1));
        }
    }

    /// <summary>The 008 table and security helpers, on plain values.</summary>
    public class ApiHelperTests
    {
        static readonly Change<string>[] no_changes = new Change<string>[0];

        [Test]
        public void buffered_table_updates_carry_every_row_of_their_window()
        {
            var source = new Subject<TableUpdate<string, string>>();
            var windows = new BlockingCollection<TableUpdate<string, string>>();
            using var sub = source.BufferTable(TimeSpan.FromMilliseconds(500)).Subscribe(windows.Add);
            var a = TableUpdate<string, string>.update(TableUpdate<string, string>.empty, new[] { "a" }, no_changes, new string[0], v => v);
            source.OnNext(a);
            source.OnNext(TableUpdate<string, string>.update(a, new[] { "b" }, no_changes, new string[0], v => v));
            Assert.That(windows.TryTake(out var window, 5000));
            Assert.That(window.added, Is.EquivalentTo(new[] { "a", "b" }));
        }

        [Test]
        public void left_join_follows_a_row_whose_join_key_changed()
        {
            var left = new Subject<TableUpdate<(string id, string jk), string>>();
            var right = new Subject<TableUpdate<(string jk, int v), string>>();
            TableUpdate<(string id, int v), string> joined = null;
            using var sub = left.LeftJoin(right, l => l.id, r => r.jk, l => l.jk, (l, lk, r, rk) => (id: l.id, v: r.v), (l, lk, rk) => (id: l.id, v: 0), o => o.id)
                .Subscribe(u => joined = u);
            var r0 = TableUpdate<(string jk, int v), string>.update(TableUpdate<(string jk, int v), string>.empty, new[] { ("A", 1), ("B", 2) }, new Change<(string, int)>[0], new (string, int)[0], r => r.jk);
            right.OnNext(r0);
            var l0 = TableUpdate<(string id, string jk), string>.update(TableUpdate<(string id, string jk), string>.empty, new[] { ("L1", "A") }, new Change<(string, string)>[0], new (string, string)[0], l => l.id);
            left.OnNext(l0);
            left.OnNext(TableUpdate<(string id, string jk), string>.update(l0, new (string, string)[0], new[] { new Change<(string, string)>(("L1", "A"), ("L1", "B")) }, new (string, string)[0], l => l.id));
            right.OnNext(TableUpdate<(string jk, int v), string>.update(r0, new (string, int)[0], new[] { new Change<(string, int)>(("A", 1), ("A", 10)) }, new (string, int)[0], r => r.jk));
            Assert.That(joined.state["L1"].v, Is.EqualTo(2));
        }

        [Test]
        public void a_spread_with_an_option_leg_is_named_from_its_legs()
        {
            var future = new Security { Id = 900001, Symbol = "ES", Glbx = new GLBXExchangeData { SecurityDesc = "ESH7" }, Future = new FutureContract { ExpirationYear = 2017, ExpirationMonth = 3, ExpirationDay = 17 } };
            var option = new Security { Id = 900002, Symbol = "ES", Glbx = new GLBXExchangeData { SecurityDesc = "ESH7 C4500" }, Option = new OptionContract { ExpirationYear = 2017, ExpirationMonth = 3, ExpirationDay = 17 } };
            var spread = new Security { Id = 900003, Spread = new SpreadContract { Legs = {
                new ContractLeg { Security = future, Side = Side.Buy, Quantity = 1, PriceMultiplier = 1 },
                new ContractLeg { Security = option, Side = Side.Sell, Quantity = 1, PriceMultiplier = -1 } } } };
            Assert.That(SecurityFormatter.format(spread), Is.EqualTo("ESH7-ESH7 C4500"));
        }
    }
}
