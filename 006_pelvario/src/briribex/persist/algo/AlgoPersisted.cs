/*
 * Defines the protobuf-serialized forms of an algo key and of an algo's definition metadata, both
 * with value equality and hashing so they can serve as dictionary keys. AlgoPersistedKey holds
 * either a string id or an unsigned id, and its mode is derived purely from which field is
 * non-null. AlgoDefinitionPersistedMetadata is immutable: changes go through with(), which copies
 * every field, and to_definition_data converts it into AlgoDefinitionMetadata.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using ProtoBuf;
using briribex.proto;
using briribex.utils;
using pelvario.spark;

namespace briribex.persist.algo
{
	// a key for an algo
	[ProtoContract]
	internal struct AlgoPersistedKey : IEquatable<AlgoPersistedKey>
	{
		/// <summary>
		/// The constructors set exactly one of these two fields; a default-constructed key has both
		/// null and so is in Mode.None.
		/// </summary>
		[ProtoMember(1)] private readonly string _id_string;
		[ProtoMember(2)] private readonly uint?	 _id_uint;

		public AlgoPersistedKey(string id_string){ _id_string = id_string; _id_uint = null; }
		public AlgoPersistedKey(uint id_uint)	 { _id_uint = id_uint; _id_string = null; }

		/// <summary>
		/// Unset ids read as the empty string and 0, so callers never see null here.
		/// </summary>
		public string id_string	=> _id_string	?? string.Empty;
		public uint   id_uint		=> _id_uint	?? 0u;

		public Mode mode
		{
			get
			{
				// The string field is checked first, so if deserialized data filled both fields
				// the key counts as a string key.
				if (_id_string != null)		return Mode.String;
				if (_id_uint != null)		return Mode.UInt;
				return Mode.None;
			}
		}

		/// <summary>
		/// default(AlgoPersistedKey) reports false here.
		/// </summary>
		public bool is_persisted => mode != Mode.None;

		// a conversion function
		public AlgoKey to_algo_key() => new AlgoKey(_id_uint ?? 0u);
		
		#region IEquatable Implementation
		public enum Mode {None, String, UInt}
		
		/// <summary>
		/// Keys of different modes are never equal, so new AlgoPersistedKey(5u) differs from new
		/// AlgoPersistedKey("5"); two None keys are always equal.
		/// </summary>
		public bool Equals(AlgoPersistedKey other)
		{
			var mode_this = mode;
			if (mode_this != other.mode) return false;
			
			switch (mode_this)
			{
				case Mode.String:	return id_string == other.id_string;
				case Mode.UInt:	return id_uint == other.id_uint;
				case Mode.None:	return true;
			}
			
			return false;
		}

		public override bool Equals(object obj)
		{
			return EqualityComparer.equals_obj(this, obj);
		}
		
		/// <summary>
		/// Each mode supplies its own ordinal next to its value hash, with None using a fixed -1,
		/// so keys that are equal under Equals (same mode, same value) always hash alike.
		/// </summary>
		public override int GetHashCode()
		{
			int hash_code, ordinal;
			switch (mode)
			{
				case Mode.None:
					hash_code = -1;			
					ordinal = 1;
					break;
				case Mode.String:
					hash_code = id_string.GetHashCode();
					ordinal = 2;
					break;
				case Mode.UInt:
					hash_code = id_uint.GetHashCode();
					ordinal = 3;
					break;
				default:
					// Reached only for a mode value outside the three defined ones.
					return 0;
			}
			return EqualityComparer.phase_hash(hash_code, ordinal, 1087);
		}
		
		public static bool operator ==(AlgoPersistedKey a, AlgoPersistedKey b) { return a.Equals(b); }
		public static bool operator !=(AlgoPersistedKey a, AlgoPersistedKey b) { return !a.Equals(b); }

		private InvalidOperationException _unexpected_mode_ex() => new InvalidOperationException($"Unexpected Mode '{mode}.'");
		#endregion
	}

	// data that we persist in memory i.e. Dictionaries
	// we also persist in protobuf binary format
	[ProtoContract]
	internal struct AlgoDefinitionPersistedMetadata : IEquatable<AlgoDefinitionPersistedMetadata>
	{
		[ProtoMember(1)]	public readonly AlgoPersistedKey id;
		[ProtoMember(2)]	public readonly AlgoPersistedKey default_template;
		/// <summary>
		/// May be null; the favorite_templates getter maps null to an empty list.
		/// </summary>
		[ProtoMember(3)]	private readonly AlgoPersistedKey[] _favorite_templates; // declared private to 'protect' invariants
		[ProtoMember(4)]	public readonly bool is_favorite;
		[ProtoMember(5)]	public readonly bool is_hidden;
		[ProtoMember(6)]	public readonly string abbreviation;
		[ProtoMember(7)]	public readonly NullableColorProto badge_color;
		
		/// <summary>
		/// A bare entry: no default template (a Mode.None key), no favorites, not favorite, not
		/// hidden, no abbreviation and a default color.
		/// </summary>
		public AlgoDefinitionPersistedMetadata(AlgoPersistedKey id) : this(id, default, null, false, false, null, default) {}
		public AlgoDefinitionPersistedMetadata(AlgoPersistedKey id, AlgoPersistedKey default_template, AlgoPersistedKey[] favorite_templates, bool is_favorite, bool is_hidden, string abbreviation, NullableColorProto badge_color)
		{
			this.id					= id;
			this.default_template	= default_template;
			_favorite_templates		= favorite_templates;
			this.is_favorite			= is_favorite;
			this.is_hidden			= is_hidden;
			this.abbreviation		= abbreviation;
			this.badge_color		= badge_color;
		}

		// getters
		public IReadOnlyList<AlgoPersistedKey> favorite_templates => _favorite_templates ?? Array.Empty<AlgoPersistedKey>();

		// a conversion function
		public AlgoDefinitionMetadata to_definition_data() =>
			new AlgoDefinitionMetadata(
				id.to_algo_key(),
				default_template.to_algo_key(),
				_favorite_templates?.Select(k => k.to_algo_key()).ToArray(),
				is_favorite,
				is_hidden,
				abbreviation,
				badge_color.value);
		
		// a with convenience function
		public AlgoDefinitionPersistedMetadata with(
			AlgoPersistedKey? default_template				= null,
			IEnumerable<AlgoPersistedKey> favorite_templates = null,
			bool? is_favorite								= null,
			bool? is_hidden									= null,
			string abbreviation								= null,
			NullableColorProto? badge_color					= null)
		{
			// A null argument means keep the current value, so with() cannot reset abbreviation or
			// favorites to null, but passing an empty sequence gives an empty array. The id is
			// never changed.
			return new AlgoDefinitionPersistedMetadata(
				id,
				default_template	?? this.default_template,
				favorite_templates	== null ? _favorite_templates : favorite_templates.ToArray(),
				is_favorite			?? this.is_favorite,
				is_hidden			?? this.is_hidden,
				abbreviation		?? this.abbreviation,
				badge_color			?? this.badge_color);
		}

		// DA Algorithm is sensitive to the ordering of templates, so it's actually valid for
		// two templates to be considered not equal but still functionally identical.
		public bool Equals(AlgoDefinitionPersistedMetadata other)
		{
			// Favorites are compared through the getter, so a null array and an empty one compare
			// equal; order matters, so the same templates in another order are unequal.
			return	id					== other.id
				&&	default_template	== other.default_template
				&&	is_favorite			== other.is_favorite
				&&	is_hidden			== other.is_hidden
				&&	abbreviation		== other.abbreviation
				&&	badge_color			== other.badge_color
				&&	favorite_templates.SequenceEqual(other.favorite_templates);
		}

		public override bool Equals(object obj) { return EqualityComparer.equals_obj(this, obj); }
		/// <summary>
		/// badge_color is compared in Equals but left out of the hash, which keeps equal values
		/// hashing alike.
		/// </summary>
		public override int GetHashCode()
		{
			return EqualityComparer.aggregate_hash(
				id.GetHashCode(),
				default_template.GetHashCode(),
				is_favorite.GetHashCode(),
				is_hidden.GetHashCode(),
				abbreviation?.GetHashCode() ?? 0,
				
				// limit to 16 templates
				EqualityComparer.aggregate_hash_limited(_favorite_templates, 16));
		}

		public static bool operator ==(AlgoDefinitionPersistedMetadata a, AlgoDefinitionPersistedMetadata b) => a.Equals(b);
		public static bool operator !=(AlgoDefinitionPersistedMetadata a, AlgoDefinitionPersistedMetadata b) => !a.Equals(b);
	}
}
