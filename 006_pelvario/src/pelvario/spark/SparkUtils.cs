/*
 * Static helpers shared by the spark code. They round-trip protobuf-net objects through
 * length-prefixed byte arrays and use that for copying and comparing. They add null-tolerant
 * extensions for securities, timestamps and positions, and look up security market data by key,
 * either from the securities map on the bus or by polling a map getter. Observable combinators
 * join security streams with that map. The only mutable shared state is the UI brush cache.
 */
using Google.Protobuf.WellKnownTypes;
using ProtoBuf;
using System;
using System.Collections.Concurrent;
using System.IO;
using System.Collections.Generic;
using System.Reactive.Linq;
using System.Threading.Tasks;
using System.Windows.Media;
using pelvario.ui;
using briribex;
using briribex.shell;
using briribex.shell.pnl;
using briribex.api;
using briribex.api.core;
using briribex.api.position;

namespace pelvario.spark
{
    static class SparkUtils
    {
        /// <summary>
        /// Used with ten tries by the map-polling lookup, giving about one second of polling.
        /// </summary>
        public static readonly TimeSpan DefaultPollInterval = TimeSpan.FromSeconds(0.1);
        /// <summary>
        /// Timeout for the bus lookup overload that takes no timeout.
        /// </summary>
        public static readonly TimeSpan DefaultTimeOut = TimeSpan.FromSeconds(3);

        /// <summary>
        /// Expects bytes that start with the 4-byte length prefix written by serialize_proto, so
        /// plain unprefixed protobuf bytes will not read correctly here.
        /// </summary>
        public static T deserialize_proto<T>(byte[] proto_bytes)
        {
            MemoryStream ms = new MemoryStream(proto_bytes);
            return Serializer.DeserializeWithLengthPrefix<T>(ms, PrefixStyle.Fixed32);
        }

        /// <summary>
        /// The output includes the 4-byte length prefix, so it round-trips with deserialize_proto.
        /// </summary>
        public static byte[] serialize_proto<T>(T t)
        {
            MemoryStream ms = new MemoryStream();
            Serializer.SerializeWithLengthPrefix(ms, t, PrefixStyle.Fixed32);
            ms.Position = 0;
            return ms.ToArray();
        }

        /// <summary>
        /// Compares the serialized encodings, prefix included. Lengths are checked first, so 7
        /// bytes against 9 returns false without looping; otherwise the first differing byte
        /// returns false.
        /// </summary>
        public static bool are_protos_equal<T>(T t1, T t2)
        {
            byte[] b1 = serialize_proto(t1);
            byte[] b2 = serialize_proto(t2);
            if (b1.Length == b2.Length)
            {
                for (int i = 0; i < b1.Length; i++)
                {
                    if (!b1[i].Equals(b2[i]))
                        return false;
                }
                return true;
            }
            return false;
        }

        /// <summary>
        /// Makes a copy by writing the object to a stream and reading it back.
        /// </summary>
        public static T clone_proto<T>(T t)
        {
            MemoryStream ms = new MemoryStream();
            Serializer.SerializeWithLengthPrefix(ms, t, PrefixStyle.Fixed32);
            // Rewinds after writing; reading from the end of the stream would find no message.
            ms.Position = 0;
            return Serializer.DeserializeWithLengthPrefix<T>(ms, PrefixStyle.Fixed32);
        }

        public static string display_name(this SecurityImmutable? security)
        {
            if (security == null)
                return "unknown security";
            return security.ToString();
        }

        public static DateTime to_utc_time(this Timestamp timestamp)
        {
            return timestamp.ToDateTimeOffset().UtcDateTime;
        }

        public static DateTime to_local_time(this Timestamp timestamp)
        {
            return timestamp.ToDateTimeOffset().LocalDateTime;
        }

        /// <summary>
        /// NaN, which the raw_day_* helpers return when there is no raw day, prints as "-". Other
        /// values round to a whole number, so 12.6 gives "13".
        /// </summary>
        public static string fmt_position(double value)
        {
            return double.IsNaN(value) ? "-" : value.ToString("0"); ;
        }

