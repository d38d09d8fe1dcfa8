/*
 * View models for JSON algo parameters. ArrayJsonParamVM holds a resizable list of child
 * parameters, built from a template or from the last child, serializes them as a JArray and
 * aggregates their validity. BoolJsonParamVM wraps an optional boolean with required-field
 * validation and a text rendering. Both support clone, to_json and from_json, so parameter trees
 * can be copied and round-tripped. The array relays its children's PropertyChanged events to its
 * own listeners.
 */
using System;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Diagnostics.CodeAnalysis;
using System.Linq;
using System.Windows.Input;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using pelvario.ui;
using pelvario.ui.shell;

namespace pelvario.spark
{
internal class ArrayJsonParamVM : AlgoParamVM<JArray>, IJsonParamVM
{
    private ObservableCollection<IJsonParamVM> _items = new ObservableCollection<IJsonParamVM>();

    /// <summary>
    /// The array takes its id, display name and description from the template item.
    /// </summary>
    public ArrayJsonParamVM(IJsonParamVM templ_item, string parent_path, bool is_legs_array) : base(templ_item.id, templ_item.display_name, templ_item.description)
    {
        this.parent_path = parent_path;
        _templ_item = templ_item;
        _is_legs_array = is_legs_array;
    }

    /// <summary>
    /// Negative sizes are clamped to 0, and shrinking pops from the end. When growing from empty,
    /// the first item is cloned from the template and reset to defaults, and each later item is
    /// cloned from the current last one. For example, growing from 0 to 3 gives item 0 from the
    /// template, item 1 from item 0 and item 2 from item 1, with paths ending "/0", "/1" and "/2".
    /// "value" is notified only if the count changed, but validity is always rechecked.
    /// </summary>
    public void set_size(int size)
    {
        var orig_count = _items.Count;

        if (size < 0)
            size = 0;

        while (_items.Count > size)
            pop_item();

        while (_items.Count < size)
        {
            // last child serves as the structural template for new fields...
            var from_template = _items.Count == 0;
            var item = (from_template ? _templ_item : _items[_items.Count - 1]).clone($"{parent_path}/{id}/{_items.Count}");
            item.index = _items.Count;
            if (from_template == true)
                item.make_default();

            push_item(item);
        }

        if (orig_count != _items.Count)
            notify_property_changed("value");

        _refresh_is_valid();
    }

    // Clone Ctor
    protected ArrayJsonParamVM(ArrayJsonParamVM src, string parent_path) : base(src._templ_item.id, src._templ_item.display_name, src._templ_item.description)
    {
        this.parent_path = parent_path;
        _templ_item = src._templ_item;
        _is_legs_array = src._is_legs_array;
    }
    /// <summary>
    /// The clone is built with the clone constructor and then gets a clone of each item, with paths
    /// indexed by position in the new array.
    /// </summary>
    public virtual IJsonParamVM clone(string parent_path)
    {
        // copy structure..
        var clone = new ArrayJsonParamVM(this, parent_path);

        // copy value..
        foreach (var i in this.items)
        {
            var c = i.clone($"{parent_path}/{id}/{clone.items.Count}");
            clone.push_item(c);
        }
        return clone;
    }
    /// <summary>
    /// A disabled or empty array serializes as null rather than as an empty JArray.
    /// </summary>
    public JToken to_json()
    {
        if (is_enabled == false)
            return null;

        JArray json = null;
        if (_items.Count > 0)
        {
            json = new JArray();
            for (int i = 0; i < _items.Count; i++)
                json.Add(_items[i].to_json());
        }

        return json;
    }
    /// <summary>
    /// Any token that is not a JArray, including null, empties the array. The resulting count is
    /// then recorded as the committed size.
    /// </summary>
    public void from_json(JToken j)
    {
        if (j is JArray a)
        {
            set_size(a.Count);
            for (int i = 0; i < a.Count; i++)
                _items[i].from_json(a[i]);
        }
        else
        {
            set_size(0);
        }
        _commited_size = _items.Count;
    }

    /// <summary>
    /// Subscribing here is what lets item changes be relayed and item validity changes be
    /// re-aggregated.
    /// </summary>
    public virtual void push_item(IJsonParamVM item)
    {
        _items.Add(item);
        item.PropertyChanged += _on_field_changed;
    }
    public virtual void pop_item()
    {
        if (_items.Count > 0)
            _items.RemoveAt(_items.Count - 1);
    }

