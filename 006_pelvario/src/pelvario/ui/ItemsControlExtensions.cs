/*
 * Provides a hit-test helper that finds the element of type T at a point inside an ItemsControl.
 * It returns the element that was hit, or failing that its nearest ancestor of type T.
 */
using System.Windows;
using System.Windows.Controls;

namespace pelvario.ui
{
    public static class ItemsControlExtensions
    {
        public static T get_item<T>(this ItemsControl target, Point pt)
            where T : DependencyObject
        {
            // The point is in the target's own coordinates. InputHitTest gives null when nothing
            // is hit there, and both branches below are then skipped, so the method returns null.
            var input_element = target.InputHitTest(pt);
            T item = input_element as T;

            if (item == null)
            {
                // The ancestor search runs only for FrameworkElement and FrameworkContentElement
                // hits. Any other kind of input element yields null.
                if (input_element is FrameworkElement)
                    item = WPFExtensions.find_ancestor_of_type<T>((FrameworkElement)input_element);
                else if (input_element is FrameworkContentElement)
                    item = WPFExtensions.find_ancestor_of_type<T>((FrameworkContentElement)input_element);
                
            }
               
            return item;
        }
    }
}
