using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using pelvario.ui.shell;
using System.Windows.Input;
using pelvario.ui;

namespace pelvario.collections
{
	static class ObservableEditableCollection
	{
		/// <summary>
		/// Uses the parameterless constructor of T as the factory for new rows.
		/// </summary>
		public static ObservableEditableCollection<T> create<T>() where T : new()
		{
			return new ObservableEditableCollection<T>( () => new T() );
		}
	}

	/// <summary>
	/// Supports a collection that can be edited directly in a table, with items
	/// added/removed using commands.  Useful for scenarios where you load/display
	/// a set of items asynchronously, allow the user to edit these items, and save
	/// them back to the server.
	/// </summary>
	class ObservableEditableCollection<T> : ObservableCollection<T>
	{
		/// <summary>
		/// auto_add starts the collection with one new row.
		/// </summary>
		public ObservableEditableCollection( Func<T> factory, bool insert_new_item_at_front = false, bool auto_add = false )
		{
			if ( auto_add ) Add( factory() );

			// New rows go to the top when insert_new_item_at_front is set, otherwise to the end.
			this.AddItemCommand = insert_new_item_at_front
				? new DelegateCommand(() => this.Insert( 0, factory() ) )
				: new DelegateCommand( () => this.Add( factory() ) );

			// The command parameter is the row to remove.
			this.RemoveItemCommand = new DelegateCommand<T>( item => this.Remove( item ) );
		}

		public ICommand AddItemCommand { get; }

		public ICommand RemoveItemCommand { get; }
	}
}
