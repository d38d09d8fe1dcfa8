/*
 * Pairs a typed value with an untyped view object; the non-generic interface sees the value as
 * object, and ToString prints the value.
 */
namespace pelvario.spark
{
  internal class ViewValueTuple<TValue> : IViewValue<TValue>, IViewValue
  {
    public ViewValueTuple(TValue value, object view)
    {
      this.value = value;
      this.view = view;
    }
    public TValue value { get; }

    public object view { get; }

    object IViewValue.value => value;

    public override string ToString()
    => value.ToString();
  }
}
