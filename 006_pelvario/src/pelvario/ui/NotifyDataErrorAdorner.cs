using System;
using System.ComponentModel;
using System.Windows;
using System.Windows.Documents;

namespace pelvario.ui
{
    /// <summary>
    /// Draws, over an element, the errors of its view model (its DataContext when a TVM, else
    /// null): redrawn when the errors change or the DataContext is replaced. The hooks go when the
    /// adorner leaves the adorner layer or is disposed.
    /// </summary>
    internal abstract class NotifyDataErrorAdorner<TElement, TVM> : Adorner, IDisposable
        where TElement : FrameworkElement
        where TVM : class, INotifyDataErrorInfo
    {
        protected readonly TElement _element;
        protected TVM _vm;

        protected NotifyDataErrorAdorner(TElement element) : base(element)
        {
            _element = element;
            IsHitTestVisible = false;
            _element.DataContextChanged += _on_data_context_changed;
            _set_vm(_element.DataContext as TVM);
            Unloaded += (s, e) => Dispose();
        }

        /// <summary>
        /// The part of the element's template with that name.
        /// </summary>
        protected ChildProperty<T> child_property<T>(string name) where T : FrameworkElement => new(_element, name);

        void _on_data_context_changed(object sender, DependencyPropertyChangedEventArgs e) => _set_vm(e.NewValue as TVM);

        void _on_errors_changed(object sender, DataErrorsChangedEventArgs e) => InvalidateVisual();

        void _set_vm(TVM vm)
        {
            if (_vm != null) _vm.ErrorsChanged -= _on_errors_changed;
            _vm = vm;
            if (_vm != null) _vm.ErrorsChanged += _on_errors_changed;
            InvalidateVisual();
        }

        public void Dispose()
        {
            _element.DataContextChanged -= _on_data_context_changed;
            _set_vm(null);
        }
    }
}
