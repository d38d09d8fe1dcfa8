/*
 * Stores a time-in-force condition as a value array plus a negate flag, and exposes it through
 * four mode views. The single-value views return a value only when the array holds exactly one
 * entry. The set views return the array only when it holds more than one. Every setter overwrites
 * both fields, so the last write decides the mode. Type detection, predicate building, equality
 * and hashing all come from `DiscreteValuesPredicateUtils`.
 */
using System;
using briribex.api.orderman;
using pelvario.ui.settings;
using ProtoBuf;
using TimeInForce = briribex.api.orderman.TimeInForce;

namespace pelvario
{
	[ProtoContract]
	class TimeInForcePredicate : IDiscreteValuesPredicateData<TimeInForce, TimeInForce?, TimeInForce[]>, IEquatable<TimeInForcePredicate>
	{
		/// <summary>
		/// Serialized value list; null means no condition is set.
		/// </summary>
		[ProtoMember(1)]
		private TimeInForce[] _values;

		/// <summary>
		/// True means the stored values are excluded rather than required.
		/// </summary>
		[ProtoMember(2)]
		private bool _negate;

		public TimeInForce? is_value
		{
			get => _get_single(false);
			// Assigning null clears the values while still setting the negate flag.
			set => _set(false, value.HasValue ? new[] { value.Value } : null);
		}

		public TimeInForce? not_value
		{
			get => _get_single(true);
			set => _set(true, value.HasValue ? new[] { value.Value } : null);
		}

		public TimeInForce[] in_set
		{
			get => _get_set(false);
			set => _set(false, value);
		}

		public TimeInForce[] not_in_set
		{
			get => _get_set(true);
			set => _set(true, value);
		}

		public DiscreteValuesOneofCase predicate_type_case => 
			DiscreteValuesPredicateUtils.get_predicate_type_case(_values, _negate);

		public IPredicate<TimeInForce> create() => 
			DiscreteValuesPredicateUtils.create(this);

		public bool Equals(TimeInForcePredicate other) => 
			DiscreteValuesPredicateUtils.equals(this, other);

		public override bool Equals(object obj) =>
			Equals(obj as TimeInForcePredicate);

		public override int GetHashCode() =>
			DiscreteValuesPredicateUtils.hash(this);

		private TimeInForce? _get_single(bool inclusive)
		{
			// Example: with `_negate` false and `_values` holding one value, `is_value` returns
			// that value while `in_set` and `not_value` return null.
			if (_negate != inclusive || _values == null || _values.Length != 1)
			{
				return null;
			}

			return _values[0];
		}

		private TimeInForce[] _get_set(bool inclusive)
		{
			// A one-element array is reported only through the single-value views, never as a set.
			if (_negate != inclusive || _values == null || _values.Length <= 1)
			{
				return null;
			}

			return _values;
		}

		/// <summary>
		/// The `inclusive` argument is stored directly as the negate flag.
		/// </summary>
		private void _set(bool inclusive, TimeInForce[] values)
		{
			_negate = inclusive;
			_values = values;
		}
	}
}
