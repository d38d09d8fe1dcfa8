/*
 * Entry point for the command-line tool. It registers the raw arguments with native code, parses
 * the filtered arguments into one of the known verb option classes and runs the matching command,
 * whose return value becomes the process exit code.
 */
using CommandLine;
using System;

namespace sparkcmd
{
  class Program
  {
    [STAThread]
    static int Main(string[] args)
    {
      // Receives the full argument array, before remove_config_arg filters it for the verb parser
      // below.
      briribex.utils.BRIRIBEXNativeMethods.provide_command_line(args, args.Length);

      var parseResult
         = new Parser(settings => {
            // Enum options such as the mbo side or the test type match regardless of case; help
            // and errors are written to standard output.
            settings.CaseInsensitiveEnumValues = true;
            settings.HelpWriter = Console.Out;
          }).ParseArguments<briribex.ConfigcheckOptions, ScriptClientOptions, briribex.TailServiceOptions, briribex.ServiceTestOptions,
          briribex.SettingsManagerOptions, TestCommandOptions, briribex.OrderStressOptions, briribex.MBOCommandOptions, briribex.history.HistoricalDataOptions,
          briribex.RfqCommandOptions, briribex.UdsCommandOptions, briribex.UdsCommandOptionsJson, briribex.MdsCommandOptions, briribex.ApiDataBridgeCommandOptions>

          (briribex.BRIRIBEX.remove_config_arg(args));

      // Each verb maps to its command's Run. Any parse error, including a help or version request
      // or an unknown verb, gives exit code 1.
      return parseResult.MapResult(
          (briribex.ConfigcheckOptions opts) => briribex.Configcheck.Run(opts),
          (ScriptClientOptions opts) => ScriptClientCommand.Run(opts),
          (briribex.TailServiceOptions opts) => briribex.TailService.Run(opts),
          (briribex.ServiceTestOptions opts) => briribex.ServiceTest.Run(opts),
          (briribex.SettingsManagerOptions opts) => briribex.SettingsManagerCommand.Run(opts),
          (TestCommandOptions opts) => TestCommand.Run(opts),
          (briribex.OrderStressOptions opts) => briribex.OrderStress.Run(opts),
          (briribex.MBOCommandOptions opts) => briribex.MBOCommand.Run(opts),
          (briribex.history.HistoricalDataOptions opts) => briribex.history.HistoricalDataCommand.Run(opts),
          (briribex.RfqCommandOptions opts) => briribex.RfqCommand.Run(opts),
          (briribex.UdsCommandOptions opts) => briribex.UdsCommand.Run(opts),
          (briribex.UdsCommandOptionsJson opts) => briribex.UdsCommand.RunJson(opts),
          (briribex.MdsCommandOptions opts) => briribex.MdsCommand.Run(opts),
          (briribex.ApiDataBridgeCommandOptions opts) => briribex.ApiDataBridgeCommand.Run(opts),
          errs => 1);
    }
  } // class
} // namespace
