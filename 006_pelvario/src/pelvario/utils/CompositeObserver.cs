/*
 * Fans each OnNext, OnError and OnCompleted call out to a list of observers, in the order they
 * were added. Because the class is enumerable and has Add, it can be filled with
 * collection-initializer syntax, including the Add extension that takes an Action<T>. An exception
 * from one observer stops the loop, so later observers miss that call.
 */
using System;
using System.Collections;
using System.Collections.Generic;

namespace pelvario.utils
{
    internal class CompositeObserver<T>: IObserver<T>, IEnumerable<IObserver<T>> {
        private readonly List<IObserver<T>> _observers;

        public CompositeObserver(params IObserver<T>[] observers) {
            _observers = new List<IObserver<T>>(observers);
        }
        public void Add(IObserver<T> observer) {
            _observers.Add(observer);
        }

        public void OnCompleted() {
            foreach (var o in _observers) {
                o.OnCompleted();
            }
        }

        public void OnError(Exception error) {
            foreach (var o in _observers) {
                o.OnError(error);
            }
        }

        public void OnNext(T value) {
            foreach (var o in _observers) {
                o.OnNext(value);
            }
        }

        public IEnumerator<IObserver<T>> GetEnumerator() {
            return _observers.GetEnumerator();
        }

        IEnumerator IEnumerable.GetEnumerator() {
            return _observers.GetEnumerator();
        }
    }
}
