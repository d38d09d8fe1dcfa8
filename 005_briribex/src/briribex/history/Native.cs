/*
 * Binds the native "libspark" library through P/Invoke and wraps its algorithm drivers and order
 * sink in managed classes. NativeAlgo serializes a Security and an OrderDefinition protobuf to
 * bytes and creates a native algo driver tied to the replay driver that the oracle must also be.
 * It registers itself with that driver, and afterwards launch, price and size updates, cancel and
 * status queries go through the native handle. NativeAlgoWrapper and its subclasses pick the
 * definition by JSON text, built for LeanPayup and PegCoverLean as nested JSON. NativeOrderSink
 * creates a native sink with two callbacks, parses the status and fill bytes they deliver, raises
 * events and republishes newest-first lists through BehaviorSubjects. Native handles are released
 * in Dispose or in the finalizer.
 */
using System;
using briribex.api;
using System.Runtime.InteropServices;
using briribex.api.matching;
using briribex.api.orderman;
using briribex.api.orderman.algo;
using briribex.order_sink;
using Google.Protobuf;
using Google.Protobuf.Collections;
using Google.Protobuf.WellKnownTypes;
using pelvario.utils;
using Newtonsoft.Json.Linq;
using static briribex.history.AlgoTestNativeMethods;
using order_status_callback = briribex.history.AlgoTestNativeMethods.order_status_callback;
using fill_entry_callback = briribex.history.AlgoTestNativeMethods.fill_entry_callback;
using replay_md_reply_callback = briribex.history.AlgoTestNativeMethods.replay_md_reply_callback;

namespace briribex.history
{
    using System.Collections.Concurrent;
    using System.Collections.Generic;
    using System.Linq;
    using System.Reactive.Subjects;

    using Timestamp = Google.Protobuf.WellKnownTypes.Timestamp;

    /// <summary>
    /// The IntPtr handles passed around here come from the create_ functions and are released by
    /// the matching destroy_ ones.
    /// </summary>
    public static class AlgoTestNativeMethods
    {
        //
        // algo_driver creation
        //

        [DllImport("libspark")]
        internal static extern IntPtr create_algo_driver(Byte[] Security, Int32 seclength, Byte[] OrderDefinition, Int32 deflength, IntPtr replay_driver);

        /// <summary>
        /// NativeAlgo calls this in setup before replacing a driver and in Dispose, where it zeroes
        /// its field afterwards so the handle is not released twice.
        /// </summary>
        [DllImport("libspark")]
        internal static extern void destroy_algo_driver(IntPtr algo_driver);

        //
        // algo driver methods
        //

        [DllImport("libspark")]
        internal static extern bool launch_algo(IntPtr algo_driver, UInt32 order_key, Side side, double price, Int64 size);
        
        [DllImport("libspark")]
        internal static extern bool update_price(IntPtr algo_driver, double price);

        [DllImport("libspark")]
        internal static extern bool update_size(IntPtr algo_driver, long size);

        [DllImport("libspark")]
        internal static extern bool cancel(IntPtr algo_driver);

        /// <summary>
        /// NativeAlgo polls this for order_status and is_completed.
        /// </summary>
        [DllImport("libspark")]
        internal static extern OrderStatus algo_driver_state(IntPtr algo_driver);

        //
        // replay driver creation and callback
        //
        [DllImport("libspark")]
        internal static extern IntPtr create_replay_driver(IntPtr md_observer, replay_md_reply_callback security_cb, bool threaded);
        [DllImport("libspark")]
        internal static extern void do_work(IntPtr replay_driver);
        [DllImport("libspark")]
        internal static extern void advance_time(IntPtr replay_driver, ulong microseconds, uint steps = 1);
        [DllImport("libspark")]
        internal static extern void set_time(IntPtr replay_driver, ulong clock_now_ticks);
        [DllImport("libspark")]
        internal static extern void destroy_replay_driver(IntPtr handle);

        //
        // replay driver methods
        //
        [DllImport("libspark")]
        internal static extern void register_algo(IntPtr replay_driver, IntPtr algo_driver);
        [DllImport("libspark")]
        internal static extern void set_md_callback(IntPtr replay_driver, replay_md_reply_callback callback);
        [DllImport("libspark")]
        internal static extern void set_security_callback(IntPtr replay_driver, replay_md_reply_callback callback);

