/*
 * Writes and reads sequences of protobuf messages as length-delimited records, each message
 * preceded by its varint length, so many messages can share one stream or byte array. A cached
 * MessageParser for each message type does the parsing.
 */
using System.Collections;
using System.Collections.Generic;
using System.Linq;

using Google.Protobuf;
using System.IO;
using Google.Protobuf.Collections;

namespace briribex.utils.proto
{
    static class StreamHelper
    {
        public static void WriteProtos<T>(Stream stream, T value) 
            where T : IMessage<T> 
            => WriteProtos(stream, new[] { value });

        public static void WriteProtos<T>(Stream stream, IEnumerable<T> source)
            where T : IMessage<T>
        {
            foreach (var value in source)
                value.WriteDelimitedTo(stream);
        }

        public static IEnumerable<T> ReadProtos<T>(byte[] bytes) 
            where T : IMessage<T>, new()
            => ReadProtos<T>(new MemoryStream(bytes));

        public static IEnumerable<T> ReadProtos<T>(Stream fs)
            where T : IMessage<T>, new()
        {
            // Reads until the position reaches the stream's length, so the stream must support
            // Position and Length. Enumeration is lazy: each record is parsed only when requested.
            for(var parser = ProtoHelper<T>.parser; fs.Position < fs.Length; )
            {
                T ret;
                // A record that fails to parse, such as a truncated last one, ends the sequence
                // silently, and the records before it are still returned.
                try
                {
                    ret = parser.ParseDelimitedFrom(fs);
                }
                catch
                {      
                    break;
                }
                yield return ret;
            }                 
        }

        public static class ProtoHelper<T> 
            where T : IMessage<T>, new()
        {
            /// <summary>
            /// Created once per closed message type and reused by every read.
            /// </summary>
            public static readonly MessageParser<T> parser = new MessageParser<T>(() => new T());
        }

        /// <summary>
        /// Produces the same record format as WriteProtos, which ReadProtos(byte[]) can read back.
        /// </summary>
        public static byte[] ToDelimitedByteArray<T>(IEnumerable<T> source)
            where T : IMessage<T>
        {
            using (var ms = new MemoryStream())
            {
                foreach (var item in source)
                    item.WriteDelimitedTo(ms);
                return ms.ToArray();
            }
        }
    }
}
