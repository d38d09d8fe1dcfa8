/*
 * Answers historical market-data queries by streaming stored records through a DataStreamer.
 * get_md_stream returns raw incremental refreshes, get_trading_slices and get_slices cut matching
 * trades into DT-long slices with price, size and return moments, and get_trading_distribution
 * folds those slices onto one day's grid of DT buckets. Slice lists and distributions are memoised
 * in concurrent dictionaries keyed by the query after "SIM:" is stripped and Begin and End are cut
 * to the date, so a repeated query returns the stored object. Prices are scaled by a per-symbol
 * display factor before any statistic is taken.
 */
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Google.Protobuf.WellKnownTypes;
using briribex.analytics;


namespace briribex.history
{
	class HistoricalDataServiceServer : HistoricalDataServiceBase
	{

		readonly DataStreamer                                      _stream = new DataStreamer();
		/// <summary>
		/// Entries are added after each computed distribution and never removed here.
		/// </summary>
		readonly ConcurrentDictionary<TradingDistributionQuery, TradingDistribution> _cache  = new ConcurrentDictionary<TradingDistributionQuery, 
			                                                                            TradingDistribution>();
		/// <summary>
		/// A hit hands back the same list instance that was stored.
		/// </summary>
		readonly ConcurrentDictionary<SlicesQuery, List<Slice>> _slice_cache = new ConcurrentDictionary<SlicesQuery, List<Slice>>();
		/// <summary>
		/// Symbols missing from it use a factor of 1; it is written only in the constructor.
		/// </summary>
		readonly Dictionary<string, double>                        _display_factor = new Dictionary<string, double>();


		public HistoricalDataServiceServer (briribex.api.core.ServiceContext context)
			: base(context, "")
		{
			// ES trade prices are multiplied by 0.01, so a raw price of 450025 is reported as
			// 4500.25.
			_display_factor["ES"] = 0.01;
		}


		public override async Task<MDStream> get_md_stream(MDQuery request)
		{
			if (request.Exchange != api.Venue.Glbx)
			{
				throw new NotSupportedException("HistoricalDataService only supports glbx right now");
			}

			MDStream str = new MDStream();

			// Every MarketDataIncrementalRefresh record is appended in stream order with no time
			// or symbol filter, and the whole result is built in memory before returning.
			await _stream.process_md_stream<MarketDataIncrementalRefresh>(
				request, (dt, sym, sectype, mbo, _) => str.Md.Add(mbo));

			return str;
		}


