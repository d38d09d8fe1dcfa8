/*
 * Runs one command-line invocation in the first mode whose options are set. The modes are checked
 * in a fixed order: sniper analysis, replay over a date range, printing refreshes from an S3 key,
 * printing refreshes from a local file, then server mode, so an earlier match wins. Replay runs
 * file generation if post_process_file_type is set, otherwise Mongo generation if post_process_db
 * is set, otherwise backtesting. Async calls are blocked on with GetAwaiter().GetResult(). It
 * returns 0 on success, and -1 when the parse file is missing or no mode matches, after printing
 * help.
 */
using System;
using System.IO;
using System.Threading;
using System.Timers;
using Google.Protobuf;
using CommandLine;
using briribex.api;

namespace briribex.history {
  public class HistoricalDataCommand {
    /// <summary>
    /// Static so the Ctrl+C handler and the blocking server branch share it; it starts unsignalled.
    /// </summary>
    private static ManualResetEvent _quit = new ManualResetEvent(false);

    public static int Run(HistoricalDataOptions o) {
      Console.WriteLine(o.ToString());

      // Calling Equals on the literal gives false when algo_type is null instead of throwing.
      if("sniper".Equals(o.algo_type)) {
        Console.WriteLine("Analyzing sniper");
        SpreaderTickSniperAnalyzer analyzer = new SpreaderTickSniperAnalyzer(o);
        analyzer.analyze();
        return 0;
      }

      else if(!string.IsNullOrEmpty(o.replayend) && !string.IsNullOrEmpty(o.replaystart) && !string.IsNullOrEmpty(o.replaysymbol)) {
        // DateTime.Parse throws FormatException on text it cannot read, and nothing here catches
        // it.
        DateTime start = DateTime.Parse(o.replaystart);
        DateTime end = DateTime.Parse(o.replayend);
        // Future is the default when no security type is given; Enum.Parse ignores case, so
        // "future" matches, and an unknown name throws ArgumentException.
        SecurityType type = SecurityType.Future;
        if(!string.IsNullOrEmpty(o.replaysecuritytype)) {
          type = (SecurityType) Enum.Parse(typeof(SecurityType), o.replaysecuritytype, true);
        }
        if(!string.IsNullOrEmpty(o.post_process_file_type)) {
          using(FileGenerator gen = new FileGenerator((MDEntryType) Enum.Parse(typeof(MDEntryType), o.post_process_file_type, true), o.upload_to_aws)) {
            gen.generate(start, end, o.replaysymbol.ToUpper(), type, o).GetAwaiter().GetResult();
            Console.WriteLine();
            Console.WriteLine("Files written to " + gen.get_path(start));
          }
        } else if(!string.IsNullOrEmpty(o.post_process_db)) {
          using(MongoGenerator gen = new MongoGenerator(o.post_process_db, o.post_process_db_host, o.post_process_db_port, o.post_process_db_user, o.post_process_db_pass)) {
            gen.generate(start, end, o.replaysymbol.ToUpper(), type, o).GetAwaiter().GetResult();
          }
        } else {
          BackTester tester = new BackTester();
          tester.replay(start, end, o.replaysymbol.ToUpper(), type, o).GetAwaiter().GetResult();
          // Keeps the console open after the replay until a key is pressed.
          Console.ReadKey();
        }
        return 0;
      }

      else if(!string.IsNullOrEmpty(o.s3key)) {
        DataDownloader downloader = new DataDownloader("MBO", "cme-briribex-datamine");
        using(Stream file = downloader.download(o.s3key).GetAwaiter().GetResult()) {
          using(MBOParser parser = new MBOParser(file)) {
            foreach(Tuple<MarketDataIncrementalRefresh, string> refresh in parser.next<MarketDataIncrementalRefresh>()) {
              Console.WriteLine(refresh.Item1.ToString());
            }
          }
        }
        return 0;
      }
      else if(!string.IsNullOrEmpty(o.parsefile)) {
        if(!File.Exists(o.parsefile)) {
          Console.WriteLine("File " + o.parsefile + " doesn't exist");
          return -1;
        }
        using(MBOParser parser = new MBOParser(o.parsefile)) {
          foreach(Tuple<MarketDataIncrementalRefresh, string> refresh in parser.next<MarketDataIncrementalRefresh>()) {
            Console.WriteLine(refresh.Item1.ToString());
          }
        }
        return 0;
      }
      else if(o.server) {
        Console.CancelKeyPress += delegate (object sender, ConsoleCancelEventArgs eArgs) {
          _quit.Set();
          // Setting Cancel stops Ctrl+C from ending the process at once, so WaitOne returns and
          // the using block disposes the context.
          eArgs.Cancel = true;
        };
        using (var ctx = new briribex.api.core.ServiceContext()) {
          HistoricalDataServiceServer server = new HistoricalDataServiceServer(ctx);

          // Block until done (which is never unless user cancels)
          _quit.WaitOne();
        }
        return 0;
      }
      
      // The options are turned back into arguments and split on single spaces, so a value
      // containing spaces becomes several tokens; reparsing them gives the result
      // HelpText.AutoBuild needs.
      var commandLine = Parser.Default.FormatCommandLine<HistoricalDataOptions>(o);
      string[] args = commandLine.Split(' ');
      
      Console.WriteLine(CommandLine.Text.HelpText.AutoBuild(
                                       CommandLine.Parser.Default.ParseArguments<HistoricalDataOptions>(args),
                                       h => h,
                                       e => e
                                  ));
      return -1;
    }
  }
}
