/*
 * Holds a security's depth as a flat list of price levels, refreshed by pulling from the
 * SecurityMD feed through IMDUpdate, and converts such a list into a BookMessage with integer
 * mantissa/exponent prices.
 */
using briribex.api;
using briribex.history;
using pelvario;
using pelvario.co2;
using briribex.co2;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reactive.Linq;

namespace briribex.md
{
  //public class MDBook, store marketdata in a way that can be easily fetched by IMDData.update method
  public class MDBook : IMDBook, IMDData, IMDUpdate
  {
    public MDBook() { }
    public SecurityImmutable security
    {
      get;
      private set;
    }
    public List<PriceLevel> levels
    {
      get;
      private set;
    }
    /// <summary>
    /// Requests depth with a depth argument of 5. On success it assigns a new list: bids in reverse
    /// array order, then asks in array order, so bids [b0,b1] and asks [a0,a1] give [b1,b0,a0,a1].
    /// </summary>
    bool IMDUpdate.update(SecurityMD smd, ref UInt64 last_update_time)
    {
      this.security = smd.security;
      NativePriceSize[] asks = null, bids = null;
      if (smd.md.get_depth(ref last_update_time, ref asks, ref bids, 5))
      {
        this.levels = new List<PriceLevel>();
        for (int i = bids.Length - 1; i >= 0; --i)
        {
          this.levels.Add(new PriceLevel(0, bids[i].price, bids[i].size));
        }
        foreach (NativePriceSize ps in asks)
        {
          this.levels.Add(new PriceLevel(ps.size, ps.price, 0));
        }
        return true;
      }
      else
        return false;
    }
    public override string ToString()
    {
      return this.security.ToString() + Environment.NewLine + "BidSz Prx AskSz" + Environment.NewLine + String.Join("\n", this.levels.Select(x => x.ToString()));
    }
    /// <summary>
    /// A level with positive asksize is inserted at the front of Asks, which reverses their order;
    /// otherwise a level with positive bidsize is appended to Bids; a level with both sizes zero is
    /// dropped. The result is the copy made from this draft.
    /// </summary>
    public static BookMessage levels_to_book(IEnumerable<PriceLevel> levels)
    {
      var bm_f = new BookMessage();
      var bm_rev = new BookMessage();
      foreach (var level in levels)
      {
        var ip = IntPrice.from_double(level.price);
        if (level.asksize > 0)
        {
          bm_f.Asks.Insert(0, new PriceSizeMessage { Size = level.asksize, Mantissa = ip.mantissa, Exponent = (int)ip.exponent });
        }
        else if (level.bidsize > 0)
        {
          bm_f.Bids.Add(new PriceSizeMessage { Size = level.bidsize, Mantissa = ip.mantissa, Exponent = (int)ip.exponent });
        }
      }
      Utils.copy_book_with_space(bm_rev, bm_f);
      return bm_rev;
    }
  }
}
