using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;
using pelvario.spark;
using pelvario.ui.controls;
using pelvario.ui.converters;
using pelvario.ui.utilities;

namespace pelvario.ui.spark {
	internal partial class GlobalAlertsView  : UserControl {
		/// <summary>
		/// None comes first, so a default value names no column.
		/// </summary>
		public enum Columns {
			None,
			Delete,
			IsEnabled,
			Security,
			Price,
			Quantity,
			Side,
			Sound,
		}

		public GlobalAlertsView() {
			InitializeComponent();
		}

		/// <summary>
		/// Range cases get fixed labels; any other case has its camel-case name turned into title
		/// case.
		/// </summary>
		public static readonly IValueConverter DoublePredicateTypeDisplayNameConverter = ValueConverter.create((DoublePredicate.PredicateTypeOneofCase t)
			=> t switch {
				DoublePredicate.PredicateTypeOneofCase.InsideRange  => "Between",
				DoublePredicate.PredicateTypeOneofCase.OutsideRange => "Not Between",
				DoublePredicate.PredicateTypeOneofCase.None         => "(None)",
				_                                                   => t.ToString().camel_to_title_case(),
			}
		);

		/// <summary>
		/// The alert's security as the key the security list selects by (the first key of the
		/// criteria); a chosen key gives the criteria of that one security, and no choice (the
		/// list not holding it) leaves the criteria as they are.
		/// </summary>
		public static readonly IValueConverter SecurityKeyConverter = ValueConverter.create(
			(object c) => (c as SecurityCriteria)?.clauses?.FirstOrDefault()?.security_keys.FirstOrDefault(),
			(uint? key) => key == null ? Binding.DoNothing : SecurityCriteria.from_keys(new[] { key.Value }));
	}
}
