/*
 * Reactive operators over TableUpdate streams that keep state between updates: a full join and a
 * left join built on AggregateLatest, and a grouping that splits one table into one table per
 * group. Each operator emits a new table for each input update it handles. WSServiceContext
 * connects to a secure websocket when it is constructed and sends protobuf requests. Its receive
 * loop hands login results to a stored callback and routes call results and ticks to the channels
 * created by locate. Every parsed response is also raised through on_message_received.
 */
using System;
using System.Linq;
using System.Collections.Generic;
using System.Collections.Immutable;

using System.Reactive;
using System.Reactive.Linq;

using briribex.api.core;

namespace briribex.api.core
{
    internal static class TableUpdateFullJoin
    {
        /// <summary>
        /// Output rows are added with add_or_update(item) but removed with remove(key) using the
        /// join key. So result_key must return the same key the selectors were given, or removed
        /// rows would not be found again.
        /// </summary>
        public static IObservable<TableUpdate<TResult, TKey>> Create<TLeft, TKey, TRight, TResult>(
            IObservable<TableUpdate<TLeft, TKey>> left_source, 
            IObservable<TableUpdate<TRight, TKey>> right_source,
            Func<TLeft, TKey> left_key,
            Func<TRight, TKey> right_key,
            Func<TLeft, TRight, TKey, TResult> result_selector,
            Func<TLeft, TKey, TResult> absent_right_result_selector,
            Func<TRight, TKey, TResult> absent_left_result_selector,
            Func<TResult, TKey> result_key
            ) where TKey : IEquatable<TKey>
        {
            var left_input_mt = TableUpdate<TLeft, TKey>.mk_empty(left_key);
            var right_input_mt = TableUpdate<TRight, TKey>.mk_empty(right_key);

            // The aggregate state holds the output table, the last left rows by key and the last
            // right rows by key. The third lambda seeds all three empty, and t=>t.Item1 publishes
            // only the table.
            return ObservableUpdateExtensions.AggregateLatest<TableUpdate<TLeft, TKey>, TableUpdate<TRight, TKey>, (TableUpdate<TResult, TKey>, IReadOnlyDictionary<TKey, TLeft>, IReadOnlyDictionary<TKey, TRight>), TableUpdate<TResult, TKey>>(left_source, right_source, 
                (state, change, right) =>
                {
                    var new_output = state.Item1.to_builder();
                    var new_left = change.New;
                    // Removals and the old sides of changes go through this pass before the add
                    // pass, so a changed row ends as its joined value. Example: if left row 5 is
                    // removed while right holds 5, output row 5 becomes
                    // absent_left_result_selector(right5, 5); with no right row 5, the output row
                    // is dropped.
                    foreach (var removed in new_left.removed.Concat(change.New.changes.Old()))
                    {
                        var key = left_key(removed);
                        TRight right_value;
                        if (state.Item3.TryGetValue(key, out right_value))
                            new_output.add_or_update(absent_left_result_selector(right_value, key));
                        else
                            new_output.remove(key);
                    }
                    // Each added or changed left row joins the stored right row of the same key if
                    // there is one, and otherwise gets the right-absent result. add_or_update
                    // overwrites whatever the removal pass left for that key.
                    foreach (var added in new_left.added.Concat(change.New.changes.New()))
                    {
                        var key = left_key(added);
                        TRight right_value;
                        if (state.Item3.TryGetValue(key, out right_value))
                            new_output.add_or_update(result_selector(added, right_value, key));
                        else
                            new_output.add_or_update(absent_right_result_selector(added, key));
                    }
                    var new_output_table = new_output.to_table();
                    // The left dictionary is replaced by the update's full state, while the stored
                    // right one is carried over unchanged.
                    return (new_output_table, new_left.state, state.Item3);
                },
                (state, left, change) =>
                {
                    var new_output = state.Item1.to_builder();
                    var new_right = change.New;
                    // A right removal restores a left-only result where a left row with that key
                    // is stored, and otherwise drops the output row.
                    foreach (var removed in new_right.removed)
                    {
                        var key = right_key(removed);
                        TLeft left_value;
                        if (state.Item2.TryGetValue(key, out left_value))
                            new_output.add_or_update(absent_right_result_selector(left_value, key));
                        else
                            new_output.remove(key);
                    }
                    // Each current right row is joined again with the stored left row of its key,
                    // replacing any right-only or joined result.
                    foreach (var added in new_right.added.Concat(new_right.changed))
                    {
                        var key = right_key(added);
                        TLeft left_value;
                        if (state.Item2.TryGetValue(key, out left_value))
                            new_output.add_or_update(result_selector(left_value, added, key));
                        else
                            new_output.add_or_update(absent_left_result_selector(added, key));
                    }
                    var new_output_table = new_output.to_table();
                    // This mirrors the left handler: the right dictionary becomes the update's
                    // full state and the left one is kept.
                    return (new_output_table, state.Item2, new_right.state);
                },
                ()=>(TableUpdate<TResult, TKey>.mk_empty(result_key), new Dictionary<TKey, TLeft>(0), new Dictionary<TKey, TRight>(0)),
                t=>t.Item1,
                left_input_mt, right_input_mt);
        }
    }
}
namespace briribex.api.core
{
    /// <summary>
    /// One group as published downstream: its group key and a table of the rows in it, both set
    /// once in the constructor.
    /// </summary>
    public class TableUpdateGrouping<T, TKey, TGroupKey> where TKey : IEquatable<TKey> where TGroupKey : IEquatable<TGroupKey>
    {
        public readonly TGroupKey group_key;
        public readonly TableUpdate<T, TKey> table;
        public TableUpdateGrouping(TGroupKey group_key, TableUpdate<T, TKey> table)
        {
            this.group_key = group_key;
            this.table = table;
        }
    }
    internal static class TableUpdateGroupTable
    {
        /// <summary>
        /// A working copy of one group for the length of a single update. The builder is made from
        /// the current table only on first access, and flush turns pending edits back into a table.
        /// </summary>
        class MutableTableUpdateGrouping<T, TKey, TGroupKey> where TKey : IEquatable<TKey> where TGroupKey : IEquatable<TGroupKey>
        {
            public readonly TGroupKey group_key;
            public TableUpdate<T, TKey> table { get; private set; }
            private TableUpdate<T, TKey>.Builder _builder;
            public TableUpdate<T, TKey>.Builder builder { get {
                    return _builder ?? (_builder=table.to_builder());
                } }
            public MutableTableUpdateGrouping(TGroupKey group_key, TableUpdate<T, TKey> table)
            {
                this.group_key = group_key;
                this.table = table;
            }
            public void flush()
            {
                // With no pending edits, flush leaves the table as it is.
                if (_builder != null)
                {
                    table = _builder.to_table();
                    _builder = null;
                }
            }
            public TableUpdateGrouping<T, TKey, TGroupKey> to_immutable()
            {
                return new TableUpdateGrouping<T, TKey, TGroupKey>(group_key, table);
            }
        }
        /// <summary>
        /// Output rows are groups keyed by group_key. Each subscriber gets its own output table,
        /// because the table is created inside the subscribe function and replaced only when an
        /// update is emitted.
        /// </summary>
        public static IObservable<TableUpdate<TableUpdateGrouping<T,TKey,TGroupKey>, TGroupKey>> Create<T, TKey, TGroupKey>(
            IObservable<TableUpdate<T, TKey>> source,
            Func<T, TKey> key,
            Func<T, TGroupKey> group_key
            ) where TKey : IEquatable<TKey> where TGroupKey : IEquatable<TGroupKey>
        {
            
            return Observable.Create<TableUpdate<TableUpdateGrouping<T, TKey, TGroupKey>, TGroupKey>>(
                o =>
                {
                    var output = TableUpdate<TableUpdateGrouping<T, TKey, TGroupKey>, TGroupKey>.mk_empty(t => t.group_key);
                    
                    return source.Subscribe(
                            table =>
                            {
                                // changing_groups collects a working copy for each group this
                                // update touches. Each copy is seeded from the group's current
                                // table, or from an empty table keyed by key.
                                var local = (state: output.state, changing_groups: new Dictionary<TGroupKey, MutableTableUpdateGrouping<T, TKey, TGroupKey>>());
                                
                                var builder = output.to_builder();

                                Func<TGroupKey, TableUpdate<T, TKey>.Builder> get_builder = gk =>
                                {
                                    MutableTableUpdateGrouping<T, TKey, TGroupKey> utg;
                                    if (!local.changing_groups.TryGetValue(gk, out utg))
                                    {
                                        TableUpdateGrouping<T, TKey, TGroupKey> s;
                                        utg = new MutableTableUpdateGrouping<T, TKey, TGroupKey>(
                                                gk,
                                                local.state.TryGetValue(gk, out s) ? s.table : TableUpdate<T, TKey>.mk_empty(key)
                                            );
                                        local.changing_groups[gk] = utg;
                                        return utg.builder;
                                    }
                                    else
                                    {
                                        return utg.builder;
                                    }
                                };
                                // Removals and the old sides of changes leave their old group
                                // before additions and new sides join their current group. So a
                                // row whose group key went from A to B is taken out of A and put
                                // in B within the same update.
                                foreach (var removed in table.removed.Concat(table.changes.Old()))
                                {
                                    var gk = group_key(removed);
                                    get_builder(gk).remove(key(removed));
                                }
                                foreach (var added in table.added.Concat(table.changes.New()))
                                {
                                    var gk = group_key(added);
                                    get_builder(gk).add_or_update(added);
                                }
                                
                                // After all edits, each touched group is flushed. A group left
                                // with no rows is removed from the output rather than published
                                // empty.
                                foreach (var builders in local.changing_groups.Values)
                                {
                                    builders.flush();
		                            if(builders.table.state.Any())
                                        builder.add_or_update(builders.to_immutable());
                                    else
                                        builder.remove(builders.group_key);                                    
                                }
                                var new_output=builder.to_table();
                                // An update that changes no group emits nothing.
                                if (new_output.has_changes()) {
                                    output = new_output;
                                    o.OnNext(new_output);
                                }
                        });
                }
            );
            
        }
    }
}
namespace briribex.api.core
{
    /// <summary>
    /// Result rows are keyed by the left key. The state pairs the output table with an index from
    /// each join key to the left keys that point at it, so a right change reaches only those left
    /// rows.
    /// </summary>
    internal static class TableUpdateLeftJoin
    {
        public static IObservable<TableUpdate<TResult, TLeftKey>> Create<TLeft, TLeftKey, TRight, TRightKey, TResult>(
            IObservable<TableUpdate<TLeft, TLeftKey>> left_source,
            IObservable<TableUpdate<TRight, TRightKey>> right_source,
            Func<TLeft, TLeftKey> left_key,
            Func<TRight, TRightKey> right_key,
            Func<TLeft, TRightKey> join_key,
            Func<TLeft, TLeftKey, TRight, TRightKey, TResult> result_selector,
            Func<TLeft, TLeftKey, TRightKey, TResult> absent_right_result_selector,
            Func<TResult, TLeftKey> result_key
            ) where TLeftKey : IEquatable<TLeftKey> where TRightKey : IEquatable<TRightKey>
        {
            var left_input_mt = TableUpdate<TLeft, TLeftKey>.mk_empty(left_key);
            var right_input_mt = TableUpdate<TRight, TRightKey>.mk_empty(right_key);
            var output_mt = TableUpdate<TResult, TLeftKey>.mk_empty(result_key);

            return ObservableUpdateExtensions.AggregateLatest(left_source, right_source,
                (state, change, right) =>
                {
                    var new_output = state.Item1.to_builder();
                    var new_left = change.New;
                    // The index dictionary is edited in place and returned as the new state; it is
                    // not copied for each update.
                    var right_lk = state.Item2;
                    // The old side of a change is taken out too, so a row whose join key changed
                    // leaves its previous join key's entry.
                    foreach (var removed in new_left.removed.Concat(new_left.changes.Old()))
                    {
                        var lk = left_key(removed);
                        new_output.remove(lk);
                        var rk = join_key(removed);
                        var hs = right_lk[rk];
                        // An index entry is dropped once its last left key leaves. Example: with
                        // the index {7: {a, b}}, removing left row a leaves {7: {b}}, and then
                        // removing b drops key 7.
                        if (hs.Remove(lk)&&hs.Count==0)
                        {
                            right_lk.Remove(rk);
                        }
                    }
                        
                    // A changed left row is re-indexed under its current join key, its previous
                    // one having been taken out above.
                    foreach (var added in new_left.added.Concat(new_left.changed))
                    {
                        var lk = left_key(added);
                        var rk = join_key(added);
                        // Each added or changed left row is computed against the right side's
                        // latest state, as passed in by AggregateLatest.
                        new_output.add_or_update(lk,right.state.TryGetValue(rk, out var right_value) ?result_selector(added, lk, right_value, rk):absent_right_result_selector(added, lk, rk));
                        HashSet<TLeftKey> hs;
                        if (!right_lk.TryGetValue(rk,out hs))
                           right_lk.Add(rk,hs=new HashSet<TLeftKey>());
                        hs.Add(lk);
                    }
                    var new_output_table = new_output.to_table();
                    return (new_output_table, right_lk);
                },
                (state, left, change) =>
                {
                    var new_output = state.Item1.to_builder();
                    var new_right = change.New;
                    var right_lk = state.Item2;
                    // A removed right row turns each left row indexed under its key into the
                    // right-absent result. The entry is kept while it still holds left keys, so a
                    // later right row with that key finds them again; only an empty entry is
                    // dropped.
                    foreach (var removed in new_right.removed)
                    {
                        var rk = right_key(removed);
                        if (right_lk.TryGetValue(rk, out var lks))
                        {
                            foreach (var lk in lks)
                            {
                                // The lookup relies on every indexed left key being present in the
                                // latest left table.
                                var left_value = left.state[lk];
                                var result = absent_right_result_selector(left_value, lk, rk);
                                new_output.add_or_update(lk, result);
                            }
                            if (lks.Count == 0)
                                right_lk.Remove(rk);
                        }
                    }
                    foreach (var added in new_right.added.Concat(new_right.changed))
                    {
                        var rk = right_key(added);
                        HashSet<TLeftKey> hs;
                        if (right_lk.TryGetValue(rk, out hs))
                        {
                            // Every left row indexed under this key is joined again with the new
                            // right row.
                            foreach (var lk in hs)
                            {
                                var left_value = left.state[lk];
                                var result = result_selector(left_value, lk, added, rk);
                                new_output.add_or_update(lk,result);
                            }
                        }
                        else
                            right_lk.Add(rk, new HashSet<TLeftKey>());
                    }
                    var new_output_table = new_output.to_table();
                    return (new_output_table, right_lk);
                },
                () => (output_mt, new Dictionary<TRightKey, HashSet<TLeftKey>>()),
                t=>t.Item1,
                left_input_mt, right_input_mt);
    }
}
}
namespace briribex.api.core
{
    public static class TableUpdateMessages<T,TKey>
    {
       /// <summary>
       /// Gives the two type arguments as text, one value for each closed generic type.
       /// </summary>
       public static readonly string TypeDesc = $"T is '{typeof(T)}', TKey is '{typeof(TKey)}'";
    }
}
namespace briribex.api.core
{
using System;
using System.Security.Cryptography.X509Certificates;
using System.Threading.Tasks;
using System.Collections.Generic;
using System.Collections.Concurrent;
using System.Diagnostics;
using System.Net.WebSockets;
using System.IO;
using System.Threading;
using System.Linq;
using System.Reflection;
using System.Net;
using System.Net.Security;
using Google.Protobuf;

using GW = briribex.api.gateway;

/// <summary>
/// A ServiceContext over one secure websocket to ip:port. Typed clients share cached channels, and
/// responses come back to those channels through the receive loop.
/// </summary>
public class WSServiceContext : ServiceContext
{
	public string ip { get; }
	public uint port { get; }
	public override string server_url => $"wss://{ip}:{port}";
	/// <summary>
	/// Raised by the receive loop for every parsed message after routing, whether or not a channel
	/// handled it.
	/// </summary>
	public event Action<GW.GatewayResponse> on_message_received;
	/// <summary>
	/// The receive loop task as wrapped in connect. It faults when the loop faults, and it ends
	/// cancelled when the loop finishes without a fault, because its continuation runs only on
	/// fault.
	/// </summary>
	public Task context => _dispatch_task;

