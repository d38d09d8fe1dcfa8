/*
 * Implements the client channel over a gateway connection: calls and subscriptions become
 * GatewayRequest messages sent through the WSServiceContext, each tagged with an id from a counter
 * shared by every instance. Replies and stream ticks come back through route_response and
 * route_tick, which look up the callback this channel registered under that id and return false if
 * there is none. send completes with the reply, or with NoServer when sending fails or 30 seconds
 * pass first. subscribe checks stream access through send, then registers a stream callback that
 * turns gateway change records into RawUpdate batches; disposing it sends an unsubscribe.
 */
using System;

namespace briribex.api.core
{
    using System.Collections.Concurrent;
    using System.Collections.Generic;
    using System.Diagnostics;
    using System.IO;
    using System.Linq;
    using System.Reactive.Disposables;
    using System.Reactive.Linq;
    using System.Runtime.CompilerServices;
    using System.Threading;
    using System.Threading.Tasks;
    using Google.Protobuf;

    using briribex.api.gateway;

    internal class WSClientChannel : ClientChannel
    {
        private readonly WSServiceContext _wscontext;
        /// <summary>
        /// Static, so ids from every channel are distinct; calls and subscriptions draw from the
        /// same counter, and a tick's id is the id its subscribe request was sent with.
        /// </summary>
        private static int _req_id;
        private readonly string _type_name;
        private readonly string _qualifier;
        /// <summary>
        /// Pending call callbacks by request id; an entry is removed when its reply is handled.
        /// </summary>
        private readonly ConcurrentDictionary<int, ApiNativeMethods.managed_pb_callback>
            _callbacks = new ConcurrentDictionary<int, ApiNativeMethods.managed_pb_callback>();
        /// <summary>
        /// Live stream callbacks by subscription id, removed when the subscription is disposed.
        /// </summary>
        private readonly ConcurrentDictionary<int, ApiNativeMethods.managed_subscription_callback>
            _stream_callbacks = new ConcurrentDictionary<int, ApiNativeMethods.managed_subscription_callback>();

        public WSClientChannel(
            WSServiceContext context,
            string type_name,
            string qualifier)
            : base(context)
        {
            _wscontext = context;
            _type_name = type_name;
            _qualifier = qualifier;
        }

        public override void Dispose()
        {
        }

        /// <summary>
        /// Registers the reply callback before the request is sent, so a reply that arrives at once
        /// is still routed; a failed TryAdd means the id is already pending and trips the
        /// assertion.
        /// </summary>
        private TaskCompletionSource<Result<Response>> setup_callback<Response>(int id) 
            where Response : class, IMessage, new()
        {
            var tcs = new TaskCompletionSource<Result<Response>>();
            // Decodes the gateway reply: code zero gives a success Result with the body, any other
            // code a failed Result with that code. TrySetResult makes it harmless if the timeout
            // already completed the task.
            ApiNativeMethods.managed_pb_callback raw_callback = _raw_result =>
            {
                var raw_result = ApiUtils.deserialize<ResponseHeader, Response>(_raw_result);

                if (raw_result.header.Code == 0)
                {
                    tcs.TrySetResult(new Result<Response>(raw_result.body));
                }
                else
                {
                    tcs.TrySetResult(new Result<Response>(raw_result.header.Code));
                }
                _callbacks.TryRemove(id, out _);
            };

            if(!_callbacks.TryAdd(id, raw_callback))
            {
                Trace.Assert(false, "duplicate _callback WSClientChannel");
            }
            return tcs;
        }

        public bool route_response(int req_id, byte[] buf)
        {
            // Runs the callback on the caller's thread; false means no call with this id is
            // pending here.
            if (_callbacks.TryGetValue(req_id, out var raw_callback))
            {
                raw_callback(buf);
                return true;
            }

            return false;
        }

