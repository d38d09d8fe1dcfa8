/*
 * Builds view models that let a user pick which case of a predicate's oneof is active and edit
 * that case, then copy it between the view model and predicate objects. Root predicates use Impl,
 * nested child predicates use ChildImpl, and PredicatePlaceholderVM stands in where there is
 * nothing to edit. Each of the first two holds a dictionary from case enum to a templated wrapper
 * VM; setting selected_predicate_type swaps the active wrapper, and load_from and assign_to hand
 * the predicate to that wrapper. The case list reaches the UI through a grouped collection view
 * built from PredicateCaseAttribute data, and toast settings are copied only when the global
 * configuration flag is on and the selected case is marked toastable.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Windows.Data;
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
  /// Templatable wrapper VM for editing a child property of a parent predicate.
  /// </summary>
  internal static class PredicateVMWrapper
  {
    /// <summary>
    /// Wraps a child predicate that has an enum type that can be used to configure the child predicate.
    /// </summary>
    public static ITemplatedPropertyWrapperVM<TSource> wrap_child_oneof<TSource, TChild, TChildOneof>(
      Func<TSource, TChild> get,
      Action<TSource, TChild> set, 
      Func<TChild, TChildOneof> get_child_oneof,
      Dictionary<TChildOneof, ITemplatedPropertyWrapperVM<TChild>> oneof_vms)
      where TChild : new() 
      where TChildOneof : struct
    {
      // The child VM starts with the first dictionary key selected, so its wrapper is ready before
      // any load_from call.
      return new ChildImpl<TSource, TChild, TChildOneof>(get, set, get_child_oneof, oneof_vms);
    }

    /// <summary>
    /// Returns a predicate view model that let's people change the selected predicate type using the
    /// oneof index and the given template dictionary.
    /// </summary>
    public static IPredicateVM<TRowData, TPredicate, TPredicateOneof> create<TRowData, TPredicate, TPredicateOneof>(
      Dictionary<TPredicateOneof, ITemplatedPropertyWrapperVM<TPredicate>> oneofs, 
      Func<TPredicate, TPredicateOneof> key)
      where TPredicateOneof : struct
    {
      // The toast getter always returns false and the setter does nothing. A toastable case
      // therefore loads toast as off, and assign_to writes nothing back.
      return new Impl<TRowData, TPredicate, TPredicateOneof>(oneofs, key, _ => false, (p, b) => { });
    }

    /// <summary>
    /// Returns a predicate view model that let's people change the selected predicate type using the
    /// oneof index and the given template dictionary.
    /// </summary>
    /// <typeparam name="TRowData">The row data for the predicate</typeparam>
    /// <typeparam name="TPredicate">The predicate type</typeparam>
    /// <typeparam name="TPredicateOneof">The named enum whose values refer to the child message being used</typeparam>
    /// <param name="get_is_toast_enabled">Getter for the toast enabled field of a predicate.</param>
    /// <param name="set_is_toast_enabled">Setter for the toast enabled field of a predicate.</param>
    public static IPredicateVM<TRowData, TPredicate, TPredicateOneof> create<TRowData, TPredicate, TPredicateOneof>(
      Dictionary<TPredicateOneof, ITemplatedPropertyWrapperVM<TPredicate>> oneofs, 
      Func<TPredicate, TPredicateOneof> key, 
      Func<TPredicate, bool> get_is_toast_enabled, 
      Action <TPredicate, bool> set_is_toast_enabled)
      where TPredicateOneof : struct
    {
      return new Impl<TRowData, TPredicate, TPredicateOneof>(oneofs, key, get_is_toast_enabled, set_is_toast_enabled);
    }

    /// <summary>
    /// Returns a placeholder predicate that does nothing.
    /// </summary>
    public static ITemplatedPropertyWrapperVM<TSource> create<TSource>(Action<TSource> set = null)
    {
      // The optional action is the only effect: assign_to runs it when it is not null, and
      // load_from does nothing.
      return new PredicatePlaceholderVM<TSource>(set);
    }

    private class Impl<TRowData, TPredicate, TPredicateOneof> 
      : DisposableViewModelBase, IPredicateVM<TRowData, TPredicate, TPredicateOneof> where TPredicateOneof : struct
    {
      /// <summary>
      /// Owned by this VM: every wrapper that implements IDisposable is disposed with it.
      /// </summary>
      private readonly Dictionary<TPredicateOneof, ITemplatedPropertyWrapperVM<TPredicate>> _oneofs;
      private readonly Property<TPredicateOneof> _selected_predicate_type;
      private readonly Property<ITemplatedPropertyWrapperVM<TPredicate>> _selected_predicate;
      private readonly DelegateProperty<bool> _can_enable_toast_notifications;
      private readonly Property<bool> _toast_notifications_enabled;
      private readonly Func<TPredicate, TPredicateOneof> _key_selector;
      private readonly Func<TPredicate, bool> _get_is_toast_enabled;
      private readonly Action<TPredicate, bool> _set_is_toast_enabeled;

      public Impl(
        Dictionary<TPredicateOneof, ITemplatedPropertyWrapperVM<TPredicate>> oneofs, 
        Func<TPredicate, TPredicateOneof> key_selector, 
        Func<TPredicate, bool> get_is_toast_enabled,
        Action<TPredicate, bool> set_is_toast_enabled)
      {
        _oneofs = oneofs;
        _key_selector = key_selector;
        _get_is_toast_enabled = get_is_toast_enabled;
        _set_is_toast_enabeled = set_is_toast_enabled;
        // Both backing properties must exist before the selected_predicate_type setter below runs,
        // since that setter writes to them.
        _selected_predicate = backing<ITemplatedPropertyWrapperVM<TPredicate>>("selected_predicate", null);
        _selected_predicate_type = backing<TPredicateOneof>("selected_predicate_type", default(TPredicateOneof));

        // predicate_types reads _oneofs.Keys, so this needs _oneofs to be assigned above.
        predicate_types_view = _create_predicate_types_view(predicate_types);
        
        // Worked out once from the attributes on the cases. A case with no PredicateCaseAttribute
        // counts as not toastable.
        var toastable_predicates = 
            new HashSet<TPredicateOneof>(oneofs.Keys.Where(k =>
            {
              var attr = k.get_attribute<TPredicateOneof, PredicateCaseAttribute>();
              return attr != null && attr.is_toastable;
            }));
        // Recomputed whenever "selected_predicate_type" changes. The setter also calls refresh on
        // it explicitly.
        _can_enable_toast_notifications = backing("can_enable_toast_notifications", () => toastable_predicates.Contains(selected_predicate_type), "selected_predicate_type");
        _toast_notifications_enabled = backing<bool>("toast_notifications_enabled", false);
        // Goes through the setter so the matching wrapper is selected. It must follow the creation
        // of _can_enable_toast_notifications, which the setter refreshes. With an empty dictionary
        // this selects the enum's default value, and selected_predicate is null.
        selected_predicate_type = predicate_types.FirstOrDefault();
      }

      public IReadOnlyCollection<TPredicateOneof> predicate_types
      {
        get { return _oneofs.Keys; }
      }

      public ICollectionView predicate_types_view { get; }

      public TPredicateOneof selected_predicate_type
      {
        get { return _selected_predicate_type.Value; }
        set
        {
          _selected_predicate_type.set(value);
          // A key missing from the dictionary sets the wrapper to null. ChildImpl handles this
          // case differently and keeps the previous wrapper.
          _selected_predicate.set(_oneofs.GetValueOrDefault(value));
          _can_enable_toast_notifications.refresh();
        }
      }

      public ITemplatedPropertyWrapperVM<TPredicate> selected_predicate { get { return _selected_predicate.Value; } }

      public bool can_enable_toast_notifications
      {
        // Both conditions must hold. The global flag is read once, so turning it off at run time
        // leaves this true for a toastable case.
        get { return _toast_notifications_enabled_global && _can_enable_toast_notifications.Value; }
      }

      public bool toast_notifications_enabled
      {
        get { return _toast_notifications_enabled.Value; }
        set { _toast_notifications_enabled.set(value);  }
      }

      public bool is_root { get { return true; } }
      string ITemplateSelectorKey.key { get { return "Recursive"; } }

      protected override void Dispose(bool disposing)
      {
        // Only the wrappers are disposed; the properties themselves are left alone.
        _oneofs.Values.OfType<IDisposable>().DisposeAll();
      }

      public void load_from(TPredicate value)
      {
        // The case is selected first so that the wrapper which loads the value matches that
        // value's case. The toast check then uses the newly selected case.
        selected_predicate_type = _key_selector(value);
        if (selected_predicate != null) selected_predicate.load_from(value);
        if (can_enable_toast_notifications)
        {
          // If the case is not toastable, the toast flag keeps whatever value it held before.
          _toast_notifications_enabled.set(_get_is_toast_enabled(value));
        }
      }

      public void assign_to(TPredicate value)
      {
        // With no wrapper selected, nothing from the editor is written, though the toast flag may
        // still be written.
        if (selected_predicate != null) selected_predicate.assign_to(value);
        if (can_enable_toast_notifications)
        {
          _set_is_toast_enabeled(value, toast_notifications_enabled);
        }
      }
    }

    private static ICollectionView _create_predicate_types_view<TPredicateOneof>(IReadOnlyCollection<TPredicateOneof> predicate_types) where TPredicateOneof : struct
    {
      // Each case becomes a header. The label is the attribute's Description, or else the enum
      // name passed through camel_to_title_case when that description is null or empty. The
      // category defaults to PredicateCategory.Normal when the case has no attribute.
      var headers = predicate_types.Select(t =>
          {
            var attr = t.get_attribute<TPredicateOneof, PredicateCaseAttribute>();
            var description = attr != null ? attr.Description : null;
            if (string.IsNullOrEmpty(description)) description = t.ToString().camel_to_title_case(TextCapitalizationFormat.FirstLetterFirstWord);
            return new KeyGroupHeader<TPredicateOneof, PredicateCategory>(t, description, attr != null ? attr.category : PredicateCategory.Normal);
          })
        .ToList();
      // The default view of a new list is grouped by the headers' "group" property. This lets the
      // UI show the cases in category sections.
      var cv = CollectionViewSource.GetDefaultView(headers);
      cv.GroupDescriptions.Add(new PropertyGroupDescription("group"));
      return cv;
    }

    /// <summary>
    /// Static, so it is read once when the type is first used and shared by every Impl.
    /// </summary>
    private static readonly bool _toast_notifications_enabled_global =
        Configuration.get<ToastNotifications>().enabled;

    //A child predicate that can be constructed from the source if no child.
    private class ChildImpl<TPredicate, TChild, TChildKey> : DisposableViewModelBase, IChildPredicateVM<TPredicate, TChild, TChildKey> 
      where TChild : new()
      where TChildKey : struct
    {
      private readonly Property<ITemplatedPropertyWrapperVM<TChild>> _selected_predicate;
      private readonly Property<TChildKey> _selected_predicate_type;
      private readonly Dictionary<TChildKey, ITemplatedPropertyWrapperVM<TChild>> _children;
      private readonly Func<TPredicate, TChild> _get;
      private readonly Action<TPredicate, TChild> _set;
      private readonly Func<TChild, TChildKey> _key;
      private readonly string _template_key;

      public ChildImpl(
        Func<TPredicate, TChild> get,
        Action<TPredicate, TChild> set, 
        Func<TChild, TChildKey> key,
        Dictionary<TChildKey, ITemplatedPropertyWrapperVM<TChild>> oneofs, 
        string template = "Recursive")
      {
        _get = get;
        _set = set;
        _key = key;
        _children = oneofs;
        _selected_predicate = backing<ITemplatedPropertyWrapperVM<TChild>>("selected_predicate", null);
        // The initial value is already the first key. The setter call below still runs so that
        // _selected_predicate gets filled from _children.
        _selected_predicate_type = backing<TChildKey>("selected_predicate_type", oneofs.Keys.FirstOrDefault());
        // With an empty dictionary, TryGetValue fails in the setter and selected_predicate stays
        // null.
        selected_predicate_type = predicate_types.FirstOrDefault();
        predicate_types_view = _create_predicate_types_view(predicate_types);
        _template_key = template;
      }

      public IReadOnlyCollection<TChildKey> predicate_types
      {
        get { return _children.Keys; }
      }

      public ICollectionView predicate_types_view { get; }

      public TChildKey selected_predicate_type
      {
        get { return _selected_predicate_type.Value; }
        set {
          _selected_predicate_type.set(value);
          ITemplatedPropertyWrapperVM<TChild> val;
          // An unknown key changes the reported type but leaves the previously selected wrapper in
          // place.
          if (_children.TryGetValue(value, out val)) _selected_predicate.set(val);
        }
      }

      public ITemplatedPropertyWrapperVM<TChild> selected_predicate { get { return _selected_predicate.Value; } }

      public bool is_root { get { return false; } }
      string ITemplateSelectorKey.key { get { return _template_key; } }

      protected override void Dispose(bool disposing)
      {
        _children.Values.OfType<IDisposable>().DisposeAll();
      }

      public void assign_to(TPredicate value)
      {
        // A missing child is created here, so the wrapper always writes into an object. The result
        // is stored back with _set even when it already existed. With no wrapper selected, an
        // empty new TChild is still stored.
        var val = _get(value);
        if (val == null) val = new TChild();
        if (selected_predicate != null) selected_predicate.assign_to(val);
        _set(value, val);
      }

      public void load_from(TPredicate value)
      {
        var val = _get(value);
        // The loaded child's case is read with _key so that the matching wrapper is active before
        // it loads the child.
        selected_predicate_type = _key(val);
        if (selected_predicate != null) selected_predicate.load_from(val);
      }
    }

    /// <summary>
    /// Used for cases that carry no editable fields. The "None" key picks its template, and
    /// ToString returns an empty string so it shows blank text in a list.
    /// </summary>
    private class PredicatePlaceholderVM<TPredicateBuilder> : ITemplatedPropertyWrapperVM<TPredicateBuilder>, ITemplateSelectorKey
    {
      private readonly Action<TPredicateBuilder> _set;

      public PredicatePlaceholderVM(Action<TPredicateBuilder> set = null)
      {
        _set = set;
      }

      public string key { get { return "None"; } }

      public void assign_to(TPredicateBuilder value)
      {
        if (_set != null) _set(value);
      }

      public void load_from(TPredicateBuilder value)
      {
      }

      public override string ToString()
      {
        return string.Empty;
      }
    }
  }
}
