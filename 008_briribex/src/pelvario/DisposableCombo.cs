/*
 * Combines dispose actions into one multicast delegate. Each + or - returns a new DisposableCombo
 * and leaves the operand unchanged, and Dispose runs the whole chain in the order the actions were
 * added.
 */
using System;
using System.Collections.Generic;

namespace pelvario {
    class DisposableCombo : IDisposable {
        private readonly Action _dispose;

        /// <summary>
        /// With no action, Dispose does nothing.
        /// </summary>
        public DisposableCombo() { }
        public DisposableCombo(Action action) => this._dispose = action;
        public DisposableCombo(params IDisposable[] disposables) => this._dispose = () => {
                for (int i = 0; i < disposables.Length; i++)
                    disposables[i].Dispose();
            };
        

        public void Dispose() => _dispose?.Invoke();

        public static DisposableCombo operator +(DisposableCombo aggregate_disposable, IDisposable dispose) =>
                    aggregate_disposable + new Action(dispose.Dispose);

        /// <summary>
        /// Removal works because Delegate.Remove matches delegates by target and method, so a fresh
        /// delegate bound to the same object's Dispose finds the one added by +.
        /// </summary>
        public static DisposableCombo operator -(DisposableCombo aggregate_disposable, IDisposable dispose) => 
                    aggregate_disposable - new Action(dispose.Dispose);

        public static DisposableCombo operator +(DisposableCombo aggregate_disposable, Action action) {
            if (action != null)
                return new DisposableCombo((Action)Delegate.Combine(aggregate_disposable._dispose, action));
            return aggregate_disposable;
        }

        public static DisposableCombo operator -(DisposableCombo aggregate_disposable, Action action) {
            if (action != null)
                return new DisposableCombo((Action)Delegate.Remove(aggregate_disposable._dispose, action));
            return aggregate_disposable;
        }
    }
}
