/*
 * Array parameter whose items are groups. Besides the base item list, `_fields` keeps one column
 * array per template field, nested groups becoming nested group arrays. Each pushed or popped
 * group item updates every column, so a column lists one field across all items.
 */
using System;
using System.Collections.ObjectModel;


namespace pelvario.spark
{
  internal class GroupArrayJsonParamVM : ArrayJsonParamVM
  {
    private GroupJsonParamVM _templ_item;
    public ObservableCollection<ArrayJsonParamVM> fields => _fields;
    private ObservableCollection<ArrayJsonParamVM> _fields = new ObservableCollection<ArrayJsonParamVM>();

    public GroupArrayJsonParamVM(GroupJsonParamVM templ_item, string parent_path,
                                 bool is_legs_array) :
      base(templ_item, parent_path, is_legs_array)
    {
      _templ_item = templ_item;
      _init_fields();
    }

    private void _init_fields()
    {
      foreach (var field in _templ_item.fields)
      {
        if (field is GroupJsonParamVM group_item)
          _fields.Add(new GroupArrayJsonParamVM(group_item, parent_path, false) { can_resize = false });
        else
          _fields.Add(new ArrayJsonParamVM(field, parent_path, false) { can_resize = false });
      }
    }

    private GroupArrayJsonParamVM(GroupArrayJsonParamVM src, string parent_path) :
      base(src, parent_path)
    {
      _templ_item = src._templ_item;
      _init_fields();
    }

    public override IJsonParamVM clone(string parent_path)
    {
      var copy = new GroupArrayJsonParamVM(this, parent_path);
      foreach (var item in items)
      {
        // Each copied item gets a path with its index, e.g. "root/legs/0" for the first item.
        var child = item.clone($"{parent_path}/{id}/{copy.items.Count}");
        copy.push_item(child);
      }
      return copy;
    }

    public override void push_item(IJsonParamVM item)
    {
      GroupJsonParamVM group_item = item as GroupJsonParamVM;
      // Items that are not groups, or whose field count differs from the template's, are ignored
      // without error.
      if (group_item != null && group_item.fields.Count == _fields.Count)
      {
        base.push_item(group_item);
        for (int i = 0; i < _fields.Count; i++)
          _fields[i].push_item(group_item.fields[i]);
      }
    }

    public override void pop_item()
    {
      // Popping an empty array does nothing, which keeps the columns the same length as `items`.
      if (items.Count > 0)
      {
        base.pop_item();
        for (int i = 0; i < _fields.Count; i++)
          _fields[i].pop_item();
      }
    }
  }

}
