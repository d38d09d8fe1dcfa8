/*
 * Shared price formatters using the "#,0.00" pattern, so 1234.5 becomes "1,234.50" in an
 * invariant-style culture.
 */
using System;
using System.Globalization;

namespace briribex.utils {
	public static class FormattingDelegates {
		public static class Price {
			/// <summary>
			/// NaN renders as an empty string rather than "NaN".
			/// </summary>
			public static readonly Func<double, string> Value =
				p => double.IsNaN(p)?"":p.ToString("#,0.00");
		}
        public static class Price<T> where T:struct, IFormattable {
            /// <summary>
            /// For double this reuses the NaN-aware delegate above. Other types are formatted with
            /// the current culture.
            /// </summary>
            public static readonly Func<T, string> Value = typeof(T)== typeof(double)? (Func<T, string>)(Delegate)FormattingDelegates.Price.Value:(p=>p.ToString("#,0.00", CultureInfo.CurrentCulture)) ;
		}
	}
}
