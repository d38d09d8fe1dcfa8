/*
 * Edits a string schema field and converts it to and from JSON. For fields whose format is
 * date-time, it also checks the value against a timestamp pattern.
 */
using System.Text.RegularExpressions;
using Newtonsoft.Json.Linq;
using pelvario.utils;

namespace pelvario.spark
{
  internal class StringJsonParamVM : JsonParamVM<string>
  {
    public StringJsonParamVM(AlgoOrderSchema.Field<string> descriptor, string parent_path) : base(descriptor, parent_path) { }

    public override IJsonParamVM clone(string parent_path)
    {
      var tmp = new StringJsonParamVM (_descriptor, parent_path){ value = value };
      tmp.mark_committed();
      return tmp;
    }

    public override JToken to_json()
    {
      // A disabled parameter or a null value writes nothing.
      if(!is_enabled || value == null)
          return null;

      return (JToken)value;
    }

    public override void from_json(JToken j) { value = (string)j; }
    public string watermark    { get { return _descriptor.default_value ?? ""; } }
    public string value_tooltip
    {
      get
      {
        if (_descriptor.format != "date-time")
          return null;

        return "Allowed: date-time in format YYYY-MM-DDThh:mm:ss.sZ, e.g. 2000-01-31T14:48:55Z";
      }
    }

    protected override bool validate(string new_value)
    {
      if (_descriptor.format != "date-time")
        return true;

      // An empty date-time value is valid only when the field is not required.
      if (new_value == null)
        return !_descriptor.is_required;

      // The pattern has no anchors, so a match anywhere in the text passes. The hour may have one
      // digit, and the fractional seconds are optional: "2000-01-31T4:48:55Z" is accepted.
      return Regex.IsMatch(new_value, @"\d{4}-\d{2}-\d{2}T\d{1,2}:\d{2}:\d{2}(\.\d*)?Z");
    }
  }
}
