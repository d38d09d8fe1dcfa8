/*
 * Client and server plumbing over a session-based service bus. ClientAgent attaches to a core as
 * an agent and tracks which qualified instances of one named service exist. It offers one-shot
 * calls that return tasks, and observables that subscribe to a streaming method on every known
 * instance, adding per-instance subscriptions as instances appear. ServiceBase attaches a service
 * to the core and registers its method table, leaving call handling to subclasses. Stream and
 * TableStream buffer records per subscriber until flush; TableStream also coalesces them by key
 * and replays current state to new subscribers. StreamItems carries one delivered batch.
 */
using briribex.zalsator;
using System;
using System.Linq;
using System.Reactive.Linq;
using Google.Protobuf;
using System.Collections.Generic;

namespace briribex.api.core
{
    public sealed class ClientAgent : IAgent, IDisposable
    {
        /// <summary>
        /// Session returned by the core. The agent's teardown sets it to null, and later disposal
        /// callbacks check for that.
        /// </summary>
        ISession _zalsator;
        string _service_name;
        /// <summary>
        /// Incremented atomically once per create_observable call, giving that observable's
        /// connectors a shared id used to find them again on disposal.
        /// </summary>
        int _stream_id_gen = 0;
        /// <summary>
        /// Turns an untyped result into a typed one by taking only values[0]. For example, a
        /// success with two values yields the first, cast to T. An empty success, or a first value
        /// of another type, becomes GenericError. Failures keep their status and message.
        /// </summary>
        static private Result<T> convert_result<T>(Result r) where T : class
        {
            if (r.status == ErrorCode.Success)
            {
                if (r.values.Count == 0)
                    return new Result<T>(ErrorCode.GenericError, "No result");
                T res = r.values[0] as T;
                if (res == null)
                    return new Result<T>(ErrorCode.GenericError, "Wrong result type");
                return new Result<T>(res);
            }
            else
            {
                return new Result<T>(r.status, r.error_msg);
            }
        }

        private static NLog.Logger _logger = NLog.LogManager.GetLogger("ZalsaTor");

        /// <summary>
        /// Qualifiers of the instances currently known. Being a set, a repeated announcement of the
        /// same qualifier does not resubscribe anything.
        /// </summary>
        HashSet<String> _qualifiers = new HashSet<string>();
        /// <summary>
        /// Active connectors, each told about instance arrivals and departures.
        /// </summary>
        List<InstanceMonitor> _streams = new List<InstanceMonitor>();

        /// <summary>
        /// Completed by on_detached; Dispose blocks on it.
        /// </summary>
        private System.Threading.Tasks.TaskCompletionSource<bool> _stopped
            = new System.Threading.Tasks.TaskCompletionSource<bool>();

