/*
 * Carries requests and table subscriptions over a native client handle created from the context.
 * send serializes a header and body, hands the bytes to the native client with a callback, and
 * completes a task from the reply, while a static cache keyed by request id keeps those callbacks
 * reachable. subscribe first asks for stream access through send, retrying after a temporary
 * native subscription sees any update. It then opens the real subscription, whose callback turns
 * native change records into RawUpdate batches. The cache lock also guards the native send and
 * subscribe calls against Dispose zeroing the handle.
 */
using Google.Protobuf;
using System;
using System.Collections.Generic;
using System.Reactive.Disposables;
using System.Reactive.Linq;
using System.Threading;
using System.Threading.Tasks;

namespace briribex.api.core
{
    internal class QuickbusClientChannel : ClientChannel
    {
        /// <summary>
        /// Native client handle, zero once Dispose has run; send and both subscribe paths check it
        /// under the cache lock before calling into native code.
        /// </summary>
        private IntPtr _client;
        /// <summary>
        /// Static, so request ids are unique across every channel in the process, which the shared
        /// static cache keyed by id depends on.
        /// </summary>
        private static int _req_id = 0;
        // Zalsator libraries have a bug where they immediately call the raw response callback
        // if the client is destroyed before receiving the response. This means we have to
        // make sure that our FFI callback outlives the request/response, and the channel too: the
        // cache is shared, so a channel nothing refers to any more still gets its replies.
        private static Dictionary<int, ApiNativeMethods.raw_pb_callback> _keepalive_cache = new Dictionary<int, ApiNativeMethods.raw_pb_callback>();

        public QuickbusClientChannel(ServiceContext context, string type_name, string qualifier)
            : base(context)
        {
            _client = ApiNativeMethods.api_client_create(context.zalsator, type_name, qualifier);
            System.Diagnostics.Trace.Assert(_client != IntPtr.Zero);
        }

        public override void Dispose()
        {
            // under the lock the native calls take, so none of them runs on a destroyed client
            lock (_keepalive_cache)
            {
                ApiNativeMethods.api_client_destroy(_client);
                _client = IntPtr.Zero;
            }
        }

        public override unsafe Task<Result<Response>> send<Request, Response>(int method_id, Request request)
        {
            // Interlocked.Increment keeps ids unique when several threads send at once; the same
            // id goes into the header and is the cache key the reply callback removes.
            int id = Interlocked.Increment(ref _req_id);
            var header = new RequestHeader
            {
                Method = method_id,
                RequestId = id,
                Token = _context.token == null ? null : new AuthToken { Token = _context.token.Value.Token, }
            };
            var request_bytes = ApiUtils.serialize<Request>(header, request);

            // Continuations run off the bus's delivery thread, so an awaiting caller that then
            // blocks cannot hold up later replies.
            var tcs = new TaskCompletionSource<Result<Response>>(TaskCreationOptions.RunContinuationsAsynchronously);
            // Runs per reply with the raw response bytes: a zero header code gives a success
            // Result with the body, any other code a failed Result carrying that code.
            // TrySetResult makes a repeated call do nothing.
            ApiNativeMethods.raw_pb_callback raw_callback = (rbuffer, rlength, _) =>
            {
                ApiUtils.DeserializeResult<ResponseHeader, Response> raw_result = ApiUtils.deserialize<ResponseHeader, Response>(rbuffer, (long)rlength);
                if (raw_result.header.Code == 0)
                {
                    tcs.TrySetResult(new Result<Response>(raw_result.body));
                }
                else
                {
                    tcs.TrySetResult(new Result<Response>(raw_result.header.Code));
                }

                // remove keepalive
                lock (_keepalive_cache)
                {
                    _keepalive_cache.Remove(id);
                }
            };

            // keep alive...
            lock (_keepalive_cache)
            {
                // Added before the native send so the callback is already held when a reply can
                // arrive; holding the lock keeps Dispose from destroying the client between the
                // zero check and the send.
                _keepalive_cache.Add(id, raw_callback);

                if (_client != IntPtr.Zero)
                {
                    ApiNativeMethods.api_client_send(_client, request_bytes, request_bytes.Length, raw_callback, IntPtr.Zero);
                }
            }

            // Keeps the local delegate reachable at least until the native call has returned;
            // after that the cache holds it until the reply.
            GC.KeepAlive(raw_callback);

            return tcs.Task;
        }

