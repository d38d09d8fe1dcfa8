/*
 * File-level wrappers over StreamHelper for length-delimited protobuf messages: reading a whole
 * file into a list, appending to a file, or overwriting it. Reads open the file through SafeOpen,
 * which turns any open error into a null stream, so a missing or unopenable file yields an empty
 * list instead of an exception. Writes call File.Open directly.
 */
using Google.Protobuf;
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace briribex.utils.proto
{
    static class FileStreamHelper
    {
        public static class ProtoHelper<T> 
            where T : IMessage<T>, new()
        {
            public static readonly string default_file_path;
        }

        public static List<T> ReadProtos<T>(string path, bool check_existence_first = true)
            where T : IMessage<T>, new()
        {
            // With the check turned off, a missing file still ends up as an empty list, because
            // SafeOpen returns null.
            if (check_existence_first && !File.Exists(path))
                return new List<T>(0);
            using (var fs = FileStreamHelper.SafeOpen(path, FileMode.Open, FileAccess.Read, FileShare.Read))
            {
                if (fs == null)
                    return new List<T>(0);
                // The list is filled before the using block disposes the stream. This matters
                // because StreamHelper.ReadProtos reads lazily.
                return new List<T>(StreamHelper.ReadProtos<T>(fs));
            }
        }

        public static void AppendProtos<T>(string path, T value)
            where T : IMessage<T>
            => AppendProtos(path, new[] { value });

        public static void AppendProtos<T>(string path, IEnumerable<T> source)
            where T : IMessage<T>
        {
            // FileMode.Append creates the file if it is missing and writes after any existing
            // records. FileShare.Read lets readers open the file meanwhile.
            using (var fs = File.Open(path, FileMode.Append, FileAccess.Write, FileShare.Read))
                StreamHelper.WriteProtos<T>(fs, source);
        }

        public static void WriteProtos<T>(string path, IEnumerable<T> source)
            where T : IMessage<T>
        {
            // FileMode.Create replaces any existing file content.
            using (var fs = File.Open(path, FileMode.Create, FileAccess.Write, FileShare.Read))
                StreamHelper.WriteProtos<T>(fs, source);
        }

        public static FileStream SafeOpen(string path, FileMode mode, FileAccess access, FileShare share)
            => SafeOpen(path, mode, access, share, out var message);


        /// <summary>
        /// Catches every exception from File.Open and returns null, with the exception text in
        /// error_message. On success error_message is null.
        /// </summary>
        public static FileStream SafeOpen(string path, FileMode mode, FileAccess access, FileShare share, out string error_message)
        {
            FileStream ret;
            try
            {
                ret = File.Open(path, mode, access, share);
                error_message = null;
            }
            catch (Exception ex)
            {
                error_message = ex.ToString();
                ret = null;
            }
            return ret;
        }
    }
}
