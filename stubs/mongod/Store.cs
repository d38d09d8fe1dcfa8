// The stand-in's data, in memory for the life of the process: per database and collection the documents (unique _id) and the
// index specifications (listed, never used for lookups), and the commands on them. Transactions have no isolation: an insert in
// one is visible at once, commitTransaction keeps it, abortTransaction (or endSessions while it is open) takes it back out.
using System;
using System.Collections.Generic;
using System.Linq;
using MongoDB.Bson;

namespace mongod
{
    sealed class Store
    {
        sealed class Collection
        {
            public readonly List<BsonDocument> documents = new List<BsonDocument>();
            public readonly HashSet<BsonValue> ids = new HashSet<BsonValue>();
            public readonly List<BsonDocument> indexes = new List<BsonDocument> { index(new BsonDocument { { "key", new BsonDocument("_id", 1) }, { "name", "_id_" } }) };
        }

        sealed class Transaction
        {
            public long number;
            public readonly List<(Collection, BsonDocument)> inserted = new List<(Collection, BsonDocument)>();
        }

        readonly Dictionary<(string db, string name), Collection> _collections = new Dictionary<(string, string), Collection>();
        /// <summary>The open transaction of a session (by its lsid's id).</summary>
        readonly Dictionary<BsonValue, Transaction> _transactions = new Dictionary<BsonValue, Transaction>();

        static BsonDocument index(BsonDocument spec) => new BsonDocument("v", 2).AddRange(spec.Where(e => e.Name != "v"));

        public BsonDocument run(string name, BsonDocument cmd, string db)
        {
            lock (this)
            {
                var reply = name switch
                {
                    "insert" => insert(cmd, db),
                    "createIndexes" => create_indexes(cmd, db),
                    "find" => find(cmd, db),
                    "listIndexes" => list_indexes(cmd, db),
                    "commitTransaction" => end_transaction(cmd, false),
                    "abortTransaction" => end_transaction(cmd, true),
                    "endSessions" => end_sessions(cmd),
                    _ => throw new CommandError(59, "CommandNotFound", $"no such command: '{name}'"),
                };
                reply["ok"] = 1.0;
                return reply;
            }
        }

        Collection collection(string db, string name, bool create)
        {
            if (!_collections.TryGetValue((db, name), out var c) && create) _collections[(db, name)] = c = new Collection();
            return c;
        }

        /// <summary>The transaction a command runs in (null outside one): startTransaction opens the session's next one.</summary>
        Transaction transaction(BsonDocument cmd)
        {
            if (cmd.GetValue("autocommit", true).ToBoolean()) return null;
            var session = cmd["lsid"]["id"];
            var number = cmd["txnNumber"].ToInt64();
            if (cmd.GetValue("startTransaction", false).ToBoolean())
            {
                abort(session);
                return _transactions[session] = new Transaction { number = number };
            }
            if (_transactions.TryGetValue(session, out var t) && t.number == number) return t;
            throw new CommandError(251, "NoSuchTransaction", $"Transaction {number} has been aborted.");
        }

        void abort(BsonValue session)
        {
            if (!_transactions.Remove(session, out var t)) return;
            foreach (var (c, d) in t.inserted)
            {
                c.documents.Remove(d);
                c.ids.Remove(d["_id"]);
            }
        }

        BsonDocument insert(BsonDocument cmd, string db)
        {
            var t = transaction(cmd);
            var name = cmd["insert"].AsString;
            var c = collection(db, name, true);
            var ordered = cmd.GetValue("ordered", true).ToBoolean();
            var errors = new BsonArray();
            var documents = cmd["documents"].AsBsonArray;
            int n = 0;
            for (var i = 0; i < documents.Count; i++)
            {
                var d = documents[i].AsBsonDocument;
                if (!d.Contains("_id")) d.InsertAt(0, new BsonElement("_id", ObjectId.GenerateNewId()));
                if (!c.ids.Add(d["_id"]))
                {
                    errors.Add(new BsonDocument { { "index", i }, { "code", 11000 }, { "errmsg", $"E11000 duplicate key error collection: {db}.{name} index: _id_ dup key: {{ _id: {d["_id"]} }}" } });
                    if (ordered) break;
                    continue;
                }
                c.documents.Add(d);
                t?.inserted.Add((c, d));
                n++;
            }
            var reply = new BsonDocument("n", n);
            if (errors.Count > 0) reply["writeErrors"] = errors;
            return reply;
        }

