using System;
using System.Linq;
using System.IO;
using System.Diagnostics;
using System.Runtime.CompilerServices;
using System.Threading;
using NLog;
using NLog.Targets;
using NLog.Config;

namespace briribex {

    public static class Log {

        public static Logger Gen { get { return _gen.Value; } }
        public static Logger ZalsaTor { get { return _zalsator.Value; } }
        public static Logger Md { get { return _md.Value; } }
        public static Logger Api { get { return _api.Value; } }
        public static Logger Persist { get { return _persist.Value; } }
        public static Logger Assert { get { return _assert.Value; } }
        public static Logger Ui { get { return _ui.Value; } }
        public static Logger Testing { get { return _testing.Value; } }
        public static Logger DataFlow { get { return _dataflow.Value; } }
        public static Logger FIX { get { return _fix.Value; } }
        public static Logger ADBridge { get { return _adbridge.Value; } }

        public static void init(string base_name = "") {
            if (Interlocked.CompareExchange(ref _initialized, 1, 0) != 0) return;

            var config = new LoggingConfiguration();

            var console = new ConsoleTarget("logconsole") { Layout = _console_layout };
            config.AddRule(LogLevel.Error, LogLevel.Fatal, console, "*");

            string error = "";
            string file_name = AppData.LogFolder + "/" + create_filename(base_name);
            try {
                Directory.CreateDirectory(AppData.LogFolder);
                var file = new FileTarget("logfile") { FileName = file_name, Layout = _file_layout };
                config.AddRule(LogLevel.Debug, LogLevel.Fatal, file, "*");
            } catch(Exception e) {
                error = e.Message;
            }

            LogManager.Configuration = config;
            if (error == "")
                Gen.Info("Logging initialized");
            else
                Gen.Warn("Failed to initialize logging to file {file}: {err}", file_name, error);
        }

        public static void set_console_log_level(LogLevel level) {
            foreach (var rule in LogManager.Configuration.LoggingRules)
                if (rule.Targets.Any((t) => t.Name == "logconsole"))
                    rule.EnableLoggingForLevels(level, LogLevel.Fatal);
            LogManager.ReconfigExistingLoggers();
        }

        public static void shutdown() {
            LogManager.Shutdown();
        }

        static private string create_filename(string base_name) {
            string name = string.IsNullOrEmpty(base_name) ? Process.GetCurrentProcess().ProcessName : base_name;
            var current = DateTime.UtcNow;
            return string.Format("{0}-{1:yyyyMMdd_HHmmss}.log", name, current);
        }

        [Conditional("DEBUG")]
        public static void assert_d(bool test, string message = "",
                [CallerFilePath] string file = "assert", [CallerLineNumber] int line = 0) {
            assert(test, message, file, line);
        }

        public static void assert(bool test, string message = "",
                [CallerFilePath] string file = "assert", [CallerLineNumber] int line = 0) {
            if (!test) {
                Assert.Fatal(message, file, line);
                if (Debugger.IsAttached) Debugger.Break();
                Environment.Exit(-1);
            }
        }

        public static void notnull<T>(T o) where T : class => assert(o != null);
        public static void isnull<T>(T o) where T : class => assert(o == null);
        public static void debug_assert(this Logger logger, bool test, string message = "",
                [CallerFilePath] string file = "debug_assert", [CallerLineNumber] int line = 0) {
            if (!test) debug_fatal(logger, message, file, line);
        }

        public static void debug_fatal(this Logger logger, string message,
                [CallerFilePath] string file = "", [CallerLineNumber] int line = 0) {
            logger.Warn(message, file, line);
        }

        static private Lazy<Logger> _gen = new Lazy<Logger>(() => LogManager.GetLogger("Gen"));
        static private Lazy<Logger> _zalsator = new Lazy<Logger>(() => LogManager.GetLogger("ZalsaTor"));
        static private Lazy<Logger> _md = new Lazy<Logger>(() => LogManager.GetLogger("Md"));
        static private Lazy<Logger> _api = new Lazy<Logger>(() => LogManager.GetLogger("Api"));
        static private Lazy<Logger> _persist = new Lazy<Logger>(() => LogManager.GetLogger("Persist"));
        static private Lazy<Logger> _assert = new Lazy<Logger>(() => LogManager.GetLogger("Assert"));
        static private Lazy<Logger> _ui = new Lazy<Logger>(() => LogManager.GetLogger("Ui"));
        static private Lazy<Logger> _testing = new Lazy<Logger>(() => LogManager.GetLogger("Testing"));
        static private Lazy<Logger> _dataflow = new Lazy<Logger>(() => LogManager.GetLogger("DataFlow"));
        static private Lazy<Logger> _fix = new Lazy<Logger>(() => LogManager.GetLogger("Fix"));
        static private Lazy<Logger> _adbridge = new Lazy<Logger>(() => LogManager.GetLogger("ADBridge"));

        static string _console_layout = "${pad:padding=5:inner=${level:uppercase=true}} ${message:withexception=true}";
        static string _file_layout = "${longdate:universalTime=True}|${logger}|${level}|${threadid}|${threadname}|${processid}"
                + "|${callsite-filename:includeSourcePath=False}:${callsite-linenumber}|${message:withexception=true}";
        static int _initialized = 0;
    }
}
