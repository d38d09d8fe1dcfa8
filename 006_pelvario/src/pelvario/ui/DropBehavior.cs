/*
 * Makes an ItemsControl accept drops once its EnableDrop attached property is true. Drag enter
 * accepts only data offered in the InsertableFormat format. A drop finds that data and the
 * ListBoxItem under the drop point. If a DropCommand is set, the command gets both; otherwise the
 * control's ItemsSource list is changed directly, either moving data it already holds to the
 * target's index or inserting new data there. The handlers come off when EnableDrop turns false or
 * when the element's disposer runs.
 */
using System;
using System.Collections;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;

namespace pelvario.ui
{
    public static class DropBehavior
    {
        /// <summary>
        /// Read anew at each drag event, so a change applies to the next drag.
        /// </summary>
        public static readonly DependencyProperty InsertableFormatProperty =
            DependencyProperty.RegisterAttached(
                "InsertableFormat",
                typeof( string ),
                typeof( DropBehavior ),
                new PropertyMetadata( DataFormats.StringFormat ) );

        public static string GetInsertableFormat( DependencyObject d )
        {
            return d.GetValue( InsertableFormatProperty ) as string;
        }

        public static void SetInsertableFormat( DependencyObject d, string value )
        {
            d.SetValue( InsertableFormatProperty, value );
        }

        public static readonly DependencyProperty EnableDropProperty =
            DependencyProperty.RegisterAttached(
                "EnableDrop",
                typeof( bool ),
                typeof( DropBehavior ),
                new FrameworkPropertyMetadata( false, ( d, dpc_args ) =>
                {
                    var target = d as ItemsControl;
                    target.AllowDrop = true;

                    if( target != null && (bool)dpc_args.NewValue ) {
                        DragEventHandler drag_enter = ( sender, e ) =>
                        {
                            // Data missing the format gets effect None and is marked handled;
                            // anything else gets All.
                            if( !e.Data.GetDataPresent( GetInsertableFormat( target ) ) ) {
                                e.Effects = DragDropEffects.None;
                                e.Handled = true;
                            }
                            else {
                                e.Effects = DragDropEffects.All;
                            }
                        };

                        DragEventHandler drop_handler = ( sender, e ) =>
                        {
                            // Get the new item
                            var data = e.Data.GetData( GetInsertableFormat( target ) );
                            // A drop does nothing when there is no data in the format, when
                            // ItemsSource is not an IList, or when it lands outside any item.
                            if( data != null ) {
                                // Get the collection we are inserting to
                                var items = target.ItemsSource as IList;
                                if( items != null ) {
                                    // Get the drop zone item
                                    var item = target.get_item<ListBoxItem>( e.GetPosition( target ) );
                                    if( item != null ) {
                                        // Try first with the drop command
                                        var drop_command = GetDropCommand( target );
                                        // A set command decides alone: if CanExecute refuses, the
                                        // drop is ignored, and the direct list change below runs
                                        // only when no command is set.
                                        if( drop_command != null ) {
                                            // Item1 is the dropped data, Item2 the DataContext of
                                            // the item dropped onto.
                                            var args = Tuple.Create( data, item.DataContext );
                                            if( drop_command.CanExecute( args ) ) {
                                                drop_command.Execute( args );
                                                return;
                                            }
                                        }
                                        else {
                                            // Example: in list [A, B, C], dropping A on C gives
                                            // indexes 0 and 2, so A is moved; dropping a new D on
                                            // B gives -1 and 1, so D is inserted at 1; dropping B
                                            // on B changes nothing.
                                            var old_index = items.IndexOf( data );
                                            var new_index = items.IndexOf( item.DataContext );
                                            if( old_index != new_index ) {
                                                if( old_index >= 0 ) {
                                                    // The item exists in our collection - just pretend that this is a move
                                                    items.Move( old_index, new_index );
                                                }
                                                else {
                                                    // Insert failures, such as on a fixed-size or
                                                    // read-only list, are swallowed and the drop has no
                                                    // effect.
                                                    try {
                                                        items.Insert( new_index, data );
                                                    }
                                                    catch {
                                                        // Won't do it
                                                    }
                                                }
                                            }
                                        }
                                    }
                                }
                            }
                        };

                        target.DragEnter += drag_enter;
                        target.Drop += drop_handler;

                        var dispose = Disposable.Create( () =>
                        {
                            target.DragEnter -= drag_enter;
                            target.Drop -= drop_handler;
                        } );

                        // Turning EnableDrop to false unhooks both handlers; this watch and the
                        // unhook action also go to the element's disposer.
                        var o = target.ObserveProperty( EnableDropProperty, ( s, e ) =>
                        {
                            if( GetEnableDrop( target ) == false ) Disposable.dispose( ref dispose );
                        } );

                        target.attach_to_disposer( dispose );
                        target.attach_to_disposer( o );
                    }
                } ) );

        public static bool GetEnableDrop( ItemsControl items_control )
        {
            return (bool)items_control.GetValue( EnableDropProperty );
        }

        public static void SetEnableDrop( ItemsControl items_control, bool value )
        {
            items_control.SetValue( EnableDropProperty, value );
        }

        /// <summary>
        /// No default; when unset, drops reorder or insert into ItemsSource directly.
        /// </summary>
        public static readonly DependencyProperty DropCommandProperty =
            DependencyProperty.RegisterAttached(
                "DropCommand",
                typeof( ICommand ),
                typeof( DropBehavior ) );

        public static ICommand GetDropCommand( FrameworkElement target )
        {
            return target.GetValue( DropCommandProperty ) as ICommand;
        }

        public static void SetDropCommand( FrameworkElement target, ICommand value )
        {
            target.SetValue( DropCommandProperty, value );
        }
    }
}