        [DllImport("libspark")]
        internal static extern void run(IntPtr replay_driver, string file, string security_desc, SecurityType security_type, ulong min_date, ulong max_date);

        [DllImport("libspark")]
        internal static extern void push_security(IntPtr replay_driver, Byte[] Security, int length);
        /// <summary>
        /// The returned ANSI C string is converted into a managed string by the marshaler.
        /// </summary>
        [DllImport("libspark")]
        [return: MarshalAs(UnmanagedType.LPStr)]
        internal static extern string get_security_from_replay_json(IntPtr replay_driver, string security_desc_regex);
        [DllImport("libspark")]
        internal static extern void push_book(IntPtr replay_driver, UInt32 security_id, Byte[] BookMessage, int length);
        [DllImport("libspark")]
        internal static extern void push_ticker(IntPtr replay_driver, UInt32 security_id, Byte[] TradeMessage, int length);
        [DllImport("libspark")]
        internal static extern void push_mbo(IntPtr replay_driver, UInt32 security_id, Byte[] MBOOrderUpdate, int length);

        //
        // Order sink creation
        //
        [DllImport("libspark")]
        internal static extern IntPtr create_order_sink(Venue venue, FillModel fill_model, UInt32 incoming_latency_ns, UInt32 outgoing_latency_ns, order_status_callback ocb, fill_entry_callback fcb);
        /// <summary>
        /// NativeOrderSink.Dispose calls this once and then zeroes its handle.
        /// </summary>
        [DllImport("libspark")]
        internal static extern void destroy_order_sink(IntPtr handle);

        //
        // Order sink methods
        //
        [DllImport("libspark")]
        internal static extern void place_order(IntPtr sink, byte[] OrderEntry, long length);
        /// <summary>
        /// The order id travels as a string client order id; NativeOrderSink passes its decimal
        /// text.
        /// </summary>
        [DllImport("libspark")]
        internal static extern void modify_order(IntPtr sink, string security_desc, string clorid, double price, long quantity, ulong lltimestamp);
        [DllImport("libspark")]
        internal static extern void cancel_order(IntPtr sink, string security_desc, string clorid, ulong lltimestamp);

        /// <summary>
        /// Only these four statuses count as finished; any other status means the order is still
        /// working.
        /// </summary>
        public static bool state_is_terminal(OrderStatus st)
        {
            return st == OrderStatus.Completed ||
                   st == OrderStatus.Canceled ||
                   st == OrderStatus.RejectedBySpark ||
                   st == OrderStatus.Error;
        }

        /// <summary>
        /// Native code holds these as plain cdecl function pointers, so the managed delegate
        /// objects must stay referenced for as long as the native side may call them.
        /// </summary>
        [UnmanagedFunctionPointer(CallingConvention.Cdecl)]
        unsafe internal delegate void order_status_callback(Byte* OrderStatus, UInt64 length);
        [UnmanagedFunctionPointer(CallingConvention.Cdecl)]
        unsafe internal delegate void fill_entry_callback(Byte* FillEntry, UInt64 length);
        /// <summary>
        /// Receives a time value along with a serialized update buffer of the given length.
        /// </summary>
        [UnmanagedFunctionPointer(CallingConvention.Cdecl)]
        unsafe internal delegate void replay_md_reply_callback(UInt64 time, Byte* ChannelUpdate, UInt64 length);
    }

    /// <summary>
    /// Drives one native algo driver for a single security; def must be set before launch, and the
    /// driver is created or re-created on each launch.
    /// </summary>
    public class NativeAlgo : AlgoBase,INativeAlgo
    {
        /// <summary>
        /// Launch arguments are kept; do_update compares against _mysize to avoid resending an
        /// unchanged size.
        /// </summary>
        private Side _myside;
        private double _myprice;
        private long _mysize;
        private Security _sec;
        private OrderDefinition _def;
        /// <summary>
        /// Native algo driver handle; it stays zero until the first launch and again after Dispose.
        /// </summary>
        private IntPtr _proxy;
        private string[] _security_list;
        /// <summary>
        /// Holds the boolean returned by the native launch_algo on the most recent launch.
        /// </summary>
        private bool _did_launch;

        public bool did_launch { get { return _did_launch; } }

        public IntPtr native_algo { get { return _proxy; } }
        /// <summary>
        /// The oracle has to be an IReplayDriver as well, because setup binds the native algo
        /// driver to that driver's native handle.
        /// </summary>
        public NativeAlgo(ISecurityOracle oracle, IOrderSink sink) : base(oracle, sink)
        {
            var driver = oracle as IReplayDriver;
            Log.assert(driver != null, "null replay driver");
            _driver = driver;
        }

