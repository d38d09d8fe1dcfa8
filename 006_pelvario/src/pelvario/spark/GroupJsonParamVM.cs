/*
 * Parameter made of ordered child fields built by the factory from the descriptor. Child
 * PropertyChanged events are relayed and keep the group's validity in step. The group's
 * `is_enabled` is pushed down to each field's `is_enabled_by_parent`. Fields sharing a one-of
 * group are kept so that only one per group is locally enabled. That one is the first field by
 * default, or the first with JSON data when loading.
 */
using System;
using System.Linq;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using Newtonsoft.Json.Linq;
using pelvario.spark;


namespace pelvario.spark
{

  // View-model for a group of JsonParamVM parameters.

  internal class GroupJsonParamVM : AlgoParamVM<JObject>, IJsonParamVM
  {
    private AlgoOrderSchema.GroupField _descriptor;
    private JsonParamVMFactory _factory;

    private ObservableCollection<IJsonParamVM> _fields = new ObservableCollection<IJsonParamVM>();
    public ObservableCollection<IJsonParamVM> fields => _fields;

    public GroupJsonParamVM(AlgoOrderSchema.GroupField descriptor, string parent_path,
                            JsonParamVMFactory factory) :
      base(descriptor.name, descriptor.title, descriptor.description)
    {
      this.parent_path = parent_path;
      _descriptor = descriptor;
      _factory = factory;
      var path = parent_path + "/" + descriptor.name;
      var one_of_set = new HashSet<string>();
      foreach (var field in descriptor.fields)
      {
        var vm = _factory.create(field, path);
        vm.PropertyChanged += _on_field_changed;
        if (field.one_of_group != null)
          vm.is_enabled_local = one_of_set.Add(field.one_of_group);
        _fields.Add(vm);
      }
      _propagate_enabled();
    }

    private GroupJsonParamVM(GroupJsonParamVM src, string parent_path) :
      base(src._descriptor.name, src._descriptor.title, src._descriptor.description)
    {
      this.parent_path = parent_path;
      _descriptor = src._descriptor;
      _factory = src._factory;
      var path = parent_path + "/" + _descriptor.name;
      foreach (var field in src.fields)
      {
        var vm = field.clone(path);
        vm.PropertyChanged += _on_field_changed;
        if (vm.one_of_group != null)
          vm.is_enabled_local = field.is_enabled_local;
        _fields.Add(vm);
      }
      _propagate_enabled();
    }

    public IJsonParamVM clone(string parent_path)
    {
      return new GroupJsonParamVM(this, parent_path);
    }

    private void _propagate_enabled()
    {
      PropertyChanged += (sender, e) =>
      {
        // Reacts only to this group's own `is_enabled` changes and passes the new state to every
        // field.
        if (sender == this && e.PropertyName == nameof(is_enabled))
        {
          foreach (var field in _fields)
          {
            field.is_enabled_by_parent = is_enabled;
          }
        }
      };
    }

    private void _on_field_changed(object sender, PropertyChangedEventArgs e)
    {
      relay_property_changed(sender, e);
      if (e.PropertyName == nameof(IJsonParamVM.is_valid))
        _refresh_is_valid();
    }
    private void _refresh_is_valid()
    {
      // Disabled fields do not count against validity; a group with no fields is valid.
      var updated_is_valid = _fields.All(f => f.is_valid || !f.is_enabled);
      if (is_valid != updated_is_valid)
        _toggle_is_valid();
    }

    public JToken to_json()
    {
      JObject group = null;
      if (!is_enabled)
        return null;
      // Required or repeated groups always give an object, possibly empty. Optional groups give
      // null when no field has a value.
      if (_descriptor.is_required || _descriptor.is_repeated)
      {
        group = new JObject();
      }
      foreach (var field in _fields)
      {
        var field_json = field.to_json();
        // Both missing values and explicit JSON nulls are left out of the object.
        if (field_json != null && field_json.Type != JTokenType.Null)
        {
          if (group == null)
            group = new JObject();
          group[field.id] = field_json;
        }
      }
      return group;
    }
    public void from_json(JToken j)
    {
      if (j is JObject group)
      {
        var one_of_dict = new Dictionary<string, IJsonParamVM>();
        foreach (var field in _fields)
        {
          var field_json = group[field.id];
          if (field_json != null)
          {
            field.from_json(field_json);
            if (field.one_of_group != null)
              one_of_dict.TryAdd(field.one_of_group, field);
          }
          else
          {
            field.from_json(null);
          }
        }
        foreach (var field in _fields)
        {
          if (field.one_of_group != null)
          {
            one_of_dict.TryAdd(field.one_of_group, field);
            // One-of groups without data are claimed by their first field. Each member is enabled
            // only if it is the claimant: with a (no data) and b (data), b is enabled and a
            // disabled.
            field.is_enabled_local = one_of_dict[field.one_of_group] == field;
          }
        }
      }
      else
      {
        // A non-object token clears every field and enables the first field of each one-of group
        // again.
        var set = new HashSet<string>();
        foreach (var field in _fields)
        {
          field.from_json(null);
          if (field.one_of_group != null)
            field.is_enabled_local = set.Add(field.one_of_group);
        }
      }
    }

    public string parent_path { get; }
    public string one_of_group => !string.IsNullOrEmpty(_descriptor.one_of_group) ?
                                    parent_path + _descriptor.one_of_group : null;
    public int level => _descriptor.level;

    public void make_default()
    {
      foreach (var field in _fields)
        field.make_default();
    }

    public void flatten(ObservableCollection<AlgoParamsGroupVM> groups, AlgoParamsGroupVM current)
    {
      // A locally disabled or empty group adds nothing to the flattened list.
      if (is_enabled_local && fields.Count > 0)
      {
        var group = new AlgoParamsGroupVM(current.title + " ‣ " + display_name_with_index);
        group.font_style = System.Windows.FontStyles.Italic;
        groups.Add(group);
        foreach (var field in _fields)
          field.flatten(groups, group);
        // A header whose fields added no items is removed again.
        if (group.items.Count == 0)
          groups.Remove(group);
      }
    }

    public void set_legs_number(int nlegs)
    {
      foreach (var field in _fields)
        field.set_legs_number(nlegs);
    }

    public override void mark_committed()
    {
      foreach (var field in _fields)
        field.mark_committed();
    }

  }

}
