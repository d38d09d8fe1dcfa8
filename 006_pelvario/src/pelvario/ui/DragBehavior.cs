/*
 * Lets the user drag an item out of an ItemsControl once its EnableDrag attached property is true.
 * A left-button press records the start point and hooks mouse move. When the pointer has moved far
 * enough, the move handler unhooks itself, finds the ListBoxItem under the start point and starts
 * a drag that carries that item's DataContext. The DragDataFormat and DragEffects attached
 * properties are read when the drag starts. The handlers come off when EnableDrag turns false or
 * when the element's disposer runs.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;

namespace pelvario.ui
{
    public static class DragBehavior
    {
        /// <summary>
        /// Default false; only a change to true on an ItemsControl wires handlers, and each such
        /// change wires a fresh set with its own captured state.
        /// </summary>
        public static readonly DependencyProperty EnableDragProperty =
            DependencyProperty.RegisterAttached(
                "EnableDrag",
                typeof( bool ),
                typeof( DragBehavior ),
                new FrameworkPropertyMetadata( false, _drag_enabled_changed ) );

        public static bool GetEnableDrag( ItemsControl element )
        {
            return (bool)element.GetValue( EnableDragProperty );
        }

        public static void SetEnableDrag( ItemsControl element, bool value )
        {
            element.SetValue( EnableDragProperty, value );
        }

        private static void _drag_enabled_changed( DependencyObject d, DependencyPropertyChangedEventArgs dpc_args )
        {
            var target = d as ItemsControl;
            if( target != null && (bool)dpc_args.NewValue ) {
                // These locals are captured by the handlers below, so they carry the press point
                // and hook state between events without any field.
                var drag_start = new Point();
                var mouse_move_hooked = false;

                // Declared as null first so the lambda can refer to itself to unhook; C# does not
                // allow a local to be used in its own initializer.
                MouseEventHandler preview_mouse_move = null;
                preview_mouse_move = ( sender, e ) =>
                {
                    var pt = e.GetPosition( target );

                    // Test for the minimum displacement before drag operation is initiated.
                    if( DragDropHelper.is_sufficient_delta( drag_start, pt ) ) {
                        // Unhook
                        mouse_move_hooked = false;
                        // Unhooked before the drag starts so that further moves during this press
                        // cannot begin a second drag; the next press hooks it again.
                        target.PreviewMouseMove -= preview_mouse_move;

                        // Find the drag target
                        var item = target.get_item<ListBoxItem>( drag_start );
                        // The item is found at drag_start, not at the current point, so the item
                        // under the press is dragged; a press outside any item starts nothing.
                        if( item != null ) {
                            // Get the dragged ViewModel
                            var data = item.DataContext;
                            var format = GetDragDataFormat( target );
                            var packet = new DataObject( format, data );
                            // For DropBehavior to accept the packet, its format must match the
                            // drop side's InsertableFormat.
                            DragDrop.DoDragDrop( target, packet, GetDragEffects( target ) );
                        }
                    }
                };

                MouseButtonEventHandler preview_left_mouse_button_down = ( sender, e ) =>
                {
                    drag_start = e.GetPosition( target );

                    // Hook the MouseMove event for the drag to begin.
                    mouse_move_hooked = true;
                    target.PreviewMouseMove += preview_mouse_move;
                };

                MouseButtonEventHandler preview_left_mouse_button_up = ( sender, e ) =>
                {
                    // Removes the move handler after a plain click that never reached the drag
                    // distance.
                    if( mouse_move_hooked ) {
                        mouse_move_hooked = false;
                        target.PreviewMouseMove -= preview_mouse_move;
                    }
                };

                target.PreviewMouseLeftButtonDown += preview_left_mouse_button_down;
                target.PreviewMouseLeftButtonUp += preview_left_mouse_button_up;

                // Undoes every hook made above, including a move handler that is still hooked;
                // exceptions while unhooking are swallowed.
                var dispose = Disposable.Create( () =>
                {
                    try {
                        if( mouse_move_hooked ) {
                            mouse_move_hooked = false;
                            target.PreviewMouseMove -= preview_mouse_move;
                        }

                        target.PreviewMouseLeftButtonDown -= preview_left_mouse_button_down;
                        target.PreviewMouseLeftButtonUp -= preview_left_mouse_button_up;
                    }
                    catch {
                    }
                } );

                // Setting EnableDrag back to false runs the unhooking above.
                var o = target.ObserveProperty( EnableDragProperty, ( s, e ) =>
                {
                    if( GetEnableDrag( target ) == false ) Disposable.dispose( ref dispose );
                } );

                target.attach_to_disposer( dispose );
                target.attach_to_disposer( o );
            }
        }

        /// <summary>
        /// Defaults to StringFormat, the same as DropBehavior.InsertableFormat, so a drag and drop
        /// pair works without setting either.
        /// </summary>
        public static readonly DependencyProperty DragDataFormatProperty =
            DependencyProperty.RegisterAttached(
                "DragDataFormat",
                typeof( string ),
                typeof( DragBehavior ),
                new PropertyMetadata( DataFormats.StringFormat ) );

        public static string GetDragDataFormat( FrameworkElement element )
        {
            return element.GetValue( DragDataFormatProperty ) as string;
        }

        public static void SetDragDataFormat( FrameworkElement element, string value )
        {
            element.SetValue( DragDataFormatProperty, value );
        }

        public static readonly DependencyProperty DragEffectsProperty =
            DependencyProperty.RegisterAttached(
                "DragEffects",
                typeof( DragDropEffects ),
                typeof( DragBehavior ),
                new PropertyMetadata( DragDropEffects.All ) );

        public static DragDropEffects GetDragEffects( FrameworkElement element )
        {
            return (DragDropEffects)element.GetValue( DragEffectsProperty );
        }

        public static void SetDragEffects( FrameworkElement element, DragDropEffects value )
        {
            element.SetValue( DragEffectsProperty, value );
        }
    }
}
