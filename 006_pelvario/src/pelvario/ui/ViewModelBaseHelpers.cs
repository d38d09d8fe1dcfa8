/*
 * EnabledValueVM pairs an enabled flag, default false, with a value, default(T), each in a backing
 * property; value_changed hands subscriptions straight to the value property, while
 * enabled_changed is raised without arguments. NamedValueVM<T> is a read-only name/value pair.
 */
using System;
using System.Reactive.Disposables;
using System.Reactive.Linq;
using pelvario.ui.shell;

namespace pelvario.ui
{
   public class EnabledValueVM<T> : ViewModelBase
   {
      public event Action       enabled_changed;
      public event PropertyChange<T> value_changed
      {
         add { _value.Changed += value; }
         remove { _value.Changed -= value; }
      }


      private readonly Property<bool> _enabled;
      private readonly Property<T>    _value;

      public EnabledValueVM()
      {            
         _enabled = backing<bool>("enabled", false);
         _value = backing<T>("value", default(T));

         // Adapts the property's two-argument change event to the argument-less enabled_changed.
         _enabled.Changed += (_, __) => enabled_changed?.Invoke();
      }

      public bool enabled
      {
         get { return _enabled.Value; }
         set { _enabled.set(value); }
      }

      public T value
      {
         get { return _value.Value; }
         set { _value.set(value); }
      }
   }

   public class NamedValueVM<T>
   {
      public NamedValueVM(string name, T value)
      {
         this.name = name;
         this.value = value;
      }

      public T value { get; }
      public string name { get; }
   }
}
