/*
 * Helpers for replaying and analysing historical market and order data. Query filters records to a
 * UTC time window and merges several timestamped feeds into one ordered pass through a callback.
 * It also reads and writes length-delimited protobuf files, runs an algo against a replay runner,
 * and turns the orders and fills it emits into per-security and total PnL rows. synthetic_top and
 * create_synthetic_top build a combined top of book from several legs on top of that merge.
 * TimestampSerializer and SerializationProvider store protobuf Timestamps in MongoDB, and Utils
 * keeps a fixed ten-level book up to date from incremental market data entries.
 */
using briribex.co2;
using static briribex.Log;
using briribex.utils;
using briribex.api;
using System;
using System.Collections;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Linq;
using Google.Protobuf.WellKnownTypes;
using System.Linq.Dynamic.Core;
using System.Threading;
using System.Threading.Tasks;
using pelvario;
using pelvario.co2;
using System.Reactive.Concurrency;
using System.Reactive.Linq;
using briribex.api.orderman;
using System.Linq.Expressions;
using Google.Protobuf;
using System.IO;
using System.Reactive;
using MongoDB.Bson.IO;

namespace briribex.history
{
    public static class Query
    {
        /// <summary>
        /// Builds a lazy Where filter that keeps records whose selector time lies in [begin, end],
        /// inclusive at both ends. The selector is embedded as a constant and invoked inside the
        /// expression tree, so over an in-memory EnumerableQuery it is compiled and run per element
        /// when the result is enumerated.
        /// </summary>
        public static IQueryable<H> timeseries<H>(IEnumerable<H> data, DateTime begin, DateTime end, Func<H, DateTime> selector)
        {
            var queryableData = data.AsQueryable();
            // SpecifyKind only relabels the Kind as UTC and does not shift the clock value, so
            // local times passed in are compared as if they were already UTC.
            begin = DateTime.SpecifyKind(begin, DateTimeKind.Utc);
            end = DateTime.SpecifyKind(end, DateTimeKind.Utc);
            var parameter = Expression.Parameter(typeof(H), "h");
           
            var query = queryableData
                                      .Where(                                          
                                          Expression.Lambda<Func<H, bool>>(
                                              Expression.AndAlso(
                                                Expression.GreaterThanOrEqual(Expression.Invoke(Expression.Constant(selector), parameter), Expression.Constant(begin)),
                                                Expression.LessThanOrEqual(Expression.Invoke(Expression.Constant(selector), parameter), Expression.Constant(end))
                                              ),
                                              parameter
                                          )                                          
                                      );
            return query;
        }

        /// <summary>
        /// Far-future sentinel timestamp given to a feed's last record once that feed is exhausted,
        /// so the min search never picks that feed again.
        /// </summary>
        static Google.Protobuf.WellKnownTypes.Timestamp _max = Google.Protobuf.WellKnownTypes.Timestamp.FromDateTime(new DateTime(3000, 5, 18, 0, 0, 0, DateTimeKind.Utc));

