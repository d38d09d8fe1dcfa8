using System;
using System.ComponentModel;
using System.Windows;

namespace pelvario.ui
{
    /// <summary>
    /// Calls a handler whenever a dependency property of the element changes, while the element
    /// is loaded. The handler is held strongly by the property's change notification until the
    /// element unloads or this is disposed.
    /// </summary>
    internal class FrameworkElementLifeStrongReferenceDependency : FrameworkElementLifeDependency
    {
        readonly DependencyPropertyDescriptor _descriptor;
        readonly FrameworkElement _target;
        readonly EventHandler _handler;
        bool _hooked;

        public FrameworkElementLifeStrongReferenceDependency(FrameworkElement target, DependencyProperty property, EventHandler handler)
            : base(target)
        {
            _target = target;
            _descriptor = DependencyPropertyDescriptor.FromProperty(property, target.GetType());
            _handler = handler;
        }

        protected override void OnLoaded() => _hook(true);
        protected override void OnUnloaded() => _hook(false);
        protected override void OnDisposed() => _hook(false);

        void _hook(bool on)
        {
            if (on == _hooked) return;
            _hooked = on;
            if (on) _descriptor.AddValueChanged(_target, _handler);
            else _descriptor.RemoveValueChanged(_target, _handler);
        }
    }
}