		public override async Task<TradingDistribution> get_trading_distribution(TradingDistributionQuery request)
		{
			// Stripping the prefix makes simulated and real descriptors read the same data and
			// share cache entries.
			request.SecurityDesc = request.SecurityDesc.Replace("SIM:", "");

			// Built before the truncation below, but get_slices cuts its own Begin and End to the
			// date as well.
			SlicesQuery slice_req = new SlicesQuery
			                        {
				                        Exchange     = request.Exchange,
			                        	Symbol       = request.Symbol,
			                        	SecurityType = request.SecurityType,
			                        	SecurityDesc = request.SecurityDesc,
										Begin        = request.Begin,
										End          = request.End,
										DT           = request.DT
			                        };

			// compute in UTC (if possible)
			request.Begin = request.Begin.ToDateTime().Date.ToTimestamp();
			request.End   = request.End.ToDateTime().Date.ToTimestamp();

			TradingDistribution ret;
			// The lookup follows the truncation, so queries that differ only by time of day on the
			// same dates hit one entry.
			if (_cache.TryGetValue(request, out ret))
			{
				return ret;
			}

			Slices slices = await get_trading_slices(slice_req);

			// Counts distinct calendar dates of slice ends, so slices ending on three different
			// days give 3.
			int num_days = slices.SliceVec.Select(x => x.End.ToDateTime().Date).Distinct().Count();

			Timestamp end = request.Begin.Clone();
			SortedList<Timestamp, Tuple<SliceDistribution, Moments, Moments, Moments>> smap =
				new SortedList<Timestamp, Tuple<SliceDistribution, Moments, Moments, Moments>>(HistoricalExtensions.timestamp_comparer);
			// One empty bucket per DT step from midnight of the Begin date to the next midnight;
			// with DT of 300 s that is 288 buckets starting 00:00, 00:05 and so on to 23:55.
			while (end.less(request.Begin.ToDateTime().Date.AddDays(1).ToTimestamp()))
			{
				Timestamp next_end = end.add_seconds(request.DT.Seconds);
				smap.Add(end, Tuple.Create(new SliceDistribution {Begin = end, End = next_end}, new Moments(), new Moments(), new Moments()));
				end = next_end;
			}

			TradingDistribution td = new TradingDistribution();

			Moments pricem  = new Moments();
			Moments sizem   = new Moments();
			Moments returnm = new Moments();

			// Number of DT slices in a day, used to scale per-slice volume and return figures to
			// daily ones; DT of 300 s gives 86400 / 300 = 288.
			double factor = 24 * 60 * 60 / request.DT.ToTimeSpan().TotalSeconds;

			// Each slice feeds the whole-period moments and the bucket with the same time of day,
			// so every day's 09:30 slice lands in the single 09:30 bucket.
			foreach (var slice in slices.SliceVec)
			{
				pricem.add(slice.PriceMean);
				sizem.add(slice.TotalVolume);
				returnm.add_return(slice.PriceMean);

				DateTime date = request.Begin.ToDateTime().Date + slice.Begin.ToDateTime().TimeOfDay;
				Tuple<SliceDistribution, Moments, Moments , Moments> sd;
				// A slice whose start time of day is off the bucket grid fails the whole request,
				// and nothing is cached.
				if (!smap.TryGetValue(date.ToTimestamp(), out sd))
				{
					throw new ArgumentException("Can't find slice " + slice.Begin);
				}
				sd.Item2.add(slice.PriceMean);
				sd.Item3.add(slice.TotalVolume);
				sd.Item4.add_return(slice.PriceMean);
			}

			td.NormalizedDays    = TimeSpan.FromSeconds(24 * 60 * 60).TotalDays;
			td.NumDays           = num_days;
			td.PriceMean         = pricem.mean();
			td.PriceVariance     = pricem.variance();
			td.PriceSkewness     = pricem.skewness();
			td.SliceDt           = request.DT;
			td.VolumeMean        = sizem.mean() * factor;
			td.VolumeVariance    = sizem.variance() * factor;
			td.VolumeSkewness    = 0;
			// Unlike the volume mean and variance, the total is not scaled by factor.
			td.VolumeTotal       = sizem.total();
			td.ReturnMean        = returnm.mean() * factor;
			td.ReturnVariance    = returnm.variance() * factor;
			td.ReturnSkewness    = returnm.skewness() * factor;

			// Buckets that received no slices are still emitted, with statistics from their empty
			// Moments.
			foreach (var kv in smap)
			{
				kv.Value.Item1.PriceMean     = kv.Value.Item2.mean();
				kv.Value.Item1.PriceVariance = kv.Value.Item2.variance();
				kv.Value.Item1.VolumeMean    = kv.Value.Item3.mean();
				kv.Value.Item1.VolumeVariance= kv.Value.Item3.variance();
				kv.Value.Item1.VolumeTotal   = kv.Value.Item3.total();
				kv.Value.Item1.ReturnMean    = kv.Value.Item4.mean();
				kv.Value.Item1.ReturnVariance= kv.Value.Item4.variance();
			}
			// SortedList order puts the buckets into Xslices by time of day.
			td.Xslices.AddRange(smap.Values.Select(x => x.Item1));

			_cache[request] = td;

			return td;
		}


		public override async Task<Slices> get_trading_slices (SlicesQuery request)
		{
			request.SecurityDesc = request.SecurityDesc.Replace("SIM:", "");

			Slices ret = new Slices {DT = request.DT};

			ret.SliceVec.AddRange(await get_slices(request));

			return ret;
		}


