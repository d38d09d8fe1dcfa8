/*
 * Helpers that connect validation view models and IProperty values to Rx observables, plus a
 * wrapper that ignores a property set made while another set on it is still running. A
 * subscription adds handlers to the source's events, and disposing it removes them.
 */
using System;
using System.ComponentModel;
using System.Linq.Expressions;
using System.Reactive.Disposables;
using System.Reactive.Linq;
using pelvario.ui;
using Newtonsoft.Json.Linq;

namespace pelvario.ui.shell
{
    internal static class ValidationViewModelExtensions
    {
        /// <summary>
        /// Sets or clears one error per property name, so calling it again with a true condition
        /// undoes an earlier failure.
        /// </summary>
        public static void assert(this IValidationViewModel vm, bool condition, string property, string message)
        {
            if (condition) vm.clear_error(property);
            else vm.set_error(property, message);
        }

        /// <summary>
        /// Each subscriber keeps its own last_value, so a notification is sent only when HasErrors
        /// actually flips and not on every ErrorsChanged event.
        /// </summary>
        public static IObservable<bool> subscribe_has_errors(this INotifyDataErrorInfo vm,
            bool start_immediately = false)
        {
            return Observable.Create<bool>(o =>
            {
                // Taken when subscribing; with start_immediately false, nothing is sent until the
                // first change away from this value.
                bool last_value = vm.HasErrors;

                if (start_immediately) o.OnNext(vm.HasErrors);

                void OnDataErrorChanged(object sender, DataErrorsChangedEventArgs e)
                {
                    if (vm.HasErrors != last_value)
                    {
                        // HasErrors differs from last_value here, so negating it gives the new
                        // state. For example, last_value false and HasErrors now true sends true.
                        o.OnNext(last_value = !last_value);
                    }
                }

                vm.ErrorsChanged += OnDataErrorChanged;
                // Disposing the subscription unhooks the handler, which stops delivery and lets
                // the view model drop its reference to the handler.
                return Disposable.Create(() => { vm.ErrorsChanged -= OnDataErrorChanged; });
            });
        }

        public static IObservable<T> SubscribeValue<T>(this IProperty<T> property)
        {
            // Only the new value (Item2) of each change is forwarded; the old value is discarded.
            return Observable.Create<T>(o => property.Subscribe(ch => o.OnNext(ch.Item2)));
        }

        public static IProperty<T> block_reentrancy<T>(this IProperty<T> source)
        {
            return new GatedPropertyWrapper<T>(source);
        }

        // This wrapper prevents the setter from running recursively: a value set while an update
        // is already in progress is ignored. This breaks recursion where setting the value in
        // reaction to a Changed event triggers additional changed events.
        private class GatedPropertyWrapper<T> : IProperty<T>
        {
            private readonly IProperty<T> _source;
            private bool _is_updating;

            /// <summary>
            /// Events and subscriptions pass straight to the source, so only the Value setter
            /// behaves differently from the wrapped property.
            /// </summary>
            public GatedPropertyWrapper(IProperty<T> source)
            {
                _source = source;
            }

            public event PropertyChange<T> Changing
            {
                add => _source.Changing += value;
                remove => _source.Changing -= value;
            }

            public event PropertyChange<T> Changed
            {
                add => _source.Changed += value;
                remove => _source.Changed -= value;
            }

            public T Value
            {
                get => _source.Value;
                set
                {
                    // A Changed handler that sets Value again during _source.Value = value lands
                    // here and is dropped, which stops the recursion.
                    if (_is_updating) return;

                    _is_updating = true;
                    _source.Value = value;
                    _is_updating = false;
                }
            }

            public IDisposable Subscribe(IObserver<(T old_value, T new_value)> observer)
            {
                return _source.Subscribe(observer);
            }
        }
    }
}