        /// <summary>
        /// The session returned by attach_agent is the one used for every call and subscription
        /// below.
        /// </summary>
        public ClientAgent(ICore core, string service_name)
        {
            _service_name = service_name;
            _zalsator = core.attach_agent(this);
        }
        string IAgent.name
        {
            get
            {
                return "client for " + _service_name;
            }
        }
        /// <summary>
        /// Announcements for other service names are ignored. A new qualifier triggers a
        /// subscription call on every connector, while a duplicate changes nothing.
        /// </summary>
        void IAgent.on_service_added(ServiceDef service)
        {
            if (service.key.name != _service_name)
                return;
            string q = service.key.qualifier;
            if (!_qualifiers.Contains(q))
            {
                _qualifiers.Add(q);
                _streams.ForEach(s => s.on_instance_added(q));
            }
        }
        /// <summary>
        /// Connectors hear only about qualifiers that were actually in the set.
        /// </summary>
        void IAgent.on_service_removed(ServiceKey service)
        {
            if (service.name != _service_name)
                return;
            string q = service.qualifier;
            if (_qualifiers.Remove(q))
                _streams.ForEach(s => s.on_instance_removed(q));
        }
        /// <summary>
        /// The client exposes no methods of its own, so incoming calls and cancellations are
        /// ignored.
        /// </summary>
        void IAgent.call_method(UInt32 req_id, ServiceKey service, MethodDescriptor method, IMessage param, Action<Result> callback)
        {}
        void IAgent.cancel_call(UInt32 req_id, ServiceKey service, MethodDescriptor method)
        {}
        void IAgent.on_detached()
        {
            _stopped.SetResult(true);
        }
        /// <summary>
        /// Bridges the callback API to a task: the session callback completes the task with
        /// convert_result's output, so only the first returned value is kept.
        /// </summary>
        public System.Threading.Tasks.Task<Result<OutType>> call_method<OutType>(string qualifier, MethodDescriptor method, IMessage param) where OutType : class, IMessage
        {
            var tcs = new System.Threading.Tasks.TaskCompletionSource<Result<OutType>>();
            _zalsator.call_method(
                new ServiceKey { name = _service_name, qualifier = qualifier },
                method,
                param,
                r => tcs.SetResult(convert_result<OutType>(r))
            );
            return tcs.Task;
        }
        public delegate IMessage SubscriptionParamFactory(string qualifier);
        /// <summary>
        /// Each subscription to the returned observable gets its own connector. param_factory
        /// supplies the request for each instance, and projection maps each received Record to Out.
        /// </summary>
        public IObservable<StreamItems<Out>> create_observable<Record, Out>(MethodDescriptor method,
                                                                    SubscriptionParamFactory param_factory,
                                                                    Func<Record,Out> projection) where Record:class, IMessage
        {
            int id = System.Threading.Interlocked.Increment(ref _stream_id_gen);
            var conn_ava = Observable.Create<StreamItems<Out>>(observer =>
            {
                var connector = new StreamConnector<Record, Out>(id, _zalsator, _service_name, method, param_factory, observer, projection);
                // Registration and replay of already known qualifiers are posted to the session
                // dispatcher, so every instance seen so far receives a subscription call from the
                // new connector.
                _zalsator.dispatcher.post(() =>
                {
                    _streams.Add(connector);
                    // ToList is needed because HashSet has no ForEach.
                    _qualifiers.ToList().ForEach(q => connector.on_instance_added(q));
                });
                return System.Reactive.Disposables.Disposable.Create(() =>
                {
                    _logger.Trace("Stop listening stream " + _service_name + method.name);
                    // The null-conditional skips posting once the agent's own teardown has cleared
                    // the session.
                    _zalsator?.dispatcher.post(() =>
                    {
                        // Lookup by id: if Dispose already emptied the list, nothing is found and
                        // the connector is not cancelled a second time.
                        int idx = _streams.FindIndex(x => x.id == id);
                        if (idx >= 0)
                        {
                            var sc = _streams[idx];
                            _streams.RemoveAt(idx);
                            sc.Dispose();
                        }
                    });
                });
            });
            _logger.Trace("Listening stream " + _service_name + method.name);
            return conn_ava;
        }

        /// <summary>
        /// Teardown runs on the dispatcher: every connector cancels its requests, then the session
        /// is disposed and cleared. The caller blocks until on_detached completes _stopped.
        /// </summary>
        public void Dispose()
        {
            _zalsator.dispatcher.post(() =>
            {
                _streams.ForEach(x => x.Dispose());
                _streams.Clear();
                _zalsator.Dispose();
                _zalsator = null;
            });
            _stopped.Task.Wait();
        }

        /// <summary>
        /// One observer's subscription to a streaming method across all instances, holding one
        /// request id per qualifier.
        /// </summary>
        class StreamConnector<Record, Out> : InstanceMonitor, IDisposable
            where Record:class
        {
            int _id;
            ISession _zalsator;
            string _service_name;
            MethodDescriptor _method;
            SubscriptionParamFactory _param_factory;
            IObserver<StreamItems<Out>> _observer;
            Func<Record, Out> _projection;

            /// <summary>
            /// Maps each qualifier to the request id from the session; a second add for the same
            /// qualifier overwrites the stored id.
            /// </summary>
            Dictionary<string, uint> _subscriptions = new Dictionary<string, uint>();

            public StreamConnector(int id, ISession zalsator, string service_name, MethodDescriptor method, SubscriptionParamFactory param_factory, IObserver<StreamItems<Out>> observer, Func<Record, Out> projection)
            {
                _id = id;
                _zalsator = zalsator;
                _service_name = service_name;
                _method = method;
                _param_factory = param_factory;
                _observer = observer;
                _projection = projection;
            }

            /// <summary>
            /// Cancels each stored request; the dictionary itself is left unchanged.
            /// </summary>
            public void Dispose()
            {
                foreach (var req_id in _subscriptions.Values)
                {
                    _zalsator.cancel_call(req_id);
                }
            }

            public int id
            {
                get { return _id; }
            }
            public void on_instance_added(string qualifier)
            {
                // A null parameter from the factory means that instance is not subscribed.
                var param = _param_factory(qualifier);
                if (param != null)
                {
                    var service_key = new ServiceKey { name = _service_name, qualifier = qualifier };
                    uint req_id = _zalsator.call_method(service_key, _method, param,
                        r => {
                            on_result(r, qualifier);
                        }
                    );
                    _subscriptions[qualifier] = req_id;
                }
            }
            /// <summary>
            /// Drops the stored request id without calling cancel_call.
            /// </summary>
            public void on_instance_removed(string qualifier)
            {
                _subscriptions.Remove(qualifier);
            }

            /// <summary>
            /// Error results are dropped without notifying the observer. A First status marks the
            /// batch as a reset, and values that are not Record are skipped. For example, three
            /// values with one of another type yield two projected items.
            /// </summary>
            void on_result(Result r, string qualifier)
            {
                if (r.status == ErrorCode.Success)
                {
                    StreamItems<Out> items = new StreamItems<Out>(qualifier, r.stream_status == StreamStatus.First,
                        r.values.Select(v => v as Record)
                        .Where(x => x != null)
                        .Select(_projection).ToList());
                    _observer.OnNext(items);
                }
            }
        }
     
