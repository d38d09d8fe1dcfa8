using briribex.api.core;
using briribex.api;
using System.Collections.Concurrent;
using System.Reactive.Linq;
using CommandLine;

/// <summary>
/// Contains methods and classes to handle data insert into underlying data structure for Web Api clients
/// </summary>
namespace briribex
{
  /// <summary>
  /// Declares the login options for the Web Api bridge verb.
  /// </summary>
  [Verb("apidatabridge", HelpText = "Web api data bridge")]
  public class ApiDataBridgeCommandOptions
  {
    [Option('n', "name", HelpText = "User name to login to Web Api")]
    public string user_name { get; set; }

    [Option('p', "passwd", HelpText = "Password to login to Web Api")]
    public string passwd { get; set; }
  }

  public static class ApiDataBridgeCommand
  {
    /// <summary>
    /// Log context for the bridge, tagged with the ADBridge category.
    /// </summary>
    static readonly LoggerContext _log = new LoggerContext(Log.ADBridge, "ApiDataBridgeCommand", null);

    /// <summary>
    /// Runs the bridge until Ctrl+C. The login given goes where the WebAPI login (history.Credentials) reads it when
    /// no credentials file is found.
    /// </summary>
    public static int Run(ApiDataBridgeCommandOptions o)
    {
      if (!string.IsNullOrEmpty(o.user_name)) System.Environment.SetEnvironmentVariable("SPARK_WebApiUserName", o.user_name);
      if (!string.IsNullOrEmpty(o.passwd)) System.Environment.SetEnvironmentVariable("SPARK_WebApiPassword", o.passwd);
      var quit = new System.Threading.ManualResetEvent(false);
      System.Console.CancelKeyPress += (sender, e) => { e.Cancel = true; quit.Set(); };
      var bridge = history.WebApiDataBridgeInstance.instance;
      bridge.start();
      _log.info(" Web Api data bridge started");
      quit.WaitOne();
      bridge.Dispose();
      _log.info(" Web Api data bridge stopped");
      return 0;
    }
  }
}
