/*
 * Prints the resting orders of one security, fetched from the MBO service by key. Asks are printed
 * in red and bids in blue, and a separator line is printed wherever the price changes from the
 * previous order.
 */
using briribex.api.core;
using briribex.md;
using CommandLine;
using System;
using System.Linq;

namespace briribex
{
  [Verb("mbo", HelpText = "MBO diagnostic command")]
  public class MBOCommandOptions
  {
    /// <summary>
    /// Required, so parsing fails and the command does not run when no key is given.
    /// </summary>
    [Option('k', "key", Required = true)]
    public uint key { get; set; }

    /// <summary>
    /// Side Undefined (0) is neither Buy nor Sell and means both books are printed.
    /// </summary>
    [Option('s', "side", Default = briribex.api.Side.Undefined)]
    public briribex.api.Side side { get; set; }
  }

  public class MBOCommand
  {
    public static int Run(MBOCommandOptions o)
    {
      dump_mbo(o.key, o.side);
      return 0;
    }

    private static void dump_mbo(uint key, api.Side side)
    {
      using (var ctx = new ServiceContext())
      {
        var mbo = ctx.locate<MBOService>();

        var view = mbo.get_orders_for_security(new MBOSecurityQuery { SecurityId = key, PriceLevel = double.NaN });

        Console.WriteLine(String.Format("Order data for {0}", view.SecurityId));

        // Holds the last printed price. It starts at 0 and is shared by both sides, so a separator
        // appears before the first order unless that order's price is 0.
        double pl = 0;
        // Saved so the console colour can be restored once both sections are printed.
        ConsoleColor o_cc = Console.ForegroundColor;

        if (side == api.Side.Sell || side == api.Side.Undefined)
        {
          Console.ForegroundColor = ConsoleColor.Red;
          // The ask list is walked in reverse order, and the bid list below in its own order.
          foreach (var op in view.Ask.AsEnumerable().Reverse())
          {
            if (op.Price != pl)
            {
              pl = op.Price;
              Console.WriteLine("================");
            }
            Console.WriteLine(op);
          }
        }
        if (side == api.Side.Buy || side == api.Side.Undefined)
        {
          Console.ForegroundColor = ConsoleColor.Blue;
          foreach (var op in view.Bid)
          {
            if (op.Price != pl)
            {
              pl = op.Price;
              Console.WriteLine("================");
            }
            Console.WriteLine(op);
          }
        }

        Console.ForegroundColor = o_cc;
      }
    }
  }
}
