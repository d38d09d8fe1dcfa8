/*
 * Bit helpers for an all-ones int and for flag removal.
 */
namespace briribex.utils;

public static class BitHelper
{
  private static class _Int32Bits
  {
    public static readonly int all;

    static _Int32Bits()
    {
      // Sign-extending shifts fill every bit, so all ends as -1.
      all = int.MinValue;
      all |= all >> 1;
      all |= all >> 2;
      all |= all >> 4;
      all |= all >> 8;
      all |= all >> 16;
    }
  }

  public static int loaded_int32 => _Int32Bits.all;

  /// <summary>
  /// Clears flags only when all of them are set.
  /// </summary>
  public static bool remove_flags(ref int target, int flags)
  {
    if ((target & flags) == flags)
    {
      target = target ^ flags;
      return true;
    }
    return false;
  }
}