        public override IObservable<RawUpdate<TOut>> subscribe<TParse, TOut>(int method_id, string method, string qualifier, MessageParser<TParse> parser, Func<TParse, TOut> converter)
        {
            // Observable.Create runs this async body once per subscriber, so each subscriber gets
            // its own access check, keep-alive loop and native subscription.
            IObservable<RawUpdate<TOut>> observable = Observable.Create<RawUpdate<TOut>>(async observer =>
            {
                IntPtr temp_subscription = IntPtr.Zero;
                var keep_alive_cts = new CancellationTokenSource();

                // Drops the current temporary subscription, if one was made, before a new one or
                // the real one takes its place.
                void unsubscribe_temp()
                {
                    if (temp_subscription != IntPtr.Zero)
                    {
                        ApiNativeMethods.api_client_unsubscribe(_client, temp_subscription);
                    }
                }

                // Repeats the access check every 60 seconds until the returned disposable cancels
                // keep_alive_cts; the results are not inspected. Being async void, it runs without
                // being awaited.
                async void keep_alive()
                {
                    while (!keep_alive_cts.IsCancellationRequested)
                    {
                        await Task.Delay(60000);
                        await check_stream_access(method_id, qualifier);
                    }
                }

                // Loops until an access check succeeds. On failure a temporary native subscription
                // is opened and the loop waits for its first update before checking again; if the
                // check fails twice, two temporary subscriptions are made in turn, each dropped
                // before the next.
                for (; ; )
                {
                    var res = await check_stream_access(method_id, qualifier);
                    if (res.success)
                    {
                        // A successful check that is not authorized ends the sequence at once with
                        // no items and no native subscription.
                        if (!res.value.Authorized)
                        {
                            unsubscribe_temp();
                            observer.OnCompleted();
                            Log.ZalsaTor.warn($"unauth for sub: '{method}/{qualifier}'");
                            return Disposable.Empty;
                        }

                        keep_alive();
                        break;
                    }

                    unsubscribe_temp();

                    var tcs = new TaskCompletionSource<bool>();
                    ApiNativeMethods.raw_subscription_callback temp_subscription_callback = (event_type, changes, change_count, unused) =>
                    {
                        tcs.TrySetResult(true); // only need 1 update to know we are good
                    };
                    // Taken under the same lock as send, so a disposed channel makes no native
                    // subscribe call.
                    lock (_keepalive_cache)
                        temp_subscription = _client == IntPtr.Zero ? IntPtr.Zero : ApiNativeMethods.api_client_subscribe(_client, method, qualifier, temp_subscription_callback, IntPtr.Zero);

                    await tcs.Task;

                    // Keeps the temporary callback reachable while the native subscription may
                    // still call it; the await above returns only after its first call.
                    GC.KeepAlive(temp_subscription_callback);
                    // force a re-evaluation of the stream access
                    temp_subscription_callback = null;
                }

                unsubscribe_temp();

                Log.ZalsaTor.warn($"SubscribeNative for sub: '{method}/{qualifier}'");

                var disp = SubscribeNative(
                    method,
                    qualifier,
                    parser,
                    converter,
                    observer);

                // Disposing stops the periodic access checks and then unsubscribes the native
                // stream.
                return Disposable.Create(() =>
                {
                    keep_alive_cts.Cancel();
                    disp.Dispose();
                });
            });
            Log.ZalsaTor.diag($"Subscribing for sub: '{method}/{qualifier}'");
            return observable;
        }

        /// <summary>
        /// A null qualifier becomes an empty string, since protobuf string fields reject null.
        /// </summary>
        private Task<Result<StreamAccessResponse>> check_stream_access(int method_id, string qualifier)
        {
            var request = new StreamAccessRequest() { Qualifier = qualifier ?? string.Empty };
            return send<StreamAccessRequest, StreamAccessResponse>(method_id, request);
        }

