/*
 * One row of a flat order book: a price with bid and ask sizes, printed as space-separated values
 * with a trailing space.
 */
using System;

namespace briribex.md
{
    public class PriceLevel
    {
    public Int64 bidsize {
      get;
      set;
    }

    public double price
    {
      get;
      set;
    }

    public Int64 asksize
    {
      get;
      set;
    }

    public PriceLevel(Int64 bidsz, double prx, Int64 asksz)
    {
      bidsize = bidsz;
      price = prx;
      asksize = asksz;
    }

    public override string ToString()
    {
      return bidsize.ToString() + " " + price.ToString() + " " + asksize.ToString() + " ";
    }
  }
}
