/*
 * Test assertion helpers that throw AssertFailure when a check fails, carrying the calling source
 * file and line, which the compiler fills in through the CallerFilePath and CallerLineNumber
 * defaults. Most checks build a message from an expected-versus-actual description and append the
 * optional caller message.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.CompilerServices;

namespace briribex.test {
	public class AssertFailure : Exception {
		public readonly string _filename;
		public readonly int _line;

		/// <summary>
		/// The message is trimmed, so an empty caller message drops the trailing space after text
		/// such as "Expected: 'true' got 'false'. ".
		/// </summary>
		public AssertFailure(string msg, string filename, int line) : base(msg.Trim()) {
			_filename = filename;
			_line = line;
		}
	}

	public static class Assert {
		public static void Failure(string msg = "", [CallerFilePath]string file = "", [CallerLineNumber]int line = 0) {
			throw new AssertFailure(msg, file, line);
		}

		public static void IsTrue(bool test, string msg = "", [CallerFilePath]string file = "", [CallerLineNumber]int line = 0) {
			if (!test) {
				throw new AssertFailure("Expected: 'true' got 'false'. " + msg, file, line);
			}
		}

		/// <summary>
		/// File and line are passed on explicitly so the failure reports the caller of That, not
		/// this line.
		/// </summary>
		public static void That(bool test, string msg = "", [CallerFilePath]string file = "", [CallerLineNumber]int line = 0) {
			IsTrue(test, msg, file, line);
		}

		public static void IsFalse(bool test, string msg = "", [CallerFilePath]string file = "", [CallerLineNumber]int line = 0) {
			if (test) {
				throw new AssertFailure("Expected: 'false' got 'true'. " + msg, file, line);
			}
		}

		public static void IsNaN(double value, string msg = "", [CallerFilePath]string file = "", [CallerLineNumber]int line = 0) {
			if (!double.IsNaN(value)) {
				throw new AssertFailure($"Expected: NaN got {value}", file, line);
			}
		}

		/// <summary>
		/// Equality uses the Equals of the first argument's runtime type, so reference types
		/// without an override compare by reference.
		/// </summary>
		public static void AreEqual<T>(T a, T b, string msg = "", [CallerFilePath]string file = "", [CallerLineNumber]int line = 0) {
			if (!a.Equals(b)) {
				throw new AssertFailure($"Expected: '{a}' == '{b}'. {msg}", file, line);
			}
		}
		/// <summary>
		/// On a mismatch both sequences are enumerated again and joined with ", " so the message
		/// can show them; the first argument is labelled as expected and the second as got.
		/// </summary>
		public static void SequenceEqual<T>(IEnumerable<T> a, IEnumerable<T> b, string msg = "", [CallerFilePath]string file = "", [CallerLineNumber]int line = 0) {
			if (!a.SequenceEqual(b)) {
				var left = string.Join(", ", a);
				var right = string.Join(", ", b);
				throw new AssertFailure("Expected: [" + left + "]\nGot:      [" + right + "]. " + msg, file, line);
			}
		}

		public static void IsNotNull<T>(T a, string msg = "", [CallerFilePath]string file = "", [CallerLineNumber]int line = 0) where T : class {
			if (a == null) {
				throw new AssertFailure("Expected non-null " + typeof(T).Name + ". " + msg, file, line);
			}
		}

		/// <summary>
		/// Only an exception of type T or a subclass counts as success; any other exception
		/// propagates unchanged, and normal completion raises AssertFailure.
		/// </summary>
		public static void throws<T>(Action action, string msg = "", [CallerFilePath]string file = "", [CallerLineNumber]int line = 0) where T : Exception {
			try { action(); } catch (T) { return; }
			throw new AssertFailure($"Expected: {typeof(T).Name} thrown. {msg}", file, line);
		}

		/// <summary>
		/// Membership uses LINQ Contains with the default equality comparer.
		/// </summary>
		public static void Contains<T>(IEnumerable<T> items, T item, string msg = "", [CallerFilePath]string file = "", [CallerLineNumber]int line = 0) {
			if (!items.Contains(item)) {
				var left = string.Join(", ", items);
				throw new AssertFailure($"Expected: {item} in [{left}]. {msg}", file, line);
			}
		}
	}
}
