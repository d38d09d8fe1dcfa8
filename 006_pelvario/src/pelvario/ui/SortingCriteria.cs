/*
 * A serializable sort key holding a column name and a direction, with value equality. Extensions
 * convert a collection view's SortDescriptions into lists of these keys, either once or as a
 * stream. subscribe_sorting_criterion emits the current list on subscription and a new list after
 * each change to the descriptions. A list helper removes the first matching item.
 */
using System;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.ComponentModel;
using System.Linq;
using System.Reactive.Linq;
using briribex.utils;
using ProtoBuf;
using static System.ComponentModel.ListSortDirection;

namespace pelvario.ui
{
    [Serializable]
	[ProtoContract]
    class SortingCriteria
		:
		IEquatable<SortingCriteria>
	{
		/// <summary>
		/// The protobuf field numbers fix the wire format, so renumbering them breaks reading
		/// previously stored data.
		/// </summary>
		[ProtoMember(1)]  public string  col_name;
		[ProtoMember(2)]  public bool	is_ascending;

		public SortingCriteria() { }
		
		public SortingCriteria( SortDescription sort_description )
			: this( sort_description.PropertyName, sort_description.Direction == ListSortDirection.Ascending )
		{ }
		
		public SortingCriteria( string col_name, bool is_ascending )
		{
			this.col_name			= col_name;
			this.is_ascending		= is_ascending;
		}

		// IEquatable<SortingCriteria> implementation
		public bool Equals( SortingCriteria other )
			=> other != null  &&  col_name == other.col_name  &&  is_ascending == other.is_ascending;

		// standard C# bureaucracy
		public override bool  Equals( object obj ) => Equals( obj as SortingCriteria );

		/// <summary>
		/// A null col_name hashes as 0, matching Equals, which treats two null names as equal.
		/// </summary>
		public override int GetHashCode()
			=> EqualityComparer.aggregate_hash(
					col_name?.GetHashCode() ?? 0
					,is_ascending.GetHashCode()
				);
		/// <summary>
		/// For example, ("Name", false) prints "Name:Descending".
		/// </summary>
		public override string ToString() => col_name + ":" + ( is_ascending ? "Ascending" : "Descending" );
	}

	static class SortingCriteriaExtensions
	{
		public static ListSortDirection direction( this SortingCriteria sorting_criteria )
			=> sorting_criteria.is_ascending ? Ascending : Descending;

		/// <summary>
		/// The view's sort as criteria named by col_id_for (a description it names null is left out), at once
		/// and after each change.
		/// </summary>
		public static IObservable<IReadOnlyList<SortingCriteria>> subscribe_sorting_criterion( this ICollectionView view, Func<string, string> col_id_for )
		{
			// Each PropertyName goes through col_id_for, and null ids are dropped. For example,
			// [Name asc, Hidden desc] with Hidden mapped to null gives [Name:Ascending].
			IReadOnlyList<SortingCriteria> current() => view.SortDescriptions.Select( sd => (id: col_id_for( sd.PropertyName ), sd) )
				.Where( t => t.id != null ).Select( t => new SortingCriteria( t.id, t.sd.Direction == Ascending ) ).ToList();
			var changes = (INotifyCollectionChanged)view.SortDescriptions;
			// Defer takes the snapshot and attaches the event handler separately for each
			// subscriber. Every collection event emits its own list, so a Clear followed by an Add
			// produces an empty list first.
			return Observable.Defer( () => Observable.Return( current() ).Concat(
				Observable.FromEventPattern<NotifyCollectionChangedEventHandler, NotifyCollectionChangedEventArgs>(
					h => changes.CollectionChanged += h, h => changes.CollectionChanged -= h ).Select( _ => current() ) ) );
		}

		/// <summary>
		/// Removes the first item that matches; false when none does.
		/// </summary>
		public static bool removeFirst<T>( this IList<T> list, Func<T, bool> predicate )
		{
			// Stops at the first match, e.g. removing "a" from [a,b,a] leaves [b,a].
			for ( var i = 0; i < list.Count; ++i )
				if ( predicate( list[i] ) ) { list.RemoveAt( i ); return true; }
			return false;
		}
	}
}