		/// <summary>
		/// Streams tick HistoryRow records for the symbol and dates, keeps trades matching the
		/// descriptor, and groups them into DT slices; statistics are filled in only after the
		/// stream ends.
		/// </summary>
		async Task<List<Slice>> get_slices(SlicesQuery request)
		{
			// compute in UTC (if possible)
			request.Begin = request.Begin.ToDateTime().Date.ToTimestamp();
			request.End   = request.End.ToDateTime().Date.ToTimestamp();

			MDQuery req = new MDQuery
			              {
				              Exchange     = request.Exchange,
			              	  Symbol       = request.Symbol,
				              SecurityType = request.SecurityType,
				              Begin        = request.Begin,
				              End          = request.End,
				              QueryType    = MDQuery.Types.MDQueryType.Tick
			              };

			double factor;
			if (!_display_factor.TryGetValue(request.Symbol, out factor))
			{
				factor = 1;
			}

			List<Slice> slices;
			if (_slice_cache.TryGetValue(request, out slices))
			{
				return slices;
			}

			List<Tuple<Slice, Moments, Moments, Moments>> tslices = new List<Tuple<Slice, Moments, Moments, Moments>>();

			// These are captured by the callback and replaced together when a slice closes, so
			// each stored tuple holds the moments of its own slice.
			Slice curr = null;
			int idx = 0;
			uint sliceidx = 0;

			Moments pricem = new Moments();
			Moments sizem = new Moments();
			Moments returnm = new Moments();

			await _stream.process_md_stream<HistoryRow>(
				req, (dt, sym, sectype, data, _) =>
				     {
					     // Keeps trades from Begin through End inclusive, End being midnight of
					     // the end date, and compares descriptors case-insensitively.
					     if (data.TransactTime.greater_or_equal(req.Begin) &&
					         data.TransactTime.less_or_equal(req.End) &&
					         data.security_desc().ToUpper() == request.SecurityDesc.ToUpper())
					     {
						     // A new slice starts only when a trade is more than DT past the
						     // current slice's Begin. The first slice starts on the DT grid from
						     // Begin, and each later one on the grid from the previous slice's End.
						     if ((data.TransactTime - (curr?.Begin ?? new Timestamp())).greater(request.DT))
						     {
							     if (curr != null)
							     {
								    // End is set only when the slice is closed. The slice still
								    // open when the stream ends is closed after the stream.
								    curr.End = curr.Begin.add_seconds(request.DT.Seconds);

							     	tslices.Add(Tuple.Create(curr, pricem, sizem, returnm));
							     }

							     // The next slice starts at the previous End, advanced by whole
							     // DT steps until its range contains the trade.
							     curr = new Slice { Begin = curr?.End?.Clone() ?? request.Begin.Clone() };
							     // Example with DT 60 s, previous End 10:01:00 and a trade at
							     // 10:03:30: Begin moves to 10:02:00, then 10:03:00, where the gap
							     // of 30 s stops the loop. The Seconds check keeps a DT with no
							     // whole seconds from looping forever.
							     while (request.DT.Seconds > 0 && (data.TransactTime - curr.Begin).greater(request.DT))
							     {
								     curr.Begin = curr.Begin.add_seconds(request.DT.Seconds);
							     }

							     pricem = new Moments();
							     sizem = new Moments();
							     returnm = new Moments();

							     sliceidx = 0;
						     }

						     if (data.Trade.AggressorSide == co2.AggressorSide.Buy)
						     {
							     // Running volume-weighted average: an average of 100 over 2 lots
							     // plus a buy of 1 at 103 gives (200 + 103) / 3 = 101. Trades with
							     // neither aggressor side skip this but still reach the moments
							     // below.
							     curr.AvgBuyPrice = (curr.AvgBuyPrice * curr.BuyVolume + data.Trade.price * factor * data.Trade.Size);
							     curr.BuyVolume  += data.Trade.Size;
							     curr.AvgBuyPrice /= curr.BuyVolume;
						     }
						     else if (data.Trade.AggressorSide == co2.AggressorSide.Sell)
						     {
							     curr.AvgSellPrice = (curr.AvgSellPrice * curr.SellVolume + data.Trade.price * factor * data.Trade.Size);
							     curr.SellVolume += data.Trade.Size;
							     curr.AvgSellPrice /= curr.SellVolume;
						     }

						     pricem.add(data.Trade.price * factor);
						     sizem.add(data.Trade.Size);
						     returnm.add_return(data.Trade.price * factor);

						     sliceidx++;
						     idx++;
					     }
				     });

			// The slice still open when the stream ends is closed here; with no matching trades no
			// slice exists and an empty list is cached.
			if (curr != null)
			{
				curr.End = curr.Begin.add_seconds(request.DT.Seconds);
				tslices.Add(Tuple.Create(curr, pricem, sizem, returnm));
			}

			foreach (var t in tslices)
			{
				t.Item1.Nsamples = (uint) t.Item2.num_samples;
				t.Item1.PriceMean = t.Item2.mean();
				t.Item1.PriceVariance = t.Item2.variance();
				t.Item1.TotalVolume = (uint) t.Item3.total();
				t.Item1.SizeMean = t.Item3.mean();
				t.Item1.SizeVariance = t.Item3.variance();
				t.Item1.ReturnMean = t.Item4.mean();
				t.Item1.ReturnVariance = t.Item4.variance();
			}

			List<Slice> lslices = tslices.Select(x => x.Item1).ToList();
			_slice_cache[request] = lslices;

			return lslices;
		}
	}
}
