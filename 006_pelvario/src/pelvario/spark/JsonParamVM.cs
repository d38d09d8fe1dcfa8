/*
 * Base for leaf parameters. It keeps the schema descriptor and exposes its limits, default and
 * level. The value starts at `default(T)`, and each subclass supplies cloning, JSON conversion and
 * validation. `flatten` adds the leaf itself to the current group's items.
 */
using System.Collections.Generic;
using System.Collections.ObjectModel;
using Newtonsoft.Json.Linq;


namespace pelvario.spark
{
  // Abstract VM for a leaf parameter. AlgoParamVM<T> provides all the generic
  // Property-Value-Default handling, while JsonParamVM<T> adds descriptor-specific
  // metadata such as limit checking and flatten.

  internal abstract class JsonParamVM<T> : AlgoParamVM<T>, IJsonParamVM
  {
    protected AlgoOrderSchema.Field<T> _descriptor;
    public abstract IJsonParamVM clone(string parent_path);
    public abstract JToken to_json();
    public abstract void from_json(JToken j);

    public string parent_path { get; }
    public T min_value => _descriptor.min_value;
    public T max_value => _descriptor.max_value;
    public T default_value => _descriptor.default_value;
    public int level => _descriptor.level;
    public string one_of_group => !string.IsNullOrEmpty(_descriptor.one_of_group) ?
                                    parent_path + _descriptor.one_of_group : null;

    public JsonParamVM(AlgoOrderSchema.Field<T> descriptor, string parent_path) :
      this(descriptor, parent_path, EqualityComparer<T>.Default)
    {
    }

    public JsonParamVM(AlgoOrderSchema.Field<T> descriptor, string parent_path,
                       IEqualityComparer<T> comparer) :
      base(descriptor.name, descriptor.title, descriptor.description, default(T),
           comparer, null)
    {
      _descriptor = descriptor;
      this.parent_path = parent_path;
      // The starting validity matches the subclasses' rule for an empty value: valid only when the
      // field is neither required nor repeated.
      _is_valid = !descriptor.is_required && !descriptor.is_repeated;
    }

    public virtual void make_default()
    {
      // Only required fields receive the descriptor's default; optional fields keep their current
      // value.
      if (_descriptor.is_required)
        value = default_value;
    }

    public void flatten(ObservableCollection<AlgoParamsGroupVM> groups, AlgoParamsGroupVM current)
    {
      // A locally disabled leaf is left out of the flattened list.
      if (is_enabled_local)
        current.items.Add(this);
    }

    /// <summary>
    /// Leaf parameters hold no legs, so the leg count is ignored.
    /// </summary>
    public void set_legs_number(int nlegs) { }
  }

}
