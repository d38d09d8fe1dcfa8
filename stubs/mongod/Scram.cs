// The server side of SCRAM-SHA-1 and SCRAM-SHA-256 (RFC 5802, RFC 7677) as MongoDB carries it in saslStart/saslContinue,
// for the stand-in's one user of the admin database. SCRAM-SHA-1 salts MongoDB's password digest (hex MD5 of
// "user:mongo:password"); SCRAM-SHA-256 the password itself (NFKC for SASLprep). Only the derived keys are kept.
using System;
using System.Collections.Generic;
using System.Security.Cryptography;
using System.Text;
using MongoDB.Bson;

namespace mongod
{
    sealed class Scram
    {
        const int iterations = 4096;

        internal sealed class Key
        {
            public HashAlgorithmName hash;
            public byte[] salt, stored, server;
        }

        /// <summary>One authentication in progress on a connection.</summary>
        public sealed class Conversation
        {
            public Key key;
            public string gs2, first_bare, server_first, nonce;
            public bool skip_empty_exchange, proven;
        }

        readonly string _user;
        readonly Dictionary<string, Key> _keys;

        public Scram(string user, string password)
        {
            _user = user;
            _keys = new Dictionary<string, Key>
            {
                ["SCRAM-SHA-1"] = key(HashAlgorithmName.SHA1, Convert.ToHexStringLower(MD5.HashData(Encoding.UTF8.GetBytes($"{user}:mongo:{password}")))),
                ["SCRAM-SHA-256"] = key(HashAlgorithmName.SHA256, password.Normalize(NormalizationForm.FormKC)),
            };
        }

        static Key key(HashAlgorithmName hash, string password)
        {
            var salt = RandomNumberGenerator.GetBytes(16);
            var salted = Rfc2898DeriveBytes.Pbkdf2(Encoding.UTF8.GetBytes(password), salt, iterations, hash, hash == HashAlgorithmName.SHA1 ? 20 : 32);
            var client_key = CryptographicOperations.HmacData(hash, salted, Encoding.UTF8.GetBytes("Client Key"));
            return new Key
            {
                hash = hash, salt = salt, stored = CryptographicOperations.HashData(hash, client_key),
                server = CryptographicOperations.HmacData(hash, salted, Encoding.UTF8.GetBytes("Server Key")),
            };
        }

        /// <summary>Whether "db.user" (the handshake's saslSupportedMechs) names this user.</summary>
        public bool knows(string db_user) => db_user == "admin." + _user;

        static BsonDocument reply(bool done, string payload) => new BsonDocument
        {
            { "conversationId", 1 }, { "done", done }, { "payload", new BsonBinaryData(Encoding.UTF8.GetBytes(payload)) }, { "ok", 1.0 },
        };

        static CommandError failed() => new CommandError(18, "AuthenticationFailed", "Authentication failed.");

        /// <summary>saslStart: the client-first message "n,,n=user,r=nonce"; answers "r=nonce+ours,s=salt,i=iterations".</summary>
        public BsonDocument start(BsonDocument cmd, string db, out Conversation conversation)
        {
            conversation = null;
            if (!_keys.TryGetValue(cmd["mechanism"].AsString, out var key))
                throw new CommandError(334, "MechanismUnavailable", $"Received authentication for mechanism {cmd["mechanism"]} which is not enabled");
            var first = Encoding.UTF8.GetString(cmd["payload"].AsByteArray);
            var gs2 = first.IndexOf(',', first.IndexOf(',') + 1) + 1;
            var bare = first.Substring(gs2);
            var attributes = bare.Split(',');
            var user = attributes[0].StartsWith("n=") ? attributes[0].Substring(2).Replace("=2C", ",").Replace("=3D", "=") : null;
            if (db != "admin" || user != _user || !first.StartsWith("n,") || attributes.Length < 2 || !attributes[1].StartsWith("r="))
                throw failed();
            var options = cmd.GetValue("options", new BsonDocument()).AsBsonDocument;
            conversation = new Conversation
            {
                key = key, gs2 = first.Substring(0, gs2), first_bare = bare,
                nonce = attributes[1].Substring(2) + Convert.ToBase64String(RandomNumberGenerator.GetBytes(24)),
                skip_empty_exchange = options.GetValue("skipEmptyExchange", false).ToBoolean(),
            };
            conversation.server_first = $"r={conversation.nonce},s={Convert.ToBase64String(key.salt)},i={iterations}";
            return reply(false, conversation.server_first);
        }

        /// <summary>saslContinue: checks the client's proof of "c=<gs2 base64>,r=nonce,p=proof" against the stored key and
        /// answers the server signature "v=..."; then (unless the client skips it) the empty last step.</summary>
        public BsonDocument next(BsonDocument cmd, Conversation c, ref bool authenticated)
        {
            if (c == null) throw new CommandError(17, "ProtocolError", "No SASL session state found");
            if (c.proven)
            {
                authenticated = true;
                return reply(true, "");
            }
            var final = Encoding.UTF8.GetString(cmd["payload"].AsByteArray);
            var p = final.LastIndexOf(",p=");
            if (p < 0 || !final.StartsWith($"c={Convert.ToBase64String(Encoding.UTF8.GetBytes(c.gs2))},r={c.nonce},")) throw failed();
            var without_proof = final.Substring(0, p);
            byte[] proof;
            try { proof = Convert.FromBase64String(final.Substring(p + 3)); }
            catch (FormatException) { throw failed(); }
            var auth = Encoding.UTF8.GetBytes($"{c.first_bare},{c.server_first},{without_proof}");
            var signature = CryptographicOperations.HmacData(c.key.hash, c.key.stored, auth);
            if (proof.Length != signature.Length) throw failed();
            for (var i = 0; i < proof.Length; i++) proof[i] ^= signature[i];
            if (!CryptographicOperations.FixedTimeEquals(CryptographicOperations.HashData(c.key.hash, proof), c.key.stored)) throw failed();
            c.proven = true;
            authenticated = c.skip_empty_exchange;
            return reply(c.skip_empty_exchange, "v=" + Convert.ToBase64String(CryptographicOperations.HmacData(c.key.hash, c.key.server, auth)));
        }
    }
}
