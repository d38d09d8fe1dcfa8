/*
 * Adapts an EnabledValueVM, an enabled flag paired with a value, to nullable access and to
 * observables. Each observe method passes its own selector to one shared builder. That builder is
 * cold: every subscription attaches its own handlers to enabled_changed and value_changed, and
 * disposing the subscription detaches them.
 */
using System;
using System.Reactive.Linq;
using System.Reactive.Subjects;

using pelvario.ui.shell;

namespace pelvario.ui
{
    static class EnabledValueVMExtensions
    {
        public static
        Nullable<T> get_nullable<T>(this EnabledValueVM<T> vm) where T : struct
        {
            // Returns null while disabled even if a value is stored, e.g. enabled false with value
            // 5 gives null.
            return vm.enabled ? vm.value : (Nullable<T>)null;
        }

        public static
        void set_nullable<T>(this EnabledValueVM<T> vm, Nullable<T> value) where T : struct
        {
            // The assignment is deliberate: enabled takes HasValue, and the stored value is only
            // overwritten for non-null input, so passing null disables but keeps the old value.
            if (vm.enabled = value.HasValue)
            {
                vm.value = value.Value;
            }
        }


        public static
        IObservable<T> observe_state<T>(this EnabledValueVM<T> vm,
                                        T default_value = default(T),
                                        bool start_immediately = false)
        {
            // A disabled state maps to default_value, so enabled with 0 and disabled both emit 0
            // when default_value is 0.
            return _observe_state(vm,
                                  (e,v) => e ? v : default_value,
                                  start_immediately);
        }

        public static
        IObservable<Nullable<T>> observe_nullable<T>(this EnabledValueVM<T> vm,
                                                     bool start_immediately = false) where T : struct
        {
            return _observe_state(vm,
                                  (e,v) => e ? (Nullable<T>)v : null,
                                  start_immediately);
        }

        public static
        IObservable<(bool enabled, T value)> observe_state_tuple<T>(this EnabledValueVM<T> vm,
                                                                    bool start_immediately = false)
        {
            return _observe_state(vm,
                                  (e,v) => (e, v),
                                  start_immediately);
        }

        private static
        IObservable<TResult> _observe_state<T, TResult>(this EnabledValueVM<T> vm,
                                                        Func<bool, T, TResult> selector,
                                                        bool start_immediately)
        {
            if (start_immediately)
            {
                // With start_immediately the current state goes to the new subscriber before
                // handlers attach; e.g. disabled, value 5, default_value 0: observe_state emits 0
                // at once, then 5 when enabled turns true.
                return Observable.Create<TResult>(o =>
                {
                    o.OnNext(selector(vm.enabled, vm.value));
                    return _observe_state(o, vm, selector);
                });
            }
            else
            {
                return Observable.Create<TResult>(o => _observe_state(o, vm, selector));
            }
        }


        private static
        IDisposable _observe_state<T, TResult>(IObserver<TResult> observer, EnabledValueVM<T> vm, Func<bool, T, TResult> selector)
        {
            Action enabled_handler = () => observer.OnNext(selector(vm.enabled, vm.value));
            // The value handler takes the new value from the event argument, while the enabled
            // handler re-reads vm.value.
            PropertyChange<T> value_handler = (o,v) => observer.OnNext(selector(vm.enabled, v));

            vm.enabled_changed += enabled_handler;
            vm.value_changed += value_handler;

            return Disposable.Create(() => {
                vm.enabled_changed -= enabled_handler;
                vm.value_changed -= value_handler;
            });
        }
    }
}