        /// <summary>
        /// Lazily merges several feeds in SendingTime order, keeping in valcache the latest record
        /// taken from each feed and calling function with that snapshot and the index of the feed
        /// that just advanced. Example with A at 1,3,5 and B at 2,4: taking A1 leaves B's slot
        /// empty, so there is no call; B2 gives a call with index 1; A3 gives a call with index 0.
        /// B4 and then A5 exhaust their feeds, so neither triggers a call, and the loop stops once
        /// both are at the sentinel.
        /// </summary>
        public static IEnumerable<U> stream_data<T, U>(IEnumerable<T>[] datastream, 
            Func<T[], int, IEnumerable<U>> function, Func<IEnumerable<U>> end_of_stream = null)
            where T : class, IHasTimestamp where U : class
        {
            
            // Collects the final record of each feed as it runs out.
            List<T> lasts = new List<T>();
            // Holds the next unconsumed record of each feed; it is the lookahead the min search
            // runs over.
            T[] readcache = new T[datastream.Length];
            IEnumerator<T>[] en = new IEnumerator<T>[datastream.Length];

            for (int j = 0; j < datastream.Length; ++j)
            {
                en[j] = datastream[j].GetEnumerator();
                // Primes each enumerator with its first record. An empty feed leaves a null in
                // readcache, and the merge loop is then skipped since no callback could be made.
                readcache[j] = en[j].MoveNext() ? en[j].Current : null;
            }

            // Holds the most recently consumed record of each feed; slots stay null until their
            // feed has produced a record.
            T[] valcache = new T[datastream.Length];

            var comparer = Comparer<T>.Create((x,y) => HistoricalExtensions.compare(x.SendingTime, y.SendingTime));

            while (readcache.All(x => x != null))
            {
                // IndexOfMin with the SendingTime comparer picks which feed to consume next.
                int min_ind = readcache.IndexOfMin(comparer);
                valcache[min_ind] = readcache[min_ind];

                // When the enumerator advances, the new record becomes the lookahead and the
                // just-consumed record stays in valcache for the callback below.
                if (en[min_ind].MoveNext()) readcache[min_ind] = en[min_ind].Current;
                else
                {
                    lasts.Add(readcache[min_ind]);

                    // Instead of removing the exhausted feed, its last record is pushed to the
                    // sentinel time. That record is the same object now held in valcache. The
                    // callback is not made for this step.
                    readcache[min_ind].SendingTime = _max;

                    if (readcache.All(x => x.SendingTime == _max)) break;
                    continue;
                }

                // No callback is made until every feed has delivered at least one record, so the
                // function can rely on a full snapshot.
                if (valcache.Any(x => x == null)) continue;

                IEnumerable<U> results = null;

                try
                {
                    // AlgoNotReadyException from the callback skips this step and the merge goes
                    // on. EndOfStreamException stops the merge, but the end_of_stream results
                    // below are still yielded.
                    results = function(valcache, min_ind);
                }
                catch (AlgoNotReadyException)
                {
                    continue;
                }
                catch (EndOfStreamException)
                {
                    break;
                }

                foreach (var x in results)
                {
                    yield return x;
                }
            }

            if (end_of_stream != null)
            {
                foreach (var x in end_of_stream())
                {
                    yield return x;
                }
            }
        }

        /// <summary>
        /// Writes each message length-delimited to path on a thread-pool thread. FileMode.Create
        /// truncates an existing file, and data is enumerated on that background thread.
        /// </summary>
        public async static Task write_data<T>(IEnumerable<T> data, string path) where T : IMessage
        {
            await Task.Run(() =>
            {
                using (var fs = File.Open(path, FileMode.Create, FileAccess.ReadWrite))
                {
                    foreach (var x in data)
                    {
                        x.WriteDelimitedTo(fs);
                    }
                }
            });
        }

        /// <summary>
        /// Reads length-delimited messages of type T from path until the stream position reaches
        /// its length, on a thread-pool thread. A missing file is created empty, and an empty list
        /// is returned for it.
        /// </summary>
        public async static Task<IEnumerable<T>> read_data<T>(string path) where T : IMessage, new()
        {
            return await Task.Run(() =>
            {
                
                List<T> data = new List<T>();
                using (var fs = File.Open(path, FileMode.OpenOrCreate, FileAccess.ReadWrite))
                {
                    while (fs.Position < fs.Length)
                    {
                        try
                        {
                            T t = new T();
                            // A message that fails to parse is printed to the console and left out
                            // of the list, and reading carries on from wherever the stream now
                            // stands.
                            t.MergeDelimitedFrom(fs);
                            data.Add(t);
                        }
                        catch (Exception ex)
                        {
                            Console.WriteLine(ex);
                        }
                    }
                }
                return data;
            });
        }