        /// <summary>
        /// What ClientAgent needs from a connector: an id for lookup on disposal, plus instance
        /// notifications.
        /// </summary>
        private interface InstanceMonitor : IDisposable
        {
            int id { get; }
            void on_instance_added(string qualifier);
            void on_instance_removed(string qualifier);
        }
    }

    /// <summary>
    /// Subclasses supply call_method and cancel_call to serve incoming requests for the registered
    /// methods.
    /// </summary>
    abstract class ServiceBase : IAgent, IDisposable
    {
        public abstract void call_method(UInt32 req_id, ServiceKey service, MethodDescriptor method, IMessage param, Action<Result> callback);
        public abstract void cancel_call(UInt32 req_id, ServiceKey service, MethodDescriptor method);

        
        /// <summary>
        /// Completed on detach; TrySetResult tolerates a repeated notice.
        /// </summary>
        System.Threading.Tasks.TaskCompletionSource<bool> _detached
            = new System.Threading.Tasks.TaskCompletionSource<bool>();
        protected readonly string _name;
        protected readonly string _qualifier;
        protected readonly string _full_name;
        protected ISession _qsession;
        public string name { get { return _name; } }
        public string qualifier { get { return _qualifier; } }

        public ServiceBase(ICore core, string name, string qualifier, MethodDescriptor[] methods)
        {
            _name = name;
            _qualifier = qualifier;
            // Name "Svc" with qualifier "A" gives "Svc.A"; an empty qualifier gives just "Svc".
            _full_name = qualifier == "" ? name : name + "." + qualifier;

            System.Diagnostics.Trace.TraceInformation("Created " + _full_name);

            // Attach comes first because registration goes through the session the core returns.
            _qsession = core.attach_agent(this);
            var def = new ServiceDef {
                key = new ServiceKey { name = _name, qualifier = _qualifier },
                methods = new List<MethodDescriptor>(methods)
                };
            _qsession.register_service(def);
        }
        public ServiceBase(ServiceContext sc, string name, string qualifier, MethodDescriptor[] methods)
        : this(sc.zalsator_core, name, qualifier, methods)
        { }

        /// <summary>
        /// Only traces; releases nothing.
        /// </summary>
        ~ServiceBase()
        {
            System.Diagnostics.Trace.TraceInformation("Destroyed " + _full_name);
        }

        void IAgent.on_service_added(ServiceDef service)
        { }

        void IAgent.on_service_removed(ServiceKey service)
        { }

        void IAgent.on_detached()
        {
            _detached.TrySetResult(true);
        }
        /// <summary>
        /// Disposes the session once, since a later call sees null, then blocks until on_detached
        /// completes _detached.
        /// </summary>
        public virtual void Dispose()
        {
            _qsession?.Dispose();
            _qsession = null;
            _detached.Task.Wait();
        }
    }

    /// <summary>
    /// Fan-out buffer with no history: records go to each current subscriber's pending list and are
    /// delivered in batches by flush. A subscriber added later sees only records enqueued after it
    /// joined.
    /// </summary>
    class Stream<Record> where Record:class
    {
        private class Subscriber
        {
            public UInt32 id;
            public Sink sink;
            public List<Record> updates = new List<Record>();
            public Subscriber(UInt32 id, Sink s)
            {
                this.id = id;
                sink = s;
            }
        }
        public delegate void Sink(IEnumerable<Record> values);