        private readonly ClientWebSocket _client = new ClientWebSocket();
	private readonly CancellationTokenSource _receive_cts = new CancellationTokenSource();
	/// <summary>
	/// Channels are keyed by the requested type's name, an underscore and the qualifier, so
	/// repeated locate calls for the same pair share one channel.
	/// </summary>
	private readonly ConcurrentDictionary<string, WSClientChannel> _channels = new ConcurrentDictionary<string, WSClientChannel>();

	private Task _dispatch_task;
		
	/// <summary>
	/// Set by login and invoked by the receive loop when a Logon response arrives; each login call
	/// replaces it.
	/// </summary>
	private Action<GW.GatewayLoginResult> _login_callback; 
public WSServiceContext(string ip, uint port)
	{
		this.ip = ip;
		this.port = port;

		// The constructor blocks until the connection attempt ends. A failure surfaces from Wait
		// wrapped in an AggregateException.
		Task.Run(() => connect(this.ip, this.port)).Wait();
	}

public override T locate<T>(string qualifier = "")
	{
		var key = typeof(T).Name + "_" + qualifier;
		WSClientChannel existing;
		if(!_channels.TryGetValue(key, out existing))
		{
			existing = new WSClientChannel(this, typeof(T).Name, qualifier);
			_channels[key] = existing;
		}

		// T is built by reflection: the first non-public instance constructor whose only parameter
		// is of type ClientChannel receives the channel. First throws if T has no such
		// constructor.
		return (T)typeof(T).GetConstructors(BindingFlags.Instance | BindingFlags.NonPublic)
				.First(ci => ci.GetParameters().SingleOrDefault()?.ParameterType == typeof(ClientChannel))
				.Invoke(new Object[] { existing });
	}

