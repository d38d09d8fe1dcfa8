/*
 * Builds the contract picker's cascading lists from all_securities. Exchanges always come from
 * every security. Each later list (security types, then symbols, then securities) keeps only the
 * securities that pass the selections in the lists above it. The file also holds an event-args
 * type that pairs a criteria clause with its securities, and a comparer that hands off to
 * SecurityHelper.Comparer.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Linq.Expressions;
using briribex.api;
using pelvario.ui.controls;
using pelvario.ui;
using pelvario.spark;

namespace pelvario.spark {
	partial class ContractPickerModel {
		/// <summary>
		/// Each list holds what the broader selections leave: exchanges of all securities, then
		/// the types at the selected exchanges, the symbols of those types, and their securities.
		/// An empty selection does not narrow.
		/// </summary>
		IEnumerable<SecurityImmutable> _narrowed(bool by_type, bool by_symbol) =>
			all_securities.Values.Select(md => md.security)
				.Where(s => selected_exchanges.Count == 0 || selected_exchanges.Contains(s.Exchange))
				.Where(s => !by_type || selected_security_types.Count == 0 || selected_security_types.Contains(s.security_type()))
				.Where(s => !by_symbol || selected_symbols.Count == 0 || selected_symbols.Contains(s.Symbol));

		/// <summary>
		/// Ignores every selection, so the exchange list always shows all exchanges, distinct and
		/// sorted by their string form.
		/// </summary>
		void _update_exchanges() =>
			all_exchanges.SetItems(all_securities.Values.Select(md => md.security.Exchange).Distinct().OrderBy(e => e.ToString()));

		/// <summary>
		/// Narrowed by the selected exchanges only, so a type stays listed even when other types
		/// are selected.
		/// </summary>
		void _update_security_types() =>
			security_types.SetItems(_narrowed(false, false).Select(s => s.security_type()).Distinct().OrderBy(t => t.ToString()));

		/// <summary>
		/// Narrowed by exchange and type but not by symbol, so selecting symbols never shrinks this
		/// list.
		/// </summary>
		void _update_symbols() =>
			symbols.SetItems(_narrowed(true, false).Select(s => s.Symbol).Distinct().OrderBy(s => s));

		/// <summary>
		/// Applies all three filters and keeps the order of all_securities.Values, with no sorting
		/// here.
		/// </summary>
		void _update_securities() =>
			securities.SetItems(_narrowed(true, true));
	}

	internal class SecurityCriteriaClauseChangedEventsArgs : EventArgs {
		public SecurityCriteriaClause clause { get; set; }
		public SecurityImmutable[] securities { get; set; }
	}

	internal class SecuritySorter : System.Collections.Generic.IComparer<SecurityImmutable>, System.Collections.IComparer {

		/// <summary>
		/// Non-generic overload for APIs that need an IComparer; if either argument is not a
		/// SecurityImmutable (null included), it returns -1.
		/// </summary>
		public int Compare(object x, object y) {
			return !(x is SecurityImmutable) || !(y is SecurityImmutable) ?
				-1 :
				Compare(( SecurityImmutable)x, (SecurityImmutable)y);
		}

		public int Compare(SecurityImmutable x, SecurityImmutable y) {
			return SecurityHelper.Comparer.Compare(x, y);
		}
	}
}