        /// <summary>
        /// Replays orders and fills in sequence to keep a running position, average prices and
        /// realized PnL per security, then appends a "Total" row. results is enumerated twice, so
        /// it must give the same sequence each time.
        /// </summary>
        public static IEnumerable<AlgoPNL> algo_pnl(this IEnumerable<OrderOrFill> results, Dictionary<string, double> cpp_mults = null)
        {
            Dictionary<string, AlgoPNL> retval = new Dictionary<string, AlgoPNL>();
            // Maps SecurityKey to the ExternalOrderId of the last order seen for that key; fills
            // are grouped by this string, not by the key itself.
            Dictionary<uint, string> desc_map = new Dictionary<uint, string>();

            string secdesc(briribex.api.orderman.Fill f)
            {
                string desc = string.Empty;
                // A fill whose key had no order is grouped under the empty string.
                if (!desc_map.TryGetValue(f.SecurityKey, out desc)) desc = string.Empty;
                return desc;
            }

            foreach (var ory in results) 
                if (ory.order != null) desc_map[ory.order.Def.SecurityKey] = ory.order.Def.ExternalOrderId;

            foreach (var ory in results)
            {
                if (ory.fill != null)
                {
                    double cpp = 1.0;
                    string secid = secdesc(ory.fill);

                    // cpp scales every PnL and equity figure for the security; it is 1.0 when no
                    // multiplier table is given or the security has no entry.
                    if (cpp_mults ==  null || !cpp_mults.TryGetValue(secid, out cpp)) cpp = 1.0;
                    
                    if (!retval.TryGetValue(secid, out var algopnl)) retval[secid] = algopnl = new AlgoPNL { security_desc = secid };

                    if (ory.fill.Side == briribex.api.Side.Buy)
                    {
                        // Invariant: at most one of total_long and total_short is nonzero, so a
                        // buy either covers an existing short or adds to the long side.
                        if (algopnl.total_short > algopnl.total_long)
                        {
                            if (algopnl.total_long != 0) throw new System.InvalidOperationException();
                            // Realized PnL covers only the shares that close the short. Example:
                            // short 100 at avg 50, buy 150 at 48, cpp 1 gives min(150,100)*(50-48)
                            // = 200. The remaining 50 then open a long at 48.
                            var l_tradepnl = Math.Min(ory.fill.LastShares, algopnl.total_short) * (algopnl.avg_sell_price - ory.fill.LastPrice) * cpp;
                            algopnl.realized_pnl += l_tradepnl;

                            // A trade with zero PnL counts as a loser.
                            if (l_tradepnl > 0) algopnl.winners++;
                            else algopnl.losers++;

                            if (ory.fill.LastShares >= algopnl.total_short)
                            {
                                algopnl.total_long += (long)ory.fill.LastShares - algopnl.total_short;
                                algopnl.total_short = 0;
                                // After a flip, the new long's average is the fill price. An exact
                                // cover leaves the long at zero with this price.
                                algopnl.avg_buy_price = ory.fill.LastPrice;
                            }
                            else algopnl.total_short -= (long)ory.fill.LastShares;

                        }
                        else
                        {
                            // Volume-weighted average of the long side. Example: long 100 at 10
                            // plus a buy of 50 at 13 gives (1000+650)/150 = 11.
                            algopnl.avg_buy_price = algopnl.avg_buy_price * algopnl.total_long + ory.fill.LastPrice * ory.fill.LastShares;
                            algopnl.total_long += (long)ory.fill.LastShares;
                            algopnl.avg_buy_price /= algopnl.total_long;
                        }
                        algopnl.num_buys++;
                        algopnl.total_bought += (long)ory.fill.LastShares;
                    }
                    else
                    {
                        //Sells

                        if (algopnl.total_long > algopnl.total_short)
                        {
                            // Mirror of the buy branch: a sell against an existing long realizes
                            // (fill price minus avg buy) on the closed shares and flips any excess
                            // into a short at the fill price.
                            if (algopnl.total_short != 0) throw new System.InvalidOperationException();
                            var l_tradepnl = Math.Min(ory.fill.LastShares, algopnl.total_long) * (ory.fill.LastPrice - algopnl.avg_buy_price) * cpp;
                            algopnl.realized_pnl += l_tradepnl;

                            if (l_tradepnl > 0) algopnl.winners++;
                            else algopnl.losers++;

                            if (ory.fill.LastShares >= algopnl.total_long)
                            {
                                algopnl.total_short += (long)ory.fill.LastShares - algopnl.total_long;
                                algopnl.total_long = 0;
                                algopnl.avg_sell_price = ory.fill.LastPrice;
                            }
                            else algopnl.total_long -= (long)ory.fill.LastShares;
                        }
                        else
                        {
                            // Volume-weighted average of the short side, computed the same way as
                            // the long average.
                            algopnl.avg_sell_price = algopnl.avg_sell_price * algopnl.total_short + ory.fill.LastPrice * ory.fill.LastShares;
                            algopnl.total_short += (long)ory.fill.LastShares;
                            algopnl.avg_sell_price /= algopnl.total_short;
                        }
                        algopnl.num_sells++;
                        algopnl.total_sold += (long)ory.fill.LastShares;
                    }
                    // Residual equity values the open position at its own average prices. The
                    // average of a zero-size side drops out because it is multiplied by zero.
                    algopnl.residual_equity = cpp * (algopnl.avg_sell_price * algopnl.total_short - algopnl.avg_buy_price * algopnl.total_long);
                }
            }

            var retlist = new List<AlgoPNL>(retval.Values);
            // The total row sums quantities, counts, realized PnL and residual equity across
            // securities. Its winners, losers and average prices are left at their defaults.
            AlgoPNL algo_total = new AlgoPNL { security_desc = "Total" };
            foreach (var p in retval.Values)
            {
                algo_total.total_long += p.total_long;
                algo_total.total_short += p.total_short;
                algo_total.realized_pnl += p.realized_pnl;
                algo_total.residual_equity += p.residual_equity;
                algo_total.num_buys += p.num_buys;
                algo_total.num_sells += p.num_sells;
                algo_total.total_bought += p.total_bought;
                algo_total.total_sold += p.total_sold;
                
            }

            retlist.Add(algo_total);
            return retlist;
        }

