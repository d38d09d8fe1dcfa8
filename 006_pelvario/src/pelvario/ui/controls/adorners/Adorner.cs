/*
 * Wraps the WPF Adorner base so that the adorned element is exposed as its concrete type T rather
 * than as a UIElement.
 */
using System.Windows;
using System.Windows.Documents;

namespace pelvario.ui.controls.adorners {

    class Adorner<T> : Adorner where T : UIElement {

        public Adorner(T adorned_element) : base(adorned_element) {
            AdornedElement = adorned_element;
        }

        public T AdornedElement { get; }
    }
}
