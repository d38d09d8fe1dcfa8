/*
 * Edits a bound collection through four routed commands: add new, commit, cancel and remove. Each
 * handler looks for an IEditableCollectionView first in the command parameter, then in the
 * sender's ItemsSource or Items. It does nothing if none is found. Adding consults the optional
 * Model attached property, whose can_add_new flag and factory decide what is added.
 * EditableCollectionModel is such a model, fed by a parameter it observes. EditableItemKey tells
 * an item with an existing id apart from a placeholder marked by a Guid.
 */
using System;
using System.ComponentModel;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;

namespace pelvario.ui
{
    /// <summary>
    /// A key holds either an existing id or a placeholder Guid; has_existing is true exactly when
    /// no Guid is held.
    /// </summary>
    struct EditableItemKey<T> : IEquatable<EditableItemKey<T>>
        where T : IEquatable<T>
    {
        private readonly T _existing_id;
        private readonly Guid? _placeholder_uid;

        public EditableItemKey( T existing_id )
        {
            _existing_id = existing_id;
            _placeholder_uid = null;
        }

        public EditableItemKey( Guid placeholder_uid )
        {
            _placeholder_uid = placeholder_uid;
            _existing_id = default( T );
        }

        public bool has_existing => !_placeholder_uid.HasValue;

        public T existing_id => _existing_id;

        /// <summary>
        /// Throws for a key built from an existing id, since the nullable Guid then has no value;
        /// check has_existing first.
        /// </summary>
        public Guid placeholder_id => _placeholder_uid.Value;

        /// <summary>
        /// Compares both parts; a placeholder stores default(T) as its id, so two placeholders are
        /// told apart by their Guid.
        /// </summary>
        public bool Equals( EditableItemKey<T> other ) =>
            _existing_id.safe_equals( other._existing_id ) &&
            briribex.utils.EqualityComparer.nullable_equals( _placeholder_uid, other._placeholder_uid );

        public override bool Equals( object obj ) =>
            (obj is EditableItemKey<T>) && Equals( (EditableItemKey<T>)obj );

        public override int GetHashCode()
        {
            // Hashes only the identifying part: the Guid for a placeholder, the id otherwise.
            return _placeholder_uid.HasValue ? _placeholder_uid.Value.GetHashCode() : _existing_id.GetHashCode();
        }

        public static bool operator ==( EditableItemKey<T> a, EditableItemKey<T> b ) => a.Equals( b );

        public static bool operator !=( EditableItemKey<T> a, EditableItemKey<T> b ) => !a.Equals( b );
    }

    static class EditableItemKeyExtensions
    {
        public static T? nullable_existing_id<T>( this EditableItemKey<T> editable_item_key )
            where T : struct, IEquatable<T>
        {
            // Example: a key built from id 5 gives 5; a placeholder key gives null rather than
            // default(T).
            return editable_item_key.has_existing ? (T?)editable_item_key.existing_id : null;
        }
    }

    /// <summary>
    /// The factory and can_add_new both use the latest parameter pushed in through OnNext;
    /// completion and errors are ignored.
    /// </summary>
    internal class EditableCollectionModel<T, TParameter> : IEditableCollectionModel<T>, IObserver<TParameter>
    {
        private TParameter _parameter;
        private readonly Func<TParameter, bool> _get_can_add_new;
        private readonly Func<TParameter, T> _new_item_factory;

        public EditableCollectionModel( Func<TParameter, T> new_item_factory, Func<TParameter, bool> can_add_new, TParameter init = default )
        {
            _new_item_factory = new_item_factory;
            _get_can_add_new = can_add_new;
            _parameter = init;
            // Computed here so the flag is valid before any parameter arrives.
            this.can_add_new = _get_can_add_new( _parameter );
        }

        public bool can_add_new { get; private set; }
        public event Action can_add_new_changed;

        public T new_item_factory()
        {
            return _new_item_factory( _parameter );
        }

        public void OnCompleted()
        {
        }

        public void OnError(Exception error)
        {
        }

        /// <summary>
        /// Stores the parameter for later factory calls and raises can_add_new_changed only when
        /// the flag flips, for example from true to false.
        /// </summary>
        public void OnNext(TParameter value)
        {
            _parameter = value;
            var new_can_add_new = _get_can_add_new( value );
            if( can_add_new != new_can_add_new ) {
                can_add_new = new_can_add_new;

                // Copied to a local so a handler removed between the check and the call cannot
                // cause a null invocation.
                var can_add_new_changed = this.can_add_new_changed;
                if( can_add_new_changed != null ) can_add_new_changed();
            }
        }

