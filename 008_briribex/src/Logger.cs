/*
 * Sends log messages and assertion failures to the native logger in libspark. A Logger holds one
 * Subsystem and forwards each message to the native Logger_log, together with a Level and the
 * caller's file and line. LoggerContext wraps a Logger to add a fixed prefix and suffix. The
 * static Log class builds a Logger per subsystem on request and holds the assert helpers, which
 * log at fatal level, raise OnSystemCrashing and then end the process.
 */
using System;
using System.Diagnostics;
using System.Runtime.InteropServices;

namespace briribex
{
    /// <summary>
    /// A small value type whose only state is its subsystem, so copying it is cheap;
    /// default(Logger) logs under Subsystem.gen, whose value is 0.
    /// </summary>
    public readonly struct Logger
    {
        readonly Subsystem _sys;

        internal Logger(Subsystem sys)
        {
            _sys = sys;
        }

        /// <summary>
        /// Resolved from the libspark native library on first call; Level and Subsystem cross the
        /// boundary as their integer values.
        /// </summary>
        [DllImport("libspark")]
        static extern void Logger_log(Level level, Subsystem subsystem, string message, string file, int line);

        /// <summary>
        /// The compiler fills file and line at each call site when they are left out, so the native
        /// log records where diag was called from, not this method.
        /// </summary>
        public void diag(string message, [System.Runtime.CompilerServices.CallerFilePath]  string file = "", [System.Runtime.CompilerServices.CallerLineNumber] int line = 0)
        {
            Logger_log(Level.Diag, _sys, message, file, line);
        }

        public void info(string message, [System.Runtime.CompilerServices.CallerFilePath]  string file = "", [System.Runtime.CompilerServices.CallerLineNumber] int line = 0)
        {
            Logger_log(Level.Info, _sys, message, file, line);
        }

        public void warn(string message, [System.Runtime.CompilerServices.CallerFilePath]  string file = "", [System.Runtime.CompilerServices.CallerLineNumber] int line = 0)
        {
            Logger_log(Level.Warn, _sys, message, file, line);
        }

        public void error(string message, [System.Runtime.CompilerServices.CallerFilePath]  string file = "", [System.Runtime.CompilerServices.CallerLineNumber] int line = 0)
        {
            Logger_log(Level.Error, _sys, message, file, line);
        }

        public void fatal(string message, [System.Runtime.CompilerServices.CallerFilePath]  string file = "", [System.Runtime.CompilerServices.CallerLineNumber] int line = 0)
        {
            Logger_log(Level.Fatal, _sys, message, file, line);
        }

        // The NLog-style names the shell calls, onto the same native logger.
        public void Trace(string message, [System.Runtime.CompilerServices.CallerFilePath] string file = "", [System.Runtime.CompilerServices.CallerLineNumber] int line = 0) => Logger_log(Level.Diag, _sys, message, file, line);
        public void Info(string message, [System.Runtime.CompilerServices.CallerFilePath] string file = "", [System.Runtime.CompilerServices.CallerLineNumber] int line = 0) => Logger_log(Level.Info, _sys, message, file, line);
        public void Warn(string message, [System.Runtime.CompilerServices.CallerFilePath] string file = "", [System.Runtime.CompilerServices.CallerLineNumber] int line = 0) => Logger_log(Level.Warn, _sys, message, file, line);
        public void Error(string message, [System.Runtime.CompilerServices.CallerFilePath] string file = "", [System.Runtime.CompilerServices.CallerLineNumber] int line = 0) => Logger_log(Level.Error, _sys, message, file, line);

        /// <summary>NLog's Trace and Debug log as Diag; Info to Fatal share their numbers with Level.</summary>
        public void Log(NLog.LogLevel level, string message, [System.Runtime.CompilerServices.CallerFilePath] string file = "", [System.Runtime.CompilerServices.CallerLineNumber] int line = 0) =>
            Logger_log((Level)Math.Max(level.Ordinal, (int)Level.Diag), _sys, message, file, line);
    }

