/*
 * Provides the base class for trading algorithms, a handle that drives them, and factory helpers.
 * An algorithm is built by reflection from a constructor taking an oracle and a sink. It is then
 * configured from a "name=value;name=value" string, a sequence of "name=value" strings or a
 * dictionary; every pair reaches set_param, which keeps the raw text and, when a public property
 * of that name exists, converts and assigns it. A Handle launches the algorithm by fixing its
 * order key, taking one from a process-wide counter when none is given, and forwards update,
 * cancel and get_done to the protected hooks. Handles hash and compare by the algorithm's guid.
 */
using System;
using System.Collections.Generic;
using briribex.api;
using System.Runtime.InteropServices;
using System.Linq;
using ProtoBuf;
using briribex.api.orderman;
using briribex.api.orderman.algo;
using briribex.order_sink;
using Google.Protobuf;
using pelvario.utils;
using Newtonsoft.Json.Linq;
using Timestamp = Google.Protobuf.WellKnownTypes.Timestamp;

namespace briribex.history
{
    public abstract class AlgoBase : IAlgo
    {
        /// <summary>
        /// Drawn once per instance; Handle hashing and equality depend only on this value.
        /// </summary>
        public readonly Guid guid = Guid.NewGuid();
        protected ISecurityOracle _oracle;
        protected IOrderSink _sink;

        /// <summary>
        /// Holds the raw text of every parameter passed to set_param, keyed by name; a later call
        /// with the same name overwrites the earlier text.
        /// </summary>
        private readonly Dictionary<string, string> _algo_params = new Dictionary<string, string>();

        protected AlgoBase(ISecurityOracle oracle, IOrderSink sink)
        {
            _oracle = oracle;
            _sink = sink;
        }

        /// <summary>
        /// Stays zero until Handle.launch assigns it; the nested Handle class can reach the private
        /// setter.
        /// </summary>
        public ulong order_key { get; private set; }

        public ISecurityOracle oracle { get { return _oracle; } }
        public IOrderSink sink { get { return _sink; } }
        public abstract bool is_completed();
        public abstract OrderStatus order_status();

        public IReadOnlyDictionary<string, string> algo_params
        {
            get { return _algo_params; }
        }

        /// <summary>
        /// The raw value is recorded even when no property of that exact, case-sensitive name
        /// exists. The branch order matters: JSON contains commas, so '{' must be tested before
        /// the array branch.
        /// </summary>
        public virtual void set_param(string name, string val)
        {
            // The raw value is recorded before any reflection, so it stays recorded even when the
            // conversion further down throws.
            _algo_params[name] = val;

            var prop = this.GetType().GetProperty(name);

            if (prop != null)
            {
                if (val.Contains('{'))
                {
                    prop.SetValue(this, val);
                }
                else if (prop.PropertyType.IsArray)
                {
                    var typ = prop.PropertyType.GetElementType();

                    // For "1,2,3" on a double[] property, the element type is double and this
                    // yields an object[] of three boxed doubles; a piece that cannot convert
                    // throws.
                    var typed = val.Split(new[] {','}).Select(x => Convert.ChangeType(x, typ)).ToArray();

                    // Array.Copy unboxes into a correctly typed array, so SetValue receives a
                    // double[] rather than the object[] that ToArray built, which the property
                    // would reject.
                    Array o = Array.CreateInstance(typ, typed.Length);

                    Array.Copy(typed, o, typed.Length);

                    prop.SetValue(this, o);
                }
                else
                {
                    // For "5" on an int property this assigns 5; non-numeric text on a numeric
                    // property throws a format exception.
                    prop.SetValue(this, Convert.ChangeType(val, prop.PropertyType));
                }
            }
        }

        /// <summary>
        /// Applies each parameter through set_param before the price and size update, so the update
        /// sees the new settings.
        /// </summary>
        protected virtual void do_update(Dictionary<string, string> algo_params, double price, long size = 0)
        {
            foreach (var a in algo_params)
                set_param(a.Key, a.Value);

            do_update(price, size);
        }

        protected virtual void get_done(){}
        protected abstract void do_launch(string[] security_list, Side side, double price, long size, ulong order_key);
        protected abstract void do_update(double price, long size = 0);
        protected abstract void do_cancel();

        /// <summary>
        /// The type must have a public constructor taking (oracle, sink) and must derive from
        /// AlgoBase, or creation or the cast throws.
        /// </summary>
        public static AlgoBase algo_factory(Type t, ISecurityOracle oracle, IOrderSink sink, string algo_params = null)
        {
            AlgoBase ret = (AlgoBase) Activator.CreateInstance(t, oracle, sink);
            if (algo_params != null)
            {
                set_algo_params(ret, algo_params);
            }

            return ret;
        }

