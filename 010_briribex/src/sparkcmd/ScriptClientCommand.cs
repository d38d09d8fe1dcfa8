/*
 * Console client for a remote script shell. It opens a script host through the shell diagnostic
 * service and sends each input line to it. It prints the host's output stream as the output
 * arrives and shows a prompt that matches the last result. In server mode it instead starts the
 * shell diagnostics server from the spark assembly and keeps the process alive.
 */
using briribex;
using CommandLine;
using System;
using System.Reflection;
using System.Reactive.Linq;
using System.Threading;
using System.IO;

namespace sparkcmd
{
  [Verb("script", HelpText = "Remote control for shell diagnostic host")]
  public class ScriptClientOptions
  {
    [Option('s', "server", HelpText = "Run a script server for testing.")]
    public bool server { get; set; }

    [Option('h', "host", HelpText = "Connect to {host}")]
    public string host { get; set; }

    [Option('f', "fromfile", HelpText = "Read commands from file instead of stdin")]
    public string file { get; set; }
  }

  public class ScriptClientCommand
  {
    public static int Run(ScriptClientOptions o)
    {
      if (o.server) {
        ScriptClient.runserver();
      } else {
        // A file name that does not exist falls back to standard input without a message.
        if (!String.IsNullOrEmpty(o.file) && File.Exists(o.file)) {
          ScriptClient.start(o.host, File.OpenRead(o.file));
        } else {
          ScriptClient.start(o.host, Console.OpenStandardInput());
        }
      }
      return 0;
    }
  }

  static class ScriptClient
  {
    
    internal static void start(string qualifier, Stream stream)
    {
      using (var ctx = new briribex.api.core.ServiceContext()) {
        var service = ctx.locate<briribex.api.diagnostic.ShellDiagnosticService>(qualifier);

        // create returns a handle whose Id is the qualifier used to locate this session's script
        // host.
        var handle = service.create(null);
        var host = ctx.locate<briribex.api.diagnostic.ShellScriptHost>(handle.Id);

        try {
          // Host output is printed from this subscription as it arrives, separately from the
          // result message printed after each run.
          using (var sub = host.subscribei_output().Subscribe((briribex.api.core.Update<briribex.api.diagnostic.ScriptLinesImmutable, Int32> msg) => {
            script_output(msg);
          })) {
            // Starts as Complete so the first prompt is >>>.
            briribex.api.diagnostic.ScriptResult result = briribex.api.diagnostic.ScriptResult.Complete;
            using (var sr = new StreamReader(stream)) {
              for (; ; ) {
                write_prompt(result);
                var line = sr.ReadLine();
                // #q ends the session; every other line is sent to the host on its own.
                if (line == "#q") break;
                var res = host.run(new briribex.api.diagnostic.ScriptLines { Lines = { line } });
                // The result chooses the next prompt; for example, Incomplete shows the ...
                // prompt.
                result = res.Res;
                if (result == briribex.api.diagnostic.ScriptResult.Invalid) {
                  Console.WriteLine("Syntax error: '" + res.Message + "'");
                } else if (result == briribex.api.diagnostic.ScriptResult.RunError) {
                  Console.WriteLine("Exception: " + res.Message);
                } else if (result == briribex.api.diagnostic.ScriptResult.Complete) {
                  if(!String.IsNullOrEmpty(res.Message))
                    Console.WriteLine(res.Message);
                }
              }
            }
          }
        } catch (Exception ex) {
          // Any exception, including one from reading input or running a line, ends the session
          // and prints its message.
          Console.WriteLine("Done. " + ex.Message);
        } finally {
          // The host is released remotely first and then locally. Failures here are ignored so
          // that the context is still disposed.
          try { 
            host.dispose(new briribex.api.VoidMessage());
            host.Dispose();
          } catch (Exception)
          {
          }
        }
      }
    }

    static void script_output(briribex.api.core.Update<briribex.api.diagnostic.ScriptLinesImmutable, Int32> update)
    {
      foreach(var added in update.added)
      {
        foreach(var line in added.Lines)
        {
          Console.WriteLine(line);
        }
      }
    }

    /// <summary>
    /// Statuses other than these four print no prompt.
    /// </summary>
    static void write_prompt(briribex.api.diagnostic.ScriptResult status)
    {
      switch(status)
      {
        case briribex.api.diagnostic.ScriptResult.Complete:
          Console.Write(">>> ");
          break;
        case briribex.api.diagnostic.ScriptResult.Incomplete:
          Console.Write("... ");
          break;
        case briribex.api.diagnostic.ScriptResult.Invalid:
          Console.Write("?>> ");
          break;
        case briribex.api.diagnostic.ScriptResult.RunError:
          Console.Write("!>> ");
          break;
      }
    }

    /// <summary>
    /// Never returns: the loop keeps the server object and the context alive until the process is
    /// stopped.
    /// </summary>
    public static void runserver()
    {
      using (var ctx = new briribex.api.core.ServiceContext()) {

        // So sparkcmd.exe can test shell scripting we start a 
        // ShellDiagnosticsServiceServer in spark.exe and forward the requests.

        var asm = Assembly.Load("spark");
        // The server type is looked up by name at runtime; obj holds the instance created with
        // this context.
        var type = asm.GetType("briribex.api.diagnostic.ShellDiagnosticsServiceServer");
        var obj = Activator.CreateInstance(type, ctx);

        for (; ;) {
          Thread.Sleep(1000);
        }
      }
    }
  }
}