        public NativeAlgo(ISecurityOracle oracle, IOrderSink sink, OrderDefinition def) : this(oracle, sink)
        {
            this.def = def;
        }

        public OrderDefinition def
        {
            get { return _def; }
            set { _def = value; }
        }

        /// <summary>
        /// Resolves the security, writes its id into the definition, serializes both and builds a
        /// fresh native driver that is registered with the replay driver.
        /// </summary>
        private void setup(string[] security_list)
        {
            Log.assert(_def != null, "null def");
            // Exactly one security is accepted; a null or longer list fails this check.
            Log.assert(security_list != null && security_list.Length == 1, "");

            var sec = _oracle.find_security(security_list[0]);
            if (!sec.HasValue)
                throw new AlgoNotReadyException("Can't find " + security_list[0]);

            // The missing case already threw above, so HasValue is true here; the mutable copy is
            // what gets serialized below.
            _sec = sec.HasValue ? sec.Value.CloneToMutable() : null;

            // This writes into the shared definition object, so whoever supplied def sees the
            // security key too.
            _def.SecurityKey = _sec.Id;

            // On a relaunch the previous native driver is released before its replacement is
            // created.
            if (_proxy != IntPtr.Zero)
                destroy_algo_driver(_proxy);

            var secbytes = ((IMessage)_sec).ToByteArray();

            var def = ((IMessage)_def).ToByteArray();

            _proxy = create_algo_driver(secbytes, secbytes.Length, def, def.Length, _driver.native_driver);
            // Registration happens before the handle check, so a zero handle is asserted on only
            // after it was already registered.
            _driver.register_algo(this);

            Log.assert(_proxy != IntPtr.Zero, "");
        }

        /// <summary>
        /// Releases the native driver if Dispose was never called.
        /// </summary>
        ~NativeAlgo()
        {
            Dispose();
        }

        /// <summary>
        /// Safe to call repeatedly, since the handle is zeroed after release; SuppressFinalize
        /// keeps the finalizer from running it again.
        /// </summary>
        public void Dispose()
        {
            if (_proxy != IntPtr.Zero)
            {
                destroy_algo_driver(_proxy);
                _proxy = IntPtr.Zero;
            }
            GC.SuppressFinalize(this);
        }

        IReplayDriver _driver;

        /// <summary>
        /// setup must run first so _proxy is valid for launch_algo; the key is narrowed to uint, so
        /// only its low 32 bits reach native code.
        /// </summary>
        protected override void do_launch(string[] security_list, Side side, double price, long size, ulong order_key)
        {
            setup(security_list);

            _security_list = security_list;
            _myside = side;
            _myprice = price;
            _mysize = size;
            _did_launch = launch_algo(_proxy, (uint) order_key, side, price, size);
        }

        public OrderStatus algo_driver_state()
        {
            return AlgoTestNativeMethods.algo_driver_state(_proxy);
        }

        public override OrderStatus order_status()
        {
            return AlgoTestNativeMethods.algo_driver_state(_proxy);
        }

        /// <summary>
        /// For example, a Canceled status gives true and any non-terminal status gives false.
        /// </summary>
        public override bool is_completed()
        {
            return AlgoTestNativeMethods.state_is_terminal(order_status());
        }

        /// <summary>
        /// Price is always forwarded, while size is sent only when it is non-zero and new: with
        /// _mysize 10, a size of 0 or 10 sends price alone, and 15 sends both and stores 15.
        /// </summary>
        protected override void do_update(double price, long size = 0)
        {
            update_price(_proxy, price);
            if (size != 0 && size != _mysize)
            {
                _mysize = size;
                update_size(_proxy, size);
            }
        }

        protected override void do_cancel()
        {
            AlgoTestNativeMethods.cancel(_proxy);
        }

        /// <summary>
        /// Here finishing the order means cancelling the native driver.
        /// </summary>
        protected override void get_done()
        {
            do_cancel();
        }
    }

