/*
 * Holds the order size, and validation accepts only non-null values of at least 1, so null and 0
 * are rejected.
 */
namespace pelvario.spark
{
  internal class SizeParamVM : AlgoParamVM<long?>
  {
    public SizeParamVM() : base(id:"size", display_name:"Size", description: "Order size") { }

    protected override bool validate(long? new_value)
    {
      return new_value.HasValue && new_value >= 1;
    }
  }
}