        object IEditableCollectionModel.new_item_factory()
        {
            return new_item_factory();
        }
    }

    static class EditableCollectionViewEx
    {
        public static readonly RoutedUICommand AddNewItemCommand = new RoutedUICommand( "Add New Item", "Add New", typeof( EditableCollectionViewEx ) );
        public static readonly RoutedUICommand CommitAnyCommand = new RoutedUICommand( "Commit", "Commit", typeof( EditableCollectionViewEx ) );
        public static readonly RoutedUICommand CancelAnyCommand = new RoutedUICommand( "Cancel", "Cancel", typeof( EditableCollectionViewEx ) );
        public static readonly RoutedUICommand RemoveItemCommand = new RoutedUICommand( "Remove Item", "Remove", typeof( EditableCollectionViewEx ) );

        /// <summary>
        /// With a model, an item is added only if the model allows it and the view is an
        /// IEditableCollectionViewAddNewItem with CanAddNewItem true. In that case the view's own
        /// AddNew is never tried. Without a model, the view's AddNew builds the item.
        /// </summary>
        public static readonly ExecutedRoutedEventHandler AddNewItemExecuted = ( s, e ) =>
        {
            var itemscontrol_view = _get_collection( s, e );
            if( itemscontrol_view != null ) {
                var model = GetModel( (DependencyObject)s );

                if( model != null ) {
                    if( model.can_add_new ) {
                        // Only query model if it has not signalled that can't add
                        var edit_view = itemscontrol_view as IEditableCollectionViewAddNewItem;
                        if( edit_view != null && edit_view.CanAddNewItem ) {
                            edit_view.AddNewItem( model.new_item_factory() );
                            return;
                        }
                    }
                }
                else if ( itemscontrol_view.CanAddNew ) {
                    itemscontrol_view.AddNew();
                }
            }
        };

        public static readonly ExecutedRoutedEventHandler CommitAnyExecuted = ( s, e ) =>
        {
            // A TextBox parameter has its Text binding pushed to the source first, so typed text
            // is included before the commit; the view then comes from the sender.
            var textbox = e.Parameter as TextBox;
            if( textbox != null ) {
                textbox.GetBindingExpression( TextBox.TextProperty )?.UpdateSource();
            }

            var itemscontrol_view = _get_collection( s, e );
            if( itemscontrol_view == null ) return;

            itemscontrol_view.CommitAny();
        };

        public static readonly ExecutedRoutedEventHandler CancelAnyExecuted = ( s, e ) =>
        {
            var itemscontrol_view = _get_collection( s, e );
            if( itemscontrol_view == null ) return;

            itemscontrol_view.CancelAny();
        };

        public static readonly ExecutedRoutedEventHandler RemoveItemExecuted = ( s, e ) =>
        {
            var item_view = _get_collection( s, e );
            if( item_view != null ) {
                if( item_view.CanRemove ) {
                    // The command parameter is the item removed.
                    item_view.Remove( e.Parameter );
                }
            }
        };

        /// <summary>
        /// Add New is always enabled; whether an item is added is decided on execution.
        /// </summary>
        public static readonly CanExecuteRoutedEventHandler AddNewItemCanExecute = ( s, e ) => e.CanExecute = true;

        public static readonly DependencyProperty ModelProperty =
            DependencyProperty.RegisterAttached(
                "Model",
                typeof( IEditableCollectionModel ),
                typeof( EditableCollectionViewEx ) );

        public static IEditableCollectionModel GetModel( DependencyObject d )
        {
            return d.GetValue( ModelProperty ) as IEditableCollectionModel;
        }

        public static void SetModel( DependencyObject d, IEditableCollectionModel value )
        {
            d.SetValue( ModelProperty, value );
        }

        /// <summary>
        /// Prefers an editable ItemsSource over the control's own Items; the throw is reached only
        /// if Items is null.
        /// </summary>
        private static IEditableCollectionView _assert_collection( ItemsControl items_control )
        {
            return
                (items_control.ItemsSource as IEditableCollectionView) ??
                items_control.Items ??
                throw new InvalidOperationException( $"Items do not implement {typeof( IEditableCollectionView )}" );
        }

        // Get the collection from the parameter or from the plain items control
        private static IEditableCollectionView _get_collection( object sender, ExecutedRoutedEventArgs e )
        {
            // An editable view passed as parameter wins; otherwise a sender that is not an
            // ItemsControl yields null.
            var items_control = sender as ItemsControl;
            return
                e.Parameter as IEditableCollectionView ??
                (items_control != null ? items_control.ItemsSource as IEditableCollectionView ?? items_control.Items : null);
        }
    }
}
