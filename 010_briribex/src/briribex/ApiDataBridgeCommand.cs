using briribex.api.core;
using briribex.api;
using System.Collections.Concurrent;
using System.Reactive.Linq;
using CommandLine;
using briribex.api.securities;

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
  }
}
