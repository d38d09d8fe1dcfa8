/*
 * Measures, for one security and one side of the book, how quickly the top price level improves
 * and how quickly orders pile onto it. analyze looks only at level-1 entries of the chosen side. A
 * better price than the last seen entry is a TURN, timed from the previous matching packet. An
 * equal price with more orders is a STACK, timed from the last turn. record_data keeps only
 * intervals with a zero seconds part and between 0 and 200000 ns. It feeds them to a distribution
 * estimator and a histogram and prints a summary every tenth sample.
 */
using System;
using System.Linq;

using Google.Protobuf.WellKnownTypes;
using MathNet.Numerics.Statistics;

using briribex.analytics;
using briribex.co2;
using briribex.history;
using briribex.api;

namespace briribex.history
{
	internal class QueueAnalyzer : IAnalyzer
	{
		private readonly DistributionEstimator _turndist = new DistributionEstimator();
		private readonly DistributionEstimator _stackdist = new DistributionEstimator();
		private readonly Histogram _turnhist = new Histogram();
		private readonly Histogram _stackhist = new Histogram();
		/// <summary>
		/// Upper limit in nanoseconds for an interval to be counted; it is also the top edge of the
		/// last histogram bucket.
		/// </summary>
		private const double _max_nanos = 200000.0;
		private  long _samples = 0;
		private long _stacksamples = 0;
		private readonly string _security_desc;
		private readonly MDEntryType _bid_or_ask;
		/// <summary>
		/// One-string constructor that BackTester's reflection path can call; it fixes the side to
		/// Bid.
		/// </summary>
		public QueueAnalyzer(string security_desc) : this(security_desc, MDEntryType.Bid)
		{
		}
		public QueueAnalyzer(string security_desc, MDEntryType bid_or_ask = MDEntryType.Bid)
		{
			_security_desc = security_desc;
			_bid_or_ask = bid_or_ask;
			Histogram[] hists = new Histogram[] { _turnhist, _stackhist };
			foreach(var hist in hists)
			{
				// Buckets are 1000 ns wide up to 10000, then 10000 wide up to 90000, with one wide
				// bucket up to 200000. Each upper bound is decremented to the next lower double so
				// adjacent buckets do not share an edge.
				hist.AddBucket(new Bucket(0, (1000.0).Decrement(), 0));
				hist.AddBucket(new Bucket(1000, (2000.0).Decrement(), 0));
				hist.AddBucket(new Bucket(2000, (3000.0).Decrement(), 0));
				hist.AddBucket(new Bucket(3000, (4000.0).Decrement(), 0));
				hist.AddBucket(new Bucket(4000, (5000.0).Decrement(), 0));
				hist.AddBucket(new Bucket(5000, (6000.0).Decrement(), 0));
				hist.AddBucket(new Bucket(6000, (7000.0).Decrement(), 0));
				hist.AddBucket(new Bucket(7000, (8000.0).Decrement(), 0));
				hist.AddBucket(new Bucket(8000, (9000.0).Decrement(), 0));
				hist.AddBucket(new Bucket(9000, (10000.0).Decrement(), 0));
				hist.AddBucket(new Bucket(10000, (20000.0).Decrement(), 0));
				hist.AddBucket(new Bucket(20000, (30000.0).Decrement(), 0));
				hist.AddBucket(new Bucket(30000, (40000.0).Decrement(), 0));
				hist.AddBucket(new Bucket(40000, (50000.0).Decrement(), 0));
				hist.AddBucket(new Bucket(50000, (60000.0).Decrement(), 0));
				hist.AddBucket(new Bucket(60000, (70000.0).Decrement(), 0));
				hist.AddBucket(new Bucket(70000, (80000.0).Decrement(), 0));
				hist.AddBucket(new Bucket(80000, (90000.0).Decrement(), 0));
				hist.AddBucket(new Bucket(90000, (200000.0).Decrement(), 0));
				_ = hist.LowerBound;
			}
		}
		private MarketDataIncrementalRefresh _lastpacket = new MarketDataIncrementalRefresh();
		private Timestamp _laststacktime = new Timestamp();
		private Timestamp _lastturntime = new Timestamp();
		private MDEntry _lastturn = new MDEntry();
		private MDEntry _lastentry = new MDEntry();
		public void pre_analyze(MarketDataIncrementalRefresh md, string debug_fix = null)
		{
		}
    

