/*
 * Nullable double leaf parameter that serializes its value as a JSON number and checks it against
 * inclusive limits taken from the descriptor.
 */
using Newtonsoft.Json.Linq;

namespace pelvario.spark
{
  // View-model for an double-valued limit.

  internal class DoubleJsonParamVM : JsonParamVM<double?>
  {
    public DoubleJsonParamVM(AlgoOrderSchema.Field<double?> descriptor, string parent_path) :
      base(descriptor, parent_path)
    {
    }

    public override IJsonParamVM clone(string parent_path)
    {
      var copy = new DoubleJsonParamVM(_descriptor, parent_path);
      copy.value = value;
      // The copied value is marked committed, so a fresh clone does not start out dirty.
      copy.mark_committed();
      return copy;
    }

    public override JToken to_json()
    {
      // Disabled or empty parameters give null, which the parent group leaves out.
      return is_enabled && value.HasValue ? (JToken)value : null;
    }
    public override void from_json(JToken j)
    {
      value = (double?)j;
    }

    protected override bool validate(double? new_value)
    {
      // An empty value is valid only when the field is neither required nor repeated. Bounds are
      // inclusive: with min 1 and max 10, 0 fails and 10 passes.
      if (! new_value.HasValue)
        return !_descriptor.is_required && !_descriptor.is_repeated;
      if (min_value.HasValue && new_value < min_value)
        return false;
      if (max_value.HasValue && new_value > max_value)
        return false;
      return true;
    }

    public string watermark =>
      !_descriptor.is_required && !_descriptor.is_repeated ?
        $"{_descriptor.default_value}" : "Value required";
  }

}
