/*
 * Wraps a native replay engine behind a handle and turns its raw callbacks into managed events.
 * The constructor creates the native driver with the security callback already attached, while the
 * md callback is attached only while on_md has subscribers. Each callback copies the native buffer
 * into a byte array and parses it as a protobuf message. Securities are also recorded in lookup
 * tables that back ISecurityOracle. NativeReplayDriver adds the run entry point and methods that
 * serialize messages and push them into the engine. Dispose releases the handle once, and the
 * finalizer calls it if the owner did not.
 */
using System;
using System.Runtime.InteropServices;
using System.Collections.Generic;
using System.Linq;
using Google.Protobuf;
using Google.Protobuf.WellKnownTypes;

using pelvario.utils;
using briribex.api;
using briribex.co2;

namespace briribex.history
{
   public abstract class NativeReplayDriverBase : IReplayDriver, ISecurityOracle, IDisposable
	{
		protected IntPtr _driver = IntPtr.Zero;
		private readonly MessageParser<Security> _secparser = new MessageParser<Security>(() => new Security());
		private readonly MessageParser<ChannelUpdate> _parser = new MessageParser<ChannelUpdate>(() => new ChannelUpdate());
		/// <summary>
		/// Delegates given to native code are kept in fields so the garbage collector does not
		/// reclaim them while the native driver can still call them.
		/// </summary>
		private readonly AlgoTestNativeMethods.replay_md_reply_callback _seccb;
		private readonly AlgoTestNativeMethods.replay_md_reply_callback _mdcb;
		public abstract void run(string sec_desc, SecurityType sectype = SecurityType.Unset, DateTime? min_date = null, DateTime? max_date = null);
		private event Action<ulong, ChannelUpdate> _on_md;
		public event Action<ulong, ChannelUpdate> on_md
		{
			add
			{
				// The native callback is attached when the first handler arrives and detached
				// after the last one leaves, so the native side calls back only while there is a
				// listener.
				if(_on_md == null)
				{
					AlgoTestNativeMethods.set_md_callback(_driver, _mdcb);
				}
				_on_md += value;
			}
			remove
			{
				_on_md -= value;
				if(_on_md == null)
				{
					AlgoTestNativeMethods.set_md_callback(_driver, null);
				}
			}
		}

		private event Action<SecurityImmutable> _on_security;
		public event Action<SecurityImmutable> on_new_security
		{
			add
			{
				if(_on_security == null)
				{
					AlgoTestNativeMethods.set_security_callback(_driver, _seccb);
				}
				_on_security += value;
			}
			remove
			{
				_on_security -= value;
				if(_on_security == null)
				{
					AlgoTestNativeMethods.set_security_callback(_driver, null);
				}
			}
		}

		public void unsubscribe_securities()
		{
			// Detaches only the native callback. Handlers on on_new_security stay in place, so
			// adding another handler later does not reattach it, because _on_security is not null.
			AlgoTestNativeMethods.set_security_callback(_driver, null);
		}

		public IntPtr native_driver => _driver;
		private readonly Dictionary<uint, SecurityImmutable> _dict = new Dictionary<uint, SecurityImmutable>();
		private readonly Dictionary<string, SecurityImmutable> _descmap = new Dictionary<string, SecurityImmutable>();
		public string replay_path { get; set; }
		public unsafe NativeReplayDriverBase(IOrderSink native_sink, bool threaded)
		{
			// Default replay file; callers can replace it through replay_path before running.
			replay_path = pelvario.config.Configuration.@get<briribex.config.System>().data_path + "/futures.coconut";
			_seccb = on_security;
			_mdcb = on_md_update;
			// The security callback is handed over at creation, so securities reach the lookup
			// tables even before anyone subscribes to on_new_security.
			_driver = AlgoTestNativeMethods.create_replay_driver(native_sink.native_sink, _seccb, threaded);
		}

		public void set_time(System.DateTime time)
		{
			LLDateTime llt = time;
			AlgoTestNativeMethods.set_time(_driver, llt.value);
		}
		public void do_work()
		{
			AlgoTestNativeMethods.do_work(_driver);
		}

		public void advance_time(uint mics)
		{
			uint dr = 1;
			AlgoTestNativeMethods.advance_time(_driver, mics, dr);
		}

