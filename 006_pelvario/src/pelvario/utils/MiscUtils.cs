/*
 * Provides static helpers for protobuf-net messages, GZip byte compression and a description of
 * the WPF element holding keyboard focus. Every message is written and read with a fixed 4-byte
 * length prefix, so single-message and list serialization share one format. serialize_proto writes
 * a one-item list, and deserialize_proto_list reads prefixed messages until the bytes run out.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.IO.Compression;
using System.Windows.Input;
using ProtoBuf;

namespace pelvario.utils
{
    public static class MiscUtils
    {
        public static T deserialize_proto<T>(byte[] proto_bytes)
        {
            // Reads only the first prefixed message; any bytes after it are ignored.
            using (var input_stream = new MemoryStream(proto_bytes))
                return Serializer.DeserializeWithLengthPrefix<T>(input_stream, PrefixStyle.Fixed32);
        }

        public static IEnumerable<T> deserialize_proto_list<T>(byte[] proto_bytes)
        {
            var list = new List<T>();
            using (var input_stream = new MemoryStream(proto_bytes))
            {
                // Two messages of 3 and 5 bytes take 4+3+4+5 = 16 bytes, and the loop runs twice.
                // An empty array gives an empty list.
                while (input_stream.Position < input_stream.Length)
                {
                    list.Add(
                        Serializer.DeserializeWithLengthPrefix<T>(
                            input_stream,
                            PrefixStyle.Fixed32));
                }
            }   
            return list;
        }

        public static byte[] serialize_proto<T>(T t)
        {
            return serialize_proto_list(new[] { t });
        }

        public static byte[] serialize_proto_list<T>(IEnumerable<T> t_list)
        {
            using (var stream = new MemoryStream())
            {
                t_list.ForEach(
                    t =>
                    Serializer.SerializeWithLengthPrefix(
                        stream,
                        t,
                        PrefixStyle.Fixed32));

                stream.Position = 0;
                return stream.ToArray();
            }   
        }

        /// <summary>
        /// Copies by a full serialize-and-read round trip, so only what the serializer writes
        /// survives in the copy.
        /// </summary>
        public static T clone_proto<T>(this T t)
        {
            using (var stream = new MemoryStream())
            {
                Serializer.SerializeWithLengthPrefix(stream, t, PrefixStyle.Fixed32);
                stream.Position = 0;
                return Serializer.DeserializeWithLengthPrefix<T>(stream, PrefixStyle.Fixed32);
            }  
        }

        /// <summary>
        /// Objects count as equal when their prefixed encodings match byte for byte; differing
        /// lengths return false without comparing bytes.
        /// </summary>
        public static bool are_protos_equal<T>(T t1, T t2)
        {
            var b1 = serialize_proto(t1);
            var b2 = serialize_proto(t2);

            if (b1.Length == b2.Length)
            {
                for (var i = 0; i < b1.Length; i++)
                    if (!b1[i].Equals(b2[i]))
                        return false;

                return true;
            }

            return false;
        }

        public static byte[] compress(byte[] data)
        {
            byte[] compressed_data;
            using (var ms = new MemoryStream())
            {
                // The GZipStream must be disposed to flush its final block before the bytes are
                // read. This using ends before ToArray, which still works on a closed
                // MemoryStream.
                using (var ds_stream = new GZipStream(ms, CompressionMode.Compress))
                using (var num_stream = new MemoryStream(data))
                    num_stream.CopyTo(ds_stream);

                compressed_data = ms.ToArray();
            }
            
            return compressed_data;
        }

        public static byte[] decompress(byte[] compressed_data)
        {
            byte[] new_data;
            using (var in_stream = new MemoryStream(compressed_data))
            using (var ds_stream = new GZipStream(in_stream, CompressionMode.Decompress))
            using (var out_stream = new MemoryStream())
            {
                ds_stream.CopyTo(out_stream);
                new_data = out_stream.ToArray();
            }

            return new_data;
        }

        /// <summary>
        /// Describes the WPF element with keyboard focus as text. It returns "NO FOCUS" when
        /// nothing has focus, and uses the type name when the element's Name is empty.
        /// </summary>
        public static string who_has_keyboard_focus()
        {
            var elem = Keyboard.FocusedElement;
            if (elem == null)
                return "NO FOCUS";

            var fwe = elem as System.Windows.FrameworkElement;
            if (fwe != null)
            {
                var name = (fwe.Name != null && fwe.Name.Length > 0) ? fwe.Name : fwe.GetType().ToString();
                return "FrameworkElement [" + name + "]";
            }
            var fce = elem as System.Windows.FrameworkContentElement;
            if (fce != null)
            {
                var name = (fce.Name != null && fce.Name.Length > 0) ? fce.Name : fce.GetType().ToString();
                return "FrameworkContentElement [" + name + "]";
            }

            return "Element of type [" + elem.GetType().ToString() + "] has focus";
        }
    }
}
