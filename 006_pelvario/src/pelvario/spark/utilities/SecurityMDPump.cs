using System;
using System.Collections.Generic;
using System.Linq;
using System.Reactive.Disposables;
using System.Reactive.Linq;
using System.Reactive.Subjects;
using briribex.api;
using pelvario.co2;

namespace pelvario.spark.utilities
{
    /// <summary>
    ///  A Market Data Pump is used to poll for real-time security market data from an MDConsumerHandle.
    ///  It is created with the target security, a polling interval or poll source, and can be disposed to stop.
    ///  An instance of SecurityMDPump is IDisposable and therefore can be stopped in that manner.
    /// </summary>
    class SecurityMDPump : ISecurityMDPump, IDisposable
    {
        // root_pump can be used to subscribe to, to get notifications on every single pump occurrence. The other public properties
        //  subscribe to root_pump and pare down events for specific reasons.
        private readonly IObservable<MDConsumerHandle> _root_pump;
        // bbo connects to the bbo portion of the _root_pump, and only fires when this portion of the mdconsumerhandle has updated. It is
        //  configured to exhibit this behavior by using the return boolean on the mdconsumerhandle functions being called to indicate if the mdconsumerhandle
        //  actually updated its values or not.
        private readonly IConnectableObservable<bool> _bbo_pump;
        // last consumes a similiar connectable observable to cram it's data into the same bundle as is used with the underlying MDConsumerHandle being polled.
        private readonly IConnectableObservable<bool> _last_pump;
        // _bbo_ref is the reference passed to the mdconsumerhandle on each bbo poll, so that it can tell whether the bbo has changed since the last poll.
        private ulong _bbo_ref;
        // ditto _bbo_ref, but for the reference related to the last trade…
        private ulong _last_ref;
        // many datatypes are of a similar variety, and all that is required is that they match the underlying variable being polled.
        private double _bid_price, _ask_price, _last_price;
        private long _bid_size, _ask_size, _last_size;
        private long _volume;
        /// <summary>
        /// Until the first reported update these keep their defaults (0 and default DateTime), and
        /// those are what the streams start with.
        /// </summary>
        private DateTime _last_time;

        /// <summary>
        ///  Constructor: use the default polling interval in order to update market data pricing.
        /// </summary>
        public SecurityMDPump(SecurityImmutable security, IBus bus) : this(security, SparkUtils.DefaultPollInterval, bus) { }
        // next we have the variety constructors, indicating the ability to set the security data to the pump with an additional constructor
        public SecurityMDPump(SecurityImmutable security, TimeSpan poll_interval, IBus bus) : this(security, Observable.Interval(poll_interval), bus) { }
        public SecurityMDPump(SecurityImmutable security, IObservable<long> poll, IBus bus) : this(security.Id, poll, bus) { }

        // second variety: we can also constructor this MDPump from an IObservable stream of SecurityImmutable pricing and call the other constructors above
        //  to do this operation everything is mapped into IObservable streams of uints, and then passed again to the primary constructor.
        public SecurityMDPump(System.IObservable<SecurityImmutable> security, IBus bus) : this(security.Select(s => s.Id), bus) { }
        public SecurityMDPump(System.IObservable<SecurityImmutable> security, TimeSpan poll_interval, IBus bus) : this(security.Select(s => s.Id), poll_interval, bus) { }
        public SecurityMDPump(System.IObservable<SecurityImmutable> security, IObservable<long> poll, IBus bus) : this(security.Select(s => s.Id), poll, bus) { }


        // third variety: we can also use the security identifier uint to create an SecurityMDPump.
        public SecurityMDPump(uint security, IBus bus) : this(security, SparkUtils.DefaultPollInterval, bus) { }
        public SecurityMDPump(uint security, TimeSpan poll_interval, IBus bus) : this(security, Observable.Interval(poll_interval), bus) { }
        /// <summary>
        /// The single id is wrapped as a one-value stream and resolved through
        /// SparkUtils.to_security, then follows the stream-of-securities path.
        /// </summary>
        public SecurityMDPump(uint security, IObservable<long> poll, IBus bus) : this(SparkUtils.to_security(Observable.Return(security), bus), poll, bus) { }

