// Stand-in for a MongoDB server (mongod) as MongoDB.Driver 2.30 talks to it for the history export: `mongod-stub PORT USER
// PASSWORD` listens on 127.0.0.1:PORT and speaks the wire protocol (OP_MSG; OP_QUERY for the handshake), answering as the
// primary of a one-member replica set, with SCRAM authentication of its one user (Scram.cs) and in-memory data (Store.cs).
using System;
using System.Buffers.Binary;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading;
using MongoDB.Bson;
using MongoDB.Bson.Serialization;

namespace mongod
{
    static class Program
    {
        const int OP_REPLY = 1, OP_QUERY = 2004, OP_MSG = 2013;
        static readonly ObjectId election = ObjectId.GenerateNewId();
        static int connections, messages;

        sealed class Connection
        {
            public int id;
            public string me;
            public Scram.Conversation conversation;
            public bool authenticated;
        }

        static int Main(string[] args)
        {
            if (args.Length != 3 || !int.TryParse(args[0], out var port))
            {
                Console.Error.WriteLine("usage: mongod-stub PORT USER PASSWORD");
                return 1;
            }
            var scram = new Scram(args[1], args[2]);
            var store = new Store();
            var listener = new TcpListener(IPAddress.Loopback, port);
            listener.Start();
            Console.WriteLine($"mongod-stub: listening on 127.0.0.1:{port}, user {args[1]}");
            while (true)
            {
                var client = listener.AcceptTcpClient();
                var c = new Connection { id = Interlocked.Increment(ref connections), me = client.Client.LocalEndPoint.ToString() };
                new Thread(() => serve(client, c, scram, store)) { IsBackground = true }.Start();
            }
        }

        /// <summary>Reads messages and answers each until the client closes the connection.</summary>
        static void serve(TcpClient client, Connection c, Scram scram, Store store)
        {
            using var _ = client;
            var stream = client.GetStream();
            var header = new byte[16];
            try
            {
                while (read(stream, header))
                {
                    int length = BinaryPrimitives.ReadInt32LittleEndian(header), request = BinaryPrimitives.ReadInt32LittleEndian(header.AsSpan(4));
                    int op = BinaryPrimitives.ReadInt32LittleEndian(header.AsSpan(12));
                    var body = new byte[length - 16];
                    if (!read(stream, body)) return;
                    int at = 4;
                    if (op == OP_QUERY)
                    {
                        // flags, full collection name ("admin.$cmd"), skip, return, the command
                        var ns = cstring(body, ref at);
                        at += 8;
                        var reply = command(c, document(body, ref at), ns.Substring(0, ns.IndexOf('.')), scram, store);
                        send(stream, request, OP_REPLY, new byte[] { 0, 0, 0, 0, 0, 0, 0, 0, 0, 0, 0, 0, 0, 0, 0, 0, 1, 0, 0, 0 }, reply);
                    }
                    else if (op == OP_MSG)
                    {
                        // flags (bit 0: a checksum ends the message, bit 1: no reply wanted), then sections: kind 0 the body,
                        // kind 1 a document sequence that stands for an array field of the body
                        var flags = BinaryPrimitives.ReadUInt32LittleEndian(body);
                        int end = body.Length - ((flags & 1) != 0 ? 4 : 0);
                        BsonDocument cmd = null;
                        var sequences = new BsonDocument();
                        while (at < end)
                        {
                            if (body[at++] == 0) { cmd = document(body, ref at); continue; }
                            int stop = at + BinaryPrimitives.ReadInt32LittleEndian(body.AsSpan(at));
                            at += 4;
                            var items = new BsonArray();
                            sequences[cstring(body, ref at)] = items;
                            while (at < stop) items.Add(document(body, ref at));
                        }
                        cmd.AddRange(sequences);
                        var reply = command(c, cmd, cmd["$db"].AsString, scram, store);
                        if ((flags & 2) == 0) send(stream, request, OP_MSG, new byte[5], reply);
                    }
                    else
                    {
                        Console.Error.WriteLine($"mongod-stub: connection {c.id}: opcode {op} not spoken, closing");
                        return;
                    }
                }
            }
            catch (IOException) { }
            catch (Exception e) { Console.Error.WriteLine($"mongod-stub: connection {c.id}: {e.Message}, closing"); }
        }