        List<Subscriber> _subscribers = new List<Subscriber>();

        public Stream()
        { }
        public void enqueue(Record r)
        {
            _subscribers.ForEach(s => s.updates.Add(r));
        }
        /// <summary>
        /// Subscribers with nothing pending are skipped. After delivery a fresh list replaces the
        /// old one, so later enqueues do not touch the list handed to the sink.
        /// </summary>
        public void flush()
        {
            _subscribers.ForEach(s =>
            {
                if (s.updates.Count > 0)
                {
                    s.sink(s.updates);
                    s.updates = new List<Record>();
                }
            });
        }
        public void subscribe(UInt32 subs_id, Sink s)
        {
            var sub = new Subscriber(subs_id, s);
            _subscribers.Add(sub);
        }
        /// <summary>
        /// Removes every subscriber with that id; its pending records are discarded.
        /// </summary>
        public void unsubscribe(UInt32 subs_id)
        {
            _subscribers.RemoveAll(x => x.id == subs_id);
        }
    }


    /// <summary>
    /// Keyed state stream: keeps the latest record per key and sends each new subscriber the
    /// current table before any later updates.
    /// </summary>
    class TableStream<Record,Key>
        where Record:class
        where Key:IEquatable<Key>
    {
        private class Subscriber
        {
            public UInt32 id;
            public Sink sink;
            public List<Record> updates = new List<Record>();
            public Subscriber(UInt32 id, Sink s)
            {
                this.id = id;
                sink = s;
            }
        }
        public delegate void Sink(IEnumerable<Record> values);
        public delegate Key KeyExtractor(Record r);
        public delegate bool CheckRemoved(Record r);

        KeyExtractor _key_extractor;
        CheckRemoved _check_removed;


        /// <summary>
        /// Latest record per key, excluding records that check_removed flagged.
        /// </summary>
        Dictionary<Key, Record> _table = new Dictionary<Key, Record>();
        List<Subscriber> _subscribers = new List<Subscriber>();

        public TableStream(KeyExtractor key_extractor, CheckRemoved check_removed)
        {
            _key_extractor = key_extractor;
            _check_removed = check_removed;
        }
        /// <summary>
        /// Pending updates are coalesced by key. Enqueuing A (key 1), B (key 2) and then A2 (key 1)
        /// before a flush leaves [A2, B], with A2 in A's position. A removal record is still queued
        /// for subscribers but deletes its key from the table.
        /// </summary>
        public void enqueue(Record r)
        {
            var key = _key_extractor(r);
            foreach(var s in _subscribers)
            {
                int idx = s.updates.FindIndex(x => key.Equals(_key_extractor(x)));
                if (idx >= 0)
                    s.updates[idx] = r;
                else
                    s.updates.Add(r);
            }
            if (_check_removed(r))
                _table.Remove(key);
            else
                _table[key] = r;
        }
        public void flush()
        {
            foreach(var s in _subscribers)
            {
                if (s.updates.Count > 0)
                {
                    s.sink(s.updates);
                    s.updates = new List<Record>();
                }
            }
        }
        /// <summary>
        /// The snapshot goes to the sink synchronously inside subscribe, even when the table is
        /// empty. Updates enqueued afterwards follow on flush.
        /// </summary>
        public void subscribe(UInt32 subs_id, Sink s)
        {
            var sub = new Subscriber(subs_id, s);
            _subscribers.Add(sub);
            sub.sink( _table.Values);
        }
        public void unsubscribe(UInt32 subs_id)
        {
            _subscribers.RemoveAll(x => x.id == subs_id);
        }
    }

    /// <summary>
    /// is_reset is set when the batch came from a First stream status, marking the opening batch
    /// for that qualifier.
    /// </summary>
    public class StreamItems<T>
    {
        public string qualifier { get; } = "";
        /// <summary>
        /// Default instance: empty qualifier, no items, is_reset false.
        /// </summary>
        public StreamItems() { is_reset = false; items = new List<T>(); }
        public StreamItems(string qualifier, bool is_reset, List<T> items) { this.qualifier = qualifier; this.is_reset = is_reset; this.items = items; }
        public bool is_reset { get; }
        public List<T> items { get; }
    }
}
