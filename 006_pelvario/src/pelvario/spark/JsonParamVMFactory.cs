/*
 * Builds a parameter view model for each schema field descriptor by testing the descriptor's
 * runtime type. When the field is repeated, it wraps the result in an array view model. Group and
 * child view models receive this factory so they can build their nested fields the same way. The
 * editing permissions given to the constructor decide whether arrays of legs may be resized. A
 * descriptor of any other kind gets a stub that writes no JSON and ignores input.
 */
using System.Collections.ObjectModel;
using pelvario.utils;
using JObj = Newtonsoft.Json.Linq.JObject;
using JArr = Newtonsoft.Json.Linq.JArray;
using JTok = Newtonsoft.Json.Linq.JToken;
using JVal = Newtonsoft.Json.Linq.JValue;
using JPr = Newtonsoft.Json.Linq.JProperty;
using JlTy = Newtonsoft.Json.Linq.JTokenType;

namespace pelvario.spark
{
  internal class JsonParamVMFactory
  {
    public OrdersModel       orders_model      { get; }
    public AlgoEditingPermissions editing_permissions { get; }
    public AlgoFormats       algo_formats      { get; }

    public JsonParamVMFactory (OrdersModel orders_model, AlgoFormats algo_formats, AlgoEditingPermissions editing_permissions)
    {
      this.orders_model      = orders_model;
      this.algo_formats      = algo_formats;
      this.editing_permissions = editing_permissions;
    }

    internal IJsonParamVM create (AlgoOrderSchema.IField descriptor, string parent_path)
    {
      ExceptionAssert.Argument.NotNull(descriptor, "descriptor");

      IJsonParamVM tmp;
      // The tests run top to bottom and the first match wins, so a descriptor that matches more
      // than one type gets the earliest branch.
      if      (descriptor is AlgoOrderSchema.Field<bool?>)            tmp = new BoolJsonParamVM      ((AlgoOrderSchema.Field<bool?>)         descriptor, parent_path);
      else if (descriptor is AlgoOrderSchema.EnumField)               tmp = new EnumJsonParamVM      ((AlgoOrderSchema.EnumField)            descriptor, parent_path);
      else if (descriptor is AlgoOrderSchema.Field<string>)           tmp = new StringJsonParamVM    ((AlgoOrderSchema.Field<string>)        descriptor, parent_path);
      else if (descriptor is AlgoOrderSchema.Field<long?>)            tmp = new IntegerJsonParamVM   ((AlgoOrderSchema.Field<long?>)         descriptor, parent_path);
      else if (descriptor is AlgoOrderSchema.Field<double?>)          tmp = new DoubleJsonParamVM    ((AlgoOrderSchema.Field<double?>)       descriptor, parent_path);
      else if (descriptor is AlgoOrderSchema.GroupField   )           tmp = new GroupJsonParamVM     ((AlgoOrderSchema.GroupField)           descriptor, parent_path, this);
      else if (descriptor is AlgoOrderSchema.ChildField        )      tmp = new ChildJsonParamVM     ((AlgoOrderSchema.ChildField)           descriptor, parent_path, this);
      else                                                            tmp = new StubParamVM          (descriptor.name);

      if (descriptor.is_repeated)
      {
        // A repeated field that is not a legs array can always resize. A legs array can resize
        // only when the permissions include AllowEditStructure.
        var can_resize = !descriptor.is_legs_array || editing_permissions.HasFlag(AlgoEditingPermissions.AllowEditStructure);

        // A group gets the group-specific array wrapper, which takes the GroupJsonParamVM itself.
        // Every other kind, the stub included, goes into the generic ArrayJsonParamVM.
        if (tmp is GroupJsonParamVM)
          tmp = new GroupArrayJsonParamVM ((GroupJsonParamVM)tmp, parent_path, descriptor.is_legs_array) { can_resize = can_resize };
        else
          tmp = new       ArrayJsonParamVM (                 tmp, parent_path, descriptor.is_legs_array) { can_resize = can_resize };
      }

      return tmp;
    }

    /// <summary>
    /// Placeholder for unrecognized descriptors. It uses the field name as its id, display name and
    /// description, and every member is a no-op or returns an empty value.
    /// </summary>
    private class StubParamVM : AlgoParamVM<short>, IJsonParamVM
    {
      public string parent_path { get { return "";   } }
      public string one_of_group { get { return null; } }

      public StubParamVM (string name) : base(name, name, name){}

      /// <summary>
      /// The clone is rebuilt from the id, which holds the name given at construction, so the
      /// parent path argument is ignored.
      /// </summary>
      public IJsonParamVM clone(string parent_path) { return new StubParamVM(id); }

      public void make_default() { }
      public JTok to_json() { return null; }
      public void from_json(JTok j) { }

      public void flatten(ObservableCollection<AlgoParamsGroupVM> groups, AlgoParamsGroupVM current) { }
      public void set_legs_number(int nlegs) { }
    }
  }
}
