/*
 * Caches one boxed true and one boxed false, so boxing a bool reuses them.
 */
namespace pelvario.ui.boxes
{
  internal static class BooleanBoxes
  {
    internal static object TrueBox = true;
    
    internal static object FalseBox = false;
		
    internal static object Box(bool value)
    {
      return value ? TrueBox : FalseBox;
    }
  }
}
