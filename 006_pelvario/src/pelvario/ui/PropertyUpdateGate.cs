using System;
using System.Reactive.Disposables;

namespace pelvario.ui
{
    /// <summary>
    /// Stops a property update from running again while it is already running (two controls
    /// that update each other).
    /// </summary>
    public class PropertyUpdateGate
    {
        readonly string _message;
        bool _updating;

        public PropertyUpdateGate(string message) => _message = message;

        /// <summary>
        /// Holds the gate until disposed; throws when it is already held.
        /// </summary>
        public IDisposable update()
        {
            if (_updating) throw new InvalidOperationException(_message);
            _updating = true;
            return Disposable.Create(() => _updating = false);
        }

        /// <summary>
        /// Runs action unless the gate is held; returns whether it ran.
        /// </summary>
        public bool try_update(Action action)
        {
            if (_updating) return false;
            using (update()) action();
            return true;
        }
    }
}
