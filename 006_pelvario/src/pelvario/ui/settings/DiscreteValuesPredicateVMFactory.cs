using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Markup;
using pelvario.config;
using briribex.config.toggles;
using pelvario.spark;
using pelvario.ui.shell;
using pelvario.ui.utilities;
using pelvario.ui.utility;
using briribex.collections;

namespace pelvario.ui.settings
{
  /// <summary>
  /// Factory for creating view models for discrete value predicates. 
  /// </summary>
  internal static class DiscreteValuesPredicateVMFactory
  {
    /// <summary>
    /// Wrap the items in an identity view, and create view model oneofs that use default message type
    /// mappings for a value type T.
    /// </summary>
    public static Dictionary<DiscreteValuesOneofCase, ITemplatedPropertyWrapperVM<TPredicate>> get_oneofs_value_type<T, TPredicate>(IEnumerable<T> items)
      where T : struct
      where TPredicate : IDiscreteValuesPredicateData<T, T?, T[]>
    {
      // Single cases unwrap with .Value, so a read expects is_value or not_value to hold a value.
      // A null set reads as empty and is always written back as an array, zero-length when nothing
      // is selected.
      return get_oneofs<T, T?, T[], TPredicate>(identity_view_value_collection(items), val => val.Value, val => val, vals => vals ?? Enumerable.Empty<T>(), vals => vals != null ? vals.ToArray() : new T[0], get_identity_view);
    }
    /// <summary>
    /// Create a view model for each of the enum cases applying to the predicate type. The predicate type values
    /// are views of the items, and the view part of the view can be customized.
    /// </summary>
    /// <typeparam name="T">The value type.</typeparam>
    /// <typeparam name="TSingle">The single message type.</typeparam>
    /// <typeparam name="TMulti">The multi message type.</typeparam>
    /// <typeparam name="TPredicate">The discrete values predicate type.</typeparam>
    /// <param name="items">The items can be of different types than keys in the predicate.</param>
    public static Dictionary<DiscreteValuesOneofCase, ITemplatedPropertyWrapperVM<TPredicate>> get_oneofs<T, TSingle, TMulti, TPredicate>(
      IObservableCollection<IViewValue<T>> items,
      Func<TSingle, T> from_single,
      Func<T, TSingle> to_single,
      Func<TMulti, IEnumerable<T>> from_multi,
      Func<IEnumerable<T>, TMulti> to_multi,
      Func<T, object> get_view) where TPredicate : IDiscreteValuesPredicateData<T, TSingle, TMulti>
    {
      // The view is rebuilt from the stored value through get_view on every read, not looked up in
      // items. The selector therefore sees a fresh tuple whose value came from the predicate.
      Func<TPredicate, IViewValue<T>> single_getter(Func<TPredicate, TSingle> get)
      {
        return p =>
        {
          var value = from_single(get(p));
          return new ViewValueTuple<T>(value, get_view(value));
        };
      }

      Func<TPredicate, IEnumerable<IViewValue<T>>> multi_getter(Func<TPredicate, TMulti> get)
      {
        // Select is deferred, so from_multi and get_view run only when the selector enumerates the
        // result.
        return p => from_multi(get(p)).Select(v => new ViewValueTuple<T>(v, get_view(v)));
      }

      // All four cases share one items collection. Single cases use the "DiscreteSingleValue"
      // template and set cases use "DiscreteMultiValue". Setters keep only tup.value and drop the
      // view.
      return new Dictionary<DiscreteValuesOneofCase, ITemplatedPropertyWrapperVM<TPredicate>>()
      {
        {DiscreteValuesOneofCase.IsValue, PropertyWrapperVMUtils.create_selector_vm<TPredicate, IViewValue<T>>("DiscreteSingleValue", items, single_getter(p => p.is_value), (p, tup) => { p.is_value = to_single(tup.value); })},
        {DiscreteValuesOneofCase.NotValue, PropertyWrapperVMUtils.create_selector_vm<TPredicate, IViewValue<T>>("DiscreteSingleValue", items, single_getter(p => p.not_value), (p, tup) => { p.not_value = to_single(tup.value); })},
        {DiscreteValuesOneofCase.IsInSet, PropertyWrapperVMUtils.create_multi_selector_vm<TPredicate, IViewValue<T>>("DiscreteMultiValue", items, multi_getter(p => p.in_set), (p, tups) => { p.in_set = to_multi(tups.Select(t => t.value)); })},
        {DiscreteValuesOneofCase.NotInSet, PropertyWrapperVMUtils.create_multi_selector_vm<TPredicate, IViewValue<T>>("DiscreteMultiValue", items, multi_getter(p => p.not_in_set), (p, tups) => { p.not_in_set = to_multi(tups.Select(t => t.value)); })}
      };
    }
    /// <summary>
    /// A keyed version of get_oneofs where the key has a different type than the value stored in the predicate.
    /// </summary>
    public static Dictionary<DiscreteValuesOneofCase, ITemplatedPropertyWrapperVM<TPredicate>> get_oneofs<T, TKey, TSingle, TMulti, TPredicate>(
      IEnumerable<T> items,
      Func<T, TKey> key,
      Func<TSingle, TKey> from_single,
      Func<TKey, TSingle> to_single,
      Func<TMulti, IEnumerable<TKey>> from_multi,
      Func<IEnumerable<TKey>, TMulti> to_multi) where TKey : struct, IEquatable<TKey> 
                                          where TPredicate : IDiscreteValuesPredicateData<T, TSingle, TMulti>
    {
      // Each item becomes its own view, and the result is passed to the IObservableCollection
      // overload below with the same key and conversions.
      return get_oneofs<T, TKey, TSingle, TMulti, TPredicate>(items.Select<T, IViewValue<T>>(v => new ViewValueTuple<T>(v, v)).from_enumerable(), key, from_single, to_single, from_multi, to_multi);
    }
    /// <summary>
    /// A keyed version of get_oneofs where the key has a different type than the value stored in the predicate using
    /// IViewValue.
    /// </summary>
    public static Dictionary<DiscreteValuesOneofCase, ITemplatedPropertyWrapperVM<TPredicate>> get_oneofs<T, TKey, TSingle, TMulti, TPredicate>(
      IObservableCollection<IViewValue<T>> items,
      Func<T, TKey> key,
      Func<TSingle, TKey> from_single,
      Func<TKey, TSingle> to_single,
      Func<TMulti, IEnumerable<TKey>> from_multi,
      Func<IEnumerable<TKey>, TMulti> to_multi) where TKey : struct, IEquatable<TKey>
                                          where TPredicate : IDiscreteValuesPredicateData<T, TSingle, TMulti>
    {
      // Selection is matched through key(tup.value) rather than the item itself, so the predicate
      // can store keys of another type. TKey being an IEquatable struct gives the keyed selectors
      // a value comparison.
      return new Dictionary<DiscreteValuesOneofCase, ITemplatedPropertyWrapperVM<TPredicate>>()
      {
        {DiscreteValuesOneofCase.IsValue, PropertyWrapperVMUtils.create_keyed_selector_vm<TPredicate, IViewValue<T>, TKey>("DiscreteSingleValue", items, p => from_single(p.is_value), (p, str) => p.is_value = to_single(str), tup => key(tup.value))},
        {DiscreteValuesOneofCase.NotValue, PropertyWrapperVMUtils.create_keyed_selector_vm<TPredicate, IViewValue<T>, TKey>("DiscreteSingleValue", items, p => from_single(p.not_value), (p, str) => p.not_value = to_single(str), tup => key(tup.value))},
        {DiscreteValuesOneofCase.IsInSet, PropertyWrapperVMUtils.create_keyed_multi_selector_vm<TPredicate, IViewValue<T>,TKey>("DiscreteMultiValue", items, p => from_multi(p.in_set), (p, strs) => p.in_set = to_multi(strs), tup => key(tup.value))},
        {DiscreteValuesOneofCase.NotInSet, PropertyWrapperVMUtils.create_keyed_multi_selector_vm<TPredicate, IViewValue<T>,TKey>("DiscreteMultiValue", items, p => from_multi(p.not_in_set), (p, strs) => p.not_in_set = to_multi(strs), tup => key(tup.value))},
      };
    }
    /// <summary>
    /// Convenience method: this creates an identity IObservableCollection<IViewValue<T>> - where the view value is the value.
    /// </summary>
    public static IObservableCollection<IViewValue<T>> identity_view_value_collection<T>(IEnumerable<T> values)
    {
      // Each value is paired with itself as its view, so a list of values shows as-is.
      return values.Select(_get_identity_view_value).from_enumerable();
    }

    /// <summary>
    /// Convenience method for get_oneofs: identity view for an object is just the value.
    /// </summary>
    public static object get_identity_view<T>(T value)
    {
      return value;
    }

    /// <summary>
    /// Convenience method: this creates an IViewValue<T> - where the view value is the value.
    /// </summary>
    private static IViewValue<T> _get_identity_view_value<T>(T value)
    {
      return new ViewValueTuple<T>(value, value);
    }
  } 
}
