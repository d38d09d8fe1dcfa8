/*
 * Collects diagnostics as gzip-compressed protobuf ByteStrings: the application log file, the
 * newest recent crash dump with its timestamp, and an export of the Windows Application event log.
 * The crash-dump and event-log readers log their errors and return ByteString.Empty.
 */
using ProtoBuf;
using briribex;
using System;
using System.IO;
using System.Linq;
using System.Runtime.InteropServices;
using briribex.support;
using Google.Protobuf;
using pelvario.config;

namespace pelvario {
public static class LogUtil
{
    // Path to the log file: <data_path>\logging\log.
    static string log_path = Path.Combine(Configuration.get<briribex.config.System>().data_path, "logging", "log");

    // GZip compress log file and return byte stream to it.
    // Returns empty ByteString in case of an error or if the log file is missing.
    public static ByteString read_logs_compressed()
    {
        return FileUtils.read_and_gzip(log_path);
    }
    
    public static (ByteString, DateTime) read_latest_crash_dump()
    {
        string dumps_dir = @"c:\programdata\briribex\crash_dumps";
        FileUtils.keep_n_matching_files(dumps_dir, "*.gz", 4);
        try
        {
            if (Directory.Exists(dumps_dir))
            {
                // Picks the newest .dmp by UTC last-write time: the ascending sort followed by
                // Reverse puts the latest first.
                var latest_dump = Directory.GetFiles(dumps_dir, "*.dmp")
                    .Select(f => new {name = f, modified = File.GetLastWriteTimeUtc(f)})
                    .OrderBy(f => f.modified).Select(f => f).Reverse().FirstOrDefault();
                // Only dumps written within the last five days are sent; for example, a dump last
                // written six days ago yields ByteString.Empty with DateTime.MinValue.
                if (latest_dump != null && (DateTime.UtcNow - latest_dump.modified) <= TimeSpan.FromDays(5))
                {
                    // A null or empty path from the in-place gzip counts as failure and falls
                    // through to the empty result; the returned timestamp is the original .dmp's.
                    var gzipped_dump = FileUtils.gzip_file_in_place(latest_dump.name);
                    if (!String.IsNullOrEmpty(gzipped_dump))
                    {
                        using (var stream = File.OpenRead(gzipped_dump))
                            return (Google.Protobuf.ByteString.FromStream(stream), latest_dump.modified);
                    }
                }
            }
        }
        catch (Exception e)
        {
            Log.Gen.error($"Failed to read crash dumps. Exception: {e.Message}");
        }
        return (Google.Protobuf.ByteString.Empty, DateTime.MinValue);
    }
    
    private static class NativeMethods
    {
        /// <summary>
        /// SetLastError lets the failure branch read the Win32 error code through
        /// Marshal.GetLastWin32Error.
        /// </summary>
        [DllImport("wevtapi.dll", SetLastError = true, CharSet = CharSet.Auto)]
        public static extern bool EvtExportLog(
            IntPtr session,
            [MarshalAs(UnmanagedType.LPWStr)] string path,
            [MarshalAs(UnmanagedType.LPWStr)] string query,
            [MarshalAs(UnmanagedType.LPWStr)] string targetPath,
            EventExportLogFlags flags);

        [Flags]
        public enum EventExportLogFlags
        {
            ChannelPath = 0x1,
            LogfilePath = 0x2,
            TolerateQueryErrors = 0x1000
        }
    }

    // Export the Windows Application event log and return it gzip compressed.
    // Returns empty ByteString in case of an error.
    public static ByteString read_windows_event_log()
    {
        string tmp_path = Path.Combine(Path.GetTempPath(), Path.GetTempFileName() + ".evtx");
        // ChannelPath makes "Application" a channel name, and the "*" query selects all events.
        bool exported = NativeMethods.EvtExportLog(IntPtr.Zero, "Application", "*", tmp_path,
            NativeMethods.EventExportLogFlags.ChannelPath);
        if (exported)
        {
            ByteString ret = FileUtils.read_and_gzip(tmp_path);
            // The temporary .evtx is deleted only after its contents have been read and
            // compressed.
            FileUtils.try_delete(tmp_path);
            return ret;
        }
        else
        {
            var error_message = new System.ComponentModel.Win32Exception(Marshal.GetLastWin32Error()).Message;
            Log.Gen.error("Error exporting windows event log. " + error_message);
            return ByteString.Empty;
        }
    }
}
}