    /// <summary>
    /// Runs a "Lean" algorithm with opposite_size_ratio 3.0, max_chase_ticks 100 and a "Limit"
    /// child.
    /// </summary>
    public class LeanPayup : NativeAlgoWrapper
    {
        public LeanPayup(ISecurityOracle oracle, IOrderSink sink)
            : base(oracle, sink)
        {
            // Only the JSON text is kept; the json_parameters setter wraps it in a new
            // OrderDefinition.
            json_parameters = build_def().Algo;
        }

        private static OrderDefinition build_def()
        {
            var def = new OrderDefinition();

            var j = create_algo_def("Lean");

            j["opposite_size_ratio"] = 3.0;

            j["max_chase_ticks"] = 100;

            j["child"] = create_algo_def("Limit");

            def.Algo = j.ToString();

            return def;
        }
    }

    /// <summary>
    /// Runs a "Cover" algorithm whose child is a zero-offset "Peg" over a "Limit", hedged by the
    /// same "Lean" over "Limit" setup that LeanPayup uses.
    /// </summary>
    public class PegCoverLean : NativeAlgoWrapper
    {
        public PegCoverLean(ISecurityOracle oracle, IOrderSink sink)
            : base(oracle, sink)
        {
            json_parameters = build_def().Algo;
        }

        private static OrderDefinition build_def()
        {
            var def = new OrderDefinition();
            var j = create_algo_def("Cover");

            j["child"] = create_algo_def("Peg");
            // The indexer returns the JObject stored just above, so these nested assignments
            // change it in place.
            j["child"]["tick_offset"] = 0;
            j["child"]["child"] = create_algo_def("Limit");


            j["hedge"] = create_algo_def("Lean");
            j["hedge"]["opposite_size_ratio"] = 3.0;
            j["hedge"]["max_chase_ticks"] = 100;
            j["hedge"]["child"] = create_algo_def("Limit");

            def.Algo = j.ToString();
            return def;
        }
    }


    /// <summary>
    /// Chooses a native algorithm's definition either by JSON text or by a name looked up in
    /// _algos; every choice replaces def.
    /// </summary>
    public class NativeAlgoWrapper : NativeAlgo
    {
        private string _algo_name;
        private string _params;
        /// <summary>
        /// Named definitions searched by the algo_name setter, filled from config_algo_defs in the
        /// constructor.
        /// </summary>
        private List<AlgoDefinition> _algos;

        public NativeAlgoWrapper(ISecurityOracle oracle, IOrderSink sink) : base(oracle, sink)
        {
            _algos = config_algo_defs();
        }

        public NativeAlgoWrapper(ISecurityOracle oracle, IOrderSink sink, OrderDefinition def)
            : this(oracle, sink)
        {
            this.def = def;
        }

        public static List<AlgoDefinition> config_algo_defs()
        {
            return new List<AlgoDefinition>();
        }

        public static JObject create_algo_def(string order_type)
        {
            JObject o = new JObject {{"@type", order_type}};

            return o;
        }

        public string algo_name
        {
            get { return _algo_name; }
            set
            {
                // Names match exactly, including case; with no match an ArgumentException is
                // thrown and def is left unchanged.
                var alg = _algos.Where(x => x.Name == value).FirstOrDefault();

                if (alg == null)
                    throw new ArgumentException("No algo named " + value);

                _algo_name = value;
                def = new OrderDefinition() {Algo = alg.JsonDefinition};
            }
        }

        public string json_parameters
        {
            get { return _params; }
            set
            {
                _params = value;
                // A fresh OrderDefinition carries only the Algo text, so a security key written by
                // an earlier setup is gone until the next launch sets it again.
                def = new OrderDefinition(){Algo = _params};
            }
        }

    }

    /// <summary>
    /// Wraps a native order sink; order entries go out as protobuf bytes, and status records and
    /// fills come back through native callbacks.
    /// </summary>
    public class NativeOrderSink : IOrderSink, IFillModel
    {
        private IntPtr _sink;
        /// <summary>
        /// Kept in fields so the delegates are not collected while the native sink still holds
        /// pointers to them.
        /// </summary>
        private readonly order_status_callback _statcb;
        private readonly fill_entry_callback _fillcb;

        public IntPtr native_sink { get { return _sink; } }

        public event Action<OrderRecord> on_status;

        public event Action<Fill> on_fill;

        /// <summary>
        /// A subscriber first gets the current list and then the same list instance after every
        /// change, newest entry first.
        /// </summary>
        public IObservable<IEnumerable<OrderRecord>> status_observable { get { return _status_subject; } }
        public IObservable<IEnumerable<Fill>> fill_observable { get { return _fill_subject; } }


