/*
 * Reads stored values back from a PersistenceService by namespace and key. Each returned
 * ByteString becomes a typed value through protobuf-net, using a fixed 32-bit length prefix. Every
 * retrieve follows the same path: send a RetrieveRequest and await it. On failure it logs the
 * error code and any exception message and returns an empty dictionary; otherwise it deserializes
 * each element into the result.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Threading.Tasks;
using Google.Protobuf;
using ProtoBuf.Meta;
using briribex.api.core;
using briribex.api.persistence;
using briribex;

namespace briribex.history
{
    public static class Persister
    {
        /// <summary>
        /// Namespace that holds the average volume profiles.
        /// </summary>
        const string persist_ns = "volume_distribution";
        static readonly LoggerContext _log = new LoggerContext(Log.ADBridge, "Persister");

        static ByteString serialize<T>(T obj)
        {
            var m = new MemoryStream();
            // The length prefix is written ahead of the payload. The stream is rewound because
            // ByteString.FromStream copies from the current position.
            ProtoBuf.Serializer.SerializeWithLengthPrefix(m, obj, ProtoBuf.PrefixStyle.Fixed32);
            m.Seek(0, SeekOrigin.Begin);
            return ByteString.FromStream(m);
        }

        static T deserialize<T>(ByteString buffer)
        {
            // Expects the same Fixed32 prefix that serialize writes.
            return ProtoBuf.Serializer.DeserializeWithLengthPrefix<T>(new MemoryStream(buffer.ToByteArray()),
                ProtoBuf.PrefixStyle.Fixed32);
        }

        public static async Task<Dictionary<string, double[]>> retrieve_average_volume_profiles(
            PersistenceService persistence_service,
            IEnumerable<string> key_list)
        {

            var elements = new Dictionary<string, double[]>();
            var promise = persistence_service.retrieve(new RetrieveRequest
            {
                Ns = persist_ns,
                Key = new GenericKeyCollection(key_list)
            });
            var response = await promise;

            if (!response.is_ok)
            {
                _log.error(" Error code: " + response.code);
                if (response.exception != null)
                    _log.error($" {response.exception.message}");

                return elements;
            }

            // Results are keyed by each profile's Security field, not by the element key, so two
            // profiles with the same Security make Add throw.
            foreach (var e in response.content.Elements)
            {
                var prof = deserialize<AvgVolProfile>(e.Value);
                elements.Add(prof.Security, prof.Profile.ToArray());
            }

            return elements;
        }

        public static Task<Dictionary<string, string>> retrieve_symbols(
            PersistenceService persistence_service)
        {
            // No key list is passed, so the request carries a GenericKeyCollection built from
            // null.
            return retrieve_any_key<string>(persistence_service, "symbol");
        }

        public static Task<Dictionary<string, double[]>> retrieve_slice_distributions(
            PersistenceService persistence_service,
            IEnumerable<string> key_list)
        {
            return retrieve_any_key<double[]>(persistence_service, "slice_raw", key_list);
        }

        static async Task<Dictionary<string, T>> retrieve_any_key<T>(
            PersistenceService persistence_service,
            string ns,
            IEnumerable<string> key_list = null)
        {
            var elements = new Dictionary<string, T>();
            var promise = persistence_service.retrieve(new RetrieveRequest
            {
                Ns = ns,
                Key = new GenericKeyCollection(key_list)
            });
            var response = await promise;

            if (!response.is_ok)
            {
                _log.error(" Error code: " + response.code);
                if (response.exception != null)
                    _log.error($" {response.exception.message}");

                return elements;
            }

            foreach (var e in response.content.Elements)
            {
                // Unlike the profile retrieval, these results keep the element key returned by the
                // service.
                var v = deserialize<T>(e.Value);
                elements.Add(e.Key, v);
            }

            return elements;
        }
    }
}