        /// <summary>
        /// Turns the push-based algo_observable into a pull-based sequence. Events are buffered in
        /// a concurrent queue as they arrive and yielded to the caller, and the subscription is
        /// disposed when enumeration ends or the caller stops early.
        /// </summary>
        public static IEnumerable<OrderOrFill> algo_results<AlgoType>(this ReplayFileRunner runner, IOrderSink sink, string algo_params, Side side, double price, uint size, string[] security_list, int framelimit = int.MaxValue) where AlgoType : AlgoBase
        {
            var q = new ConcurrentQueue<OrderOrFill>();

            var observable_stream = algo_observable<AlgoType>(runner, sink, algo_params, side, price, size, security_list, framelimit);

            TaskCompletionSource<int> tcs = new TaskCompletionSource<int>();
            using (var subscription = observable_stream.Subscribe(
                x => q.Enqueue(x),
                ex => tcs.TrySetException(ex),
                () => tcs.TrySetResult(0)))
            { 
                // Each pass waits up to 100 ms for completion and yields at most one queued item.
                // A faulted completion makes Wait throw, so an error from the observable surfaces
                // to the consumer.
                while (!tcs.Task.Wait(100))
                {
                    if (q.TryDequeue(out OrderOrFill ory))
                        yield return ory;
                }

                // After completion, drains whatever the runner pushed but the polling loop had not
                // yet yielded.
                while (q.TryDequeue(out OrderOrFill ory))
                    yield return ory;
            }
        }

        /// <summary>
        /// On subscribe, forwards the sink's status and fill events as OrderOrFill items, runs the
        /// replay to its end and then completes. The algo is created up front, but it is launched
        /// only when the first listed security appears on the driver.
        /// </summary>
        public static IObservable<OrderOrFill> algo_observable<AlgoType>(ReplayFileRunner runner, IOrderSink sink, string algo_params, Side side, double price, uint size, string[] security_list, int framelimit = int.MaxValue) where AlgoType : AlgoBase
        {
            return Observable.Create<OrderOrFill>(async obs =>
            {
                AlgoBase.Handle handle = null;

                Action<OrderRecord> status_handler = s => obs.OnNext(new OrderOrFill(s));
                Action<briribex.api.orderman.Fill> fill_handler = f => obs.OnNext(new OrderOrFill(f));

                sink.on_status += status_handler;
                sink.on_fill += fill_handler;

                // Ensures the algo is launched once even if several listed securities are
                // announced; it is set only after launch succeeds.
                bool has_started = false;

                //Setup token to be passed to runner
                var cts = new CancellationTokenSource();
                var algo = AlgoFactory.algo_factory<AlgoType>(runner.driver, sink, algo_params);
                try
                {
                    runner.driver.on_new_security += sec => {

                        try
                        {
                            if (!has_started && security_list.Contains(SecurityHelper.security_desc(sec)))
                            {
                                // Launch gets the whole security list, not just the security that
                                // triggered it. Unsubscribing afterwards follows a successful
                                // launch.
                                handle = AlgoFactory.launch(algo, security_list, side, price, size);
                                has_started = true;
                                runner.driver.unsubscribe_securities();
                            }
                        }
                        catch (AlgoNotReadyException)
                        { }
                    };

                    // The observable does not complete until the whole replay has run.
                    await runner.run_async(cts.Token);
                }
                catch (Exception ex)
                {
                    Testing.error(ex.ToString());
                    obs.OnError(ex);
                }
                
                obs.OnCompleted();

                // On disposal, an algo that was launched and has not finished is told to finish.
                // The sink handlers are detached so later events are not pushed to a finished
                // observer, and the runner token is cancelled.
                return Disposable.Create(() =>
               {
                   if (handle != null && !algo.is_completed())
                       handle.get_done();

                   sink.on_status -= status_handler;
                   sink.on_fill -= fill_handler;

                   cts.Cancel();
               });
            });            

        }

