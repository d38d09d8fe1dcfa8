/*
 * Builds MongoDB queries for one database and returns them as LINQ queryables, filtered time
 * ranges or disk-cached result lists. The constructor prepares BSON handling, connects and makes
 * sure a query cache directory exists under the configured data path. timeseries composes a
 * deferred filter, timeseries_async runs it at once, and timeseries_cached wraps timeseries_async
 * with a file read or write keyed by collection and range. QueryExtensions turns text predicates
 * and orderings into LINQ calls through System.Linq.Dynamic.Core.
 */
using pelvario.config;
using MongoDB.Bson;
using MongoDB.Driver;
using MongoDB.Driver.Linq;
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Linq.Dynamic.Core;
using System.Threading.Tasks;

namespace briribex.history
{
    public class MongoQuery
    {
        private readonly IMongoClient _client;
        private readonly IMongoDatabase _db;
        private readonly DirectoryInfo _cachedir;

        public MongoQuery(string database, string host = "mongodb.example", int port = 27017, string user = "mongo", string pass = "<password>")
        {
            MongoGenerator.setup_bson();

            // Credentials are checked against the admin database, while _db below works in the
            // database passed in.
            var _user_and_pass = String.Format("mongodb://{0}:{1}@{2}:{3}/admin", user, pass, host, port);

            _client = new MongoClient(_user_and_pass);

            _db = _client.GetDatabase(database);

            // CreateDirectory also succeeds when the folder already exists, so the cache folder is
            // there before timeseries_cached writes to it.
            _cachedir = Directory.CreateDirectory( Configuration.get<config.System>().data_path + "/query/" );
        }
        public IMongoCollection<T> collection<T>(string collection)
        {
            return _db.GetCollection<T>(collection);
        }
        public IMongoQueryable<T> queryable<T>(string collection)
        {
            IMongoCollection<T> _collection = _db.GetCollection<T>(collection);
            return queryable(_collection);
        }
        public IMongoQueryable<T> queryable<T>(IMongoCollection<T> collection)
        {
            // Add in AllowDiskUse to handle large sorts
            // Useful for aggregate queries
            return collection.AsQueryable(new AggregateOptions { AllowDiskUse = true });
        }

        public IMongoQueryable<H> timeseries<H>(IMongoCollection<H> collection, DateTime begin, DateTime end, bool use_sending_time=true) where H : IHasDateTimeStamp
        {
            var _query = queryable(collection);

            System.Linq.Expressions.Expression<Func<H, bool>> _expr = null;

            // SpecifyKind only relabels the value and does no conversion, so a local 09:00 is
            // queried as 09:00 UTC.
            begin = DateTime.SpecifyKind(begin, DateTimeKind.Utc);
            end = DateTime.SpecifyKind(end, DateTimeKind.Utc);

            // Both bounds are inclusive, so a record stamped exactly at end is returned.
            if (use_sending_time)
                _expr = h => (h.sending_time >= begin) && (h.sending_time <= end);
            else
                _expr = h => (h.transact_time >= begin) && (h.transact_time <= end);

            // Only adds the filter to the pipeline; nothing is sent to the server until the result
            // is enumerated.
            _query = _query.Where(_expr);

            return _query;
        }

        public async Task<IEnumerable<H>> timeseries_async<H>(IMongoCollection<H> collection, DateTime begin, DateTime end, bool use_sending_time=true) where H : IHasDateTimeStamp
        {
            // Return all within the time range

            System.Linq.Expressions.Expression<Func<H, bool>> _expr = null;

            begin = DateTime.SpecifyKind(begin, DateTimeKind.Utc);
            end = DateTime.SpecifyKind(end, DateTimeKind.Utc);

            if (use_sending_time)
                _expr = h => (h.sending_time >= begin) && (h.sending_time <= end);
            else
                _expr = h => (h.transact_time >= begin) && (h.transact_time <= end);

            // Runs the query now and loads every matching document into memory.
            return await collection.Find(_expr).ToListAsync();
        }
        
        public async Task<IEnumerable<H>> timeseries_cached<H>(IMongoCollection<H> collection, DateTime begin, DateTime end, bool use_sending_time=true) where H : IHasDateTimeStamp, Google.Protobuf.IMessage, new()
        {
            //Must resort to filename, nothing more specific
            var _path = _cachedir.FullName + "/" + collection.CollectionNamespace.FullName.Replace(".","_") + "_" + begin.ToString("yyyyMMddTHHmmss") + "_" + end.ToString("yyyyMMddTHHmmss") + (use_sending_time ? "" : "_transact");

            // Read from disk, otherwise query and write to disk
            if (File.Exists(_path))
                return await Query.read_data<H>(_path);

            // On a cache miss the database is queried with the same arguments.
            var ts = await timeseries_async(collection, begin, end, use_sending_time);

            // Write new file
            await Query.write_data(ts, _path);

            return ts;
        }

        public static IEnumerable<T> local<T>(IMongoQueryable<T> q)
        {
            // Ends server-side composition; LINQ operators applied to the result run in memory.
            return q.AsEnumerable();
        }

    }

    /// <summary>
    /// The Mongo overloads keep the IMongoQueryable type so later operators still build the server
    /// pipeline.
    /// </summary>
    public static class QueryExtensions
    {
        public static IMongoQueryable<T> where<T>(this IMongoQueryable<T> q, string where)
        {
            // The text is parsed against T's members, e.g. "price > 10" becomes h => h.price > 10;
            // text that does not parse throws here.
            var _wherelambda = DynamicExpressionParser.ParseLambda<T, bool>(ParsingConfig.Default, false, where);

            return q.Where(_wherelambda);
        }

        public static IMongoQueryable<T> order_by<T>(this IMongoQueryable<T> q, string orderby)
        {
            // The dynamic OrderBy returns IQueryable, so the cast holds only when the Mongo
            // provider hands back its own queryable.
            return (IMongoQueryable<T>)DynamicQueryableExtensions.OrderBy(q, orderby);
        }

        public static IQueryable<T> where<T>(this IQueryable<T> q, string where)
        {
            var _wherelambda = DynamicExpressionParser.ParseLambda<T, bool>(ParsingConfig.Default, false, where);

            return q.Where(_wherelambda);
        }

        public static IQueryable<T> order_by<T>(this IQueryable<T> q, string orderby)
        {
            return DynamicQueryableExtensions.OrderBy(q, orderby);
        }

        public static DateTime to_datetime(this Google.Protobuf.WellKnownTypes.Timestamp ts)
        {
            var _dt = ts.ToDateTime();

            // Forces the Kind to Utc so the value compares consistently with the UTC bounds used
            // above.
            return DateTime.SpecifyKind(_dt, DateTimeKind.Utc);
        }

    }

}