        public override Task<Result<Response>> send<Request, Response>(int method_id, Request request)
        {
            int id = Interlocked.Increment(ref _req_id);
            var header = new GatewayCallHeader
            {
                RequestId = id,
                Token = _context.token == null ? null : new AuthToken { Token = _context.token.Value.Token, },
                Method = method_id,
                ServiceType = _type_name,
                ServiceQualifier = _qualifier
            };

            var callback = setup_callback<Response>(id);

            // One 30-second token both cancels the outgoing send and, when it fires, completes the
            // call with NoServer. A reply at 5 seconds wins and the later TrySetResult does
            // nothing; no reply by 30 seconds gives NoServer.
            var cancel = new CancellationTokenSource(TimeSpan.FromSeconds(30));
            cancel.Token.Register(() => callback.TrySetResult(new Result<Response>(ApiError.NoServer)));

            var req = new GatewayRequest
            {
                Call = header,
                Addendum = Google.Protobuf.ByteString.CopyFrom(ImmutableProtoExtensions.ToByteArray(request)),
            };

            // A send that faults or is cancelled yields NoServer at once; a completed send hands
            // back the task that the reply or the timeout will complete.
            return _wscontext.send_message(req, cancel.Token).ContinueWith(t =>
            {
                return t.Status != TaskStatus.RanToCompletion
                    ? Task.FromResult(new Result<Response>(ApiError.NoServer))
                    : callback.Task;
            }).Unwrap();
        }

        public override IObservable<RawUpdate<TOut>> subscribe<TParse, TOut>(
            int method_id,
            string method,
            string qualifier,
            MessageParser<TParse> parser,
            Func<TParse, TOut> converter)
        {
            IObservable<RawUpdate<TOut>> observable = Observable.Create<RawUpdate<TOut>>(async observer =>
            {
                // Retries the access check until it succeeds. As in QuickbusClientChannel, a failed
                // check is retried once a temporary subscription gets any one update, so a gateway
                // or server that is down is not asked again at once.
                Result<StreamAccessResponse> res;
                do
                {
                    res = await check_stream_access(method_id, qualifier);
                    if (!res.success)
                    {
                        var tcs = new TaskCompletionSource<bool>();
                        // Disposing the temporary subscription after its first update sends an
                        // unsubscribe for it to the gateway.
                        using (send_subscription(method_id, method, qualifier, (changes, change_count, unused) => tcs.TrySetResult(true)))
                            await tcs.Task;
                    }
                }
                while (!res.success);

                // Reached only after a successful check; an unauthorized stream completes the
                // sequence without opening a subscription, and access is not checked again later.
                if (!res.value.Authorized)
                {
                    observer.OnCompleted();
                    Trace.TraceWarning("unauth for sub: '" + method + "/" + qualifier + "'");
                    return Disposable.Empty;
                }

                Trace.TraceWarning("SubscribeNative for sub: '" + method + "/" + qualifier + "'");
                return subscribe_observable(method_id, method, qualifier, parser, converter, observer);
            });
            Trace.TraceInformation("Subscribing for sub: '" + method + "/" + qualifier + "'");
            return observable;
        }

        private Task<Result<StreamAccessResponse>> check_stream_access(int method_id, string qualifier)
        {
            var request = new StreamAccessRequest() { Qualifier = qualifier ?? string.Empty };
            return send<StreamAccessRequest, StreamAccessResponse>(method_id, request);
        }

        private IDisposable subscribe_observable<TParse, TOut>(
                int method_id,
                string method,
                string qualifier,
                MessageParser<TParse> parser,
                Func<TParse, TOut> converter,
                IObserver<RawUpdate<TOut>> observer)
                    where TParse: IMessage<TParse>
        {
            // The first reset is swallowed, and the RawUpdate is reused and cleared on every
            // callback, so observers must not hold it past OnNext.
            bool first_update = true;
            RawUpdate<TOut> the_update = new RawUpdate<TOut>();
            var callback = new ApiNativeMethods.managed_subscription_callback((changes, change_count, unused) =>
            {
                the_update.Clear();
                try
                {
                    // A batch is a reset when its first change is a Reset; any other batch,
                    // including a null or empty one, goes on as an update, so a null batch emits
                    // an empty update.
                    if (changes?.FirstOrDefault()?.UpdateType == StreamGWUpdate.Types.UpdateType.Reset)
                    {
                        if (!first_update)
                        {
                            observer.OnNext(the_update.MarkAsReset());
                        }
                        first_update = false;
                    }
                    else
                    {
                        if (changes != null)
                        {
                            foreach (var change in changes)
                            {
                                switch (change.UpdateType)
                                {
                                    case StreamGWUpdate.Types.UpdateType.Create:
                                        // Payloads are copied out of the ByteString, parsed, then
                                        // passed through converter; each item list grows with its
                                        // key list so indexes match.
                                        the_update.added_items.Add(converter(parser.ParseFrom(change.Buffer.ToByteArray())));
                                        the_update.added_keys.Add(change.Key);
                                        break;
                                    case StreamGWUpdate.Types.UpdateType.Remove:
                                        the_update.removed_keys.Add(change.Key);
                                        break;
                                    case StreamGWUpdate.Types.UpdateType.Replace:
                                        the_update.changed_items.Add(converter(parser.ParseFrom(change.Buffer.ToByteArray())));
                                        the_update.changed_keys.Add(change.Key);
                                        break;
                                }
                            }
                        }
                        observer.OnNext(the_update);
                    }
                }
                catch (Exception e)
                {
                    // An exception here is traced, then the process exits with code -1 after a 100
                    // ms pause.
                    Trace.TraceError(
                        string.Format(
                            "Exception in subscription callback for sub: '{0}/{1}' \n--\n '{2}'",
                            method,
                            qualifier,
                            e));
                    System.Threading.Thread.Sleep(100);
                    System.Environment.Exit(-1);
                }

            });

            return send_subscription(method_id, method, qualifier, callback);
        }