	public Task send_message<T>(T msg, CancellationToken? ctok = null) where T : IMessage
	{
		// Each message goes out as one complete binary frame holding its protobuf bytes.
		var buffer = msg.ToByteArray();
		// A socket disposed with this context fails the send through its task, as a closed one
		// does, so an unsubscribe after a logout does not throw.
		try { return _client.SendAsync(new ArraySegment<byte>(buffer), WebSocketMessageType.Binary, true, ctok ?? CancellationToken.None); }
		catch (ObjectDisposedException e) { return Task.FromException(e); }
	}
		
	protected override void _init()
	{
				
	}

	public override async Task<LoginResult> login(string username, string password)
	{
		var login = new GW.GatewayLogin { Username = username, Password = password };
		var tcs = new TaskCompletionSource<LoginResult>();
		// The callback completes tcs from the receive loop. On success, the token is first handed
		// to the login overload that takes it, and only then is the result set.
		_login_callback = result =>
		{
			if (result.IsValid)
			{
				this.login(new AuthTokenImmutable(result.Token));
				tcs.TrySetResult(new LoginResult(result.Reason, result.IsValid));
			}
			else
			{
				tcs.TrySetResult(new LoginResult(result.Reason));
			}
		};

		var request = new GW.GatewayRequest { Login = login };
		// The 30-second token bounds only the send. After a completed send, the returned task
		// waits for the Logon response.
		var cts = new CancellationTokenSource(TimeSpan.FromSeconds(30));

		return await send_message(request, cts.Token).ContinueWith(t=> {
			// A faulted or cancelled send yields a failed LoginResult instead of an exception.
			if (t.Status != TaskStatus.RanToCompletion)
				return Task.FromResult(new LoginResult("can't connect to ws server"));
			else
				return tcs.Task;

		}).Unwrap();
	}