        static BsonDocument command(Connection c, BsonDocument cmd, string db, Scram scram, Store store)
        {
            var name = cmd.GetElement(0).Name;
            try
            {
                switch (name)
                {
                    case "hello":
                    case "isMaster":
                    case "ismaster":
                        return hello(c, cmd, name == "hello", scram);
                    case "saslStart":
                        c.authenticated = false;
                        return scram.start(cmd, db, out c.conversation);
                    case "saslContinue":
                        return scram.next(cmd, c.conversation, ref c.authenticated);
                }
                if (!c.authenticated) throw new CommandError(13, "Unauthorized", $"Command {name} requires authentication");
                return store.run(name, cmd, db);
            }
            catch (CommandError e)
            {
                if (e.code == 59) Console.Error.WriteLine($"mongod-stub: {e.Message}");
                return new BsonDocument { { "ok", 0.0 }, { "errmsg", e.Message }, { "code", e.code }, { "codeName", e.name } };
            }
        }

        /// <summary>The handshake and heartbeat: this server is the writable primary of a replica set whose one member is the
        /// address the client reached it at; it offers both SCRAM mechanisms for its user.</summary>
        static BsonDocument hello(Connection c, BsonDocument cmd, bool is_hello, Scram scram)
        {
            var reply = new BsonDocument
            {
                { is_hello ? "isWritablePrimary" : "ismaster", true }, { "secondary", false },
                { "setName", "mongod-stub" }, { "setVersion", 1 }, { "electionId", election },
                { "hosts", new BsonArray { c.me } }, { "primary", c.me }, { "me", c.me },
                { "maxBsonObjectSize", 16 * 1024 * 1024 }, { "maxMessageSizeBytes", 48000000 }, { "maxWriteBatchSize", 100000 },
                { "localTime", DateTime.UtcNow }, { "logicalSessionTimeoutMinutes", 30 }, { "connectionId", c.id },
                { "minWireVersion", 0 }, { "maxWireVersion", 21 }, { "readOnly", false },
            };
            if (cmd.Contains("helloOk")) reply["helloOk"] = true;
            if (cmd.TryGetValue("saslSupportedMechs", out var user) && scram.knows(user.AsString))
                reply["saslSupportedMechs"] = new BsonArray { "SCRAM-SHA-1", "SCRAM-SHA-256" };
            reply["ok"] = 1.0;
            return reply;
        }

        static bool read(Stream s, byte[] buffer)
        {
            for (int at = 0, n; at < buffer.Length; at += n)
                if ((n = s.Read(buffer, at, buffer.Length - at)) == 0) return false;
            return true;
        }

        static string cstring(byte[] b, ref int at)
        {
            var end = Array.IndexOf(b, (byte)0, at);
            var s = Encoding.UTF8.GetString(b, at, end - at);
            at = end + 1;
            return s;
        }

        static BsonDocument document(byte[] b, ref int at)
        {
            var length = BinaryPrimitives.ReadInt32LittleEndian(b.AsSpan(at));
            var doc = BsonSerializer.Deserialize<BsonDocument>(b.AsSpan(at, length).ToArray());
            at += length;
            return doc;
        }

        static void send(Stream s, int response_to, int op, byte[] prefix, BsonDocument reply)
        {
            var bson = reply.ToBson();
            var m = new byte[16 + prefix.Length + bson.Length];
            BinaryPrimitives.WriteInt32LittleEndian(m, m.Length);
            BinaryPrimitives.WriteInt32LittleEndian(m.AsSpan(4), Interlocked.Increment(ref messages));
            BinaryPrimitives.WriteInt32LittleEndian(m.AsSpan(8), response_to);
            BinaryPrimitives.WriteInt32LittleEndian(m.AsSpan(12), op);
            prefix.CopyTo(m, 16);
            bson.CopyTo(m, 16 + prefix.Length);
            s.Write(m);
        }
    }

    /// <summary>A command's failure, answered as { ok: 0, errmsg, code, codeName }.</summary>
    sealed class CommandError : Exception
    {
        public readonly int code;
        public readonly string name;
        public CommandError(int code, string name, string message) : base(message) => (this.code, this.name) = (code, name);
    }
}