        // fourth constructor: instead of a single security (immediate) we can also instantiate the SecurityMDPump by passing an IObservable
        //  stream of uint security value's that also replicate the functionality as if the security is immediately known.
        public SecurityMDPump(System.IObservable<uint> security, IBus bus) : this(security, SparkUtils.DefaultPollInterval, bus) { }

        public SecurityMDPump(System.IObservable<uint> security, TimeSpan poll_interval, IBus bus) : this(security, Observable.Interval(poll_interval), bus) { }

        /// <summary>
        /// The handle is looked up again whenever either the id or the securities dictionary on
        /// SparkTags.SecuritiesTag changes; null handles are dropped, so polling waits until one
        /// exists.
        /// </summary>
        public SecurityMDPump(IObservable<uint> security, IObservable<long> poll,IBus bus) : this(security
            .CombineLatest(bus.subscribe<IReadOnlyDictionary<uint, SecurityMD>>(SparkTags.SecuritiesTag), (s, m) => m.GetValueOrDefault(s).md)
            .Where(md => md != null), poll)
        {
        }

        /// <summary>
        /// Fifth constructor: an existing MDConsumerHandle, or a stream of them, can be pumped directly.
        /// </summary>
        // variety isn't necessary on these last two constructors, they are for the convenience of mapping an existing MDConsumerHandle and adding
        //  a polling interval to the generation loop.

        public SecurityMDPump(MDConsumerHandle md) : this(Observable.Return(md)) { }
        public SecurityMDPump(MDConsumerHandle md, TimeSpan poll_interval) : this(Observable.Return(md), poll_interval) { }
        public SecurityMDPump(MDConsumerHandle md, IObservable<long> poll) : this(Observable.Return(md), poll) { }

        public SecurityMDPump(IObservable<MDConsumerHandle> md_source) : this(md_source, SparkUtils.DefaultPollInterval) { }
        public SecurityMDPump(IObservable<MDConsumerHandle> md_source, TimeSpan poll_interval) : this(md_source, Observable.Interval(poll_interval)) { }
        /// <summary>
        /// Holds the Connect handles; it is initialized before the primary constructor body runs,
        /// because that constructor does not chain to another.
        /// </summary>
        private readonly IList<IDisposable> _connections = new List<IDisposable>();

        public SecurityMDPump(IObservable<MDConsumerHandle> md_source, IObservable<long> poll)
        {
            // the root polling observable uses the combined latest of the source md, and the poll interval for each cycle of polling.
            _root_pump = poll.CombineLatest(md_source, (_, md) => md);

            // after this, we're going to select into the _refresh_bbo function, which should return bool.
            //  then, we only pass on the results where the handle reported an update.
            _bbo_pump = _root_pump.Select(_refresh_bbo).Where(r => r).Publish();
            // Publish gives each pump one shared subscription, so each refresh runs once per tick
            // and its ref counter is advanced by one caller however many subscribers there are.
            _last_pump = _root_pump.Select(_refresh_last).Where(r => r).Publish();

            // connect the pumps now that they are defined.
            _connections.Add(_bbo_pump.Connect());
            // Connecting here starts polling at construction; updates that arrive before anyone
            // subscribes still land in the fields.
            _connections.Add(_last_pump.Connect());
        }

