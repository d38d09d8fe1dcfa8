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
		}
	}

	public static class ConvertUtils
	{
		/// <summary>The value itself when it is a T, else System.Convert's conversion (which throws when there is none).</summary>
		public static T try_convert<T>(this object value) =>
			value == null ? default : value is T t ? t : (T)System.Convert.ChangeType(value, typeof(T), System.Globalization.CultureInfo.InvariantCulture);
	}
}