        public static void set_algo_params(AlgoBase inst, string algo_params)
        {
            // For "a=1;;b=2", empty entries are dropped, leaving "a=1" and "b=2".
            var splat = algo_params.Split(new[] { ';' }, StringSplitOptions.RemoveEmptyEntries);

            set_algo_params(inst, splat);
        }

        public static void set_algo_params(AlgoBase inst, IEnumerable<string> param)
        {
            foreach (var param_splat in param)
            {
                // Empty pieces are removed, so "a=" splits into one element and "a=b=c" into
                // three; the assertion expects exactly two.
                var kv = param_splat.Split(new[] { '=' }, StringSplitOptions.RemoveEmptyEntries);

                Log.assert(kv.Length == 2, "");

                inst.set_param(kv[0], kv[1]);
            }
        }

        public static void set_algo_params(AlgoBase inst, IReadOnlyDictionary<string, string> param)
        {
            foreach (var kv in param)
            {
                inst.set_param(kv.Key, kv.Value);
            }
        }

        /// <summary>
        /// Gives callers outside the hierarchy a way to run the protected launch, update, cancel
        /// and get_done hooks of one algorithm.
        /// </summary>
        public class Handle : IEquatable<Handle>
        {
            private readonly AlgoBase _algo;

            public Handle(AlgoBase algo)
            {
                _algo = algo;
            }

            public AlgoBase algo { get { return _algo; } }

            public ulong order_key { get { return _algo.order_key; } }

            public void launch(string[] security_list, Side side, double price, long size, ulong order_key = 0)
            {
                // Zero means no key was supplied, so a fresh one comes from IDGenerator.
                if (order_key == 0)
                {
                    order_key = IDGenerator.next_order_id();
                }

                // Stored before do_launch, so the algorithm can already read order_key while
                // launching.
                _algo.order_key = order_key;

                _algo.do_launch(security_list, side, price, size, order_key);
            }

            public void update(double price, long size = 0)
            {
                _algo.do_update(price, size);
            }

            public void update(Dictionary<string,string> algo_params, double price, long size = 0)
            {
                // Applies the parameters itself and then takes the plain update path, so the
                // dictionary overload of do_update is not used here.
                foreach (var a in algo_params)
                    _algo.set_param(a.Key, a.Value);

                update(price, size);
            }


            public void cancel()
            {
                _algo.do_cancel();
            }

            public void get_done()
            {
                _algo.get_done();
            }

            /// <summary>
            /// Two handles wrapping the same algorithm hash alike, because only the guid is used.
            /// </summary>
            public override int GetHashCode()
            {
                return algo.guid.GetHashCode();
            }

            /// <summary>
            /// Equal when both wrap algorithms with the same guid, which holds for two handles
            /// around one instance.
            /// </summary>
            public bool Equals(Handle other)
            {
                return algo.guid == other.algo.guid;
            }
        }
    }

    public class AlgoFactory
    {
        /// <summary>
        /// A typed shortcut for AlgoBase.algo_factory, with the type taken from the generic
        /// argument.
        /// </summary>
        public static AlgoBase algo_factory<AlgoType>(ISecurityOracle oracle, IOrderSink sink, string algo_params = null)
            where AlgoType : AlgoBase
        {
            return AlgoBase.algo_factory(typeof(AlgoType), oracle, sink, algo_params);
        }
        public static void set_algo_params(IAlgo inst, string algo_params)
        {
            // The cast throws InvalidCastException for an IAlgo that does not derive from
            // AlgoBase.
            AlgoBase.set_algo_params((AlgoBase) inst, algo_params);
        }

        public static void set_algo_params(IAlgo inst, IEnumerable<string> param)
        {
            AlgoBase.set_algo_params((AlgoBase) inst, param);
        }

        public static AlgoBase.Handle launch(AlgoBase algo, string[] security_list, Side side, double price, long size)
        {
            // An id is drawn here and passed explicitly, so the zero check in Handle.launch never
            // runs on this path; the uint widens to the ulong parameter.
            uint algo_id = IDGenerator.next_order_id();

            var handle = new AlgoBase.Handle(algo);

            handle.launch(security_list, side, price, size, algo_id);

            return handle;
        }
    }

    static class IDGenerator
    {
        /// <summary>
        /// Starts at 999999 and pre-increments, so the first id handed out is 1000000; the counter
        /// is shared by every caller in the process.
        /// </summary>
        static uint __myid = 999999;
        public static uint next_order_id()
        {
            return ++__myid;
        }
    }

}