        private unsafe IDisposable SubscribeNative<TParse, TOut>(
            string method, 
            string qualifier, 
            MessageParser<TParse> parser, 
            Func<TParse, TOut> converter, 
            IObserver<RawUpdate<TOut>> observer)
                where TParse : IMessage<TParse>
        {
            // The first TABLE_RESET is swallowed; every later reset is passed on as a reset
            // update.
            bool first_update = true;
            // One RawUpdate is reused and cleared at the start of each callback, so an observer
            // must copy what it needs during OnNext rather than keep the object.
            RawUpdate<TOut> the_update = new RawUpdate<TOut>();
            ApiNativeMethods.raw_subscription_callback raw_callback = (event_type, changes, change_count, unused) =>
            {
                the_update.Clear();
                try
                {
                    // Each item list is appended together with its key list, so added_items[i]
                    // belongs to added_keys[i] and changed_items[i] to changed_keys[i]; an update
                    // with null changes still emits an empty batch.
                    if (event_type == ApiNativeMethods.EventType.TABLE_UPDATED)
                    {
                        if (changes != null)
                        {
                            foreach (var change in changes)
                            {
                                switch (change.type)
                                {
                                    case ApiNativeMethods.ChangeType.CREATE:
                                        // The payload is read in place from native memory through
                                        // an UnmanagedMemoryStream, parsed with the given parser,
                                        // then passed through converter.
                                        the_update.added_items.Add(converter(parser.ParseFrom(new System.IO.UnmanagedMemoryStream(change.buffer, (long)change.buffer_len))));
                                        the_update.added_keys.Add(change.key);
                                        break;
                                    case ApiNativeMethods.ChangeType.REMOVE:
                                        the_update.removed_keys.Add(change.key);
                                        break;
                                    case ApiNativeMethods.ChangeType.REPLACE:
                                        the_update.changed_items.Add(converter(parser.ParseFrom(new System.IO.UnmanagedMemoryStream(change.buffer, (long)change.buffer_len))));
                                        the_update.changed_keys.Add(change.key);
                                        break;
                                }
                            }
                        }
                        observer.OnNext(the_update);
                    }
                    else if (event_type == ApiNativeMethods.EventType.TABLE_RESET)
                    {
                        if (!first_update)
                        {
                            observer.OnNext(the_update.MarkAsReset());
                        }

                        first_update = false;
                    }
                }
                catch (Exception e)
                {
                    // Any exception from parsing, converting or the observer is logged through the
                    // native client, then the process exits with code -1 after a 100 ms pause.
                    ApiNativeMethods.api_client_log_error(
                        string.Format(
                            "Exception in subscription callback for sub: '{0}/{1}' \n--\n '{2}'", 
                            method, 
                            qualifier, 
                            e));
                    System.Threading.Thread.Sleep(100);
                    System.Environment.Exit(-1);
                }
            };

            // After Dispose (this runs after an awaited access check) the handle is zero and nothing is subscribed.
            IntPtr subscription;
            lock (_keepalive_cache)
                subscription = _client == IntPtr.Zero ? IntPtr.Zero : ApiNativeMethods.api_client_subscribe(_client, method, qualifier, raw_callback, IntPtr.Zero);

            // The action runs at most once, whether from Dispose, the shutdown handler or the
            // finalizer; it drops the callback only after the native unsubscribe has returned.
            var disp = FinalizeableAnonymousDisposable.Create(disposing =>
            {
                Log.ZalsaTor.diag($"Unsubscribing for sub: '{method}/{qualifier}'");
                ApiNativeMethods.api_client_unsubscribe(_client, subscription);
                subscription = IntPtr.Zero;
                GC.KeepAlive(raw_callback);
                raw_callback = null;
            });

            // Closing at shutdown happens even if nobody disposes the subscription; a later
            // Dispose does nothing since the action has already run.
            BRIRIBEX.add_shutdown_handler(() => disp.Dispose(), $"Subscription to '{method}/{qualifier}'");

            return disp;
        }

        /// <summary>
        /// The zalsator sync calls block on the zalsator thread,
        /// and if any callbacks require that thread to respond
        /// we will get into a deadlock. This API protects against
        /// such deadlocks by returning false if a sync call might
        /// lead to a deadlock.
        /// </summary>
        public override bool is_sync_call_ok()
        {
            return !ApiNativeMethods.api_client_is_on_qb_thread(_client);
        }

        /// <summary>
        /// Wraps a dispose action that gets true from Dispose and false from the finalizer. The
        /// action is taken and cleared before it runs, so repeat calls do nothing. The actions here
        /// ignore the flag, so an undisposed subscription is still unsubscribed when collected.
        /// </summary>
        private class FinalizeableAnonymousDisposable : IDisposable
        {
            private Action< bool> _action;

            public FinalizeableAnonymousDisposable(Action<bool> dispose)
            {
                _action = dispose;
            }

            // make it pretty
            public static FinalizeableAnonymousDisposable Create(Action<bool> dispose)
            {
                return new FinalizeableAnonymousDisposable(dispose);
            }

            ~FinalizeableAnonymousDisposable() => Dispose(false);

            public void Dispose()
            {
                GC.SuppressFinalize(this);
                Dispose(true);
            }

            protected virtual void Dispose(bool disposing)
            {
                var action = _action;
                _action = null;
                action?.Invoke(disposing);
            }
        }
    }
}
