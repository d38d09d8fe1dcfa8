using System;

namespace pelvario.utils
{
	/// <summary>Builds the exceptions and messages the argument checks throw.</summary>
	public static class ExceptionBuilder
	{
		public static class Format
		{
			public static string LessThan(object limit) => $"Value must not be less than {limit}.";
		}

		public static class Argument
		{
			/// <summary>For a switch over the values of an enum that meets one it has no case for.</summary>
			public static Exception unexpected_case<T>(T value, string name) => new ArgumentException($"Unexpected {typeof(T).Name} value '{value}'.", name);
		}

		public static class ArgumentOutOfRange
		{
			public static Exception lt_zero(string name) => new ArgumentOutOfRangeException(name, "Value must not be less than zero.");
			public static Exception lte_zero(string name) => new ArgumentOutOfRangeException(name, "Value must be greater than zero.");
		}
	}

	/// <summary>Argument checks that throw, or pass the checked value on.</summary>
	public static class ExceptionAssert
	{
		public static class Argument
		{
			public static void NotNull(object value, string name)
			{
				if (value == null) throw new ArgumentNullException(name);
			}

			public static T Is<T>(object value, string name) =>
				value is T t ? t : throw new ArgumentException($"Expected a {typeof(T)}, got {value?.GetType().ToString() ?? "null"}.", name);

			public static void IsNot<T>(object value, string name)
			{
				if (value is T) throw new ArgumentException($"Must not be a {typeof(T)}.", name);
			}

			public static void Between<T>(T value, T min, T max, string name) where T : IComparable<T>
			{
				if (value.CompareTo(min) < 0 || value.CompareTo(max) > 0)
					throw new ArgumentOutOfRangeException(name, value, $"Value must be between {min} and {max}.");
			}
		}

		public static class InvalidOperation
		{
			/// <summary>Throws naming the first property whose value is null.</summary>
			public static void PropertyNotNull((object value, string name)[] properties)
			{
				foreach (var p in properties)
					if (p.value == null) throw new InvalidOperationException($"{p.name} must be set.");
			}
		}

		/// <summary>The value as a T; else an InvalidCastException (with message when given).</summary>
		public static T of_type<T>(object value, string message) =>
			value is T t ? t : throw new InvalidCastException(message ?? $"Expected a {typeof(T)}, got {value?.GetType().ToString() ?? "null"}.");
	}

	public static class ConvertUtils
	{
		/// <summary>The value itself when it is a T, else System.Convert's conversion (which throws when there is none).</summary>
		public static T try_convert<T>(this object value) =>
			value == null ? default : value is T t ? t : (T)System.Convert.ChangeType(value, typeof(T), System.Globalization.CultureInfo.InvariantCulture);

		/// <summary>As try_convert, with default_value for null or a value that does not convert.</summary>
		public static T try_convert<T>(this object value, T default_value)
		{
			try { return value == null ? default_value : value.try_convert<T>(); }
			catch (Exception e) when (e is InvalidCastException || e is FormatException || e is OverflowException) { return default_value; }
		}

		/// <summary>The values (of a multi-binding) as the types asked for; false when there are too few or one is not of its type.</summary>
		public static bool try_convert_args<T1, T2>(this object[] values, out T1 v1, out T2 v2)
		{
			v1 = default; v2 = default;
			if (values == null || values.Length < 2 || !(values[0] is T1 a) || !(values[1] is T2 b)) return false;
			v1 = a; v2 = b;
			return true;
		}

		public static bool try_convert_args<T1, T2, T3, T4>(this object[] values, out T1 v1, out T2 v2, out T3 v3, out T4 v4)
		{
			v3 = default; v4 = default;
			if (!values.try_convert_args(out v1, out v2) || values.Length < 4 || !(values[2] is T3 c) || !(values[3] is T4 d)) return false;
			v3 = c; v4 = d;
			return true;
		}

		/// <summary>Stores value in field; true when that changed it.</summary>
		public static bool update_value_type<T>(ref T field, T value) where T : struct
		{
			if (System.Collections.Generic.EqualityComparer<T>.Default.Equals(field, value)) return false;
			field = value;
			return true;
		}
	}
}
