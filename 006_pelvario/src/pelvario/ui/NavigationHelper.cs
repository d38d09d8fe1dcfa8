/*
 * Keyboard focus helpers for WPF. A routed command moves focus from the focused element in the
 * direction passed as its parameter, and a helper maps keys to those directions.
 * connect_navigation hooks PreviewKeyDown on an element so the arrow keys move focus to chosen
 * neighbours. Its overloads funnel into the most general one: fixed elements become factories, and
 * factories become callbacks that receive a source element.
 */
using System;
using System.Windows;
using System.Windows.Input;
using pelvario.ui.extensions;

namespace pelvario.ui
{
    internal static class NavigationHelper
    {
        public static readonly RoutedCommand MoveFocusCommand = new RoutedCommand();

        /// <summary>
        /// Nothing happens when the parameter is not a FocusNavigationDirection or the focused
        /// element is not a UIElement.
        /// </summary>
        public static readonly ExecutedRoutedEventHandler KeyboardMoveFocusExecuted = ( s, e ) =>
        {
            if ( e.Parameter is FocusNavigationDirection direction )
            {
                ( Keyboard.FocusedElement as UIElement )?.MoveFocus( new TraversalRequest( direction ) );
            }
        };

        /// <summary>
        /// Returns null for any key other than the four arrows and Tab.
        /// </summary>
        public static FocusNavigationDirection? get_direction_for_key( Key key )
        {
            switch ( key )
            {
                case Key.Left:
                    return FocusNavigationDirection.Left;
                case Key.Up:
                    return FocusNavigationDirection.Up;
                case Key.Right:
                    return FocusNavigationDirection.Right;
                case Key.Down:
                    return FocusNavigationDirection.Down;
                case Key.Tab:
                    // Reads the live modifier state at call time rather than from a key event, so
                    // Shift+Tab gives Previous and Tab alone gives Next.
                    return ( Keyboard.Modifiers & ModifierKeys.Shift ) == 0
                        ?       FocusNavigationDirection.Next
                        :       FocusNavigationDirection.Previous;
                
                default:
                    return default;
            }
        }

        /// <summary>
        /// Returns false when nothing is focused, when the focused element is not a UIElement, or
        /// when MoveFocus finds no target.
        /// </summary>
        public static bool keyboard_move_focus( FocusNavigationDirection direction )
        {
            return ( Keyboard.FocusedElement as UIElement )?.MoveFocus( new TraversalRequest( direction ) ) ?? false;
        }

        public static IDisposable connect_navigation(
            FrameworkElement element,
            FrameworkElement left,
            FrameworkElement up,
            FrameworkElement right,
            FrameworkElement down,
            ModifierKeys? modifier_keys = default )
        {
            return connect_navigation( element,
                ()=>left,
                ()=>up,
                ()=>right,
                ()=>down,
                modifier_keys );
        }

        public static IDisposable connect_navigation(
            FrameworkElement element,
            Func<FrameworkElement> left,
            Func<FrameworkElement> up,
            Func<FrameworkElement> right,
            Func<FrameworkElement> down,
            ModifierKeys? modifier_keys = default )
        {
            // The source callback always returns element itself, so the per-source neighbour
            // callbacks ignore their argument here.
            return connect_navigation( element,
                _=>element,
                _=>left(),
                _=>up(),
                _=>right(),
                _=>down(),
                modifier_keys );
        }

        public static IDisposable connect_navigation(
            FrameworkElement element,
            Func<KeyEventArgs,FrameworkElement> get_source,
            Func<FrameworkElement, FrameworkElement> left,
            Func<FrameworkElement, FrameworkElement> up,
            Func<FrameworkElement, FrameworkElement> right,
            Func<FrameworkElement, FrameworkElement> down,
            ModifierKeys? modifier_keys = default )
        {
            // Returns whatever SubscribePreviewKeyDown returns for this handler.
            return ((UIElement) element).SubscribePreviewKeyDown( ( s, e ) =>
            {
                // A given modifier set must match exactly. For example, with Control requested,
                // Ctrl+Shift+Left is ignored. With null, any modifiers pass, including none.
                if ( modifier_keys != null  &&  Keyboard.Modifiers != modifier_keys )
                {
                    return;
                }

                void move_to( FrameworkElement target )
                {
                    // The key is marked handled only when a target exists and accepts focus, so a
                    // null neighbour leaves the key to normal processing.
                    e.Handled = target?.Focus() ?? false;
                }

                // Only the four arrow keys are handled here; Tab and all other keys pass through.
                switch ( e.Key )
                {
                    case Key.Left:  move_to( left( get_source( e ) ) );  break;
                    case Key.Up:    move_to( up( get_source( e ) ) );    break;
                    case Key.Right: move_to( right( get_source( e ) ) ); break;
                    case Key.Down:  move_to( down( get_source( e ) ) );  break;
                }
            } );
        }
    }
}