        private readonly MessageParser<OrderRecord> _stateparser = new MessageParser<OrderRecord>(() => new OrderRecord());
        private readonly MessageParser<Fill> _fillparser = new MessageParser<Fill>(() => new Fill());

        /// <summary>
        /// Each list is changed in place, so every OnNext publishes the same instance.
        /// </summary>
        BehaviorSubject<List<OrderRecord>> _status_subject = new BehaviorSubject<List<OrderRecord>>(new List<OrderRecord>());
        BehaviorSubject<List<Fill>> _fill_subject = new BehaviorSubject<List<Fill>>(new List<Fill>());

        public unsafe NativeOrderSink(UInt32 incoming_latency_ns, UInt32 outgoing_latency_ns, FillModel model = FillModel.UNKNOWN_FILLMODEL)
        {
            // The lambdas capture this, so the callbacks reach this instance's parsers, events and
            // subjects.
            _statcb = (Byte* OrderState, UInt64 length) => {on_native_status(OrderState, length);};
            _fillcb = (Byte* Fill, UInt64 length) => {on_native_fill(Fill, length);};



            // Venue.Glbx is fixed here; only the fill model and the two latencies come from the
            // caller.
            _sink = AlgoTestNativeMethods.create_order_sink(Venue.Glbx, model, incoming_latency_ns, outgoing_latency_ns, _statcb, _fillcb);
        }

        private unsafe void on_native_status(Byte* OrderStatus, UInt64 length)
        {
            var bytes = new byte[length];

            // The native buffer is copied into a managed array before parsing, and length is
            // narrowed to int for the copy.
            Marshal.Copy((IntPtr)OrderStatus, bytes, 0, (int)length);

            var state = _stateparser.ParseFrom(bytes);

            // The event fires before the list update, so its handlers see the list without this
            // record.
            if (on_status != null)
                on_status.Invoke(state);

            // Inserting at index 0 keeps the newest record first.
            _status_subject.Value.Insert(0, state);
            _status_subject.OnNext(_status_subject.Value);
        }

        private unsafe void on_native_fill(Byte* FillEntry, UInt64 length)
        {
            var bytes = new byte[length];

            Marshal.Copy((IntPtr)FillEntry, bytes, 0, (int)length);

            // Parsed the same way as status records, but into a Fill.
            var fill = _fillparser.ParseFrom(bytes);

            if (on_fill != null)
                on_fill.Invoke(fill);

            // As with statuses, newest first, and the event runs before the list changes.
            _fill_subject.Value.Insert(0, fill);
            _fill_subject.OnNext(_fill_subject.Value);
        }

        /// <summary>
        /// Both lists are emptied and republished, so subscribers receive empty lists.
        /// </summary>
        public void clear_fill_and_status_lists()
        {
            _fill_subject.Value.Clear();
            _fill_subject.OnNext(_fill_subject.Value);
            _status_subject.Value.Clear();
            _status_subject.OnNext(_status_subject.Value);
        }

        ~NativeOrderSink()
        {
            Dispose();
        }

        public void send(OrderEntry order)
        {
            // The native side receives the serialized OrderEntry protobuf and its byte length.
            var bytes = ((IMessage)order).ToByteArray();
            AlgoTestNativeMethods.place_order(_sink, bytes, bytes.Length);
        }

        public void update(string security_desc, Timestamp asof, ulong order_id, double price, long size = 0)
        {
            // The protobuf timestamp becomes a DateTime and then an LLDateTime, whose value is
            // passed natively; the order id is sent as its decimal text.
            var ll = (LLDateTime)asof.ToDateTime();
            AlgoTestNativeMethods.modify_order(_sink, security_desc, order_id.ToString(), price, size, ll.value);
        }

        public void cancel(string security_desc, Timestamp asof, ulong order_id)
        {
            var ll = (LLDateTime)asof.ToDateTime();
            AlgoTestNativeMethods.cancel_order(_sink, security_desc, order_id.ToString(),ll.value);
        }

        /// <summary>
        /// Safe to call repeatedly, because the handle is zeroed after release.
        /// </summary>
        public void Dispose()
        {
            if (_sink != IntPtr.Zero)
            {
                AlgoTestNativeMethods.destroy_order_sink(_sink);
                _sink = IntPtr.Zero;
            }
            GC.SuppressFinalize(this);
        }
    }
}
