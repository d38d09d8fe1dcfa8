/*
 * Helpers for reading and writing protobuf-net messages, each preceded by a fixed 32-bit length,
 * so several messages can follow one another on one stream. The try variants return false instead
 * of throwing. dispatch_to_factory reads a ShellSerializationHeader and hands the rest of the
 * stream to the factory whose name matches. A separate overload parses a Google.Protobuf message
 * from a whole byte array.
 */
namespace pelvario.ui.shell {
    using briribex.shell;
    using ProtoBuf;
    using System;
    using System.IO;
    using System.Threading.Tasks;

    static class ProtoBufSerializationHelper
    {
        public static bool try_deserialize<T>(this Stream stream, out T result)
        {
            // A null stream fails at once and nothing is logged.
            if( stream == null ) { result = default(T); return false; }
            try
            {
                result = deserialize<T>(stream);
                return true;
            }
            catch (Exception ex)
            {
                briribex.Log.Gen.Warn("try_deserialize failed for type {0}: {1}".fmt( typeof(T).FullName, ex.Message));
                result = default(T);
                return false;
            }
        }

        public static bool try_serialize<T>(Stream stream, T t)
        {
            try
            {
                serialize<T>(stream, t);
                return true;
            }
            catch
            {
                return false;
            }
        }

        /// <summary>
        /// After the header is read, the stream is positioned at the window data. The first factory
        /// whose name matches wins. The method returns null, not a Task, when the header cannot be
        /// read or no name matches.
        /// </summary>
        public static Task<IShellWindow> dispatch_to_factory(this Stream load_stream, params IShellWindowFactory[] factories )
        {
            ShellSerializationHeader header;
            if (try_deserialize<ShellSerializationHeader>(load_stream, out header))
            {
                foreach (var factory in factories)
                {
                    if (factory.name == header.name)
                    {
                        return factory.load_window(load_stream, header.version);
                    }
                }
            }
            return null;
        }

        public static void serialize<T>(Stream stream, T t)
        {
            // Fixed32 writes a four-byte length before the message, so deserialize reads exactly
            // one message and leaves the stream at the next one.
            Serializer.SerializeWithLengthPrefix<T>(stream, t, PrefixStyle.Fixed32);
        }

        public static T deserialize<T>(Stream stream)
        {
            return Serializer.DeserializeWithLengthPrefix<T>(stream, PrefixStyle.Fixed32);
        }

        public static bool try_write_to_file<T>(FileStream stream, T t)
        {
            try
            {
                Serializer.SerializeWithLengthPrefix<T>(stream, t, PrefixStyle.Fixed32);
                return true;
            }
            catch
            {
                return false;
            }
        }

        /// <summary>
        /// Uses Google.Protobuf with no length prefix: the whole array is parsed as one message.
        /// </summary>
        public static T deserialize<T>(byte[] bytes) where T : Google.Protobuf.IMessage,new()
        {
            var res = new T();
            Google.Protobuf.MessageExtensions.MergeFrom(res, bytes);
            return res;
        }

    }
}