	private async Task connect(string ip, uint port)
	{
		// ConnectAsync gets 30 seconds before its token cancels it.
		var cts = new CancellationTokenSource(TimeSpan.FromSeconds(30));
		await _client.ConnectAsync(new Uri($"wss://{ip}:{port}"), cts.Token);
		if (_client.State == WebSocketState.Open)
		{
			// The receive loop starts only on an open socket. The continuation rethrows the loop's
			// AggregateException, so the context task faults with it.
			_dispatch_task = Task.Run(() => start_dispatch(), _receive_cts.Token)
			.ContinueWith(t => 
			{ 
				throw t.Exception; 
			}, TaskContinuationOptions.OnlyOnFaulted);
		}
		// A socket that is not open after the attempt is reported as a faulted WebSocketException
		// carrying the close description.
		if (_client.State != WebSocketState.Open)
		{
			throw new WebSocketException(WebSocketError.Faulted, _client.CloseStatusDescription);
		}
	}


	private async Task<GW.GatewayResponse> receive_one()
	{
		// Frames are read in 1024-byte chunks and appended until the message ends. For example, a
		// 2500-byte message takes reads of 1024, 1024 and 452 bytes.
		var buffer = new ArraySegment<byte>(new byte[1024]);
		using (var ms = new MemoryStream())
		{
			WebSocketReceiveResult result;
			do
			{
				result = await _client.ReceiveAsync(buffer, _receive_cts.Token);
				ms.Write(buffer.Array, buffer.Offset, result.Count);
			} while (!result.EndOfMessage && result.MessageType != WebSocketMessageType.Close);

			// A close frame yields null, which the dispatch loop skips. The loop then stops
			// because the socket state is no longer Open.
			if (result.MessageType == WebSocketMessageType.Close)
				return null;

			ms.Seek(0, SeekOrigin.Begin);
			return GW.GatewayResponse.Parser.ParseFrom(ms.ToArray());
		}
	}