        BsonDocument create_indexes(BsonDocument cmd, string db)
        {
            var name = cmd["createIndexes"].AsString;
            var created = collection(db, name, false) == null;
            var c = collection(db, name, true);
            var before = c.indexes.Count;
            foreach (BsonDocument spec in cmd["indexes"].AsBsonArray)
            {
                var same = c.indexes.FirstOrDefault(i => i["name"] == spec["name"]);
                if (same == null) c.indexes.Add(index(spec));
                else if (same["key"] != spec["key"])
                    throw new CommandError(86, "IndexKeySpecsConflict", $"An existing index has the same name as the requested index: {same}");
            }
            return new BsonDocument { { "numIndexesBefore", before }, { "numIndexesAfter", c.indexes.Count }, { "createdCollectionAutomatically", created } };
        }

        static BsonDocument cursor(string ns, IEnumerable<BsonDocument> batch) =>
            new BsonDocument("cursor", new BsonDocument { { "id", 0L }, { "ns", ns }, { "firstBatch", new BsonArray(batch) } });

        BsonDocument list_indexes(BsonDocument cmd, string db)
        {
            var name = cmd["listIndexes"].AsString;
            var c = collection(db, name, false) ?? throw new CommandError(26, "NamespaceNotFound", $"ns does not exist: {db}.{name}");
            return cursor($"{db}.{name}", c.indexes.ToList());
        }

        /// <summary>The documents whose fields (dotted paths into subdocuments) equal the filter's values, in insertion
        /// order, all in the first batch; query operators, sort and projection are not taken.</summary>
        BsonDocument find(BsonDocument cmd, string db)
        {
            var name = cmd["find"].AsString;
            var filter = cmd.GetValue("filter", new BsonDocument()).AsBsonDocument;
            if (filter.Any(e => e.Name.StartsWith("$") || e.Value is BsonDocument v && v.ElementCount > 0 && v.GetElement(0).Name.StartsWith("$"))
                || cmd.GetValue("sort", new BsonDocument()).AsBsonDocument.ElementCount > 0 || cmd.GetValue("projection", new BsonDocument()).AsBsonDocument.ElementCount > 0)
                throw new CommandError(2, "BadValue", "this stand-in finds by plain equality only (no query operators, sort or projection)");
            IEnumerable<BsonDocument> found = collection(db, name, false)?.documents.Where(d => filter.All(e => equal(field(d, e.Name), e.Value))).ToList() ?? new List<BsonDocument>();
            var limit = Math.Abs(cmd.GetValue("limit", 0).ToInt64());
            return cursor($"{db}.{name}", limit > 0 ? found.Take((int)limit) : found);
        }

        static BsonValue field(BsonDocument d, string path)
        {
            BsonValue v = d;
            foreach (var part in path.Split('.'))
                if (!(v is BsonDocument doc && doc.TryGetValue(part, out v))) return null;
            return v;
        }

        static bool equal(BsonValue a, BsonValue b) => a != null && (a.Equals(b) || a.IsNumeric && b.IsNumeric && a.ToDouble() == b.ToDouble());

        BsonDocument end_transaction(BsonDocument cmd, bool aborting)
        {
            transaction(cmd);
            if (aborting) abort(cmd["lsid"]["id"]);
            else _transactions.Remove(cmd["lsid"]["id"]);
            return new BsonDocument();
        }

        BsonDocument end_sessions(BsonDocument cmd)
        {
            foreach (BsonDocument lsid in cmd["endSessions"].AsBsonArray) abort(lsid["id"]);
            return new BsonDocument();
        }
    }
}