        /// <summary>
        /// Builds one implied top of book across legs and returns it on a clone of the leg with the
        /// latest Md timestamp. Example with ratio [1,-1] and price_mult [1,-1]: leg0 is 100/101
        /// with sizes 10/5, leg1 is 98/99 with sizes 4/8. Bid = 100 - 99 = 1 with size min(10, 8) =
        /// 8. Ask = 101 - 98 = 3 with size min(5, 4) = 4.
        /// </summary>
        public static T synthetic_top<T>(T[] valcache, double[] ratio, double[] price_mult) where T: class, IHasTopBook, IHasTimestamp, IDeepCloneable<T>
        {
            //also get implied md for the strip
            var frontbid = 0.0;
            // Sizes start at long.MaxValue so the first leg's size always replaces them through
            // Math.Min.
            var frontask = 0.0;
            long frontsizebid = long.MaxValue;
            long frontsizeask = long.MaxValue;

            // latest is the only value returned, so null comes back when no leg has both a bid and
            // an ask.
            T latest = null;

            for (var ind = 0; ind < valcache.Length; ++ind)
            {
                if (valcache[ind] == null) continue;

                if(valcache[ind]?.TopBook?.Bid == null || valcache[ind]?.TopBook?.Ask == null) continue;

                // Elements are cast to IHasMdPacket here, so T must also implement that interface
                // at runtime even though the constraint does not require it.
                if(latest == null || ((IHasMdPacket)valcache[ind]).Md.timestamp().greater(((IHasMdPacket)latest).Md.timestamp()))
                    latest = valcache[ind];

                var ratval = ratio[ind];
                var mult = price_mult[ind];
                var bid = (valcache[ind]).TopBook.Bid;
                var ask = (valcache[ind]).TopBook.Ask;

                if (ratval > 0)
                {
                    frontbid += bid.price() * mult;
                    frontsizebid = Math.Min(frontsizebid, (long)(bid.Size / Math.Abs(ratval)));

                    frontask += ask.price() * mult;
                    frontsizeask = Math.Min(frontsizeask, (long)(ask.Size / Math.Abs(ratval)));
                }
                else
                {
                    // A leg with a non-positive ratio is sold into the synthetic bid and bought
                    // into the synthetic ask, so its bid feeds the ask side and its ask feeds the
                    // bid side.
                    frontask += bid.price() * mult;
                    frontsizeask = Math.Min(frontsizeask, (long)(bid.Size / Math.Abs(ratval)));

                    frontbid += ask.price() * mult;
                    frontsizebid = Math.Min(frontsizebid, (long)(ask.Size / Math.Abs(ratval)));
                }
            }


            var bidpx = IntPrice.from_double(frontbid, 9);
            var askpx = IntPrice.from_double(frontask, 9);
            if (latest != null)
            {
                // The chosen leg is cloned so the legs held by the caller keep their own TopBook.
                latest = latest.Clone();
                latest.TopBook = new TopBookMessage
                {
                    Bid =
                    new PriceSizeMessage
                    {
                        Size = frontsizebid,
                        Mantissa = bidpx.mantissa,
                        Exponent = (int)bidpx.exponent
                    },
                    Ask =
                    new PriceSizeMessage
                    {
                        Size = frontsizeask,
                        Mantissa = askpx.mantissa,
                        Exponent = (int)askpx.exponent
                    }
                };
            }

            return latest;
        }