    /// <summary>
    /// Carries a Logger plus optional text put around every message; the struct is readonly, so a
    /// context never changes after it is built.
    /// </summary>
    public readonly struct LoggerContext
    {
        private readonly string _prefix;
        private readonly string _suffix;
        private readonly Logger _logger;

        public LoggerContext(Logger logger, string prefix, string suffix)
        {
            _prefix = prefix;
            _suffix = suffix;
            _logger = logger;
        }

        /// <summary>
        /// These methods take no caller-info parameters, so the file and line passed on are those
        /// of the call inside LoggerContext, not of the code that called it.
        /// </summary>
        public void diag(string message)
        {
            _logger.diag(_fmt(message));
        }

        public void info(string message)
        {
            _logger.info(_fmt(message));
        }

        public void warn(string message)
        {
            _logger.warn(_fmt(message));
        }

        public void error(string message)
        {
            _logger.error(_fmt(message));
        }

        public void fatal(string message)
        {
            _logger.fatal(_fmt(message));
        }

        /// <summary>
        /// Each part is added only when it is not null; for example, prefix "[A] ", suffix " !" and
        /// message "x" give "[A] x !", and with both null the message is returned unchanged.
        /// </summary>
        private string _fmt(string message) 
        {
            if (_prefix != null)
            {
                message = _prefix + message;
            }

            if (_suffix != null)
            {
                message = message + _suffix;
            }

            return message;
        }
    }

    /// <summary>
    /// The one Log: these loggers and asserts go to the native logger; 007 Log.cs adds init,
    /// shutdown and the NLog setup for the shell's own NLog loggers.
    /// </summary>
    public static partial class Log
    {
        /// <summary>
        /// Each getter builds a new Logger struct on every access, so no logger state is shared or
        /// cached; Sdk and Http are the only public ones.
        /// </summary>
        internal static Logger Gen { get => new Logger(Subsystem.gen); }
        internal static Logger Config { get => new Logger(Subsystem.Config); }
        internal static Logger ZalsaTor { get => new Logger(Subsystem.ZalsaTor); }
        internal static Logger Md { get => new Logger(Subsystem.md); }
        internal static Logger Api { get => new Logger(Subsystem.Api); }
        internal static Logger Persist { get => new Logger(Subsystem.Persist); }
        internal static Logger User { get => new Logger(Subsystem.User); }
        internal static Logger OrderMan { get => new Logger(Subsystem.OrderMan); }
        internal static Logger Assert { get => new Logger(Subsystem.Assert); }
        internal static Logger Ui { get => new Logger(Subsystem.Ui); }
        internal static Logger Testing { get => new Logger(Subsystem.Testing); }
        internal static Logger DataFlow { get => new Logger(Subsystem.DataFlow); }
        public static Logger Sdk { get => new Logger(Subsystem.Sdk); }
        public static Logger Http { get => new Logger(Subsystem.Http); }
        internal static Logger FIX { get => new Logger(Subsystem.Fix); }
        internal static Logger iLink3 { get => new Logger(Subsystem.iLink3); }
        internal static Logger ADBridge { get => new Logger(Subsystem.ADBridge); }
        internal static Logger Metric { get => new Logger(Subsystem.Metric); }
        internal static Logger Sync { get => new Logger(Subsystem.Sync); }
        internal static Logger ML { get => new Logger(Subsystem.ML); }
        internal static Logger WebApiData { get => new Logger(Subsystem.WebApiData); }

        /// <summary>
        /// Maps a Level onto the matching Logger method; NoLog, Sys and any value outside the enum
        /// fall through to default and are logged as info.
        /// </summary>
        internal static void log_at(this Logger logger, Level level, string message)
        {
            switch (level)
            {
                case Level.Diag:
                    logger.diag(message);
                    break;
                case Level.Warn:
                    logger.warn(message);
                    break;
                case Level.Error:
                    logger.error(message);
                    break;
                case Level.Fatal:
                    logger.fatal(message);
                    break;
                case Level.Info:
                default:
                    logger.info(message);
                    break;
            }
        }

        /// <summary>
        /// Because of Conditional("DEBUG"), calls to this method, including the evaluation of their
        /// arguments, are left out of builds that do not define DEBUG.
        /// </summary>
        [Conditional("DEBUG")]
        public static void assert_d( bool test, string message = "", [System.Runtime.CompilerServices.CallerFilePath] string file = "assert", [System.Runtime.CompilerServices.CallerLineNumber] int line = 0)
        {
            assert(test, message, file, line);
        }

