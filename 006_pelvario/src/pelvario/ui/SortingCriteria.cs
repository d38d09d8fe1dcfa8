using System;
using System.ComponentModel;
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
		/// These field numbers identify the members in protobuf data. Changing them stops
		/// previously stored values from reading back.
		/// </summary>
		[ProtoMember(1)]  public string  col_name;
		[ProtoMember(2)]  public bool	is_ascending;

		/// <summary>
		/// Parameterless constructor for deserialization.
		/// </summary>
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
		/// Combines the same two fields Equals compares, with 0 for a null name.
		/// </summary>
		public override int GetHashCode()
			=> EqualityComparer.aggregate_hash(
					col_name?.GetHashCode() ?? 0
					,is_ascending.GetHashCode()
				);
		/// <summary>
		/// For example, "Name:Descending".
		/// </summary>
		public override string ToString() => col_name + ":" + ( is_ascending ? "Ascending" : "Descending" );
	}

	static class SortingCriteriaExtensions
	{
		public static ListSortDirection direction( this SortingCriteria sorting_criteria )
			=> sorting_criteria.is_ascending ? Ascending : Descending;
	}
}