        /// <summary>
        /// Runs stream_data over the legs and, on each step with a full snapshot, yields
        /// selector(legs, synthetic) when pred is null or accepts the synthetic. When price_mult is
        /// null, the ratios double as price multipliers.
        /// </summary>
        public static IEnumerable<U> create_synthetic_top<T, U>(IEnumerable<T>[] datastream, double[] ratio, double[] price_mult, Func<T, bool> pred, Func<T[], T, U> selector)
            where T : class, IHasTopBook, IHasTimestamp, IDeepCloneable<T>
            where U : class
        {
            if(price_mult == null) price_mult = ratio;

            return stream_data(datastream, (valcache, min_ind) =>
            {
                if (valcache.All(x => x != null))
                {
                    var result = synthetic_top(valcache, ratio, price_mult);
                    if (pred == null || pred(result)) return new[] { selector(valcache, result) };
                }
                return Enumerable.Empty<U>();
            });
        }
    }

    /// <summary>
    /// Stores a protobuf Timestamp as a subdocument with Seconds and Nanos, plus DateTime and Ticks
    /// fields written as BSON dates.
    /// </summary>
    class TimestampSerializer : MongoDB.Bson.Serialization.Serializers.SerializerBase<Google.Protobuf.WellKnownTypes.Timestamp>, MongoDB.Bson.Serialization.IBsonDocumentSerializer
    {
        readonly MongoDB.Bson.Serialization.Serializers.DateTimeSerializer _dt = 
            new MongoDB.Bson.Serialization.Serializers.DateTimeSerializer(DateTimeKind.Utc, MongoDB.Bson.BsonType.Document);
        /// <summary>
        /// Reads Seconds and then Nanos by name, in the order Serialize writes them, then skips any
        /// remaining fields such as DateTime and Ticks before closing the document.
        /// </summary>
        public override Timestamp Deserialize(MongoDB.Bson.Serialization.BsonDeserializationContext context, MongoDB.Bson.Serialization.BsonDeserializationArgs args)
        {
            context.Reader.ReadStartDocument();
            var ts = new Timestamp
            {
                Seconds = context.Reader.ReadInt64("Seconds"),
                Nanos = context.Reader.ReadInt32("Nanos"),
            };
            while (context.Reader.ReadBsonType() != MongoDB.Bson.BsonType.EndOfDocument)
            {
                context.Reader.SkipName();
                context.Reader.SkipValue();
            }
            context.Reader.ReadEndDocument();
            return ts;
        }

        public override void Serialize(MongoDB.Bson.Serialization.BsonSerializationContext context, MongoDB.Bson.Serialization.BsonSerializationArgs args, Timestamp val)
        {
            if (val == null)
                context.Writer.WriteNull();
            else
            {
                context.Writer.WriteStartDocument();
                context.Writer.WriteInt64("Seconds", val.Seconds);
                context.Writer.WriteInt32("Nanos", val.Nanos);

                //now do it the way mongodb's c# driver wants it

                var dt = val.ToDateTime().ToUniversalTime();

                // The DateTime field holds milliseconds since the Unix epoch, so anything finer
                // than a millisecond is kept only in Seconds/Nanos and Ticks.
                var millis = MongoDB.Bson.BsonUtils.ToMillisecondsSinceEpoch(dt);

                context.Writer.WriteDateTime("DateTime", millis);
                context.Writer.WriteDateTime("Ticks", dt.Ticks);                

                context.Writer.WriteEndDocument();
            }
        }

        /// <summary>
        /// Maps member names to stored field names and serializers, so LINQ queries on a Timestamp
        /// member such as DateTime turn into filters on the stored BSON field. Names other than
        /// these four return false.
        /// </summary>
        public bool TryGetMemberSerializationInfo(string memberName, out MongoDB.Bson.Serialization.BsonSerializationInfo serializationInfo)
        {
            switch (memberName)
            {
                case "Id":
                    serializationInfo = new MongoDB.Bson.Serialization.BsonSerializationInfo(
                        "_id",
                        new MongoDB.Bson.Serialization.Serializers.ObjectIdSerializer(),
                        typeof(MongoDB.Bson.ObjectId));
                    return true;
                case "Seconds":
                    serializationInfo = new MongoDB.Bson.Serialization.BsonSerializationInfo(
                        "Seconds",
                        new MongoDB.Bson.Serialization.Serializers.Int64Serializer(),
                        typeof(Int64));
                    return true;
                case "Nanos":
                    serializationInfo = new MongoDB.Bson.Serialization.BsonSerializationInfo(
                        "Nanos",
                        new MongoDB.Bson.Serialization.Serializers.Int32Serializer(),
                        typeof(Int32));
                    return true;
                case "DateTime":
                    serializationInfo = new MongoDB.Bson.Serialization.BsonSerializationInfo(
                        "DateTime",
                        new MongoDB.Bson.Serialization.Serializers.DateTimeSerializer(DateTimeKind.Utc, MongoDB.Bson.BsonType.DateTime),
                        typeof(DateTime));
                    return true;
                default:
                    serializationInfo = null;
                    return false;
            }

        }
    }

