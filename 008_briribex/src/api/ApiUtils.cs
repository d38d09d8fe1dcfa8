/*
 * Frames protobuf messages as one length byte, the header message, then an optional body message.
 * The serialize extensions size both parts, allocate an exact array and write into it; deserialize
 * reads the length byte to split a buffer back into a header and a body, returned together in a
 * DeserializeResult.
 */
using Google.Protobuf;
using System.IO;

namespace briribex.api
{
    internal static partial class ApiUtils
    {
        public static byte[] serialize<T>(this RequestHeader header, T body) where T : IImmutableMessage
        {
            int body_length = body != null ? body.CalculateSize() : 0;
            checked
            {
                // The length byte counts itself, so a 10-byte header stores 11 and the body starts
                // at offset 11.
                int header_length = header.CalculateSize() + 1;
                byte[] result = new byte[header_length + body_length];

                // The stream wraps the fixed-size array and cannot grow, so the writes must match
                // the computed sizes exactly.
                using (MemoryStream s = new MemoryStream(result))
                {
                    // Inside checked, this cast throws OverflowException once the header plus its
                    // prefix exceeds 255 bytes.
                    s.WriteByte((byte)header_length);
                    header.WriteTo(s);
                    if (body != null)
                    {
                        body.WriteTo(s);
                    }
                }

                return result;
            }
        }

        public struct DeserializeResult<THeader, TBody>
        {
            public THeader header;
            public TBody body;
        }

        private static DeserializeResult<THeader, TBody> mkresult<THeader, TBody>(THeader header, TBody body)
        {
            return new DeserializeResult<THeader, TBody>()
            {
                header = header,
                body = body,
            };
        }

        public static unsafe DeserializeResult<THeader, TBody> deserialize<THeader, TBody>(
            byte* buffer,
            long buffer_length
        )
            where THeader : Google.Protobuf.IMessage, new()
            where TBody : class, Google.Protobuf.IMessage, new()
        {
            if (buffer_length < 1)
            {
                throw new System.ArgumentException("Buffer does not contain a header length", "buffer_length");
            }

            byte header_length = buffer[0];
            // A value of 0 or past the end is rejected; 1 means an empty header, which parses to a
            // default THeader.
            if (header_length < 1 || header_length > buffer_length)
            {
                throw new System.ArgumentException("Header length is out of range of the buffer", "buffer");
            }

            THeader header = new THeader();
            header.MergeFrom(new UnmanagedMemoryStream(buffer + 1, header_length - 1));

            TBody body = new TBody();
            // With no bytes after the header the body stays a new empty TBody rather than null.
            // Example: length 20 and first byte 11 give header bytes 1 to 10 and a 9-byte body.
            if (buffer_length > header_length)
            {
                body.MergeFrom(new UnmanagedMemoryStream(buffer + header_length, buffer_length - header_length));
            }

            return mkresult(header, body);
        }

        public static unsafe DeserializeResult<THeader, TBody> deserialize<THeader, TBody>(
            byte[] buffer
        )
            where THeader : Google.Protobuf.IMessage, new()
            where TBody : class, Google.Protobuf.IMessage, new()
        {
            // Pinning lets the pointer overload read the array; an empty array fails that
            // overload's length check before any byte is read.
            fixed (byte* bytes = buffer)
            {
                return deserialize<THeader, TBody>(
                    bytes,
                    buffer.Length
                );
            }
        }

        public static byte[] serialize<T>(this ResponseHeader header, T body) where T : IImmutableMessage
        {
            int header_length = 1 + header.CalculateSize();
            int body_length = body == null ? 0 : body.CalculateSize();

            checked
            {
                byte[] result = new byte[header_length + body_length];
                using (MemoryStream s = new MemoryStream(result))
                {
                    // Same layout and 255-byte header limit as the request overload.
                    s.WriteByte((byte)header_length);
                    header.WriteTo(s);
                    if (body != null)
                    {
                        body.WriteTo(s);
                    }
                }
                return result;
            }
        }

        /// <summary>
        /// Writes a header-only frame, so the length byte equals the array length.
        /// </summary>
        public static byte[] serialize(this ResponseHeader header)
        {
            int header_length = 1 + header.CalculateSize();

            checked
            {
                byte[] result = new byte[header_length];
                using (MemoryStream s = new MemoryStream(result))
                {
                    s.WriteByte((byte)header_length);
                    header.WriteTo(s);
                }
                return result;
            }
        }
    }
}