        public static SecurityImmutable? security(this SecurityMD? security_md)
        {
            if (security_md == null)
                return null;
            return security_md.Value.security;
        }

        /// <summary>
        /// A null security yields the default Venue rather than throwing.
        /// </summary>
        public static Venue exchange_or_default(this SecurityImmutable? security)
        {
            if (security == null)
                return default(Venue);
            return security.GetValueOrDefault().Exchange;
        }

        public static string symbol_or_default(this SecurityImmutable? security)
        {
            return security?.Symbol ?? "unknown";
        }

        /// <summary>
        /// Waits for the first securities map on the bus that contains the key. There is no
        /// timeout, so the task stays pending until such a map arrives.
        /// </summary>
        public static async Task<SecurityImmutable> get_security_async(IBus bus, uint security_key)
        {
            return await
                bus.subscribe<IReadOnlyDictionary<uint, SecurityMD>>(SparkTags.SecuritiesTag)
                .Where(map => map.ContainsKey(security_key))
                .Select(map => map[security_key].security)
                .FirstAsync();
        }

        public static async Task<(SecurityMD, bool)> get_security_md_async(IBus bus, uint security_key)
        {
            return await get_security_md_async(bus, security_key, DefaultTimeOut);
        }

        /// <summary>
        /// The key test, the projection and the timeout are passed to FirstAsyncTask, which also
        /// supplies the bool in the result.
        /// </summary>
        public static async Task<(SecurityMD, bool)> get_security_md_async(IBus bus, uint security_key, TimeSpan timeout)
        {
            return await bus.subscribe<IReadOnlyDictionary<uint, SecurityMD>>(SparkTags.SecuritiesTag)
                .FirstAsyncTask(m => m.ContainsKey(security_key), m => m[security_key], timeout);
        }

        public static async Task<(SecurityMD, bool)> get_security_md_async(Func<IReadOnlyDictionary<uint, SecurityMD>> get_map, uint security_key)
        {
            return await get_security_md_async(get_map, security_key, DefaultPollInterval, 10);
        }

        /// <summary>
        /// Polls get_map until it returns a non-null map holding the key. The try counter is
        /// advanced only after a failed lookup. With ten tries that means at most 11 reads and 10
        /// delays.
        /// </summary>
        public static async Task<(SecurityMD, bool)> get_security_md_async(Func<IReadOnlyDictionary<uint, SecurityMD>> get_map, uint security_key, TimeSpan poll_interval, int max_tries)
        {
            // Stays default when every map read is null; otherwise TryGetValue overwrites it on
            // each attempt.
            SecurityMD smd = new SecurityMD();
            IReadOnlyDictionary<uint, SecurityMD> map = get_map();
            int n_tries = 0;
            while (!(map != null && map.TryGetValue(security_key, out smd)) && n_tries++ < max_tries)
            {
                await Task.Delay(poll_interval);
                map = get_map();
            }
            // The flag is set by comparing the found record's security Id with the requested key.
            return (smd, smd.security.Id == security_key);
        }

        /// <summary>
        /// Net positions are long minus short. For example, SOD 100 long and 30 short gives 70, day
        /// 20 long and 50 short gives -30, and total_pos is then 40.
        /// </summary>
        public static double sod_pos(this PositionUnitImmutable position_unit)
        {
            return position_unit.SodLongPos - position_unit.SodShortPos;
        }

        public static double day_pos(this PositionUnitImmutable position_unit)
        {
            return position_unit.DayLongPos - position_unit.DayShortPos;
        }

        public static double total_pos(this PositionUnitImmutable position_unit)
        {
            return position_unit.sod_pos() + position_unit.day_pos();
        }

