using pelvario.co2;
using briribex.api;

namespace briribex {
  /// <summary>
  /// Pairs a security with optional bid and ask prices.
  /// </summary>
  public struct Market {
    public SecurityImmutable security;
    public IntPrice? bid;
    public IntPrice? ask;
  }
}
