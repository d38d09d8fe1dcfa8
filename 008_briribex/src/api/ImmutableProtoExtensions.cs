/*
 * Serializes immutable protobuf wrappers with Google.Protobuf's CodedOutputStream, either onto a
 * caller's stream or into a byte array of exactly the computed size.
 */
using Google.Protobuf;
using Google.Protobuf.Collections;
using System.IO;

namespace briribex.api
{
    public static class ImmutableProtoExtensions
    {
        public static void WriteTo(this IImmutableMessage message, Stream output)
        {
            var service_output = new CodedOutputStream(output);
            message.WriteTo(service_output);
            // Flush moves the coded stream's buffered bytes into output; skipping it can leave the
            // tail of the message unwritten.
            service_output.Flush();
        }

        public static byte[] ToByteArray(this IImmutableMessage message)
        {
            var result = new byte[message.CalculateSize()];
            var service_output = new CodedOutputStream(result);
            message.WriteTo(service_output);
            // Throws if WriteTo did not fill the array exactly, which is when CalculateSize and
            // WriteTo disagree.
            service_output.CheckNoSpaceLeft();
            return result;
        }
    }
}
