/*
 * String parameter whose value is the display text of one enum element. `to_json` and `from_json`
 * convert between that display text and the wire name. The view-model listens to its own
 * PropertyChanged so the tooltip follows the description of the selected element.
 */
using System;
using System.ComponentModel;
using System.Linq;
using System.Collections.Generic;
using Newtonsoft.Json.Linq;
using pelvario.ui;
using System.Windows;

namespace pelvario.spark
{

  // View-model for JSON enum parameters. pelvario VM for AlgoOrderSchema.EnumField

  internal class EnumJsonParamVM : JsonParamVM<string>
  {
    private AlgoOrderSchema.EnumField _enum_descriptor;
    private IEnumerable<string> _elements;
    private string _tooltip;

    public EnumJsonParamVM(AlgoOrderSchema.EnumField descriptor, string parent_path) :
      base(descriptor, parent_path)
    {
      _enum_descriptor = descriptor;
      // `Select` is deferred, so the display names are recomputed from the descriptor each time
      // `_elements` is enumerated.
      _elements = descriptor.elements.Select(x => descriptor.wire_to_display(x.name));
      // Subscribed before any value is set, so later value changes update the tooltip.
      PropertyChanged += _on_value_changed;
    }

    private EnumJsonParamVM(EnumJsonParamVM src, string parent_path) :
      base(src._descriptor, parent_path)
    {
      _enum_descriptor = src._enum_descriptor;
      _elements = src._elements;
      PropertyChanged += _on_value_changed;
      // The handler is attached first so copying the value also sets the copy's tooltip.
      value = src.value;
      mark_committed();
    }

    public override IJsonParamVM clone(string parent_path)
    {
      return new EnumJsonParamVM(this, parent_path);
    }

    public override void make_default()
    {
      // The descriptor's default wins. Otherwise the first element is used, and with no elements
      // the value is left unchanged.
      if (_descriptor.default_value != null)
        value = _descriptor.default_value;
      else if (_elements.Count() > 0)
        value = _elements.First();
    }

    // Serialization of EnumJsonParamVM.

    public override JToken to_json()
    {
      return is_enabled ? (JToken)_enum_descriptor.display_to_wire(value) : null;
    }
    public override void from_json(JToken j)
    {
      value = _enum_descriptor.wire_to_display((string)j);
    }

    public IEnumerable<string> elements => _elements;

    protected override bool validate(string new_value)
    {
      // Null is valid only for optional fields; any other value must be one of the display names.
      return new_value == null ? !_descriptor.is_required :
                                 elements.Contains(new_value);
    }

    public string watermark =>
      ! _descriptor.is_required ? (_descriptor.default_value ?? "") : "Value required";

    public string tooltip
    {
      get => _tooltip;
      set { _tooltip = value; notify_property_changed(nameof(tooltip)); }
    }

    private void _on_value_changed(object sender, PropertyChangedEventArgs e)
    {
      if (e.PropertyName == "value")
      {
        var text = _enum_descriptor.elements.
                     FirstOrDefault(x => (x.display_name ?? x.name) == value)?.
                     description;
        if (text != _tooltip)
          tooltip = text;
      }
    }
  }

}