    private IJsonParamVM _templ_item;
    private bool _is_legs_array;
    private int _commited_size;

    private void _on_field_changed(object sender, PropertyChangedEventArgs e)
    {
        relay_property_changed(sender, e);
        // A child's validity change triggers a recheck over all children.
        if (e.PropertyName == "is_valid")
        {
            _refresh_is_valid();
        }
    }
    private void _refresh_is_valid()
    {
        // An empty array counts as valid, because All is true for no items.
        var all_valid_now = _items.All(f => f.is_valid);
        if (is_valid != all_valid_now)
            _toggle_is_valid();
    }

    public ObservableCollection<IJsonParamVM> items
    {
        get { return _items; }
    }
    public string parent_path { get; }
    public string one_of_group
    {
        get
        {
            return _templ_item.one_of_group;
        }
    }
    public int level
    {
        get
        {
            return _templ_item.level;
        }
    }

    public ICommand grow
    {
        get
        {
            // Grows the array by one item, following the same template rules as set_size.
            return _grow_command ?? (_grow_command = new DelegateCommand(o => set_size(this._items.Count + 1)));
        }
    }
    public ICommand shrink
    {
        get
        {
            return _shrink_command ?? (_shrink_command = new DelegateCommand(() =>
            {
                if (this._items.Count > 0)
                    this.set_size(this._items.Count - 1);
            }));
        }
    }
    private ICommand _grow_command;
    private ICommand _shrink_command;

    public bool can_resize { get; set; } = true;

    public void make_default()
    {
        foreach (var i in _items)
        {
            i.make_default();
        }
    }

    public void flatten(ObservableCollection<AlgoParamsGroupVM> groups, AlgoParamsGroupVM current)
    {
        // A locally disabled array contributes none of its items to the groups.
        if (is_enabled_local == false)
            return;

        foreach (var item in _items)
            item.flatten(groups, current);
    }

    /// <summary>
    /// A legs array is resized to the leg count, then every child gets the count, so nested legs
    /// arrays resize as well.
    /// </summary>
    public void set_legs_number(int nlegs)
    {
        if (_is_legs_array == true)
            set_size(nlegs);

        foreach (var item in _items)
            item.set_legs_number(nlegs);
    }


    /// <summary>
    /// Committing is delegated entirely to the children.
    /// </summary>
    public override void mark_committed()
    {
        foreach (var i in _items)
            i.mark_committed();
    }
}

internal class BoolJsonParamVM : JsonParamVM<bool?>
{
    public BoolJsonParamVM(AlgoOrderSchema.Field<bool?> descriptor, string parent_path)
        : base(descriptor, parent_path)
    {
        // The view model listens to its own changes so that value_as_text follows value.
        PropertyChanged += on_prop_changed;
    }

    public override IJsonParamVM clone(string parent_path)
    {
        // The clone copies the value and is marked committed, so it starts clean.
        var result = new BoolJsonParamVM(_descriptor, parent_path) { value = this.value };
        result.mark_committed();
        return result;
    }

    public override Newtonsoft.Json.Linq.JToken to_json()
    {
        if (is_enabled == false)
            return null;
        if (value.HasValue == false)
            return null;

        // A set value is converted to a boolean JToken, while disabled or unset values serialize
        // as null.
        return value;
    }

    public override void from_json(Newtonsoft.Json.Linq.JToken j)
    {
        value = (bool?)j;
    }

    protected override bool validate(bool? new_value)
    {
        // A missing value is valid only when the field is not required.
        if (new_value.HasValue == false)
            return _descriptor.is_required == false;
        return true;
    }
    public string value_as_text
    {
        get
        {
            if (value.HasValue == true)
                return value.Value == false ? "no" : "yes";

            // An unset optional field shows its default, e.g. a default of true reads "yes", and
            // with no default it reads "not set".
            if (_descriptor.is_required == false)
                return default_value.HasValue == false ? "not set" : (default_value.Value == false ? "no" : "yes");

            return "value required";
        }
    }
    private void on_prop_changed(object Sender, PropertyChangedEventArgs e)
    {
        if (e.PropertyName == "value")
            notify_property_changed("value_as_text");
    }
}
}
