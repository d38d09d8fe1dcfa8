using System;
using System.Collections.Generic;
using System.Linq.Expressions;
using briribex.api;
using pelvario.ui.controls;
using pelvario.ui;
using pelvario.spark;

namespace pelvario.spark {
	internal class SecurityCriteriaClauseChangedEventsArgs : EventArgs {
		public SecurityCriteriaClause clause { get; set; }
		public SecurityImmutable[] securities { get; set; }
	}

	internal class SecuritySorter : System.Collections.Generic.IComparer<SecurityImmutable>, System.Collections.IComparer {

		public int Compare(object x, object y) {
			// If either argument is not a SecurityImmutable, the result is always -1, so x sorts
			// first; only two securities reach SecurityHelper.Comparer.
			return !(x is SecurityImmutable) || !(y is SecurityImmutable) ?
				-1 :
				Compare(( SecurityImmutable)x, (SecurityImmutable)y);
		}

		public int Compare(SecurityImmutable x, SecurityImmutable y) {
			return SecurityHelper.Comparer.Compare(x, y);
		}
	}
}