    /// <summary>
    /// Hands out a TimestampSerializer for protobuf Timestamp and returns null for every other
    /// type, so that other providers can handle them.
    /// </summary>
    class SerializationProvider : MongoDB.Bson.Serialization.IBsonSerializationProvider
    {
        public MongoDB.Bson.Serialization.IBsonSerializer GetSerializer(System.Type type)
        {
            if (type == typeof(Google.Protobuf.WellKnownTypes.Timestamp))
                return new TimestampSerializer();
            return null;
        }
    }

    public class Utils
    {
        /// <summary>
        /// True when character 0 or character 5 of MatchEventIndicator is '1'; the string must be
        /// at least six characters long.
        /// </summary>
        internal static bool quote_event_done(MarketDataIncrementalRefresh md)
        {
            return md.MatchEventIndicator[0] == '1' || md.MatchEventIndicator[5] == '1';
        }
        
        /// <summary>
        /// Same check as quote_event_done, but it looks at character 3 instead of character 5.
        /// </summary>
        internal static bool implied_quote_event_done(MarketDataIncrementalRefresh md)
        {
            return md.MatchEventIndicator[0] == '1' || md.MatchEventIndicator[3] == '1';
        }


        /// <summary>
        /// Appends ten zero levels to each side. It is meant for an empty book, since keep_book
        /// indexes slots 0 to 9 directly.
        /// </summary>
        internal static void init_book(BookMessage book)
        {
            for (long i = 0; i < 10; i++)
            {
                book.Bids.Add(new PriceSizeMessage { Exponent = 0, Mantissa = 0, Size = 0 });
                book.Asks.Add(new PriceSizeMessage { Exponent = 0, Mantissa = 0, Size = 0 });
            }
        }

        /// <summary>
        /// Appends ten levels per side to to, taking entries from from where it has them and
        /// padding with zero levels. A null from gives all zeros. Copied entries are the source's
        /// message objects themselves.
        /// </summary>
        public static void copy_book_with_space(BookMessage to, BookMessage from)
        {
            for (long i = 0; i < 10; i++)
            {
                if ((from?.Bids?.Count ?? 0) <= i)
                    to.Bids.Add(new PriceSizeMessage { Exponent = 0, Mantissa = 0, Size = 0 });
                else
                    to.Bids.Add(from.Bids[(int)i]);

                if ((from?.Asks?.Count ?? 0) <= i)
                    to.Asks.Add(new PriceSizeMessage { Exponent = 0, Mantissa = 0, Size = 0 });
                else
                    to.Asks.Add(from.Asks[(int)i]);
            }
        }

        internal static Side same_side(MDEntryType mdval)
        {
            // Any entry type other than Bid maps to Sell.
            if (mdval == MDEntryType.Bid) return Side.Buy;
            else return Side.Sell;
        }

        internal static Side same_side(AggressorSide agg)
        {
            if (agg == AggressorSide.Buy) return Side.Buy;
            else if (agg == AggressorSide.Sell) return Side.Sell;
            else return Side.Undefined;
        }

        internal static Side opposite_side(MDEntryType mdval)
        {            
            // Bid gives Sell, and every other entry type gives Buy.
            return same_side(mdval) == Side.Sell ? Side.Buy : Side.Sell;
        }

        internal static Side opposite_side(Side s) {
            return s == Side.Sell ? Side.Buy : Side.Sell;
        }

        internal static Side opposite_side(AggressorSide agg)
        {
            if (agg == AggressorSide.Buy) return Side.Sell;
            else if (agg == AggressorSide.Sell) return Side.Buy;
            else return Side.Undefined;
        }

        /// <summary>
        /// Applies, in order, each entry of the refresh that the filter accepts. The filter always
        /// gets null as its order-id argument here.
        /// </summary>
        internal static void keep_book(BookMessage book, MarketDataIncrementalRefresh md, Func<MDEntry, OrderIDEntry, bool> filter)
        {            
            foreach (var mdentry in md.MdEntries)
            {
                if (filter(mdentry,null))
                    keep_book(book, mdentry);
            }            
        }