		~NativeReplayDriverBase()
		{
			Dispose();
		}

		private unsafe void on_security(ulong time, byte* ChannelUpdate, ulong length)
		{
			byte[] data = new byte[length];
			// Copies the native bytes into a managed array first, because the protobuf parser
			// reads from a byte array.
			Marshal.Copy((IntPtr)ChannelUpdate, data, 0, (int)length);
			api.Security a = _secparser.ParseFrom(data);
			add_security(a);
		}

		protected void add_security(Security sec)
		{
			SecurityImmutable im = new SecurityImmutable(sec);
			// A later security with the same id or description replaces the earlier entry, and
			// subscribers are notified each time.
			_dict[sec.Id] = im;
			_descmap[im.security_desc()] = im;
			_on_security?.Invoke(im);
		}
		/// <summary>
		/// Both lookups return null rather than throwing when the key is unknown.
		/// </summary>
		SecurityImmutable? ISecurityOracle.get_security(uint key) => _dict.TryGetValue(key, out var value) ? value : (SecurityImmutable?)null;
		SecurityImmutable? ISecurityOracle.find_security(string security_desc) => _descmap.TryGetValue(security_desc, out var value) ? value : (SecurityImmutable?)null;
		System.Collections.Generic.List<SecurityImmutable> ISecurityOracle.get_securities() => _dict.Values.ToList();

		private unsafe void on_md_update(ulong time, byte* ChannelUpdate, ulong length)
		{
			byte[] data = new byte[length];
			Marshal.Copy((IntPtr)ChannelUpdate, data, 0, (int)length);
			var p = _parser.ParseFrom(data);
			// time is passed to subscribers exactly as the native side supplied it.
			_on_md?.Invoke(time, p);
		}
		public void register_algo(INativeAlgo algo)
		{
			AlgoTestNativeMethods.register_algo(_driver, algo.native_algo);
		}

		public void Dispose()
		{
			// Zeroing the handle makes a second Dispose, including one from the finalizer, do
			// nothing.
			if(_driver != IntPtr.Zero)
			{
				AlgoTestNativeMethods.destroy_replay_driver(_driver);
				_driver = IntPtr.Zero;
			}
			GC.SuppressFinalize(this);
		}
	}
}

namespace briribex.history
{
	public class NativeReplayDriver : NativeReplayDriverBase
	{
		public NativeReplayDriver(IOrderSink native_sink, bool threaded)
			: base(native_sink, threaded)
		{
		}
		public override void run(string secdesc, SecurityType sectype = SecurityType.Unset, DateTime? min_date = null, DateTime? max_date = null)
		{
			// A null description becomes empty and missing dates become DateTime.MinValue before
			// conversion to LLDateTime, so the native call always receives values.
			if(secdesc == null)
				secdesc = "";
			LLDateTime mind = min_date??DateTime.MinValue;
			LLDateTime maxd = max_date??DateTime.MinValue;
			AlgoTestNativeMethods.run(_driver, replay_path, secdesc, sectype, mind.value, maxd.value);
		}

		public void push_security(Security sec)
		{
			// Each push serializes the message to protobuf bytes and passes them to the engine
			// with their length.
			byte[] sec_arr = ((IMessage)sec).ToByteArray();
			AlgoTestNativeMethods.push_security(_driver, sec_arr, sec_arr.Length);
		}

		public string get_security_from_replay_json(string security_desc_regex)
		{
			return AlgoTestNativeMethods.get_security_from_replay_json(_driver, security_desc_regex);
		}
		public void push_book(uint security_id, BookMessage book)
		{
			byte[] book_arr = ((IMessage)book).ToByteArray();
			AlgoTestNativeMethods.push_book(_driver, security_id, book_arr, book_arr.Length);
		}
		public void push_ticker(uint security_id, TradeMessage trade)
		{
			byte[] trade_arr = ((IMessage)trade).ToByteArray();
			AlgoTestNativeMethods.push_ticker(_driver, security_id, trade_arr, trade_arr.Length);
		}
		public void push_mbo(uint security_id, MBOOrderUpdate mbo)
		{
			byte[] mbo_arr = ((IMessage)mbo).ToByteArray();
			AlgoTestNativeMethods.push_mbo(_driver, security_id, mbo_arr, mbo_arr.Length);
		}
	}
}