        /// <summary>
        /// The raw-day helpers return NaN when RawDay is absent, which fmt_position shows as "-".
        /// </summary>
        public static double raw_day_long_pos(this PositionUnitImmutable position_unit)
        {
            return position_unit.HasRawDay ? position_unit.RawDay.LongPos : double.NaN;
        }

        public static double raw_day_short_pos(this PositionUnitImmutable position_unit)
        {
            return position_unit.HasRawDay ? position_unit.RawDay.ShortPos : double.NaN;
        }

        public static double raw_day_pos(this PositionUnitImmutable position_unit)
        {
            return position_unit.HasRawDay ? position_unit.RawDay.LongPos - position_unit.RawDay.ShortPos : double.NaN;
        }

        /// <summary>
        /// Copies the RawDay long and short sizes and average prices, or returns
        /// PositionPriceSize.empty when RawDay is absent.
        /// </summary>
        public static PositionPriceSize raw_day_pps(this PositionUnitImmutable position_unit)
        {
            if (position_unit.HasRawDay)
            {
                var pps = position_unit.RawDay;
                return new PositionPriceSize(pps.LongPos, pps.LongAvgPrice, pps.ShortPos, pps.ShortAvgPrice);
            }
            return PositionPriceSize.empty;
        }

        /// <summary>
        /// get_msg runs only when the test fails, so a passing check costs no message building.
        /// </summary>
        public static void lazy_assert(bool test, Func<string> get_msg)
        {
            if (!test)
                Log.assert(false, get_msg());
        }

        public static void lazy_warn(bool test, Func<string> get_msg)
        {
            if (!test)
                Log.Gen.Warn(get_msg());
        }

        /// <summary>
        /// CombineLatest emits only after both the map and the security stream have produced a
        /// value, then again on each change to either. The result is null when the security is null
        /// or missing from the map.
        /// </summary>
        public static IObservable<SecurityMD?> to_security_md(this IObservable<SecurityImmutable?> security_source, IBus bus)
        {
            return bus.subscribe<IReadOnlyDictionary<uint, SecurityMD>>(SparkTags.SecuritiesTag).CombineLatest(
                security_source,
                (data, sec) => sec != null && data.TryGetValue(sec.Value.Id, out var smd) ? smd : (SecurityMD?)null);
        }

        /// <summary>
        /// A key missing from the map yields the default SecurityMD's security rather than an error
        /// or null.
        /// </summary>
        public static IObservable<SecurityImmutable> to_security(IObservable<uint> security_key, IBus bus)
        {
            return security_key.CombineLatest(
                bus.subscribe<IReadOnlyDictionary<uint, SecurityMD>>(SparkTags.SecuritiesTag),
                (sk, map) => { SecurityMD smd = map.GetValueOrDefault(sk); return smd.security; });
        }

        public static class UI
        {
            /// <summary>
            /// One brush per color value, shared by every caller; GetOrAdd allows concurrent
            /// access.
            /// </summary>
            static readonly ConcurrentDictionary<uint, Brush> _brushes_cache 
                = new ConcurrentDictionary<uint, Brush>();

            public static readonly TimeSpan ErrorFlashDuration = TimeSpan.FromSeconds(3);
            public static readonly TimeSpan MessageFlashDuration = TimeSpan.FromSeconds(2);

            public static Brush get_brush(uint color)
            {
                // Frozen brushes cannot be modified, and WPF lets them be used from any thread.
                return _brushes_cache.GetOrAdd(color, _ => { var b = new SolidColorBrush(color.rgb_color()); b.Freeze(); return b; });
            }
        }

        /// <summary>
        /// The state indexer decides what happens on a missing key; try_get is the form that
        /// reports absence.
        /// </summary>
        public static T get<T, TKey>(this TableUpdate<T, TKey> table, TKey key) 
            where TKey: IEquatable<TKey>
        {
            return table.state[key];
        }

        public static bool try_get<T, TKey> (this TableUpdate<T, TKey> table, TKey key, out T result)
            where TKey : IEquatable<TKey>
        {
            return table.state.TryGetValue(key, out result);
        }
    }
}
