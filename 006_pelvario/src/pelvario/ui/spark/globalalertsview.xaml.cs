using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;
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
	}
}