        /// <summary>
        /// Applies one entry to a ten-slot book using its 1-based price level; levels of zero or
        /// below are ignored. The level must lie in 1 to 10 for the indexing below.
        /// </summary>
        internal static void keep_book(BookMessage book, MDEntry md)
        {
            if (md.MdPriceLevel <= 0) return;

            var v = pelvario.co2.IntPrice.from_double(md.MdEntryPx, 9);
            var q = new PriceSizeMessage { Size = md.MdEntrySize, Exponent = (int)v.exponent, Mantissa = v.mantissa };

            if (md.MdEntryType == MDEntryType.Bid)
            {
                switch (md.MdUpdateAction)
                {
                    case MDUpdateAction.Change:
                        book.Bids[(int)md.MdPriceLevel - 1] = q;
                        break;                    
                    case MDUpdateAction.New:
                        // New at level L moves slots L-1 to 8 down by one, dropping level 10, then
                        // writes q at L-1. Example with L = 2: Bids[9]=Bids[8], down to
                        // Bids[2]=Bids[1], then Bids[1]=q.
                        for (int i = 9; i >= md.MdPriceLevel; i--)
                            book.Bids[i] = book.Bids[i - 1];
                        book.Bids[(int)md.MdPriceLevel - 1] = q;
                        break;
                    case MDUpdateAction.Del:
                        // Del at level L moves slots L to 9 up by one and clears the last slot.
                        // Example with L = 2: Bids[1]=Bids[2] up to Bids[8]=Bids[9], then Bids[9]
                        // is zeroed.
                        var i3 = (int)md.MdPriceLevel - 1;
                        for (; i3 < 9; i3++)
                            book.Bids[i3] = book.Bids[i3 + 1];
                        book.Bids[i3] = new PriceSizeMessage { Size = 0, Exponent = 0, Mantissa = 0 };
                        break;
                    default:
                        break;
                }
            }
            else if (md.MdEntryType == MDEntryType.Offer)
            {
                switch (md.MdUpdateAction)
                {
                    case MDUpdateAction.Change:
                        book.Asks[(int)md.MdPriceLevel - 1] = q;
                        break;                    
                    case MDUpdateAction.New:
                        // Same shift-down insert as the bid side, applied to asks.
                        for (int i = 9; i >= md.MdPriceLevel; i--)
                            book.Asks[i] = book.Asks[i - 1];
                        book.Asks[(int)md.MdPriceLevel - 1] = q;
                        break;
                    case MDUpdateAction.Del:
                        var i3 = (int)md.MdPriceLevel - 1;
                        // Same shift-up delete as the bid side, applied to asks.
                        for (; i3 < 9; i3++)
                            book.Asks[i3] = book.Asks[i3 + 1];
                        book.Asks[i3] = new PriceSizeMessage { Size = 0, Exponent = 0, Mantissa = 0 };
                        break;
                    default:
                        break;
                }
            }
        }

        /// <summary>
        /// Checks that bid prices strictly fall from each level to the next whenever both adjacent
        /// levels have nonzero size; a zero-size level breaks the chain, so the levels around it
        /// are not compared. A failure is logged with debug_fix and returns false.
        /// </summary>
        internal static bool validate_book(BookMessage book, string debug_fix = null)
        {
            bool valid_bid = true;

            for (int i = 0; i < book.Bids.Count - 1; ++i)
            {
                var bid = book.bid_at(i);
                var next_bid = book.bid_at(i + 1);
                if (book.bidsize_at(i) != 0 && book.bidsize_at(i + 1) != 0)
                {
                    valid_bid = valid_bid && bid > next_bid;
                }
            }

            if (book.asksize_at(0) == 0 && book.asksize_at(1) > 0)
            {
                assert(true);
            }

            if (!valid_bid)
            {
                Testing.info("bad bid book " + debug_fix);
                return false;
            }
            return valid_bid;
        }

    }

    /// <summary>
    /// Pairs a processed book with the time range it covers; only the range is exposed.
    /// </summary>
    class BookEntry
    {
        readonly ProcessedBook _pbook;
        public readonly Timerange time_range;
        
        public BookEntry(ProcessedBook pbook_a, Timerange time_range_a)
        {
            _pbook = pbook_a;
            time_range = time_range_a;
        }        
    }
}
