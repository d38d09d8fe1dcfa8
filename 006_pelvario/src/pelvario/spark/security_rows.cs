/*
 * Base row view models that hold a security, and for market-data rows the SecurityMD it came from,
 * keyed by the security Id, plus a helper that formats a price with the row's contract spec.
 */
using briribex.api;
using pelvario.ui.shell;
using pelvario.ui;
using static System.Linq.Enumerable;

namespace pelvario.spark {
	internal abstract class SecurityMDRow : SecurityRow, ISecurityMDRow {
		public SecurityMD md { get; }

		protected SecurityMDRow(SecurityMD md) : base(md.security) {
			this.md = md;
		}
	}

	internal abstract class SecurityRow : DisposableViewModelBase, ISecurityRow {
		public SecurityImmutable security { get; }

		public uint security_key => security.Id;

		protected SecurityRow(SecurityImmutable security) => this.security = security;
	}

	internal static class SecurityRowExtensions {
		public static string format_price(this ISecurityRow row, double price) => row.security.ContractSpec.format(price);

	}
}
