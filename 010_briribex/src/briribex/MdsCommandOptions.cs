/*
 * Command-line verbs for the market data explorer. The mds verb picks which stream to explore, and
 * the remaining classes are the commands typed inside its loop, each parsed into one of these
 * classes.
 */
using CommandLine;

namespace briribex
{
  [Verb("mds", HelpText = "Explore market data")]
  public class MdsCommandOptions
  {
    /// <summary>
    /// Both stream flags share the group Stream, which the parser uses to require at least one of
    /// them; if both are set, securities are explored.
    /// </summary>
    [Option('s', "securities", Group = "Stream", HelpText = "explore securities")]
    public bool securities { get; set; }

    [Option('p', "products", Group = "Stream", HelpText = "explore products")]
    public bool products { get; set; }
  }

  [Verb("random", HelpText = "display N random securities of given exchange and type")]
  public class RandomSecuritiesOptions
  {
    /// <summary>
    /// Defaults to 5; a value of 0 makes the random command return -1 without printing anything.
    /// </summary>
    [Option('N', "count", HelpText = "number of securities to display", Default = 5)]
    public int count { get; set; }

    [Option('e', "exchange", HelpText = "only for given exchange")]
    public string exchange { get; set; }

    /// <summary>
    /// The five type flags narrow the output to the chosen types; with none set, every type is
    /// included.
    /// </summary>
    [Option('f', "futures", HelpText = "only futures", Default = false)]
    public bool futures { get; set; }

    [Option('o', "options", HelpText = "only options", Default = false)]
    public bool options { get; set; }

    [Option('s', "spreads", HelpText = "only spreads", Default = false)]
    public bool spreads { get; set; }

    [Option('b', "fixedIncome", HelpText = "only fixed income(bonds)", Default = false)]
    public bool fi { get; set; }

    [Option('q', "equities", HelpText = "only equities", Default = false)]
    public bool equities { get; set; }

    /// <summary>
    /// 0 means an unseeded Random, so the picks change between runs.
    /// </summary>
    [Option('r', "seed", HelpText = "random seed for reproducibility", Default = 0)]
    public int seed { get; set; }
  }

  [Verb("find", HelpText = "find security by exchange, type and description")]
  public class FindSecurityOptions
  {
    [Option('d', "desc", HelpText = "security description (partial)")]
    public string description { get; set; }

    /// <summary>
    /// Matched exactly and case-sensitively against the security's Symbol.
    /// </summary>
    [Option('g', "sym", HelpText = "symbol (group name)")]
    public string symbol { get; set; }

    /// <summary>
    /// Compared with the security's exchange id; 0, the default, applies no filter.
    /// </summary>
    [Option('i', "id", HelpText = "security exchange id")]
    public int id { get; set; }

    /// <summary>
    /// Compared with the security's Id; 0 applies no filter.
    /// </summary>
    [Option('k', "key", HelpText = "security spark db key")]
    public int key { get; set; }

    [Option('e', "exchange", HelpText = "only for given exchange")]
    public string exchange { get; set; }

    [Option('f', "futures", HelpText = "only futures", Default = false)]
    public bool futures { get; set; }

    [Option('o', "options", HelpText = "only options", Default = false)]
    public bool options { get; set; }

    [Option('s', "spreads", HelpText = "only spreads", Default = false)]
    public bool spreads { get; set; }

    [Option('b', "fixedIncome", HelpText = "only fixed income(bonds)", Default = false)]
    public bool fi { get; set; }

    [Option('q', "equities", HelpText = "only equities", Default = false)]
    public bool equities { get; set; }

    /// <summary>
    /// Prints each match in full from a mutable clone instead of as one summary line.
    /// </summary>
    [Option('a', "all", HelpText = "Display all security data (json)", Default = false)]
    public bool all { get; set; }
  }

  [Verb("summary", HelpText = "Display securities summary")]
  public class SecuritiesSummaryOptions
  {  
  }


  /// <summary>
  /// Shares the verb names find and summary with the securities options. Each set is used by a
  /// separate parser, so the names do not clash.
  /// </summary>
  [Verb("find", HelpText = "find product by exchange, type and description")]
  public class FindProductOptions
  {
    /// <summary>
    /// Matched as a lowercase substring of the product's Symbol.
    /// </summary>
    [Option('p', "product", HelpText = "product description (partial)")]
    public string description { get; set; }

    [Option('e', "exchange", HelpText = "only for given exchange")]
    public string exchange { get; set; }

    [Option('f', "futures", HelpText = "only futures", Default = false)]
    public bool futures { get; set; }

    [Option('o', "options", HelpText = "only options", Default = false)]
    public bool options { get; set; }

    [Option('s', "spreads", HelpText = "only spreads", Default = false)]
    public bool spreads { get; set; }

    [Option('b', "fixedIncome", HelpText = "only fixed income(bonds)", Default = false)]
    public bool fi { get; set; }

    [Option('q', "equities", HelpText = "only equities", Default = false)]
    public bool equities { get; set; }
  }

  [Verb("summary", HelpText = "Display products summary")]
  public class ProductsSummaryOptions 
  {  }

  /// <summary>
  /// Ends either command loop by setting its quit flag.
  /// </summary>
  [Verb("quit", HelpText = "stop exploring")]
  public class MdsQuitOtions
  {
  }
}