        /// <summary>
        /// Opens one gateway subscription and returns the disposable that closes it; the id serves
        /// as the subscription id both for incoming ticks and for the unsubscribe.
        /// </summary>
        private IDisposable send_subscription(int method_id, string method_name, string stream_qualifier, ApiNativeMethods.managed_subscription_callback callback)
        {
            int id = Interlocked.Increment(ref _req_id);
            var header = new GatewaySubscribe
            {
                RequestId = id,
                Token = _context.token == null ? null : new AuthToken { Token = _context.token.Value.Token, },
                Method = method_id,
                MethodName = method_name,
                StreamQualifier = stream_qualifier ?? string.Empty,
                ServiceType = _type_name,
                ServiceQualifier = _qualifier,
            };

            var cancel = new CancellationTokenSource(TimeSpan.FromSeconds(30));
            var req = new GatewayRequest
            {
                Subscribe = header,
            };

            // Registered before the subscribe message goes out, so ticks arriving right after are
            // routed.
            if (!_stream_callbacks.TryAdd(id, callback))
            {
                Trace.Assert(false, "duplicate _callback WSClientChannel");
            }
            // The send is not awaited: a failed or cancelled subscribe is only traced, and the
            // callback stays registered until the disposable is used.
            _wscontext.send_message(req, cancel.Token).ContinueWith(t =>
            {
                if (t.Status != TaskStatus.RanToCompletion)
                {
                    Trace.TraceWarning("sub failed: '" + method_name + "/" + stream_qualifier + "'");
                }
            });

            // The action runs once, from Dispose or the finalizer; it ignores the disposing flag,
            // so a collected subscription is still unsubscribed.
            return FinalizeableAnonymousDisposable.Create(disposing =>
            {
                Trace.TraceInformation("Unsubscribing for sub: '" + method_name + "/" + stream_qualifier + "'");

                var unsub_req = new GatewayRequest
                {
                    Unsubscribe = new GatewayUnsubscribe
                    {
                        SubscriptionId = id,
                        ServiceType = _type_name,
                        ServiceQualifier = _qualifier,
                    }
                };
                // Sent without the subscribe call's 30 second token, so an unsubscribe issued
                // after it expires still goes out.
                _wscontext.send_message(unsub_req, CancellationToken.None);

                // The callback stays registered until the unsubscribe has been handed to the
                // context, so route_tick can still reach it until then.
                _stream_callbacks.TryRemove(id, out var _);
            });
        }

        public bool route_tick(SubscriptionUpdate tick)
        {
            // The tick's id is the subscription's request id; the updates are copied to an array
            // and passed with their count.
            var req_id = tick.Id;
            if (_stream_callbacks.TryGetValue(req_id, out var callback))
            {
                var changes = tick.Updates.ToArray();
                callback(changes, changes.Length, tick.Id);
                return true;
            }

            return false;
        }

        public override bool is_sync_call_ok()
        {
            // Returns true in every case, so blocking on this channel's calls is never refused.
            return true;
        }

        /// <summary>
        /// Same once-only disposable as in QuickbusClientChannel: true from Dispose, false from the
        /// finalizer, and the cleared action makes repeat calls do nothing.
        /// </summary>
        private class FinalizeableAnonymousDisposable : IDisposable
        {
            private Action<bool> _action;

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
