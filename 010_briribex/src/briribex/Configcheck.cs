/*
 * Parses the configcheck verb's positional keys and passes them, with their count, to the
 * configuration's configcheck routine; the command then returns 0.
 */
using CommandLine;
using System.Linq;

namespace briribex
{
  [Verb("configcheck", HelpText = "Ye olde Configcheck")]
  public class ConfigcheckOptions
  {
    [Value(0, MetaName = "keys", HelpText = "Keys to print")]
    public System.Collections.Generic.IEnumerable<string> keys { get; set; }
  }

  public class Configcheck
  {
    public static int Run(ConfigcheckOptions options)
    {
      string[] keys = options.keys.ToArray();
      pelvario.config.Configuration.configcheck(keys.Length, keys);
      return 0;
    }
  }
}