	private async Task start_dispatch()
	{
		// The loop runs while the socket is Open. An exception from receive_one, such as a
		// cancelled receive or a parse failure, ends it and faults its task.
		while (_client.State == WebSocketState.Open)
		{
			var msg = await receive_one();
			if (msg != null)
			{
				bool handled = false;
				var req_id = msg.OriginalRequestId;
				switch (msg.ResponseCase)
				{
				case GW.GatewayResponse.ResponseOneofCase.Logon:
					handled = true;
					_login_callback?.Invoke(msg.Logon);
					break;
				case GW.GatewayResponse.ResponseOneofCase.CallResult:
						// The call result is serialized back to bytes and offered to the channels
						// in turn until one claims its request id; the remaining channels are not
						// asked.
						var individual_result = msg.CallResult.ToByteArray();
					foreach (var channel in _channels)
					{
						if (channel.Value.route_response(msg.OriginalRequestId, individual_result))
						{
							handled = true;
							break;
						}
					}
					break;
				case GW.GatewayResponse.ResponseOneofCase.Tick: // A bit different, these are routed by subscription instead of by ID
					foreach (var channel in _channels)
					{
						if (channel.Value.route_tick(msg.Tick))
						{
							handled = true;
							break;
						}
					}
					break;
				// Error and None responses are only traced. They leave handled false, so one that
				// carries a request id is also logged as unrouted.
				case GW.GatewayResponse.ResponseOneofCase.Error:
				case GW.GatewayResponse.ResponseOneofCase.None:
						Trace.TraceError(msg.Error ?? "null error");
					break;
				}
				on_message_received?.Invoke(msg);
				// Messages whose request id is 0 are never reported as unrouted.
				if (!handled && req_id != 0)
				{
					Trace.TraceInformation($"could not route ws message {req_id}");
				}
			}
		}
	}

	protected override void Dispose(bool disposing)
	{
		// An open socket is closed with a normal closure first, waiting up to 5 seconds for the
		// close to be sent.
		if(_client?.State == WebSocketState.Open)
		{
			var cts = new CancellationTokenSource(TimeSpan.FromSeconds(5));
			_client.CloseOutputAsync(WebSocketCloseStatus.NormalClosure, "shutdown", cts.Token).Wait(cts.Token);
		}
		// Cancelling the receive token stops a pending ReceiveAsync in the dispatch loop before
		// the socket is disposed.
		_receive_cts.Cancel();
		_client?.Dispose();
	}
}
}
