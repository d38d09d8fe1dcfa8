using System;
using System.Runtime.InteropServices;
using System.Text;

namespace briribex.utils {

    /// <summary>
    /// Managed methods to the native Spark library for operating especially on the host platform.
    /// </summary>
    static class BRIRIBEXNativeMethods {

        /// <summary>
        /// Every import below binds to this name, so renaming the native library means changing
        /// only this constant.
        /// </summary>
        public const string LibName = "libspark";

        /// <summary>
        /// argc should equal argv.Length; each string is marshalled as an ANSI char pointer.
        /// </summary>
        [DllImport(LibName)]
        public static extern void provide_command_line([MarshalAs(UnmanagedType.LPArray, ArraySubType = UnmanagedType.LPStr)] string[] argv, int argc);


        [DllImport(LibName)]
        public static extern int get_random_port();

        // keeps native library inside working set - may exit process during loading
        [DllImport(LibName)]
        public static extern void init_spark_lib();

        [DllImport(LibName)]
        public static extern void finit_spark_lib();


        // time in nanoseconds, glibc library clock_gettime(CLOCK_REALTIME, &tm)
        [DllImport(LibName)]
        public static extern UInt64 ll_now();

        /// <summary>
        /// Windows change Command Line Title
        /// </summary>
        /// <param name="lpConsoleTitle">Console Title</param>
        [DllImport("kernel32.dll")]
        public static extern bool SetConsoleTitle(string lpConsoleTitle);

        /// <summary>
        /// The caller supplies the buffer and its length; the bool result reports success instead
        /// of an exception escaping the native call.
        /// </summary>
        [DllImport(LibName, CharSet = CharSet.Ansi, EntryPoint="initialize_nothrow")]
        public extern static bool initialize_nothrow(StringBuilder buffer, int length);
    }

}