        /// <summary>
        /// On failure the steps run in order: log fatally with the caller's file and line, break
        /// into an attached debugger, tell OnSystemCrashing subscribers with a StackTrace taken
        /// here, and finally exit with code -1, so nothing after a failed assert runs.
        /// </summary>
        public static void assert(bool test, string message = "", [System.Runtime.CompilerServices.CallerFilePath] string file = "assert", [System.Runtime.CompilerServices.CallerLineNumber] int line = 0)
        {
            if (!test)
            {
                Log.Assert.fatal(message, file, line);

                if (Debugger.IsAttached)
                {
                    Debugger.Break();
                }

                OnSystemCrashing?.Invoke($"Fatal Assert: {message} at {file}:{line}", new StackTrace());

                Environment.Exit(-1);
            }
        }

        /// <summary>
        /// The assert call here uses its own call site for file and line, so a failure reports this
        /// helper's location with an empty message.
        /// </summary>
        public static void notnull<T>(T o) where T : class
        {
            assert(o != null);
        }

        public static void isnull<T>(T o) where T : class
        {
            assert(o == null);
        }

        /// <summary>
        /// Subscribers get a text message and a details object; assert passes a StackTrace as the
        /// details, while system_is_crashing passes whatever its caller gives.
        /// </summary>
        internal static event Action<string, object> OnSystemCrashing = null;

        /// <summary>
        /// Raises OnSystemCrashing without logging or ending the process; with no subscribers it
        /// does nothing.
        /// </summary>
        internal static void system_is_crashing(string message, object details)
        {
            OnSystemCrashing?.Invoke(message, details);
        }

        /// <summary>
        /// Does not stop the process: a false test only writes a warn-level entry through
        /// debug_fatal, using the original caller's file and line.
        /// </summary>
        public static void debug_assert(this Logger logger, bool test, string message = "", 
            [System.Runtime.CompilerServices.CallerFilePath] string file = "debug_assert", 
            [System.Runtime.CompilerServices.CallerLineNumber] int line = 0)
        {
            if (!test)
            {
                logger.debug_fatal(message, file, line);
            }
        }

        /// <summary>
        /// Despite the fatal in its name, this logs at warn level and returns normally.
        /// </summary>
        public static void debug_fatal(this Logger logger, string message, 
            [System.Runtime.CompilerServices.CallerFilePath] string file = "", 
            [System.Runtime.CompilerServices.CallerLineNumber] int line = 0)
        {
            logger.warn(message, file, line);
        }

        /// <summary>
        /// Both strings are marshalled as null-terminated ANSI strings when this delegate crosses
        /// into native code.
        /// </summary>
        private delegate void on_crash_callback(
            [MarshalAs(UnmanagedType.LPStr)] string msg,
            [MarshalAs(UnmanagedType.LPStr)] string details);
    }
}
namespace briribex {
  /// <summary>
  /// The values rise with severity from Diag to Fatal; the Log method uses Diag as its lowest level
  /// when it converts NLog ordinals.
  /// </summary>
  internal enum Level:int {
    NoLog = 0, 
    Diag = 1, 
    Info = 2, 
    Warn = 3, 
    Error = 4, 
    Fatal = 5, 
    Sys = 6
  }
}
namespace briribex
{
    /// <summary>
    /// Logger_log receives these numeric values, so changing a number changes which subsystem the
    /// native side sees.
    /// </summary>
    internal enum Subsystem
    {
        gen = 0,
        Config = 1,
        ZalsaTor = 2,
        Log = 3,
        Jetfix = 4,
        md = 5,
        Api = 6,
        Persist = 7,
        User = 8,
        OrderMan = 9,
        Assert = 10,
        Engine = 11,
        Ui = 12,
        ExSim = 13,
        Mercury = 14,
        Testing = 15,
        Latency = 16,
        DataFlow = 17,
        Plugin = 18,
        Sdk = 19,
        Http = 20,
        Fix = 21,
        iLink3 = 22,
        ADBridge = 23,
        Metric = 24,
        Sync = 25,
        ML = 26,
        WebApiData = 27,
    }
}
