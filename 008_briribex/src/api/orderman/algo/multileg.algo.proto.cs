/*
 * Declares the protobuf enum of multi-leg algorithm kinds. Each number is the value sent on the
 * wire, and Undefined, at zero, is what an unset field reads as.
 */
namespace briribex.api.orderman.algo {
  public enum MultiLegAlgoType {
    [global::Google.Protobuf.Reflection.OriginalNameAttribute("UNDEFINED")] Undefined = 0,
    [global::Google.Protobuf.Reflection.OriginalNameAttribute("BUYSELL")] Buysell = 1,
    [global::Google.Protobuf.Reflection.OriginalNameAttribute("SPREAD")] Spread = 2,
    [global::Google.Protobuf.Reflection.OriginalNameAttribute("SYNTHETIC")] Synthetic = 3,
    [global::Google.Protobuf.Reflection.OriginalNameAttribute("BUYSELLCOPYFIRSTLEG")] Buysellcopyfirstleg = 4,
  }
}