		public void analyze(MarketDataIncrementalRefresh md, string debug_fix = null)
		{
			// Price level 1 is the top of book; other symbols, sides and levels are ignored.
			foreach(var entry in md.MdEntries.Where(x => x.Symbol == _security_desc && x.MdEntryType == _bid_or_ask && x.MdPriceLevel == 1))
			{
				// && binds tighter than ||, so this reads as (bid and higher) or (offer and
				// lower). Example: a bid of 100.25 followed by 100.50 is a turn, and 100.50 again
				// with 5 orders after 3 is a stack.
				if(_bid_or_ask == MDEntryType.Bid && entry.MdEntryPx > _lastentry.MdEntryPx ||
					_bid_or_ask == MDEntryType.Offer && entry.MdEntryPx < _lastentry.MdEntryPx)
				{
					record_data(md, entry, ref _lastturntime, _lastpacket.timestamp(), ref _samples, _turndist, _turnhist, "TURN");
					_lastturn = entry;
				}
				else
				{
					if(entry.MdEntryPx.AlmostEqual(_lastentry.MdEntryPx) && entry.NumberOfOrders > _lastentry.NumberOfOrders)
					{
						// Stack intervals are measured from the latest turn, and _laststacktime
						// records when this stack happened.
						record_data(md, entry, ref _laststacktime, _lastturntime, ref _stacksamples, _stackdist, _stackhist, "STACK");
					}
				}
				// Updated for every matching entry, so each comparison is against the entry just
				// before, not against the last turn.
				_lastentry = entry;
				_lastpacket = md;
			}
		}

		private static void record_data(MarketDataIncrementalRefresh md, MDEntry entry, ref Timestamp last_time, Timestamp ref_time,
			ref long samples, DistributionEstimator dist, Histogram hist, string desc)
		{
			if(ref_time == null)
				return;
			last_time = md.timestamp();
			var ts = md.timestamp() - ref_time;
			// Example: 0 s and 45000 ns gives 45000, which passes the gate below and is recorded,
			// while 1 s and 500 ns fails the gate.
			double ts_ticks = ts.Seconds * 1e9 + ts.Nanos;
			if(ts.Seconds == 0 && ts.Nanos > 0 && ts.Nanos <= _max_nanos)
			{
				if(ts_ticks > 100000 || ts_ticks < 1000)
				{
					ts_ticks++;
				}
				dist.add(ts_ticks);
				hist.AddData(ts_ticks);
				// samples counts every recorded interval, and the summary prints on the 1st, 11th,
				// 21st and so on.
				if(samples++ % 10 == 0) 
				{
					Console.WriteLine($"{entry.Symbol} {entry.MdEntryType}  Trade date  {md.TradeDate.ToDateTime().ToShortDateString()}");
					Console.WriteLine($"{desc} Current Sample {ts_ticks}, Max filter {_max_nanos} {Environment.NewLine}" );
					Console.WriteLine($"{desc} Distribution " + dist.ToString());
					Console.WriteLine($"{desc} Histogram " + Environment.NewLine + hist.ToString());
					// Each share is the bucket count under the threshold divided by all data added
					// to the histogram.
					Console.WriteLine($"% < {10000.0} {Environment.NewLine + (sumif(10000.0, hist) / hist.DataCount).ToString("0.0%")}");
					Console.WriteLine($"% < {25000.0} {Environment.NewLine + (sumif(25000.0, hist) / hist.DataCount).ToString("0.0%")}");
					Console.WriteLine("----------------------------------------------------------------------------- " + Environment.NewLine);
				}
			}
		}

		/// <summary>
		/// Adds the counts of buckets whose whole range lies at or below sumthresh. With the
		/// buckets above, 10000 takes the first ten buckets and 25000 takes eleven, since the
		/// 20000–30000 bucket ends above 25000.
		/// </summary>
		private static double sumif(double sumthresh, Histogram hist)
		{
			double sum = 0.0;
			for(int i = 0; i < hist.BucketCount; i++)
			{
				if(hist[i].UpperBound <= sumthresh)
				{
					sum += hist[i].Count;
				}
			}
			return sum;
		}
	}
}
