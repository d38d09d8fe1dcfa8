/*
 * Configures NLog once per process: errors and fatals go to the console, debug and above go to a
 * timestamped file under AppData.LogFolder, and the outcome is reported through Gen. init must run
 * before set_console_log_level, which edits the rules init installs, and shutdown flushes and
 * closes the targets at exit.
 */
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

    /// <summary>Part of the one Log (008 Logger.cs): the NLog setup for loggers taken from NLog directly.</summary>
    public static partial class Log {

        public static void init(string base_name = "") {
            // Only the first caller swaps _initialized from 0 to 1 and goes on; later or
            // concurrent calls return at once, so the first call's base_name decides the file
            // name.
            if (Interlocked.CompareExchange(ref _initialized, 1, 0) != 0) return;

            var config = new LoggingConfiguration();

            var console = new ConsoleTarget("logconsole") { Layout = _console_layout };
            config.AddRule(LogLevel.Error, LogLevel.Fatal, console, "*");

            // A failure while setting up the file target is caught and recorded rather than
            // thrown, so the console rule is still installed and the failure is reported as a
            // warning.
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
            // An empty error means the file rule was added.
            if (error == "")
                Gen.Info("Logging initialized");
            else
                Gen.Warn($"Failed to initialize logging to file {file_name}: {error}");
        }

        public static void set_console_log_level(LogLevel level) {
            // Only rules writing to the console target change; EnableLoggingForLevels turns on
            // every level from level up to Fatal, and levels already enabled below it stay on.
            foreach (var rule in LogManager.Configuration.LoggingRules)
                if (rule.Targets.Any((t) => t.Name == "logconsole"))
                    rule.EnableLoggingForLevels(level, LogLevel.Fatal);
            // Makes loggers created earlier pick up the changed rules.
            LogManager.ReconfigExistingLoggers();
        }

        public static void shutdown() {
            LogManager.Shutdown();
        }

        static private string create_filename(string base_name) {
            // An empty base_name falls back to the process name, so a process named app gets a
            // name like app-yyyyMMdd_HHmmss.log, stamped with the UTC time of the call.
            string name = string.IsNullOrEmpty(base_name) ? Process.GetCurrentProcess().ProcessName : base_name;
            var current = DateTime.UtcNow;
            return string.Format("{0}-{1:yyyyMMdd_HHmmss}.log", name, current);
        }

        /// <summary>
        /// Console lines show the upper-case level padded to five characters and then the message
        /// with any exception; file lines add UTC time, logger, thread, process and call site.
        /// </summary>
        static string _console_layout = "${pad:padding=5:inner=${level:uppercase=true}} ${message:withexception=true}";
        static string _file_layout = "${longdate:universalTime=True}|${logger}|${level}|${threadid}|${threadname}|${processid}"
                + "|${callsite-filename:includeSourcePath=False}:${callsite-linenumber}|${message:withexception=true}";
        /// <summary>
        /// Holds 0 until init runs and 1 afterwards; nothing resets it, not even shutdown.
        /// </summary>
        static int _initialized = 0;
    }
}
