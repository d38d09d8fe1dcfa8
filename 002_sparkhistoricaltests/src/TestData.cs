using System;
using System.IO;
using briribex.api;
using briribex.co2;
using Google.Protobuf;
using NUnit.Framework;
using pelvario.config;

namespace spark_historical_tests
{
    /// <summary>
    /// The recordings the tests open, written with the co2 messages into a fresh data path that the
    /// configuration ([briribex.config.System] data_path) then points at: a short CME session of the ES
    /// futures ESU0 and ESZ0 and the ZN calendar spread ZNH9-ZNM9 (a snapshot, then book updates and
    /// trades), in the coconut format: [int32 n][CoconutReplayHeader] then [int32 n][MDReply] per record.
    /// </summary>
    [SetUpFixture]
    public class TestData
    {
        static readonly string[] files = { "futures.coconut", "esu0_20200726T133000-20200727T131500.co2", "esxx_20200901T133000-20200902T131500.co2" };
        static readonly DateTime start = new DateTime(2020, 7, 27, 13, 30, 0, DateTimeKind.Utc);

        string dir;

        [OneTimeSetUp]
        public void write_recordings()
        {
            dir = Path.Combine(Path.GetTempPath(), "spark_historical_tests_" + Guid.NewGuid().ToString("N")) + "/";
            Directory.CreateDirectory(dir);
            foreach (var f in files)
                using (var s = File.Create(dir + f))
                    write_recording(s);
            Configuration.initialize_for_test($"[briribex.config.System]\ndata_path 8 = \"{dir}\"\n");
        }

        static void write_recording(Stream s)
        {
            var esu0 = future(1, "ESU0", 9);
            var esz0 = future(2, "ESZ0", 12);
            var zn = new Security { Id = 3, Symbol = "ZN", Exchange = Venue.Glbx, Spread = new SpreadContract(), Glbx = new GLBXExchangeData { SecurityDesc = "ZNH9-ZNM9" } };
            write(s, new CoconutReplayHeader { Magic = "coconut", Version = 1, Host = "spark_historical_tests" });
            write(s, new MDReply
            {
                Channels =
                {
                    channel("ES", SecurityType.Future, 0, true, update(esu0, 1, 320000, 320025, 10), update(esz0, 2, 319000, 319025, 7)),
                    channel("ZN", SecurityType.Spread, 0, true, update(zn, 3, 15, 16, 40))
                }
            });
            for (int i = 1; i <= 20; i++)
                write(s, new MDReply
                {
                    Channels =
                    {
                        channel("ES", SecurityType.Future, i, false, update(null, 1, 320000 + 25 * (i % 4), 320025 + 25 * (i % 4), 10 + i), trade(2, 319025, i)),
                        channel("ZN", SecurityType.Spread, i, false, update(null, 3, 15 - i % 2, 16 - i % 2, 40 + i))
                    }
                });
        }

        static Security future(uint id, string desc, uint month)
            => new Security { Id = id, Symbol = "ES", Exchange = Venue.Glbx, Future = new FutureContract { ExpirationYear = 2020, ExpirationMonth = month }, Glbx = new GLBXExchangeData { SecurityDesc = desc } };

        /// <summary>A book of two levels a side, one tick apart (prices as mantissa, exponent -2).</summary>
        static ChannelUpdate update(Security sec, uint key, long bid, long ask, long size)
        {
            var u = new ChannelUpdate { Key = key, Security = sec, Direct = new BookMessage() };
            for (int l = 0; l < 2; l++)
            {
                u.Direct.Bids.Add(new PriceSizeMessage { Mantissa = bid - 25 * l, Exponent = -2, Size = size + l });
                u.Direct.Asks.Add(new PriceSizeMessage { Mantissa = ask + 25 * l, Exponent = -2, Size = size + l });
            }
            return u;
        }

        static ChannelUpdate trade(uint key, long price, long size)
            => new ChannelUpdate { Key = key, TradesSummary = new TradesSummary { TradeSummaries = { new TradeSummary { Price = price, Exponent = -2, Size = size, AggressorSide = AggressorSide.Buy } } } };

        /// <summary>Record i of a channel is i * 100 ms after the start.</summary>
        static ChannelReply channel(string symbol, SecurityType type, int i, bool snapshot, params ChannelUpdate[] updates)
        {
            var ns = (ulong)(start.AddMilliseconds(100 * i) - DateTime.UnixEpoch).Ticks * 100;
            var c = new ChannelReply { Channel = new SecurityChannel { Time = ns, TransactTime = ns, Type = type, Symbol = symbol } };
            if (snapshot) c.Snapshot = new ChannelSnapshot { Snapshots = { updates } };
            else c.Updates.Add(updates);
            return c;
        }

        [OneTimeTearDown]
        public void remove_recordings() => Directory.Delete(dir, true);

        static void write(Stream s, IMessage m)
        {
            var b = m.ToByteArray();
            s.Write(BitConverter.GetBytes(b.Length), 0, 4);
            s.Write(b, 0, b.Length);
        }
    }
}
