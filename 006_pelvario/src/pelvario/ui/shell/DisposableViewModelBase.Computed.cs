using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Threading.Tasks;

namespace pelvario.ui.shell
{
  // More of DisposableViewModelBase (DisposableViewModelBase.cs): properties computed from other properties, and
  // snapshots of property values that set them back.
  public abstract partial class DisposableViewModelBase
  {
    /// <summary>
    /// Stores value unless comparer finds it equal to the field, and raises PropertyChanged.
    /// </summary>
    protected bool Set<T>(ref T field, T value, IEqualityComparer<T> comparer, string name)
    {
      if (comparer.Equals(field, value)) return false;
      field = value;
      RaisePropertyChanged(name);
      return true;
    }

    /// <summary>
    /// Marks property as in error for a few seconds (the view flashes it), then clears the error.
    /// </summary>
    protected async Task flash_error(string property)
    {
      set_error(property, "Invalid value");
      await Task.Delay(TimeSpan.FromSeconds(3));
      clear_error(property);
    }

    /// <summary>
    /// A property computed from a snapshot of props, recomputed when one of them is raised.
    /// </summary>
    protected Property<T> computed<T>(string name, PropertyInfo[] props, Func<PropertySnapshot, T> get) =>
      backing(name, () => get(collect(props)), Array.ConvertAll(props, p => p.Name));

    /// <summary>
    /// A property computed from the value of a and the last value of b, recomputed when either changes.
    /// </summary>
    protected Property<T> computed<T, T1, T2>(string name, Property<T1> a, IObservable<T2> b, Func<(T1, T2), T> get)
    {
      T2 last_b = default;
      var p = backing(name, () => get((a.Value, last_b)));
      concat_disposable(a.Subscribe(_ => p.refresh()), b.Subscribe(v => { last_b = v; p.refresh(); }));
      return p;
    }

    /// <summary>
    /// The current values of props; disposing the snapshot sets them back.
    /// </summary>
    protected PropertySnapshot collect(PropertyInfo[] props) => new PropertySnapshot(this, props);

    /// <summary>
    /// Equal to another snapshot holding equal values.
    /// </summary>
    protected sealed class PropertySnapshot : IDisposable
    {
      readonly object _owner;
      readonly PropertyInfo[] _props;
      readonly object[] _values;

      public PropertySnapshot(object owner, PropertyInfo[] props)
      {
        _owner = owner;
        _props = props;
        _values = Array.ConvertAll(props, p => p.GetValue(owner));
      }

      public void Dispose()
      {
        for (var i = 0; i < _props.Length; ++i) _props[i].SetValue(_owner, _values[i]);
      }

      public static bool operator ==(PropertySnapshot a, object b) => a is not null && b is PropertySnapshot s && a._values.SequenceEqual(s._values);
      public static bool operator !=(PropertySnapshot a, object b) => !(a == b);
      public override bool Equals(object obj) => this == obj;
      public override int GetHashCode() => _values.Length;
    }
  }
}