        /// <summary>
        /// Fields are written only when get_bbo reports a change against _bbo_ref; otherwise the
        /// old values stay and the false result is filtered out.
        /// </summary>
        private bool _refresh_bbo(MDConsumerHandle md)
        {
            if (md.get_bbo(ref _bbo_ref, out var bid, out var ask))
            {
                _bid_price = bid.price;
                _bid_size = bid.size;
                _ask_price = ask.price;
                _ask_size = ask.size;

                return true;
            }
            return false;
        }
        /// <summary>
        /// Same pattern as _refresh_bbo; price, size, time and volume are all taken from one call.
        /// </summary>
        private bool _refresh_last(MDConsumerHandle md)
        {
            if (md.get_last_trade(ref _last_ref, out var last, out var at, out var volume))
            {
                _last_price = last.price;
                _last_size = last.size;
                _last_time = at;
                _volume = volume;

                return true;
            }
            return false;
        }


        /// <summary>
        /// The StartWith value is read when a stream property is accessed, not on subscribe, so a
        /// stream fetched early starts with the values current at that moment.
        /// </summary>
        private (double, long, double, long) _select_bbo() => (_bid_price, _bid_size, _ask_price, _ask_size);
        private (double, long, DateTime, long) _select_last() => (_last_price, _last_size, _last_time, _volume);

        /// <summary>
        /// Returns a hot stream of bbo objects, indexed in the way you'd expect (bid, bidSz, ask, askSz), starting with the current values.
        /// </summary>
        public IObservable<(double, long, double, long)> bbo => _bbo_pump.Select(_ => _select_bbo()).StartWith(_select_bbo());
        /// <summary>
        /// Returns a hot stream of last objects, indexed in the way you'd expect (last, lastSz, time, volume), starting with the current values.
        /// </summary>
        public IObservable<(double, long, DateTime, long)> last_trade => _last_pump.Select(_ => _select_last()).StartWith(_select_last());

        // given the way that communication occurs with the exchange, each of the following individual stream's accuracy's are in fact undefined
        //  given casual reference, they should be used in a BBO/Last matching methodology, and depend on those methods making sure they
        //  are all in agreement for accurate results.
        public IObservable<double> bid_price => _bbo_pump.Select(_ => _bid_price).DistinctUntilChanged().StartWith(_bid_price);
        /// <summary>
        /// StartWith sits after DistinctUntilChanged, so if the first pumped value equals the start
        /// value it is emitted twice, e.g. 0 then 0.
        /// </summary>
        public IObservable<long> bid_size => _bbo_pump.Select(_ => _bid_size).DistinctUntilChanged().StartWith(_bid_size);
        public IObservable<double> ask_price => _bbo_pump.Select(_ => _ask_price).DistinctUntilChanged().StartWith(_ask_price);
        public IObservable<long> ask_size => _bbo_pump.Select(_ => _ask_size).DistinctUntilChanged().StartWith(_ask_size);

        public IObservable<double> last_price => _last_pump.Select(_ => _last_price).DistinctUntilChanged().StartWith(_last_price);
        public IObservable<long> last_size => _last_pump.Select(_ => _last_size).DistinctUntilChanged().StartWith(_last_size);
        public IObservable<DateTime> last_time => _last_pump.Select(_ => _last_time).DistinctUntilChanged().StartWith(_last_time);
        public IObservable<long> volume => _last_pump.Select(_ => _volume).DistinctUntilChanged().StartWith(_volume);

        // the high/low values are pumped directly from the _root_pump.
        public IObservable<double> session_low => _root_pump.Select(md => md.session_low).DistinctUntilChanged();
        /// <summary>
        /// These read the handle on every tick whether or not bbo or last changed, have no initial
        /// value, and each subscription subscribes to poll and md_source anew through the
        /// unpublished _root_pump.
        /// </summary>
        public IObservable<double> session_high => _root_pump.Select(md => md.session_high).DistinctUntilChanged();

        // ditto the settlement price as well.
        public IObservable<double> settlement_price => _root_pump.Select(md => md.settlement_price).DistinctUntilChanged();

        /// <summary>
        /// Disconnects only the two published pumps; streams built directly on _root_pump end when
        /// their own subscribers dispose.
        /// </summary>
        public void Dispose()
        {
            _connections.dispose();
        }
    }
}
